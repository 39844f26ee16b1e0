/*
 * Represents one line of a sale bill: the item and its colour-size code, original and sale prices,
 * quantity and amount, discount and deduction details, salesperson share, two sets of promotion
 * pricing, category and brand keys, and points settings. It links to its bill only through the
 * BillNo string, having no numeric bill key. All properties store and return private fields
 * unchanged, and no member computes a price or amount from another, so the caller must set each
 * figure. Only _isscore has an initializer; every other value-type member starts at 0 and every
 * other string or nullable starts at null.
 */
using System;

namespace VelnoFen.Model
{
    [Serializable]
	public class OffSaleFlows
	{
        public OffSaleFlows()
		{}
		#region Model

		private Int32 _id;
		private Int64 _tenantid;
		private Int64 _branchid;
		/// <summary>
		/// This DataFlag exists per line as well as on OffBillInfo; the two are separate fields and
		/// nothing here keeps them in step.
		/// </summary>
		private Int32 _dataflag;
		private String _billno;
		private Int32 _rowno;
		private Int64 _itemid;
		private String _itemcode;
		private String _colorsizeno;
		/// <summary>
		/// The four price and quantity figures are non-nullable decimals starting at 0m; because
		/// SaleQty is a decimal, it can hold fractional quantities such as 0.75 as well as whole
		/// counts.
		/// </summary>
		private Decimal _originalprice;
		private Decimal _saleprice;
		private Decimal _saleqty;
		/// <summary>
		/// SaleMoney is stored as given and not recomputed from SalePrice and SaleQty, so changing
		/// either of those leaves it unchanged.
		/// </summary>
		private Decimal _salemoney;
		private Int32 _discounttype;
		/// <summary>
		/// DeductType holds a one-letter code as an unchecked string, and DeductValue is a separate
		/// nullable decimal that stays null until assigned, so a reader must handle both null and
		/// unexpected letters.
		/// </summary>
		private String _deducttype;
		private Nullable<Decimal>  _deductvalue;
		private Nullable<Int64>  _salesmanid;
		private String _salesmancode;
		private Nullable<Decimal>  _salesmanamt;
		private String _itemname;
		private String _colorsizename;
		private String _isdiscount;
		/// <summary>
		/// VipPrice and MinPrice are nullable, unlike SalePrice, so a reader must decide what null
		/// means before comparing them with the sale price.
		/// </summary>
		private Nullable<Decimal>  _vipprice;
		private Nullable<Decimal>  _minprice;
		private String _specification;
		private String _unitname;
		/// <summary>
		/// CategoryId and BrandId are non-nullable Int64, so a line with no category or brand set
		/// reports 0.
		/// </summary>
		private Int64 _categoryid;
		private Int64 _brandid;
		/// <summary>
		/// Two independent promotion slots follow, each with a discount type, price and amount; the
		/// second set has the same types as the first, and nothing links or orders the two.
		/// </summary>
		private Nullable<Int32>  _bakdiscounttype;
		private Nullable<Decimal>  _baksaleprice;
		private Nullable<Decimal>  _baksalemoney;
		private Nullable<Int32>  _bakdiscounttype2;
		private Nullable<Decimal>  _baksaleprice2;
		private Nullable<Decimal>  _baksalemoney2;
		private String _measureflag;
		private String _imagepath;
		private Nullable<DateTime>  _operdate;
		/// <summary>
		/// The only initialized field, so readers see "Y" for a new line unless the caller sets
		/// another value, unlike OffBillInfo.IsCountScore, which starts null.
		/// </summary>
		private String _isscore = "Y";
		/// <summary>
		/// Declared with Nullable&lt;&gt; here but exposed below as long? and int?, which are the
		/// same types in C#.
		/// </summary>
		private Nullable<Int64>  _membertimescardid;
		private Nullable<Int32>  _scorevalue;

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
		/// 行号
		/// </summary>
		public Int32 RowNo
		{
			set{ _rowno=value;}
			get{return _rowno;}
		}
		/// <summary>
		/// 商品主键
		/// </summary>
		public Int64 ItemId
		{
			set{ _itemid=value;}
			get{return _itemid;}
		}
		/// <summary>
		/// 商品编码
		/// </summary>
		public String ItemCode
		{
			set{ _itemcode=value;}
			get{return _itemcode;}
		}
		/// <summary>
		/// 颜色和尺寸条码编号
		/// </summary>
		public String ColorSizeNo
		{
			set{ _colorsizeno=value;}
			get{return _colorsizeno;}
		}
		/// <summary>
		/// 原价格
		/// </summary>
		public Decimal OriginalPrice
		{
			set{ _originalprice=value;}
			get{return _originalprice;}
		}
		/// <summary>
		/// 售价
		/// </summary>
		public Decimal SalePrice
		{
			set{ _saleprice=value;}
			get{return _saleprice;}
		}
		/// <summary>
		/// 销售数量
		/// </summary>
		public Decimal SaleQty
		{
			set{ _saleqty=value;}
			get{return _saleqty;}
		}
		/// <summary>
		/// 销售金额
		/// </summary>
		public Decimal SaleMoney
		{
			set{ _salemoney=value;}
			get{return _salemoney;}
		}
		/// <summary>
		/// 打折的方式(整单)
		/// </summary>
		public Int32 DiscountType
		{
			set{ _discounttype=value;}
			get{return _discounttype;}
		}
		/// <summary>
		/// 扣除类型(P：表示扣除比例(百分比)，M：表示金额,V表示贵宾卡金额比例，X表示贵宾卡优惠券)
		/// </summary>
		public String DeductType
		{
			set{ _deducttype=value;}
			get{return _deducttype;}
		}
		/// <summary>
		/// 扣除值
		/// </summary>
		public Nullable<Decimal>  DeductValue
		{
			set{ _deductvalue=value;}
			get{return _deductvalue;}
		}
		/// <summary>
		/// 促销员
		/// </summary>
		public Nullable<Int64>  SalesmanId
		{
			set{ _salesmanid=value;}
			get{return _salesmanid;}
		}
		/// <summary>
		/// 促销员编号
		/// </summary>
		public String SalesmanCode
		{
			set{ _salesmancode=value;}
			get{return _salesmancode;}
		}
		/// <summary>
		/// 销售额
		/// </summary>
		public Nullable<Decimal>  SalesmanAmt
		{
			set{ _salesmanamt=value;}
			get{return _salesmanamt;}
		}
		/// <summary>
		/// 商品名称
		/// </summary>
		public String ItemName
		{
			set{ _itemname=value;}
			get{return _itemname;}
		}
		/// <summary>
		/// 款式尺码编码
		/// </summary>
		public String ColorSizeName
		{
			set{ _colorsizename=value;}
			get{return _colorsizename;}
		}
		/// <summary>
		/// 是否折扣商品
		/// </summary>
		public String IsDiscount
		{
			set{ _isdiscount=value;}
			get{return _isdiscount;}
		}
		/// <summary>
		/// 内部指导价
		/// </summary>
		public Nullable<Decimal>  VipPrice
		{
			set{ _vipprice=value;}
			get{return _vipprice;}
		}
		/// <summary>
		/// 最低折扣价
		/// </summary>
		public Nullable<Decimal>  MinPrice
		{
			set{ _minprice=value;}
			get{return _minprice;}
		}
		/// <summary>
		/// 规格
		/// </summary>
		public String Specification
		{
			set{ _specification=value;}
			get{return _specification;}
		}
		/// <summary>
		/// 计量单位
		/// </summary>
		public String UnitName
		{
			set{ _unitname=value;}
			get{return _unitname;}
		}
		/// <summary>
		/// 分类ID
		/// </summary>
		public Int64 CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 品牌ID
		/// </summary>
		public Int64 BrandId
		{
			set{ _brandid=value;}
			get{return _brandid;}
		}
		/// <summary>
		/// 活动的打折方式
		/// </summary>
		public Nullable<Int32>  BakDiscountType
		{
			set{ _bakdiscounttype=value;}
			get{return _bakdiscounttype;}
		}
		/// <summary>
		/// 活动打折后价格
		/// </summary>
		public Nullable<Decimal>  BakSalePrice
		{
			set{ _baksaleprice=value;}
			get{return _baksaleprice;}
		}
		/// <summary>
		/// 活动优惠金额
		/// </summary>
		public Nullable<Decimal>  BakSaleMoney
		{
			set{ _baksalemoney=value;}
			get{return _baksalemoney;}
		}
		/// <summary>
		/// 活动的打折方式
		/// </summary>
		public Nullable<Int32>  BakDiscountType2
		{
			set{ _bakdiscounttype2=value;}
			get{return _bakdiscounttype2;}
		}
		/// <summary>
		/// 活动打折后价格
		/// </summary>
		public Nullable<Decimal>  BakSalePrice2
		{
			set{ _baksaleprice2=value;}
			get{return _baksaleprice2;}
		}
		/// <summary>
		/// 活动优惠金额
		/// </summary>
		public Nullable<Decimal>  BakSaleMoney2
		{
			set{ _baksalemoney2=value;}
			get{return _baksalemoney2;}
		}
		/// <summary>
		/// 计价标记
		/// </summary>
		public String MeasureFlag
		{
			set{ _measureflag=value;}
			get{return _measureflag;}
		}
		/// <summary>
		/// 商品图片地址
		/// </summary>
		public String ImagePath
		{
			set{ _imagepath=value;}
			get{return _imagepath;}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		public Nullable<DateTime>  OperDate
		{
			set{ _operdate=value;}
			get{return _operdate;}
		}
		/// <summary>
		/// 是否参于积分(暂存是否计算提成)
		/// </summary>
		public String IsScore
		{
			set{ _isscore=value;}
			get{return _isscore;}
		}

        /// <summary>
        /// 该销售记录消费的贵宾类型编号
        /// </summary>
        public long? MemberTimesCardId
        {
            set { _membertimescardid = value; }
            get { return _membertimescardid; }
        }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public int? ScoreValue
        {
            set { _scorevalue = value; }
            get { return _scorevalue; }
        }
        #endregion Model

    }
}
