/*
 * Holds a sales bill header as a plain serializable data object: member details, member category
 * and scheme settings, and the money amounts of the bill. Each property simply stores and returns
 * its backing field with no validation or calculation. Totals such as SaleMoney, YingShou, ZheKou,
 * MoLing and ZhaoLing therefore never update one another. Initializers set the starting state,
 * with the nullable ids and amounts at 0 instead of null.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 销售单
	/// </summary>
    [Serializable]
	public class BillInfo
	{
		/// <summary>
		/// Uninitialized fields default to 0 for Id, TenantId and BranchId, and to null for the
		/// strings and for _addtime.
		/// </summary>
		private int _id;
		private long _tenantid;
		private long _branchid;
		private string _billno;
		private string _membercode;
		private string _membercardno;
		private string _membername;
		private string _memberphone;
		private string _birthday;
		private string _categorycode;
		private string _categoryname;
        /// <summary>
        /// WxSheetNo, addTime and OrderNum have no initializers, so they are null on a new bill
        /// until set.
        /// </summary>
        private string _wxsheetno;
        /// <summary>
        /// This field is exposed as addTime, the only property here starting lower case, so code or
        /// serializers that map by property name must use that exact spelling.
        /// </summary>
        private Nullable<DateTime> _addtime;
        private string _ordernum;		
		/// <summary>
		/// A new bill starts with DataFlag 1, SaleWay 0 and SaleMoney 0.
		/// </summary>
		private int _dataflag=1;
		private int _saleway=0;
		private decimal _salemoney=0M;
        /// <summary>
        /// The nullable ids, score, rate and amounts in this block start at 0 with HasValue true,
        /// so a null check will not detect an unset source bill, operator, member or category on a
        /// new bill.
        /// </summary>
        private Nullable<long> _sourcebillid = 0L;
		/// <summary>
		/// SourceBillNo starts as a non-empty two-character string, not null or empty, so a
		/// null-or-empty test on a fresh bill returns false.
		/// </summary>
		private string _sourcebillno="’‘";
		private Nullable<long> _operid=0L;
		private Nullable<long> _memberid=0L;
		private Nullable<int> _accountscore=0;
		private Nullable<long> _categoryid=0L;
		/// <summary>
		/// Scheme, IsCountScore and IsSaving start as N. Any other string set later is stored as
		/// is, and nothing checks it against the documented codes.
		/// </summary>
		private string _scheme="N";
		private Nullable<int> _discountrate=0;
		private string _iscountscore="N";
		private string _issaving="N";
		private Nullable<decimal> _yingshou=0M;
		private Nullable<decimal> _zhekou=0M;
		private Nullable<decimal> _moling=0M;
		/// <summary>
		/// ZhaoLing is a plain decimal and cannot be null, unlike the other amounts above it.
		/// </summary>
		private decimal _zhaoling=0M;
		/// <summary>
		/// 
		/// </summary>
		public BillInfo()
		{}
		#region Model
		/// <summary>
		/// 
		/// </summary>
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long TenantId
		{
			set{ _tenantid=value;}
			get{return _tenantid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long BranchId
		{
			set{ _branchid=value;}
			get{return _branchid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public int DataFlag
		{
			set{ _dataflag=value;}
			get{return _dataflag;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string BillNo
		{
			set{ _billno=value;}
			get{return _billno;}
		}
		/// <summary>
		/// 
		/// </summary>
		public int SaleWay
		{
			set{ _saleway=value;}
			get{return _saleway;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal SaleMoney
		{
			// SaleMoney is not derived from anything in this class; it holds whatever the caller
			// last assigned.
			set{ _salemoney=value;}
			get{return _salemoney;}
		}
		/// <summary>
		/// 原单据ID（暂时无用）
		/// </summary>
		public Nullable<long> SourceBillId
		{
			set{ _sourcebillid=value;}
			get{return _sourcebillid;}
		}
		/// <summary>
		/// 原单据号
		/// </summary>
		public string SourceBillNo
		{
			set{ _sourcebillno=value;}
			get{return _sourcebillno;}
		}
		/// <summary>
		/// 操作员ID
		/// </summary>
		public Nullable<long> OperId
		{
			set{ _operid=value;}
			get{return _operid;}
		}
		/// <summary>
		/// 会员ID
		/// </summary>
		public Nullable<long> MemberId
		{
			set{ _memberid=value;}
			get{return _memberid;}
		}
		/// <summary>
		/// 会员编码
		/// </summary>
		public string MemberCode
		{
			set{ _membercode=value;}
			get{return _membercode;}
		}
		/// <summary>
		/// 会员卡号
		/// </summary>
		public string MemberCardNo
		{
			set{ _membercardno=value;}
			get{return _membercardno;}
		}
		/// <summary>
		/// 会员姓名
		/// </summary>
		public string MemberName
		{
			set{ _membername=value;}
			get{return _membername;}
		}
		/// <summary>
		/// 会员手机
		/// </summary>
		public string MemberPhone
		{
			set{ _memberphone=value;}
			get{return _memberphone;}
		}
		/// <summary>
		/// 生日
		/// </summary>
		public string Birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		/// <summary>
		/// 本次积分
		/// </summary>
		public Nullable<int> AccountScore
		{
			set{ _accountscore=value;}
			get{return _accountscore;}
		}
		/// <summary>
		/// 会员类型ＩＤ
		/// </summary>
		public Nullable<long> CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 会员类型编码
		/// </summary>
		public string CategoryCode
		{
			set{ _categorycode=value;}
			get{return _categorycode;}
		}
		/// <summary>
		/// 会员类型名称
		/// </summary>
		public string CategoryName
		{
			set{ _categoryname=value;}
			get{return _categoryname;}
		}
		/// <summary>
		/// 优惠方案 N不优惠Q全场折扣按小票P整单优惠单商品最低折扣
		/// </summary>
		public string Scheme
		{
			set{ _scheme=value;}
			get{return _scheme;}
		}
		/// <summary>
		/// 整单折扣
		/// </summary>
		public Nullable<int> DiscountRate
		{
			set{ _discountrate=value;}
			get{return _discountrate;}
		}
		/// <summary>
		/// 是否可积分
		/// </summary>
		public string IsCountScore
		{
			set{ _iscountscore=value;}
			get{return _iscountscore;}
		}
		/// <summary>
		/// 已结算Y正常销售N节省金额
		/// </summary>
		public string IsSaving
		{
			set{ _issaving=value;}
			get{return _issaving;}
		}
        /// <summary>
        /// 
        /// </summary>
        public string WxSheetNo
        {
            set { _wxsheetno = value; }
            get { return _wxsheetno; }
        }
        /// <summary>
        /// 
        /// </summary>
        public Nullable<DateTime> addTime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        /// <summary>
		/// 应收金额
		/// </summary>
		public Nullable<decimal> YingShou
		{
			set{ _yingshou=value;}
			get{return _yingshou;}
		}
		/// <summary>
		/// 折扣
		/// </summary>
		public Nullable<decimal> ZheKou
		{
			set{ _zhekou=value;}
			get{return _zhekou;}
		}
		/// <summary>
		/// 抹零
		/// </summary>
		public Nullable<decimal> MoLing
		{
			set{ _moling=value;}
			get{return _moling;}
		}
		/// <summary>
		/// 找零
		/// </summary>
		public decimal ZhaoLing
		{
			set{ _zhaoling=value;}
			get{return _zhaoling;}
		}
        /// <summary>
        /// 
        /// </summary>
        public string OrderNum
        {

            set { _ordernum = value; }
            get { return _ordernum; }
        }
		#endregion Model

	}
}
