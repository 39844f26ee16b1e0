/*
 * Holds one detail line of a bill as a plain serializable data object. Each private field sits
 * behind a public property whose setter stores the value unchanged and whose getter returns it. No
 * property checks, rounds or links values, so the prices, quantity, money and the two sets of Bak
 * fields stay exactly as callers set them. Field initializers give a new instance its starting
 * state: quantity 1, the string flags at Y or N, and all but one nullable number at 0 rather than
 * null. Because the class is marked Serializable, runtime serialization stores the private fields,
 * so renaming one changes the serialized form.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 单据明细
	/// </summary>
    [Serializable]
	public class BaoSun
	{
		/// <summary>
		/// Fields without an initializer take the language default: 0 for the numeric ones and null
		/// for the strings and for the nullable _salesmanamt. So a fresh line has null ItemCode,
		/// ItemName and ColorSizeName.
		/// </summary>
		private int _id;
		private long _tenantid;
		private long _branchid;
		private long _itemid;
		private string _itemcode;
		private string _colorsizeno;
		private string _salesmancode;
		private Nullable<decimal> _salesmanamt;
		private string _itemname;
		private string _colorsizename;
		/// <summary>
		/// A new line starts with DataFlag 1 and RowNo 0. RowNo is never assigned in this class, so
		/// callers must number lines themselves if order matters.
		/// </summary>
		private int _dataflag=1;
		private int _rowno=0;
		private decimal _originalprice=0M;
		private decimal _saleprice=0M;
		/// <summary>
		/// Quantity starts at 1 while price and money start at 0, so a line added without setting
		/// prices reads as one unit costing 0.
		/// </summary>
		private decimal _saleqty=1M;
		private decimal _salemoney=0M;
		private int _discounttype=0;
		/// <summary>
		/// DeductType defaults to the string N, and IsDiscount and IsScore default to Y. These are
		/// plain strings, so any other text, including lower case or null, is stored without
		/// complaint.
		/// </summary>
		private string _deducttype="N";
		/// <summary>
		/// Nullable numbers set to 0 here start with HasValue true, unlike _salesmanamt above,
		/// which has no initializer and starts null. Code that tests HasValue sees the two
		/// differently.
		/// </summary>
		private Nullable<decimal> _deductvalue=0M;
		private Nullable<long> _salesmanid=0L;
		private string _isdiscount="Y";
		private Nullable<decimal> _vipprice=0M;
		private Nullable<decimal> _minprice=0M;
		private string _specification="";
		private string _unitname="";
		private long _categoryid=0L;
		private long _brandid=0L;
		/// <summary>
		/// The Bak and Bak...2 groups mirror DiscountType, SalePrice and SaleMoney as two separate
		/// snapshots. Nothing in this class copies values into them, so whoever changes the live
		/// fields must save them here first if they are to be restored.
		/// </summary>
		private Nullable<int> _bakdiscounttype=0;
		private Nullable<decimal> _baksaleprice=0M;
		private Nullable<decimal> _baksalemoney=0M;
		private Nullable<int> _bakdiscounttype2=0;
		private Nullable<decimal> _baksaleprice2=0M;
		private Nullable<decimal> _baksalemoney2=0M;
		/// <summary>
		/// MeasureFlag is a string starting at the character 0, not an int, so comparisons must use
		/// the string form.
		/// </summary>
		private string _measureflag="0";
		private string _imagepath="";
		private string _isscore="Y";
        /// <summary>
        /// Both start at 0 rather than null, so a fresh line reports HasValue true with value 0 for
        /// MemberTimesCardId and ScoreValue.
        /// </summary>
        private Nullable<long> _membertimescardid = 0L;
        private Nullable<int> _scorevalue = 0;
        

		/// <summary>
		/// 
		/// </summary>
		public BaoSun()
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
		public int RowNo
		{
			set{ _rowno=value;}
			get{return _rowno;}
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
		/// 
		/// </summary>
		public string ItemCode
		{
			set{ _itemcode=value;}
			get{return _itemcode;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string ColorSizeNo
		{
			set{ _colorsizeno=value;}
			get{return _colorsizeno;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal OriginalPrice
		{
			set{ _originalprice=value;}
			get{return _originalprice;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal SalePrice
		{
			set{ _saleprice=value;}
			get{return _saleprice;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal SaleQty
		{
			set{ _saleqty=value;}
			get{return _saleqty;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal SaleMoney
		{
			// SaleMoney is stored independently: changing SalePrice or SaleQty does not update it.
			// With a price of 5 and a quantity of 3, it keeps whatever was last set until a caller
			// writes 15.
			set{ _salemoney=value;}
			get{return _salemoney;}
		}
		/// <summary>
		/// 
		/// </summary>
		public int DiscountType
		{
			set{ _discounttype=value;}
			get{return _discounttype;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string DeductType
		{
			set{ _deducttype=value;}
			get{return _deducttype;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<decimal> DeductValue
		{
			set{ _deductvalue=value;}
			get{return _deductvalue;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<long> SalesmanId
		{
			set{ _salesmanid=value;}
			get{return _salesmanid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string SalesmanCode
		{
			set{ _salesmancode=value;}
			get{return _salesmancode;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<decimal> SalesmanAmt
		{
			// Returns null until assigned, since the backing field has no initializer.
			set{ _salesmanamt=value;}
			get{return _salesmanamt;}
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
		/// 
		/// </summary>
		public string ColorSizeName
		{
			set{ _colorsizename=value;}
			get{return _colorsizename;}
		}
		/// <summary>
		/// 商品是否参加打折 Y是 N否
		/// </summary>
		public string IsDiscount
		{
			set{ _isdiscount=value;}
			get{return _isdiscount;}
		}
		/// <summary>
		/// VIP价
		/// </summary>
		public Nullable<decimal> VipPrice
		{
			set{ _vipprice=value;}
			get{return _vipprice;}
		}
		/// <summary>
		/// 最低价
		/// </summary>
		public Nullable<decimal> MinPrice
		{
			set{ _minprice=value;}
			get{return _minprice;}
		}
		/// <summary>
		/// 规格型号
		/// </summary>
		public string Specification
		{
			set{ _specification=value;}
			get{return _specification;}
		}
		/// <summary>
		/// 计量单位名称
		/// </summary>
		public string UnitName
		{
			set{ _unitname=value;}
			get{return _unitname;}
		}
		/// <summary>
		/// 类别ID
		/// </summary>
		public long CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 品牌ID
		/// </summary>
		public long BrandId
		{
			set{ _brandid=value;}
			get{return _brandid;}
		}
		/// <summary>
		/// 备份活动类型
		/// </summary>
		public Nullable<int> BakDiscountType
		{
			set{ _bakdiscounttype=value;}
			get{return _bakdiscounttype;}
		}
		/// <summary>
		/// 备份活动之前价格
		/// </summary>
		public Nullable<decimal> BakSalePrice
		{
			set{ _baksaleprice=value;}
			get{return _baksaleprice;}
		}
		/// <summary>
		/// 备份活动之前金额
		/// </summary>
		public Nullable<decimal> BakSaleMoney
		{
			set{ _baksalemoney=value;}
			get{return _baksalemoney;}
		}
		/// <summary>
		/// 备份活动前第2次的活动类型
		/// </summary>
		public Nullable<int> BakDiscountType2
		{
			set{ _bakdiscounttype2=value;}
			get{return _bakdiscounttype2;}
		}
		/// <summary>
		/// 备份活动前第2次的价格
		/// </summary>
		public Nullable<decimal> BakSalePrice2
		{
			set{ _baksaleprice2=value;}
			get{return _baksaleprice2;}
		}
		/// <summary>
		/// 备份活动前第2次的金额
		/// </summary>
		public Nullable<decimal> BakSaleMoney2
		{
			set{ _baksalemoney2=value;}
			get{return _baksalemoney2;}
		}
		/// <summary>
		/// 商品计量属性0非计量1计量
		/// </summary>
		public string MeasureFlag
		{
			set{ _measureflag=value;}
			get{return _measureflag;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string ImagePath
		{
			set{ _imagepath=value;}
			get{return _imagepath;}
		}
		/// <summary>
		/// 商品是否可积分 Y是 N不是
		/// </summary>
		public string IsScore
		{
			set{ _isscore=value;}
			get{return _isscore;}
		}
        public Nullable<long> MemberTimesCardId
        {
            get { return _membertimescardid; }
            set { _membertimescardid = value; }
        }
        /// <summary>
        /// ScoreValue on a line starts at 0, while the same property on Items starts null, so a
        /// value taken from an Items instance whose ScoreValue was never set is null, not 0.
        /// </summary>
        public Nullable<int> ScoreValue
        {
            get { return _scorevalue; }
            set { _scorevalue = value; }
        }
		#endregion Model

	}
}
