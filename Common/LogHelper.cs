/*
 * Appends timestamped INFO and ERROR lines to a per-day file under Log in the program directory,
 * serialising writers in this process with one lock and discarding any write failure.
 */
using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// 日志帮助类：写入程序目录下 Log\yyyy-MM-dd.log（每天一个文件）
    /// </summary>
    public static class LogHelper
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 写入普通日志
        /// </summary>
        public static void WriteLog(string info)
        {
            Write("INFO  " + info);
        }

        /// <summary>
        /// 写入错误日志（info 可以为 null）
        /// </summary>
        public static void ErrorLog(string info, Exception ex)
        {
            // A null ex adds nothing after the newline; a non-null one adds its ToString,
            // including the stack trace.
            Write("ERROR " + info + Environment.NewLine + ex);
        }

        private static void Write(string text)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                // The lock orders writers within this process only, not other programs that open
                // the same file.
                lock (locker)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
                }
            }
            catch
            {
                // 日志写不进去时不影响程序运行
            }
        }
    }
}
