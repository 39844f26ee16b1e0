using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// Serializable log row for one cashier action. Every field except Id starts null.
    /// </summary>
    [Serializable]
	public class OperatorLog
	{
        public OperatorLog()
		{}
		#region Model
		private Int32 _id;
		private String _billno;
		private String _itemcode;
		private String _cashierno;
		private String _posid;
		/// <summary>
		/// The type code is a string, so it must be compared as text: "01" does not equal "1".
		/// </summary>
		private String _opertype;
		private Nullable<Decimal>  _money;
		private String _membercode;
		private Nullable<Decimal>  _price;
		private String _memo;
		private String _awardgranter;
		private Nullable<DateTime>  _operdate;

		public Int32 Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 单据编号
		/// </summary>
		public String BillNo
		{
			set{ _billno=value;}
			get{return _billno;}
		}
		/// <summary>
		/// 商品编码(如果存在商品的话)
		/// </summary>
		public String ItemCode
		{
			set{ _itemcode=value;}
			get{return _itemcode;}
		}
		/// <summary>
		/// 收银员(登录用户)
		/// </summary>
		public String CashierNo
		{
			set{ _cashierno=value;}
			get{return _cashierno;}
		}
		/// <summary>
		/// 操作终端机号
		/// </summary>
		public String PosID
		{
			set{ _posid=value;}
			get{return _posid;}
		}
		/// <summary>
		/// 操作类型(1:登录 2:打开钱箱 3:反扫商品 4:删除商品 5:解锁 6:取消 7:挂单 8:改价 9:打折 10:退货 11:会员登陆
		/// </summary>
		public String OperType
		{
			set{ _opertype=value;}
			get{return _opertype;}
		}
		/// <summary>
		/// 金额(受影响的)
		/// </summary>
		public Nullable<Decimal>  Money
		{
			set{ _money=value;}
			get{return _money;}
		}
		/// <summary>
		/// 贵宾卡号
		/// </summary>
		public String MemberCode
		{
			set{ _membercode=value;}
			get{return _membercode;}
		}
		/// <summary>
		/// 扣(增幅)的金额
		/// </summary>
		public Nullable<Decimal>  Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public String Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		/// <summary>
		/// 折扣授权人(单据优惠授权)
		/// </summary>
		public String AwardGranter
		{
			set{ _awardgranter=value;}
			get{return _awardgranter;}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		public Nullable<DateTime>  OperDate
		{
			set{ _operdate=value;}
			get{return _operdate;}
		}
		#endregion Model

	}
}
