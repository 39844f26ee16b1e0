using System.Collections.Generic;

namespace VelnoFen.Model
{
    /// <summary>
    /// Not marked Serializable, unlike the offline record classes. payMoneys has no initializer and
    /// is null on a new instance, so check it before iterating or adding.
    /// </summary>
    public  class PayInfos
    {
        /// <summary>
        /// 支付方式集合
        /// </summary>
        public List<PayMoney> payMoneys { get; set; }
        /// <summary>
        ///  实收金额
        /// </summary>
        public decimal shishou { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayType paytype { get; set; }
       
        /// <summary>
        /// 优惠
        /// </summary>
        public decimal youhui { get; set; }
        /// <summary>
        /// 应收
        /// </summary>
        public decimal yingshou { get; set; }
        /// <summary>
        /// 抹零
        /// </summary>
        public decimal moling { get; set; }
        /// <summary>
        /// 找零
        /// </summary>
        public decimal zhaoling { get; set; }

        /// <summary>
        /// 会员折扣
        /// </summary>
        public decimal zhekou { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string payCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 支付情况
        /// </summary>
        public string PayContent { get; set; }

        /// <summary>
        /// Sets nothing: the decimal amounts start at 0, the strings and the list at null, and
        /// paytype at its type's default.
        /// </summary>
        public PayInfos() { }
    }
    /// <summary>
    /// 支付方式
    /// </summary>
    public class PayMoney
    {
        /// <summary>
        /// 支方式
        /// </summary>
        public PayType PayType { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Money { get; set; }
        /// <summary>
        /// 卡卷号
        /// </summary>
        public string CardNo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 支付情况
        /// </summary>
        public string PayContent { get; set; }
        /// <summary>
        /// 支付编码
        /// </summary>
        public string PayCode { get; set; }
        /// <summary>
        /// Money starts at 0 and the string fields at null. No field is checked when set.
        /// </summary>
        public PayMoney()
        { }
    }
}
