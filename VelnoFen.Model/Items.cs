/*
 * Holds a goods master record as a plain serializable object: codes and names, unit, category and
 * brand links, purchase, sale, VIP and minimum prices, and string flags for discount, stock,
 * serial numbers, colour-size, measuring and scoring. Each property stores and returns its field
 * unchanged. No price is checked against another, so MinPrice can exceed SalePrice and the five
 * VIP prices need not be in order. Only _isscore has an initializer, so a new instance has null
 * strings, 0 numbers, and null BrandId, ProductionDate and ScoreValue.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 商品
	/// </summary>
    [Serializable]
	public class Items
	{
		private long _id;
		private long _tenantid;
		private string _code;
		private string _name;
		private string _shortname;
		private string _mnemonic;
		private string _specification;
		/// <summary>
		/// UnitId and UnitName are separate fields; changing one does not change the other.
		/// </summary>
		private long _unitid;
        private string _unitname;
		private long _categoryid;
		/// <summary>
		/// BrandId is nullable here but a plain long on BaoSun, so moving a null brand onto a line
		/// needs a fallback value such as 0.
		/// </summary>
		private Nullable<long> _brandid;
		/// <summary>
		/// All prices are non-nullable decimals starting at 0, so an unset price cannot be told
		/// apart from a price of 0.
		/// </summary>
		private decimal _purcprice;
		private decimal _saleprice;
		private decimal _vipprice;
		private decimal _vipprice2;
		private decimal _vipprice3;
		private decimal _vipprice4;
		private decimal _vipprice5;
		private decimal _minprice;
		/// <summary>
		/// IsDiscount, IsStock, Status, IsSerialNo, IsColorSize and MeasureFlag start null rather
		/// than a Y/N or 0/1 value, so callers must treat null as a separate case.
		/// </summary>
		private string _isdiscount;
		private string _itemtype;
		/// <summary>
		/// PackFactor starts at 0. Any caller that divides by it must set it first, since decimal
		/// division by 0 throws.
		/// </summary>
		private decimal _packfactor;
		private string _deducttype;
		private decimal _deductvalue;
		private string _isstock;
		/// <summary>
		/// ValidityDays is an int starting at 0 with no range check, so negative values are stored
		/// too.
		/// </summary>
		private int _validitydays;
		private string _status;
		private string _isserialno;
		private string _iscolorsize;
		private string _description;
		private string _firstword;
		private string _measureflag;
		private string _imagepath;
        private Nullable<DateTime> _productiondate;
		/// <summary>
		/// IsScore is the only field with an initializer, so a new item counts as Y while every
		/// other flag is null.
		/// </summary>
		private string _isscore="Y";
        /// <summary>
        /// ScoreValue starts null. Being an int, it holds whole numbers only, so under the
        /// property's scheme a rate such as 1.5% cannot be held.
        /// </summary>
        private Nullable<int> _scorevalue;
        /// <summary>
        /// goods_sku_code uses lower case with underscores, like ItemPrice, rather than the Pascal
        /// case of the rest of this class.
        /// </summary>
        private string _goods_sku_code;
		/// <summary>
		/// 
		/// </summary>
		public Items()
		{}
		#region Model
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
		public string Code
		{
			set{ _code=value;}
			get{return _code;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string ShortName
		{
			set{ _shortname=value;}
			get{return _shortname;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Mnemonic
		{
			set{ _mnemonic=value;}
			get{return _mnemonic;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Specification
		{
			set{ _specification=value;}
			get{return _specification;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long UnitId
		{
			set{ _unitid=value;}
			get{return _unitid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string UnitName
		{
			set{ _unitname=value;}
			get{return _unitname;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<long> BrandId
		{
			set{ _brandid=value;}
			get{return _brandid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal PurcPrice
		{
			set{ _purcprice=value;}
			get{return _purcprice;}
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
		public decimal VipPrice
		{
			set{ _vipprice=value;}
			get{return _vipprice;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal VipPrice2
		{
			set{ _vipprice2=value;}
			get{return _vipprice2;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal VipPrice3
		{
			set{ _vipprice3=value;}
			get{return _vipprice3;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal VipPrice4
		{
			set{ _vipprice4=value;}
			get{return _vipprice4;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal VipPrice5
		{
			set{ _vipprice5=value;}
			get{return _vipprice5;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal MinPrice
		{
			set{ _minprice=value;}
			get{return _minprice;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string IsDiscount
		{
			set{ _isdiscount=value;}
			get{return _isdiscount;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string ItemType
		{
			set{ _itemtype=value;}
			get{return _itemtype;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal PackFactor
		{
			set{ _packfactor=value;}
			get{return _packfactor;}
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
		public decimal DeductValue
		{
			set{ _deductvalue=value;}
			get{return _deductvalue;}
		}
		/// <summary>
		/// 是否需要库存
		/// </summary>
		public string IsStock
		{
			set{ _isstock=value;}
			get{return _isstock;}
		}
		/// <summary>
		/// 有效天数
		/// </summary>
		public int ValidityDays
		{
			set{ _validitydays=value;}
			get{return _validitydays;}
		}
		/// <summary>
		/// 是否启用
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 是否启用串号
		/// </summary>
		public string IsSerialNo
		{
			set{ _isserialno=value;}
			get{return _isserialno;}
		}
		/// <summary>
		/// 是否配套颜色尺码
		/// </summary>
		public string IsColorSize
		{
			set{ _iscolorsize=value;}
			get{return _iscolorsize;}
		}
		/// <summary>
		/// 说明
		/// </summary>
		public string Description
		{
			set{ _description=value;}
			get{return _description;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string FirstWord
		{
			set{ _firstword=value;}
			get{return _firstword;}
		}
		/// <summary>
		/// 商品计量属性0非计量 1计量
		/// </summary>
		public string MeasureFlag
		{
			set{ _measureflag=value;}
			get{return _measureflag;}
		}
		/// <summary>
		/// 图片文件路径
		/// </summary>
		public string ImagePath
		{
			set{ _imagepath=value;}
			get{return _imagepath;}
		}
		/// <summary>
		/// 生产日期
		/// </summary>
        public Nullable<DateTime> ProductionDate
		{
			set{ _productiondate=value;}
			get{return _productiondate;}
		}
		/// <summary>
		/// 商品是否参与积分 Y是 N否
		/// </summary>
		public string IsScore
		{
			set{ _isscore=value;}
			get{return _isscore;}
		}
        /// <summary>
        /// 积分比例，按2%返回2
        /// </summary>
        public Nullable<int> ScoreValue
        {
            set { _scorevalue = value; }
            get { return _scorevalue; }
        }

        /// <summary>
        /// 引用外部sku
        /// </summary>
        public string goods_sku_code
        {
            set { _goods_sku_code = value; }
            get { return _goods_sku_code; }
        }
      
		#endregion Model

	}
}
