/*
 * Holds one line of a sales bill: item ids, codes and names, original and actual price, quantity
 * or weight, amount, discount and deduction settings, salesman and commission, member price and
 * price floor, category and brand, and flags for discounting, scoring and measuring. Defaults sit
 * in the field initialisers, so a new line starts with quantity 1, zero prices and amounts,
 * deduction type "N", discount and score flags "Y", and DataFlag 1. Two sets of Bak fields keep
 * earlier discount type, price and amount values around whole-bill discounts. Nothing here
 * computes one value from another.
 */
using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// 销售流水表
    /// </summary>
     [Serializable]	
    public class SaleFlows
    {
        #region Model

        /// <summary>
        /// Id is an int while TenantId and BranchId are longs, so row ids have a narrower range.
        /// </summary>
        private int _id;
        private long _tenantid;
        private long _branchid;
        private int _dataflag = 1;
        private string _billno;
        private int _rowno = 0;
        /// <summary>
        /// ItemId is the item key; ItemCode and ItemName are copies beside it that nothing here
        /// keeps in step.
        /// </summary>
        private long _itemid;
        private string _itemcode;
        private string _colorsizeno;
        private decimal _originalprice = 0;
        private decimal _saleprice = 0;
        /// <summary>
        /// Quantity starts at 1 but SaleMoney at 0, so the amount is not derived here; whoever
        /// fills the line sets it, e.g. price 2.50 times quantity 3 gives 7.50.
        /// </summary>
        private decimal _saleqty = 1;
        private decimal _salemoney = 0;
        private int _discounttype = 0;
        /// <summary>
        /// Deduction defaults to type "N" with value 0; DeductValue is nullable, so null is a state
        /// apart from 0.
        /// </summary>
        private string _deducttype = "N";
        private decimal? _deductvalue = 0;
        /// <summary>
        /// Defaults to 0 rather than null, so a line with no salesman carries id 0 and commission
        /// 0.
        /// </summary>
        private long? _salesmanid = 0;
        private string _salesmancode;
        private decimal? _salesmanamt = 0;
        private string _itemname;
        private string _colorsizename;

        /// <summary>
        /// Flags are strings with default "Y", so checks compare exact text, and any other value is
        /// accepted unchanged.
        /// </summary>
        private string _isdiscount = "Y";
        private decimal? _vipprice = 0;
        private decimal? _minprice = 0;
        private string _specification = "";
        private string _unitname = "";
        private long _categoryid = 0;		//类别id
        private long _brandid = 0;//品牌id
        /// <summary>
        /// Two backup slots, each a triple of discount type, sale price and sale money; both start
        /// at 0 and are nullable.
        /// </summary>
        private int? _bakdiscounttype = 0;//原来的折扣类型
        private decimal? _baksaleprice = 0;//整单折扣后原来的售价
        private decimal? _baksalemoney = 0;//整单折扣后原来的商品金额
        private int? _bakdiscounttype2 = 0;//原来的折扣类型
        private decimal? _baksaleprice2 = 0;//整单折扣后原来的售价
        private decimal? _baksalemoney2 = 0;//整单折扣后原来的商品金额
        /// <summary>
        /// Text flags, not numbers: MeasureFlag starts as "0" and IsScore as "Y".
        /// </summary>
        private string _measureflag = "0";//计量标志
        private string _imagepath = "";//商品图片路径
        private string _isscore = "Y";//是否可以整单积分
        /// <summary>
        /// The nullable id and score start at 0, so null appears only if a caller assigns it.
        /// </summary>
        private long? _membertimescardid = 0;
        private int? _scorevalue = 0;//本次商品积分add@20181119
        /// <summary>
        /// These three fields have no initialiser, so they read null until assigned, unlike most
        /// fields above.
        /// </summary>
        private string _goods_sku_code;
        private string _zhekou;
        private string _ordernum;
        /// <summary>
        /// 
        /// </summary>
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 合作者
        /// </summary>
        public long TenantId
        {
            set { _tenantid = value; }
            get { return _tenantid; }
        }
        /// <summary>
        /// 商家
        /// </summary>
        public long BranchId
        {
            set { _branchid = value; }
            get { return _branchid; }
        }
        /// <summary>
        /// -1:未上传 0:已上传 
        /// </summary>
        public int DataFlag
        {
            set { _dataflag = value; }
            get { return _dataflag; }
        }
        /// <summary>
        /// 单据
        /// </summary>
        public string BillNo
        {
            set { _billno = value; }
            get { return _billno; }
        }
        /// <summary>
        /// 流水号
        /// </summary>
        public int RowNo
        {
            set { _rowno = value; }
            get { return _rowno; }
        }
        /// <summary>
        /// 商品ID
        /// </summary>
        public long ItemId
        {
            set { _itemid = value; }
            get { return _itemid; }
        }
        /// <summary>
        /// 条码
        /// </summary>
        public string ItemCode
        {
            set { _itemcode = value; }
            get { return _itemcode; }
        }
        /// <summary>
        /// 规格
        /// </summary>
        public string ColorSizeNo
        {
            set { _colorsizeno = value; }
            get { return _colorsizeno; }
        }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice
        {
            set { _originalprice = value; }
            get { return _originalprice; }
        }
        /// <summary>
        /// 现价
        /// </summary>
        public decimal SalePrice
        {
            set { _saleprice = value; }
            get { return _saleprice; }
        }
        /// <summary>
        /// 数量(重量)
        /// </summary>
        public decimal SaleQty
        {
            set { _saleqty = value; }
            get { return _saleqty; }
        }
        /// <summary>
        /// 金额 
        /// </summary>
        public decimal SaleMoney
        {
            set { _salemoney = value; }
            get { return _salemoney; }
        }
        /// <summary>
        /// 折算类型0: 10: 
        /// </summary>
        public int DiscountType
        {
            set { _discounttype = value; }
            get { return _discounttype; }
        }
        /// <summary>
        /// 扣除类型
        /// </summary>
        public string DeductType
        {
            set { _deducttype = value; }
            get { return _deducttype; }
        }
        /// <summary>
        /// 扣除值
        /// </summary>
        public decimal? DeductValue
        {
            set { _deductvalue = value; }
            get { return _deductvalue; }
        }
        /// <summary>
        /// Single-line properties over the score and times-card fields; they sit out of field order
        /// but behave like the others.
        /// </summary>
        public string IsScore { set { _isscore = value; } get { return _isscore; } }
        public long? MemberTimesCardId { set { _membertimescardid = value; } get { return _membertimescardid; } }
        public int? ScoreValue { set { _scorevalue = value; } get { return _scorevalue; } }


        /// <summary>
        /// 业务员ID
        /// </summary>
        public long? SalesmanId
        {
            set { _salesmanid = value; }
            get { return _salesmanid; }
        }
        /// <summary>
        /// 业务员编码
        /// </summary>
        public string SalesmanCode
        {
            set { _salesmancode = value; }
            get { return _salesmancode; }
        }
        /// <summary>
        /// 业务员提成金额
        /// </summary>
        public decimal? SalesmanAmt
        {
            set { _salesmanamt = value; }
            get { return _salesmanamt; }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName
        {
            set { _itemname = value; }
            get { return _itemname; }
        }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string ColorSizeName
        {
            set { _colorsizename = value; }
            get { return _colorsizename; }
        }


        /// <summary>
        /// IsDiscount reads "Y" on a new line, from its initialiser.
        /// </summary>
        public string IsDiscount { set { _isdiscount = value; } get { return _isdiscount; } }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? VipPrice { set { _vipprice = value; } get { return _vipprice; } }
        /// <summary>
        /// 最低限价
        /// </summary>
        public decimal? MinPrice { set { _minprice = value; } get { return _minprice; } }
        /// <summary>
        /// 商品规格
        /// </summary>
        public string Specification { set { _specification = value; } get { return _specification; } }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName { set { _unitname = value; } get { return _unitname; } }
        /// <summary>
        /// 商品类别
        /// </summary>
        public long CategoryId { set { _categoryid = value; } get { return _categoryid; } }
        /// <summary>
        /// 商品品牌
        /// </summary>
        public long BrandId { set { _brandid = value; } get { return _brandid; } }
        /// <summary>
        /// These properties expose the two backup triples one to one; setting one triple leaves the
        /// other untouched.
        /// </summary>
        public int? BakDiscountType { set { _bakdiscounttype = value; } get { return _bakdiscounttype; } }
        public decimal? BakSalePrice { set { _baksaleprice = value; } get { return _baksaleprice; } }
        public decimal? BakSaleMoney { set { _baksalemoney = value; } get { return _baksalemoney; } }
        public int? BakDiscountType2 { set { _bakdiscounttype2 = value; } get { return _bakdiscounttype2; } }
        public decimal? BakSalePrice2 { set { _baksaleprice2 = value; } get { return _baksaleprice2; } }
        public decimal? BakSaleMoney2 { set { _baksalemoney2 = value; } get { return _baksalemoney2; } }
        /// <summary>
        /// MeasureFlag and ImagePath default to "0" and the empty string, so they are never null
        /// unless a caller assigns null.
        /// </summary>
        public string MeasureFlag { set { _measureflag = value; } get { return _measureflag; } }
        public string ImagePath { set { _imagepath = value; } get { return _imagepath; } }
        /// <summary>
        /// ZheKou here is a string, while PayModel's zhekou is a decimal, so values passed between
        /// them need conversion.
        /// </summary>
        public string goods_sku_code { get { return _goods_sku_code; } set { _goods_sku_code = value; } }
        public string ZheKou { get { return _zhekou; } set { _zhekou = value; } }
        public string OrderNum { get { return _ordernum; } set { _ordernum = value; } }
        #endregion Model

    }
}
