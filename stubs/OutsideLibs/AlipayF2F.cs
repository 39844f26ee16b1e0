// Stand-in for the Alipay face-to-face pay SDK: the trade pay call that VelnoFen.Pay.Alipay.F2FPay makes,
// and the two types named by the program's Com/Alipay/IAlipayMonitor.cs (nothing calls that interface).
// There is no payment service: TradePay answers unpaid, as alipay_trade_pay_response JSON with a code
// other than "10000". Only a test's own call may set NextReply, which the next TradePay returns once instead.
namespace Com.Alipay
{
    public static class F2FPayStandIn
    {
        /// <summary>下一次 TradePay 返回的 JSON（只供测试设置），用过即清空</summary>
        public static string NextReply;

        public static string TradePay(string appId, string privateKey, string alipayPublicKey,
            string outTradeNo, string authCode, string totalAmount, string subject)
        {
            string reply = NextReply;
            NextReply = null;
            if (reply != null) return reply;
            return "{\"alipay_trade_pay_response\":{\"code\":\"40004\",\"msg\":\"Business Failed\","
                + "\"sub_code\":\"ACQ.PAYMENT_FAIL\",\"sub_msg\":\"未收款：支付宝支付服务未接入\"}}";
        }
    }
}

namespace Com.Alipay.Business
{
    public class AlipayF2FMonitorResult
    {
    }
}

namespace Com.Alipay.Domain
{
    public class AlipayMonitorContentBuilder
    {
    }
}
