namespace VelnoFen
{
    /// <summary>
    /// 购物车中的一行商品（Main.goodslistview 的项，Main.xaml 按属性名绑定）
    /// </summary>
    public class Goodslist
    {
        /// <summary>
        /// 商品资料
        /// </summary>
        public Model.Items Item { get; set; }
        /// <summary>
        /// 行号
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ShortName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Num { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal SalePrice { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }
        /// <summary>
        /// 金额（本行合计）
        /// </summary>
        public decimal Count { get; set; }
        /// <summary>
        /// 折扣（写入 SaleFlows.ZheKou）
        /// </summary>
        public string ZheKou { get; set; }
        /// <summary>
        /// 是否扫码加入（写入 SaleFlows.ColorSizeNo）
        /// </summary>
        public int isScan { get; set; }
    }
}
