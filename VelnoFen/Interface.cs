namespace VelnoFen
{
    /// <summary>
    /// 已路由DaTa数据的事件委托
    /// </summary>
    public delegate void NotifyEventHandler(Data data);

    /// <summary>
    /// 发送指令接口
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// ref lets the implementation replace the array, not just fill it.
        /// </summary>
        void SetCommand(int FunctionCode, ref byte[] Data);
    }
    /// <summary>
    /// 接收数据接口
    /// </summary>
    public interface IReceive
    {
        /// <summary>
        /// ref lets the implementation hand back a new array of any length.
        /// </summary>
        void ReceiveData(ref byte[] Result);
    }
    /// <summary>
    /// 发送数据接口
    /// </summary>
    public interface ISend
    {
        void SendData(string sd);
    }
    /// <summary>
    /// 数据的接收模式
    /// </summary>
    public enum ReceiveMode
    {
        /// <summary>
        /// 按字符方式
        /// </summary>
        Character,
        /// <summary>
        /// 按十六进制方式
        /// </summary>
        Hex,
        /// <summary>
        /// 按十进制方式
        /// </summary>
        Decimal,
        /// <summary>
        /// 按八进制方式
        /// </summary>
        Octal,
        /// <summary>
        /// 按二进制方式
        /// </summary>
        Binary
    }
    /// <summary>
    /// 数据的发送模式
    /// </summary>
    public enum SendMode
    {
        /// <summary>
        /// 按字符方式
        /// </summary>
        Character,
        /// <summary>
        /// 按十六进制方式
        /// </summary>
        Hex
    }
}
