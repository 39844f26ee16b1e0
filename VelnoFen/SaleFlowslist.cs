/*
 * Property-only row for one sold item: its code, name, prices, quantity, deduction and discount
 * text; it has no logic of its own.
 */
namespace VelnoFen
{
    /// <summary>
    /// 查交易明细中的一行商品（orders.xaml 的 goodslist 按属性名绑定）
    /// </summary>
    public class SaleFlowslist
    {
        public int RowNo { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public decimal OriginalPrice { get; set; }
        public decimal SalePrice { get; set; }
        public decimal SaleMoney { get; set; }
        public decimal DeductValue { get; set; }
        public decimal SaleQty { get; set; }
        public string ZheKou { get; set; }
    }
}
