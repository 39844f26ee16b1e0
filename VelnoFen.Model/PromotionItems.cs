using System;

namespace VelnoFen.Model
{
     [Serializable]	
	public class PromotionItems{
		#region Model

		private long _id;
		private long _tenantid;
		private long _branchid;
		/// <summary>
		/// ModeType is non-nullable, so an unset row reads 0, which is not among the 1 to 3 in its
		/// summary.
		/// </summary>
		private int _modetype;
		private int? _rangeflag;
		private long _itemid;
		private string _itemcode;
		private string _itemname;
		private int? _membercategoryid;
		private decimal? _orignalprice;
		private decimal? _vipprice;
		private decimal? _specialprice;
		/// <summary>
		/// Per its summary, 95 means 95折: a price of 20 becomes 20 × 95 / 100 = 19.
		/// </summary>
		private int? _discount;
		/// <summary>
		/// The dates are nullable, and null differs from any set bound.
		/// </summary>
		private DateTime? _begindate;
		private DateTime? _enddate;
		/// <summary>
		/// BeginTime and EndTime are ints kept apart from the DateTime dates, and no format for
		/// them is fixed in this class.
		/// </summary>
		private int? _begintime;
		private int? _endtime;
		/// <summary>
		/// Week is a byte numbered 0 for Sunday to 6 for Saturday, the same numbering as
		/// (int)DateTime.DayOfWeek. An unset row reads 0, which is Sunday.
		/// </summary>
		private byte _week;
		/// <summary>
		///  
		/// </summary>
		public long Id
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
		/// 1-会员特价 2-打折销售 3-单品特价  
		/// </summary>
		public int ModeType
		{
			set{ _modetype=value;}
			get{return _modetype;}
		}
		/// <summary>
		/// 整单折扣-适用商品范围标志 0-全部商品 1-部分商品  
		/// </summary>
		public int? RangeFlag
		{
			set{ _rangeflag=value;}
			get{return _rangeflag;}
		}
		/// <summary>
		///  
		/// </summary>
		public long ItemId
		{
			set{ _itemid=value;}
			get{return _itemid;}
		}
		/// <summary>
		/// 商品编码  
		/// </summary>
		public string ItemCode
		{
			set{ _itemcode=value;}
			get{return _itemcode;}
		}
		/// <summary>
		///  
		/// </summary>
		public string ItemName
		{
			set{ _itemname=value;}
			get{return _itemname;}
		}
		/// <summary>
		/// 主题销售的会员
		/// </summary>
		public int? MemberCategoryId
		{
			set{ _membercategoryid=value;}
			get{return _membercategoryid;}
		}
		/// <summary>
		/// 原价  
		/// </summary>
		public decimal? OrignalPrice
		{
			set{ _orignalprice=value;}
			get{return _orignalprice;}
		}
		/// <summary>
		/// 会员价  
		/// </summary>
		public decimal? VipPrice
		{
			set{ _vipprice=value;}
			get{return _vipprice;}
		}
		/// <summary>
		/// 特价  
		/// </summary>
		public decimal? SpecialPrice
		{
			set{ _specialprice=value;}
			get{return _specialprice;}
		}
		/// <summary>
		/// 打折率,如:95表示95折  
		/// </summary>
		public int? Discount
		{
			set{ _discount=value;}
			get{return _discount;}
		}
		/// <summary>
		/// 开始日期  
		/// </summary>
		public DateTime? BeginDate
		{
			set{ _begindate=value;}
			get{return _begindate;}
		}
		/// <summary>
		/// 结束日期  
		/// </summary>
		public DateTime? EndDate
		{
			set{ _enddate=value;}
			get{return _enddate;}
		}
		/// <summary>
		/// 开始时间  
		/// </summary>
		public int? BeginTime
		{
			set{ _begintime=value;}
			get{return _begintime;}
		}
		/// <summary>
		/// 结束时间  
		/// </summary>
		public int? EndTime
		{
			set{ _endtime=value;}
			get{return _endtime;}
		}
		/// <summary>
		/// 0--星期天 1--星期一 2--星期二 3--星期三 4--星期四 5--星期五 6--星期六  
		/// </summary>
		public byte Week
		{
			set{ _week=value;}
			get{return _week;}
		}
		#endregion Model

	}
}
