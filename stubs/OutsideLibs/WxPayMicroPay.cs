// Stand-in for the WeChat Pay micropay sample (WxPayAPI.MicroPay.Run). There is no payment service:
// every call answers unpaid, in the "key=value<br>" form the program parses (err_code_des before result_code).
// Only a test's own call may set NextReply, which the next Run returns once instead.
namespace WxPayAPI
{
    public static class MicroPay
    {
        /// <summary>下一次 Run 返回的文字（只供测试设置），用过即清空</summary>
        public static string NextReply;

        public static string Run(string out_trade_no, string body, string total_fee, string auth_code)
        {
            string reply = NextReply;
            NextReply = null;
            if (reply != null) return reply;
            return "return_code=SUCCESS<br>return_msg=OK<br>err_code=PAYERROR<br>"
                + "err_code_des=未收款：微信支付服务未接入<br>result_code=FAIL<br>";
        }
    }
}
