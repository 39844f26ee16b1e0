using Com.Alipay.Business;
using Com.Alipay.Domain;

namespace Com.Alipay
{
    /// <summary>
    /// AlipayMonitor: Alipay中台监控工具.
    /// </summary>
    public interface IAlipayMonitor
    {
        /// <summary>
        /// 做好门店中台监控埋点和上报(Alipay服务端)
        /// </summary>
        /// <param name="builder">监控构造器builder</param>
        /// <returns>中台监控上报结果</returns>
        AlipayF2FMonitorResult mcloudMonitor(AlipayMonitorContentBuilder builder);
    }
}
