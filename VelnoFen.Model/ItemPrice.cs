/*
 * Holds price and sales-unit data for one goods entry as a plain serializable object, with each
 * private field declared right before the property that exposes it. Properties store and return
 * values unchanged, so cost, sale and VIP prices are not checked against each other. Numbers start
 * at 0 and the two flag strings start at the text 0, so a new instance reads as having no SKU and
 * not being weighed.
 */
using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// 商品价格模型
    /// </summary>
    [Serializable]
    public class ItemPrice
    {

        /// <summary>
        /// ItemPrice构造函数
        /// </summary>
         public ItemPrice()
		{}

        /// <summary>
        /// seller_id is a long while goods_id and the unit ids are int, so an id above int.MaxValue
        /// (2147483647) fits only in seller_id.
        /// </summary>
        private long _seller_id = 0;
        /// <summary>
        /// 商户id
        /// </summary>
        public long seller_id
        {
            get { return _seller_id; }
            set { _seller_id = value; }
        }
        private int _goods_id = 0;
        /// <summary>
        /// 商品id
        /// </summary>
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private int _sale_unit_id = 0;
        /// <summary>
        /// 销售单位id
        /// </summary>
        public int sale_unit_id
        {
            get { return _sale_unit_id; }
            set { _sale_unit_id = value; }
        }

        /// <summary>
        /// sale_unit_name has no initializer and starts null, as does description further down.
        /// </summary>
        private string _sale_unit_name;
        /// <summary>
        /// 销售单位名称
        /// </summary>
        public string sale_unit_name
        {
            get { return _sale_unit_name; }
            set { _sale_unit_name = value; }
        }
        private decimal _cost_price = 0.00M;
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal cost_price
        {
            get { return _cost_price; }
            set { _cost_price = value; }
        }
        private decimal _sale_price = 0.00M;
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal sale_price
        {
            get { return _sale_price; }
            set { _sale_price = value; }
        }
        private decimal _vip_price = 0.00M;
        /// <summary>
        /// vip价格
        /// </summary>
        public decimal vip_price
        {
            get { return _vip_price; }
            set { _vip_price = value; }
        }
        private string _description;
        /// <summary>
        /// 说明
        /// </summary>
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// sale_unit_type is a plain int; values outside the documented range are stored without
        /// checks.
        /// </summary>
        private int _sale_unit_type = 0;
        /// <summary>
        /// 包装类型,0：小包装，1：中包装，2：大包装
        /// </summary>
        public int sale_unit_type
        {
            get { return _sale_unit_type; }
            set { _sale_unit_type = value; }
        }

        /// <summary>
        /// sale_unit_number starts at 0. Any caller that divides by it must set it first, since
        /// integer or decimal division by 0 throws.
        /// </summary>
        private int _sale_unit_number = 0;
        /// <summary>
        /// 包装数量
        /// </summary>
        public int sale_unit_number
        {
            get { return _sale_unit_number; }
            set { _sale_unit_number = value; }
        }
        private int _basic_unit_id = 0;
        /// <summary>
        /// 基本计量单位ID
        /// </summary>
        public int basic_unit_id
        {
            get { return _basic_unit_id; }
            set { _basic_unit_id = value; }
        }
        /// <summary>
        /// sku_code and is_weight are strings, so comparisons must use text such as "0" rather than
        /// the number 0.
        /// </summary>
        private string _sku_code = "0";
        /// <summary>
        /// 是否有规格 0：无 1：有
        /// </summary>
        public string sku_code
        {
            get { return _sku_code; }
            set { _sku_code = value; }
        }
        private string _is_weight = "0";
        /// <summary>
        ///前端设置是否是称重商品 10：计重 0 否
        /// </summary>
        public string is_weight
        {
            get { return _is_weight; }
            set { _is_weight = value; }
        }
    }
}
