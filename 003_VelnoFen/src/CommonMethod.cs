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
        public static VelnoFen.Model.PosLog modelposlog = new Model.PosLog();
        public static VelnoFen.BLL.PosLog bllposlog = new BLL.PosLog();
        public static String modelposlogoperators = "";
        public static int modelposlogtype = 0;
        /// <summary>
        /// The arguments go into shared static fields that the worker reads later, so two calls
        /// close together can log the second call's values twice.
        /// </summary>
        public static void PosLogMethod(string operators, int type)
        {
            CommonMethod.modelposlogoperators = operators;
            CommonMethod.modelposlogtype = type;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(bw_DoWork);
            worker.WorkerReportsProgress = true;
            worker.RunWorkerAsync();
        }
        public static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            CommonMethod.modelposlog.action_content = CommonMethod.modelposlogoperators;
            CommonMethod.modelposlog.create_time = DateTime.Now;
            CommonMethod.modelposlog.machine_code = Common.StaticFunction.GetMachineCode();
            // The ids are read from the Application properties on the worker thread; a missing or
            // non-numeric value throws there, and the log entry is lost.
            CommonMethod.modelposlog.seller_id = int.Parse(Application.Current.Properties["seller_id"].ToString());
            CommonMethod.modelposlog.shop_id = int.Parse(Application.Current.Properties["shop_id"].ToString());
            CommonMethod.modelposlog.user_id = int.Parse(Application.Current.Properties["user_id"].ToString());
            CommonMethod.modelposlog.type = CommonMethod.modelposlogtype;
            // A single shared model object is reused for every entry, so concurrent workers write
            // over each other's fields.
            CommonMethod.modelposlog.off = 1;
            CommonMethod.bllposlog.Add(CommonMethod.modelposlog);
        }

    }
}
