using System.Collections.Generic;

namespace VelnoFen
{
    /// <summary>
    /// 上传到 /pos/order/createorder 的订单（JsonMapper.ToJson，成员名即服务端收到的字段名）
    /// </summary>
    public class orderClass
    {
        public long customer_id;
        /// <summary>
        /// 优惠（折扣 + 抹零）
        /// </summary>
        public decimal down_amount;
        /// <summary>
        /// 应收
        /// </summary>
        public decimal amount;
        /// <summary>
        /// 抹零
        /// </summary>
        public decimal small_amount;
        public List<goods_info> goods_info;
        public string order_id;
        /// <summary>
        /// 16 零售
        /// </summary>
        public int order_type;
        public List<payInfo> pay_info;
        public string user_id;
    }

    /// <summary>
    /// 订单中的一行商品
    /// </summary>
    public class goods_info
    {
        public long goods_id;
        public decimal goods_qty;
        public long sale_unit_id;
        public decimal discount_price;
        public string sale_unit_name;
        public decimal SalePrice;
        public string isScan;
        public decimal sale_price;
        public decimal cost_price;
        public decimal vip_price;
    }

    /// <summary>
    /// 订单中的一笔付款
    /// </summary>
    public class payInfo
    {
        /// <summary>
        /// 服务端付款方式：4 现金，1 微信，2 支付宝，8 会员卡，16 银行卡，32 赊欠/积分，64 储值，128 其他，0 找零
        /// </summary>
        public int pay_type;
        public decimal pay_price;
        public string pay_code;
        public string pay_remark;
        public long member_card;
    }
}
