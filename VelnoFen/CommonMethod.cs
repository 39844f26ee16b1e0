using System;
using System.Windows;
using Microsoft.Win32;
using System.Security.Cryptography;
using LitJson;
using Common;
using System.Web;
using System.ComponentModel;
using System.Net.NetworkInformation;


namespace VelnoFen
{
    /// <summary>
    /// Writes POS operation logs on a background thread.
    /// </summary>
    public static class CommonMethod
    {
        public static VelnoFen.BLL.PosLog bllposlog = new BLL.PosLog();
        /// <summary>
        /// Each call hands its own arguments to its worker, which logs them in a new model; a
        /// failed entry is written to the error log.
        /// </summary>
        public static void PosLogMethod(string actionContent, int type)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bw_DoWork);
            worker.RunWorkerCompleted += (s, e) => { if (e.Error != null) LogHelper.ErrorLog("操作日志写入失败：" + actionContent, e.Error); };
            worker.WorkerReportsProgress = true;
            worker.RunWorkerAsync(new object[] { actionContent, type });
        }
        public static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            VelnoFen.Model.PosLog modelposlog = new Model.PosLog();
            modelposlog.action_content = (string)args[0];
            modelposlog.create_time = DateTime.Now;
            modelposlog.machine_code = Common.StaticFunction.GetMachineCode();
            // The ids are read from the Application properties on the worker thread; a missing or
            // non-numeric value throws there and is written to the error log.
            modelposlog.seller_id = int.Parse(Application.Current.Properties["seller_id"].ToString());
            modelposlog.shop_id = int.Parse(Application.Current.Properties["shop_id"].ToString());
            modelposlog.user_id = int.Parse(Application.Current.Properties["user_id"].ToString());
            modelposlog.type = (int)args[1];
            modelposlog.off = 1;
            CommonMethod.bllposlog.Add(modelposlog);
        }

    }
}
