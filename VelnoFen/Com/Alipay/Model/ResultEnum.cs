namespace Com.Alipay.Model
{
    /**
     * 结果状态枚举
     * */
    public enum ResultEnum
    {
        /// <summary>调用成功</summary>
        SUCCESS = 0,
        /// <summary>调用失败</summary>
        FAILED = 1,
        /// <summary>未知,需要确认</summary>
        UNKNOWN = 2
    }
}
