namespace VelnoFen
{
    /// <summary>
    /// NotifyEventHandler（Interface.cs）传递的数据
    /// </summary>
    public class Data
    {
    }
}
