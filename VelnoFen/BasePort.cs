/*
 * Assembles frames from a serial device: a start byte opens a frame buffer, later bytes are
 * appended, and a CR or LF closes it by writing CR LF after the payload. The port is built from
 * the setting fields in the constructor and rebuilt by ReloadSet, and both attach sp_DataReceived,
 * which drives the parser state held in Start, End and offset. Callers open and close the port and
 * read the current frame through GetReadData.
 */
using System;
using System.IO.Ports;


namespace VelnoFen
{
    public abstract class BasePort
    {
        private const byte StartF = 0x3A;
        private const byte EndF1 = 0X0D;
        private const byte EndF2 = 0X0A;
        /// <summary>
        /// Frame buffer length; AppendByte writes no further than index 1021, so the two closing
        /// bytes still fit at 1022 and 1023.
        /// </summary>
        private const int ReadDataCount = 1024;

        #region 成员变量
        /// <summary>
        /// Start means a frame is open and takes payload; End means its terminator was already
        /// written, so a repeated CR or LF adds nothing.
        /// </summary>
        private bool Start = false;
        private bool End = false;
        /// <summary>
        /// Next write index in ReadData; it is 1 right after a start byte.
        /// </summary>
        private int offset = 0;

        private byte[] ReadData = new byte[ReadDataCount];

        /// <summary>
        /// Defaults used by the constructor: COM1, 9600 baud, 8 data bits, no parity, one stop bit.
        /// </summary>
        private int baudRate = 9600;
        private int dataBits = 8;
        private StopBits stopBits = StopBits.One;
        private string portName = "COM1";
        private Parity parity = Parity.None;

        /// <summary>
        /// ReloadSet replaces this instance, so a reference saved by a derived class would still
        /// point at the old port.
        /// </summary>
        protected SerialPort sp;

        #endregion 成员变量

        #region 属性


        /// <summary>
        /// The setters only store values; the port picks them up when ReloadSet builds a new one.
        /// </summary>
        public int _BaudRate
        {
            get { return this.baudRate; }
            set { this.baudRate = value; }
        }

        public int _DataBits
        {
            get { return this.dataBits; }
            set { this.dataBits = value; }
        }

        public StopBits _StopBits
        {
            get { return this.stopBits; }
            set { this.stopBits = value; }
        }

        public string _PortName
        {
            get { return this.portName; }
            set { this.portName = value; }
        }

        public Parity _Parity
        {
            get { return this.parity; }
            set { this.parity = value; }
        }

        /// <summary>
        /// Returns the buffer the handler writes into, not a copy; a new start byte replaces it
        /// with a fresh array, so a reference held from before keeps the earlier frame.
        /// </summary>
        public byte[] GetReadData
        {
            get { return this.ReadData; }
        }

        #endregion 属性

        #region 构造函数

        /// <summary>
        /// Subscribing here lets bytes be parsed as soon as Open succeeds.
        /// </summary>
        public BasePort()
        {
            //设置串口参数
            sp = new SerialPort(portName, baudRate, this.parity, dataBits, stopBits);

            //订阅接收数据事件
            sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
        }
        #endregion 构造函数

        #region 方法

        /// <summary>
        /// 重新加载配置
        /// </summary>
        public void ReloadSet()
        {
            // Settings changed through the properties take effect only here, and the new port
            // starts closed, so Open has to be called afterwards.
            this.sp = new SerialPort(portName, baudRate, this.parity, dataBits, stopBits);
            sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
        }


        /// <summary>
        /// 串口接收数据事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads every byte waiting in the buffer, each through the same checks, so bytes
            // before a start byte are dropped and a terminator in a burst still closes the frame.
            do
            {
                // SerialPort raises the handler on a secondary thread; the loop runs again while
                // bytes remain buffered, so a burst is parsed in one call.
                byte data = (byte)sp.ReadByte();
                if (data == StartF)
                {
                    Start = true;
                    End = false;
                    ReadData = null;
                    ReadData = new byte[ReadDataCount];
                    ReadData[0] = StartF;
                    // Example: start, 0x31, 0x32, CR, LF leaves ReadData as start, 0x31, 0x32, CR,
                    // LF with offset 4, and the LF itself only sees End already set.
                    offset = 1;
                }
                else if (data == EndF1 || data == EndF2)
                {
                    // CR LF is written once per frame, even when no start byte was seen, at
                    // whatever offset was left; the second byte of a CRLF pair is ignored.
                    if (!End && offset >= 0 && offset + 1 < ReadDataCount)
                    {
                        ReadData[offset] = EndF1;
                        offset++;
                        ReadData[offset] = EndF2;
                    }
                    End = true;
                    Start = false;
                }
                else if (Start == true && End == false)
                {
                    AppendByte(data);
                }
            }
            while (sp.BytesToRead > 0);
        }

        /// <summary>
        /// 写入一个字节，帧超出缓冲区长度时丢弃该帧
        /// </summary>
        /// <param name="value"></param>
        private void AppendByte(byte value)
        {
            // Example: at offset 1022 the byte is dropped and Start is cleared, so the rest of the
            // frame is skipped, yet the next terminator still writes CR LF at 1022 and 1023.
            if (Start && offset >= 0 && offset < ReadDataCount - 2)
            {
                ReadData[offset] = value;
                offset++;
            }
            else
            {
                Start = false;
            }
        }


        /// <summary>
        /// 打开设备
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // Returns true if the port was already open or opens now; any failure of
            // SerialPort.Open surfaces as a new plain Exception, so false is never returned.
            bool flag = false;
            if (!sp.IsOpen)
            {
                try
                {
                    sp.Open();
                    flag = true;
                }
                catch
                {
                    throw new Exception();
                }
            }
            else flag = true;

            return flag;
        }


        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Mirrors Open: true if the port was already closed or closes now, otherwise a new
            // plain Exception is thrown.
            bool flag = false;
            if (sp.IsOpen)
            {
                try
                {
                    sp.Close();
                    flag = true;
                }
                catch
                {
                    throw new Exception();
                }
            }
            else flag = true;

            return flag;
        }
        #endregion 方法
    }
}
