/*
 * Carries the header of one sale bill: tenant and branch keys, bill number, sale way and amount,
 * the originating bill, operator, member details and the operation time. It is a serializable
 * holder in which each property stores and returns its private field unchanged. No field has an
 * initializer, so value-type members start at 0 and every string and nullable member starts as
 * null. Payment rows in OffPayFlows carry a BillInfoId of the same Int32 type as Id here, while
 * sale lines in OffSaleFlows carry only BillNo text.
 */
using System;


namespace VelnoFen.Model
{
	[Serializable]
	public class OffBillInfo
	{
        public OffBillInfo()
		{}
		#region Model

		/// <summary>
		/// Id is Int32 while TenantId, BranchId, SourceBillId, OperId and MemberId are Int64, so
		/// values of those widths cannot be assigned to Id without a narrowing cast.
		/// </summary>
		private Int32 _id;
		private Int64 _tenantid;
		private Int64 _branchid;
		/// <summary>
		/// DataFlag is a plain Int32 that starts at 0; nothing here restricts it to the two values
		/// described on its property.
		/// </summary>
		private Int32 _dataflag;
		private String _billno;
		private Int32 _saleway;
		private Decimal _salemoney;
		/// <summary>
		/// SourceBillId stays null until a source key is assigned; SourceBillNo is separate text,
		/// not derived from it, so the two can disagree if only one is set.
		/// </summary>
		private Nullable<Int64>  _sourcebillid;
		private String _sourcebillno;
		private Nullable<Int64>  _operid;
		private Nullable<Int64>  _memberid;
		private String _membercode;
		private String _membercardno;
		private String _membername;
		private String _memberphone;
		/// <summary>
		/// The member birthday is kept as free text rather than a DateTime, so any date parsing and
		/// format checking is left to the code that reads it.
		/// </summary>
		private String _birthday;
		private Nullable<Int32>  _accountscore;
		private Nullable<Int64>  _categoryid;
		private String _categorycode;
		private String _categoryname;
		private String _scheme;
		private Nullable<Int32>  _discountrate;
		/// <summary>
		/// IsCountScore and IsSaving hold their flags as strings with no default, so a new bill
		/// returns null for both until set, and a comparison with "Y" treats null as not Y.
		/// </summary>
		private String _iscountscore;
		private String _issaving;
		private Nullable<DateTime>  _operdate;
		/// <summary>
		/// IsUpload is a nullable Int32 kept apart from DataFlag; setting one does not change the
		/// other.
		/// </summary>
		private Nullable<Int32>  _isupload;
		private String _clientcode;
		private String _wxsheetno;

		/// <summary>
		/// 单据主键
		/// </summary>
		public Int32 Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 总公司编号
		/// </summary>
		public Int64 TenantId
		{
			set{ _tenantid=value;}
			get{return _tenantid;}
		}
		/// <summary>
		/// 公司编号
		/// </summary>
		public Int64 BranchId
		{
			set{ _branchid=value;}
			get{return _branchid;}
		}
		/// <summary>
		/// 数据状态，1是已上传,0是未上传
		/// </summary>
		public Int32 DataFlag
		{
			set{ _dataflag=value;}
			get{return _dataflag;}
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
		/// 经销方式ID
		/// </summary>
		public Int32 SaleWay
		{
			set{ _saleway=value;}
			get{return _saleway;}
		}
		/// <summary>
		/// 销售金额(已处理退换货时原销售单货款抵扣的金额)
		/// </summary>
		public Decimal SaleMoney
		{
			set{ _salemoney=value;}
			get{return _salemoney;}
		}
		/// <summary>
		/// 源单据的主键
		/// </summary>
		public Nullable<Int64>  SourceBillId
		{
			set{ _sourcebillid=value;}
			get{return _sourcebillid;}
		}
		/// <summary>
		/// 源单据编号
		/// </summary>
		public String SourceBillNo
		{
			set{ _sourcebillno=value;}
			get{return _sourcebillno;}
		}
		/// <summary>
		/// 操作员
		/// </summary>
		public Nullable<Int64>  OperId
		{
			set{ _operid=value;}
			get{return _operid;}
		}
		/// <summary>
		/// 会员主键(暂存社区用户ID)
		/// </summary>
		public Nullable<Int64>  MemberId
		{
			set{ _memberid=value;}
			get{return _memberid;}
		}
		/// <summary>
		/// 会员号
		/// </summary>
		public String MemberCode
		{
			set{ _membercode=value;}
			get{return _membercode;}
		}
		/// <summary>
		/// 会员卡号
		/// </summary>
		public String MemberCardNo
		{
			set{ _membercardno=value;}
			get{return _membercardno;}
		}
		/// <summary>
		/// 会员姓名
		/// </summary>
		public String MemberName
		{
			set{ _membername=value;}
			get{return _membername;}
		}
		/// <summary>
		/// 会员手机
		/// </summary>
		public String MemberPhone
		{
			set{ _memberphone=value;}
			get{return _memberphone;}
		}
		/// <summary>
		/// 会员生日
		/// </summary>
		public String Birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		/// <summary>
		/// 会员积分(暂存节礼分享陪登安装序号)
		/// </summary>
		public Nullable<Int32>  AccountScore
		{
			set{ _accountscore=value;}
			get{return _accountscore;}
		}
		/// <summary>
		/// 会员分类ID
		/// </summary>
		public Nullable<Int64>  CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 会员分类编码
		/// </summary>
		public String CategoryCode
		{
			set{ _categorycode=value;}
			get{return _categorycode;}
		}
		/// <summary>
		/// 会员分类名称
		/// </summary>
		public String CategoryName
		{
			set{ _categoryname=value;}
			get{return _categoryname;}
		}
		/// <summary>
		/// 会员方案(暂存服务加盟共享时间)
		/// </summary>
		public String Scheme
		{
			set{ _scheme=value;}
			get{return _scheme;}
		}
		/// <summary>
		/// 会员折扣率
		/// </summary>
		public Nullable<Int32>  DiscountRate
		{
			set{ _discountrate=value;}
			get{return _discountrate;}
		}
		/// <summary>
		/// 是否参与积分计算(Y/N)
		/// </summary>
		public String IsCountScore
		{
			set{ _iscountscore=value;}
			get{return _iscountscore;}
		}
		/// <summary>
		/// 是否参与促销计算(Y/N)
		/// </summary>
		public String IsSaving
		{
			set{ _issaving=value;}
			get{return _issaving;}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		public Nullable<DateTime>  OperDate
		{
			set{ _operdate=value;}
			get{return _operdate;}
		}
		public Nullable<Int32>  IsUpload
		{
			set{ _isupload=value;}
			get{return _isupload;}
		}
		/// <summary>
		/// POS机编号
		/// </summary>
		public String ClientCode
		{
			set{ _clientcode=value;}
			get{return _clientcode;}
		}
		public String WxSheetNo
		{
			set{ _wxsheetno=value;}
			get{return _wxsheetno;}
		}
		#endregion Model

	}
}
