// Stand-in for the POSPrinter receipt printer helper (ZebraPrintHelper and its enums, GetPrinterInfo).
// There is no printer: PrintCommand writes each job's text, as given, to its own file under
// <program folder>/receipts/, so a receipt can be read after a sale or a reprint.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace POSPrinter
{
    public enum DeviceType
    {
        SerialPort,
        SERIAL,
        Receipt58Series
    }

    public enum ProgrammingLanguage
    {
        EPL2,
        ESC,
        Normal
    }

    public static class GetPrinterInfo
    {
        public static string GetDefaultPrinterName()
        {
            return "receipts";
        }
    }

    public static class ZebraPrintHelper
    {
        private static int jobCount;

        public static DeviceType PrinterType { get; set; }
        public static ProgrammingLanguage PrinterProgrammingLanguage { get; set; }
        public static string PrinterName { get; set; }

        /// <summary>
        /// 打印一单：把文字原样写进 receipts 文件夹的一个新文件
        /// </summary>
        public static bool PrintCommand(string cmd)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "receipts");
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref jobCount) + ".txt");
                File.WriteAllText(file, cmd ?? "", new UTF8Encoding(false));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
