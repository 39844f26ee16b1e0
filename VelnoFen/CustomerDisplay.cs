using System.Text;

namespace VelnoFen
{
    /// <summary>
    /// 顾客显示屏（串口 LED 客显）：常见客显的指令集——ESC @ 初始化，CLR(0x0C) 清屏，
    /// ESC s n 点亮提示灯（'0' 全灭、'1' 单价、'2' 总计、'3' 收款、'4' 找零），ESC Q A 数字 CR 显示数字
    /// </summary>
    public class CustomerDisplay : BasePort, ISend
    {
        public CustomerDisplay(string portName)
        {
            _PortName = portName;
            // 客显出厂波特率多为 2400
            _BaudRate = 2400;
            ReloadSet();
        }

        public void SendData(string sd)
        {
            byte[] data = Encoding.ASCII.GetBytes(sd);
            sp.Write(data, 0, data.Length);
        }

        /// <summary>
        /// 点亮 light 对应的提示灯并显示 value；light 为 '0' 时清屏
        /// </summary>
        public void Show(char light, string value)
        {
            if (light == '0')
            {
                SendData("\x1B@\x0C\x1Bs0");
                return;
            }
            SendData("\x1Bs" + light + "\x1BQA" + value + "\r");
        }
    }
}
