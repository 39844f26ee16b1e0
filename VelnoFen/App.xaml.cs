/*
 * Starts the WPF point-of-sale client and runs a background loop that pushes locally stored
 * records to an online shop service. On startup the local data classes run their AddFiled calls
 * first. Then a copy of this program already running from the same file is brought to the front, a
 * named mutex ends this process if another one holds it, and the upload thread starts. Every 30
 * seconds that thread reads the shop URL and token from stored parameters and posts pending log
 * rows, then pending bills, marking each as sent only on a success reply. Unhandled exceptions on
 * the UI dispatcher and on other threads are logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Runtime.InteropServices;
using Common;
using VelnoFen.BLL;
using LitJson;
using System.Diagnostics;
using System.Windows.Threading;
using System.Threading;
using System.Reflection;

namespace VelnoFen
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Passed to ShowWindowAsync so the other instance's window is restored and shown.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        /// <summary>
        /// Kept in a field so the mutex object stays reachable for the life of the process; a later
        /// process that opens the same name gets createdNew false.
        /// </summary>
        private Mutex mutex;
        /// <summary>
        /// Called with -1, -1 from FulshMemor, which asks Windows to trim this process's working
        /// set.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);
        /// <summary>
        /// The handlers are registered before anything else so that failures during startup are
        /// logged.
        /// </summary>
        public App()
        {
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Creates the imglist folder under the application base directory if it is not there
            // yet.
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "imglist\\"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "imglist\\");
                }
            }
            catch (Exception ex)
            {
                // Any failure to create the folder propagates out of the constructor, so the
                // application does not start.
                throw ex;
            }
        }
        /// <summary>
        /// Order matters: the AddFiled calls run before the instance check. base.OnStartup raises
        /// the Startup event, and only after that does the mutex decide whether this process exits.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            BillInfo bi = new BillInfo();
            bi.AddFiled();
            bi.AddFiledOrder();
            SaleFlows sf = new SaleFlows();
            sf.AddFiled();
            sf.AddFiledorder();
            Payments p = new Payments();
            p.AddFiled();
            Operators op = new Operators();
            op.AddFiled();

            ItemPrice ip = new ItemPrice();
            ip.AddFiled();
            ip.AddFiledWeight();
            
            // Finding another instance only brings its window forward; this process is ended by
            // the mutex check below, not here.
            Process instance = RunningInstance();
            if (instance != null) HandleRunningInstance(instance);
            base.OnStartup(e);

            // true asks for initial ownership, so the first process holds the name and any later
            // one exits at once with code 0.
            mutex = new Mutex(true, "VelnoFen", out bool createdNew);
            if (!createdNew)
            {
                Environment.Exit(0);
            }
            // A background thread does not keep the process alive once the UI closes, so the
            // endless upload loop needs no stop signal.
            Thread thread = new Thread(new ThreadStart(UploadLoop));
            thread.IsBackground = true;
            thread.Start();
        }
        /// <summary>
        /// This handler cannot stop the process from ending; it only logs, and only when the object
        /// really is an Exception.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
                LogHelper.ErrorLog(null, (Exception)e.ExceptionObject);
        }
        public static void HandleException(Exception ex)
        {
            LogHelper.ErrorLog(null, ex);
        }
        /// <summary>
        /// Setting Handled keeps the application running after an exception on the UI thread; the
        /// error is only logged.
        /// </summary>
        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            LogHelper.ErrorLog(null, e.Exception);
        }
        /// <summary>
        /// Does the same as App_DispatcherUnhandledException: it marks the exception handled and
        /// logs it.
        /// </summary>
        void Application_Error(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            LogHelper.ErrorLog(null, e.Exception);
        }
        private void CheckAdministrator()
        {
        }
        //清除内存
        public void FulshMemor()
        {
            // The trim call is only made on the Win32NT platform.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
        }
        //SQL文本中的单引号转义
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. A null value returns null.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 上传任务线程
        /// </summary>
        private void UploadLoop()
        {
            // Runs for the life of the process. The sleep comes first, so the first upload happens
            // 30 seconds after start.
            while (true)
            {
                Thread.Sleep(30000);
                try
                {
                    // The whole pass is skipped when StaticFunction.ZXPing returns false.
                    if (StaticFunction.ZXPing())
                    {
                        SysParms sp = new SysParms();
                        Model.SysParms spmodel1 = sp.GetModel("shop_id");
                        if (spmodel1 == null)
                        {
                            // With no shop_id stored yet this pass is skipped; a later pass uploads.
                            continue;
                        }
                        string url = "http://" + sp.GetModel("shop_url").KeyValue;
                        string token = sp.GetModel("access_token").KeyValue;
                        // One try covers both regions, so an exception in the log-row loop also
                        // skips every bill in this pass.
                        try
                        {
                            #region 推本地工具任务
                            PosLog api = new PosLog();
                            // Rows with off=1 are pending. off is set to 0 before serialising, so
                            // the JSON carries 0 and Update writes that same object back. The
                            // update runs only when the reply is exactly "1"; otherwise the
                            // database row keeps off=1 and is retried on the next pass.
                            List<Model.PosLog> posLogList = api.GetModelList(" off=1");
                            for (int i = 0; i < posLogList.Count; i++)
                            {
                                posLogList[i].off = 0;
                                string data = JsonMapper.ToJson(posLogList[i]);
                                string result_d = StaticFunction.Request_WebClient(url + "/pos/order/poslogadd", "data=" + data + "&create_time=" + posLogList[i].create_time, Encoding.UTF8, token);
                                if (result_d == "1")
                                {
                                    api.Update(posLogList[i]);
                                }
                            }
                            #endregion

                            #region 推任务1，3，4，5，6
                            BillInfo billapi = new BillInfo();
                            // Only bills whose DataFlag is 1, 4, 5, 6 or 8 and whose IsSaving is
                            // still 'N' are picked up.
                            List<Model.BillInfo> billInfoList = billapi.GetModelList(" DataFlag IN (1,4,5,6,8) AND IsSaving='N'");//查询可以推得任务
                            //获取所有未推送的小票
                            for (int i = 0; i < billInfoList.Count; i++)
                            {
                                Model.BillInfo billModel = billInfoList[i];
                                // A bill that fails is logged and left unsent; the pass goes on with the next bill.
                                try
                                {
                                    BillInfo api1 = new BillInfo();
                                    SaleFlows saleapi = new SaleFlows();
                                    ItemPrice stockapi = new ItemPrice();
                                    List<goods_info> goodsInfoList = new List<goods_info>();

                                    // Collects the bill's sale lines, matched by BillNo, and turns
                                    // each into a goods_info entry.
                                    List<Model.SaleFlows> saleFlows = saleapi.GetModelList(" BillNo='" + SqlText(billModel.BillNo) + "' ");
                                    for (int j = 0; j < saleFlows.Count; j++)
                                    {
                                        Model.SaleFlows modelSaleFlows = saleFlows[j];
                                        goods_info goodsInfo = new goods_info();
                                        //查询线下系统中的商品是否在线上系统中比如扫基本条码  这样会找不到商品
                                        Model.ItemPrice stockmodel = stockapi.GetModel(modelSaleFlows.TenantId, int.Parse(modelSaleFlows.ItemId.ToString()), int.Parse(modelSaleFlows.Specification));
                                        // When a stock record is found, its sale, cost and vip
                                        // prices are copied as well. Otherwise the entry carries
                                        // only the sale line's own values.
                                        if (stockmodel != null)
                                        {
                                            goodsInfo.sale_price = stockmodel.sale_price;
                                            goodsInfo.cost_price = stockmodel.cost_price;
                                            goodsInfo.vip_price = stockmodel.vip_price;
                                            goodsInfo.goods_id = modelSaleFlows.ItemId;
                                            //调用线上方法默认扫描商品条码过来   有可能是扫描货号不是条码
                                            goodsInfo.goods_qty = modelSaleFlows.SaleQty;
                                            goodsInfo.sale_unit_id = long.Parse(modelSaleFlows.Specification);
                                            //判断折扣
                                            goodsInfo.discount_price = decimal.Parse(modelSaleFlows.DeductValue.ToString());
                                            goodsInfo.sale_unit_name = modelSaleFlows.UnitName;
                                            goodsInfo.SalePrice = modelSaleFlows.SalePrice;
                                            //503手机用
                                            goodsInfo.isScan = modelSaleFlows.ColorSizeNo;
                                            goodsInfoList.Add(goodsInfo);
                                        }
                                        else
                                        {
                                            //线下商品直接推
                                            goodsInfo.goods_id = modelSaleFlows.ItemId;
                                            goodsInfo.goods_qty = modelSaleFlows.SaleQty;
                                            goodsInfo.sale_unit_id = long.Parse(modelSaleFlows.Specification);
                                            goodsInfo.discount_price = decimal.Parse(modelSaleFlows.DeductValue.ToString());
                                            goodsInfo.sale_unit_name = modelSaleFlows.UnitName;
                                            goodsInfo.SalePrice = modelSaleFlows.SalePrice;
                                            goodsInfo.isScan = modelSaleFlows.ColorSizeNo;
                                            goodsInfoList.Add(goodsInfo);
                                        }
                                    }
                                    orderClass gcOrderClass = new orderClass();
                                    //---------------------------------推任务二
                                    gcOrderClass.customer_id = 0;
                                    // The total reduction is the discount plus the rounding
                                    // amount. For example, ZheKou 5 and MoLing 0.3 give
                                    // down_amount 5.3.
                                    gcOrderClass.down_amount = decimal.Parse(billModel.ZheKou.ToString()) + decimal.Parse(billModel.MoLing.ToString());
                                    gcOrderClass.amount = decimal.Parse(billModel.YingShou.ToString());
                                    gcOrderClass.small_amount = decimal.Parse(billModel.MoLing.ToString());
                                    gcOrderClass.goods_info = goodsInfoList;
                                    gcOrderClass.order_id = billModel.BillNo;
                                    gcOrderClass.order_type = 16;//默认16 零售
                                    payInfo payInfo = new payInfo();
                                    // Maps the bill-level SaleWay (0 to 7) to pay_type. Any other
                                    // value leaves pay_type unset.
                                    switch (billModel.SaleWay)
                                    {
                                        case 0:
                                            payInfo.pay_type = 4;//现金
                                            break;
                                        case 1:
                                            payInfo.pay_type = 1;//微信
                                            break;
                                        case 2:
                                            payInfo.pay_type = 2;//支付宝
                                            break;
                                        case 3:
                                            payInfo.pay_type = 8;//富基
                                            break;
                                        case 4:
                                            payInfo.pay_type = 16;//银行卡
                                            break;
                                        case 5:
                                            payInfo.pay_type = 32;//积分
                                            break;
                                        case 6:
                                            payInfo.pay_type = 64;//储值
                                            break;
                                        case 7:
                                            payInfo.pay_type = 128;//其他
                                            break;
                                    }
                                    payInfo.pay_price = billModel.SaleMoney;
                                    payInfo.pay_code = billModel.CategoryCode;
                                    payInfo.pay_remark = billModel.CategoryName;
                                    // An empty card number sends 0; any other value must parse as a
                                    // long or this bill is skipped.
                                    payInfo.member_card = billModel.MemberCardNo == "" ? 0 : long.Parse(billModel.MemberCardNo);
                                    List<payInfo> payInfoList = new List<payInfo>();
                                    OffPayFlows payapi = new OffPayFlows();
                                    // Pay flows are matched on their PaymentName column against
                                    // the bill number.
                                    List<Model.OffPayFlows> payModelList = payapi.GetModelList(" PaymentName ='" + SqlText(billModel.BillNo) + "'");
                                    for (int j = 0; j < payModelList.Count; j++)
                                    {
                                        payInfo pinfo = new payInfo();
                                        // A card number that is null, empty or "0" is sent as 0.
                                        // Any other value must parse as a long, or the bill is
                                        // skipped.
                                        if (string.IsNullOrEmpty(payModelList[j].PayCardNo) || payModelList[j].PayCardNo == "0")//判断是否有会员卡
                                        {
                                            pinfo.member_card = 0;
                                        }
                                        else
                                        {
                                            pinfo.member_card = long.Parse(payModelList[j].PayCardNo);
                                        }
                                        pinfo.pay_price = decimal.Parse(payModelList[j].PayAmt.ToString());
                                        // "Card" and "SNPay" both map to 8. Only the default
                                        // branch, type 128, fills pay_code and pay_remark, taking
                                        // them from the flow's code and memo.
                                        switch (payModelList[j].PaymentCode)
                                        {
                                            case "Xianjin":
                                                pinfo.pay_type = 4;//现金
                                                break;
                                            case "WeiXin":
                                                pinfo.pay_type = 1;//微信
                                                break;
                                            case "Alipay":
                                                pinfo.pay_type = 2;//支付宝
                                                break;
                                            case "Card":
                                                pinfo.pay_type = 8;//富基
                                                break;
                                            case "SNPay":
                                                pinfo.pay_type = 8;//富基
                                                break;
                                            case "BankCard":
                                                pinfo.pay_type = 16;//银行卡
                                                break;
                                            case "AccountPaid":
                                                pinfo.pay_type = 32;//积分
                                                break;
                                            case "Others":
                                                pinfo.pay_type = 64;//储值
                                                break;
                                            default:
                                                pinfo.pay_type = 128;//其他
                                                pinfo.pay_code = payModelList[j].PaymentCode.ToString();
                                                pinfo.pay_remark = payModelList[j].Memo.ToString();

                                                break;
                                        }
                                        payInfoList.Add(pinfo);
                                    }
                                    // The bill-level payInfo is sent only when the bill has no pay
                                    // flow rows. Its pay_type is still used for the change row and
                                    // for DataFlag 5 posts.
                                    if (payModelList.Count == 0)
                                    {
                                        payInfoList.Add(payInfo);
                                    }
                                    // Change is sent as a negative payment row. For example,
                                    // ZhaoLing 2.5 adds a row with pay_price -2.5.
                                    if (billModel.ZhaoLing > 0)
                                    {
                                        //20160407修改针对支持新会员卡1.7版本部分挂账和分券找零的情况
                                        if (billModel.SourceBillNo.Length > 3)
                                        {
                                            payInfo payInfo1 = new payInfo();
                                            payInfo1.pay_price = -billModel.ZhaoLing;
                                            payInfo1.pay_type = payInfo.pay_type;
                                            payInfo1.pay_code = billModel.CategoryCode;
                                            payInfo1.pay_remark = billModel.CategoryName;
                                            payInfoList.Add(payInfo1);
                                        }
                                        else
                                        {
                                            payInfo payInfo1 = new payInfo();
                                            payInfo1.pay_price = -billModel.ZhaoLing;
                                            payInfo1.pay_type = 0;
                                            payInfo1.pay_code = billModel.CategoryCode;
                                            payInfo1.pay_remark = billModel.CategoryName;
                                            payInfoList.Add(payInfo1);
                                        }
                                    }
                                    gcOrderClass.pay_info = payInfoList;
                                    gcOrderClass.user_id = billModel.OperId.ToString();
                                    string orderUrl = "";
                                    // DataFlag chooses the endpoint: 4, 5 and 6 have their own
                                    // endpoints and also replace user_id; 1 and 8 go to
                                    // createorder.
                                    if (billModel.DataFlag == 4)//退款
                                    {
                                        // For a refund with exactly one pay row, that row's price
                                        // is overwritten with amount minus down_amount. For
                                        // example, 100 minus 5.3 gives 94.7.
                                        if (gcOrderClass.pay_info.Count == 1)
                                        {
                                            gcOrderClass.pay_info[0].pay_price = gcOrderClass.amount - gcOrderClass.down_amount;
                                        }
                                        // If user_id is missing from the application properties,
                                        // ToString throws here and the bill is skipped by the
                                        // catch below.
                                        gcOrderClass.user_id = Application.Current.Properties["user_id"].ToString();
                                        orderUrl = url + "/pos/order/addrefundorder";
                                    }
                                    else if (billModel.DataFlag == 6)
                                    {
                                        gcOrderClass.user_id = Application.Current.Properties["user_id"].ToString();
                                        orderUrl = url + "/pos/stock/lossadd";
                                    }
                                    else if (billModel.DataFlag == 5)
                                    {
                                        gcOrderClass.user_id = Application.Current.Properties["user_id"].ToString();
                                        orderUrl = url + "/pos/order/refund";
                                    }
                                    else
                                    {
                                        orderUrl = url + "/pos/order/createorder";
                                    }
                                    string orderJson = JsonMapper.ToJson(gcOrderClass);
                                    // The data field starts with "&data=" so it can be appended
                                    // straight after the other form fields in the posts below.
                                    StringBuilder data = new StringBuilder();
                                    data.Clear();
                                    data.Append("&data=" + orderJson);
                                    LogHelper.WriteLog("JSON数据：" + orderJson);
                                    string result_d = "";
                                    // Every branch posts only when the bill has goods lines.
                                    // Otherwise result_d stays empty, IsSaving stays 'N', and the
                                    // bill is picked up again on every pass.
                                    if (billModel.DataFlag == 6)
                                    {
                                        //盘亏改销售方式
                                        if (gcOrderClass.goods_info.Count > 0)
                                        {
                                            result_d = StaticFunction.Request_WebClient(orderUrl, "vipprice=" + billModel.Scheme + data + "&create_time=" + billModel.addTime, Encoding.UTF8, token);
                                        }

                                    }
                                    else if (billModel.DataFlag == 5)
                                    {
                                        if (gcOrderClass.goods_info.Count > 0)
                                        {
                                            // DataFlag 5 posts only these form fields; the order
                                            // JSON built above is logged but not sent.
                                            result_d = StaticFunction.Request_WebClient(orderUrl, "pay_type=" + payInfo.pay_type
                                                + "&order_id=" + billModel.BillNo
                                                + "&pay_account=" + billModel.SaleMoney
                                                + "&user_id=" + Application.Current.Properties["user_id"].ToString()
                                                + "&create_time=" + billModel.addTime, Encoding.UTF8, token);
                                        }
                                    }
                                    else
                                    {
                                        if (gcOrderClass.goods_info.Count > 0)
                                        {
                                            result_d = StaticFunction.Request_WebClient(orderUrl, "vipprice=" + billModel.Scheme + "&SourceBillNo=" + billModel.SourceBillNo + data + "&create_time=" + billModel.addTime, Encoding.UTF8, token);
                                        }
                                    }
                                    // A non-empty reply is parsed as JSON. A reply that is not
                                    // JSON, or has no returnState, throws and is logged by the
                                    // catch below.
                                    if (result_d != "")
                                    {
                                        JsonData jd = JsonMapper.ToObject(result_d);
                                        if (jd["returnState"].ToString() == "1")
                                        {
                                            //修改未推状态
                                            billModel.IsSaving = "Y";
                                            // IsSaving 'Y' takes the bill out of the pending
                                            // query, so it is not sent again.
                                            api1.Update(billModel);
                                        }
                                        else
                                        {
                                            LogHelper.WriteLog("线上任务出错！" + result_d);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs the failure with the bill number; that bill stays
                                    // pending for the next pass.
                                    LogHelper.ErrorLog("线上任务出错！" + billModel.BillNo, ex);
                                }
                            }
                            #endregion
                        }
                        catch (Exception e)
                        {
                            LogHelper.ErrorLog("线上任务出错！", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catches failures outside the inner try, such as a missing shop_url or
                    // access_token, so the loop keeps running.
                    LogHelper.ErrorLog("线上推任务出现异常！", e);
                }
                // Trims memory after each pass. A pass ended by the continue above skips this
                // call.
                FulshMemor();
            }
        }
        private void OnInit()
        {
        }
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            base.OnSessionEnding(e);
        }
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
        }
        /// <summary>
        /// With no stored seller_id the app opens Authorization.xaml; otherwise it opens
        /// Login.xaml.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            SysParms api = new SysParms();
            if (api.GetModel("seller_id") == null)
            {
                CheckAdministrator();
                Application.Current.StartupUri = new System.Uri("Authorization.xaml", UriKind.Relative);
            }
            else
            {
                CheckAdministrator();
                Application.Current.StartupUri = new System.Uri("Login.xaml", UriKind.Relative);
            }
            FulshMemor();
        }
        /// <summary>
        /// Looks for another process with the same name that runs from this program's file.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // Forward slashes in this assembly's path become backslashes before the
                    // ordinal string comparison with the other process's main module path, so only
                    // a process started from the same file matches.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") ==
                      process.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }
            // null means no other process with this name runs from the same file.
            return null;
        }

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Restores the other instance's main window, then asks Windows to bring it to the
        /// foreground.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}
