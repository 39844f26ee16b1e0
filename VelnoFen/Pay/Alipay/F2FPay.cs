/*
 * Submits an Alipay barcode payment, reading the app id, merchant private key and Alipay public
 * key from local SysParms and passing them with the order fields to the payment helper.
 */
namespace VelnoFen.Pay.Alipay
{
    /// <summary>
    /// 支付宝当面付（条码支付），使用同步保存在 SysParms 中的 alipay_* 参数
    /// </summary>
    public class F2FPay
    {
        /// <summary>
        /// 发起条码支付，返回支付宝的应答（alipay_trade_pay_response JSON）
        /// </summary>
        public string Alipay_RSA_Submit(string out_trade_no, string auth_code, string total_amount, string subject)
        {
            return global::Com.Alipay.F2FPayStandIn.TradePay(GetParm("alipay_app_id"), GetParm("alipay_merchant_private_key"),
                GetParm("alipay_public_key"), out_trade_no, auth_code, total_amount, subject);
        }

        private static string GetParm(string keyId)
        {
            VelnoFen.Model.SysParms parm = new VelnoFen.BLL.SysParms().GetModel(keyId);
            // A missing parameter becomes an empty string, not null, so the payment call still
            // goes ahead.
            return parm == null ? "" : parm.KeyValue;
        }
    }
}
