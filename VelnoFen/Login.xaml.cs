/*
 * Signs a cashier in, first against the local operator table and, if that gives no single match,
 * against the online shop server. A click starts a BackgroundWorker whose DoWork reads the fields
 * through the Dispatcher and calls UpdateData, which fills Application.Current.Properties with
 * shop settings from SysParms and removes them again on a failed attempt. RunWorkerCompleted
 * treats a present "seller_id" property as success: it opens Main, starts the shared sync timer
 * once, remembers the user name and closes the window. A popup lists earlier user names read
 * through Utilities, and the heading text comes from system parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VelnoFen.Keyboard;
using Common;
using System.Net.NetworkInformation;
using VelnoFen.BLL;
using System.ComponentModel;
using System.Windows.Threading;
using LitJson;
using System.Text;
using VelnoFen.Model;
using System.IO;

using System.Timers;

namespace VelnoFen
{
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            // The Logoico folder sits under the application base directory; a failure to create it
            // is only reported, and construction carries on.
            string path = AppDomain.CurrentDomain.BaseDirectory + "Logoico";
            try
            {
                //判断文件夹是否存在
                if (!Directory.Exists(path))
                    //创建
                    Directory.CreateDirectory(path);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }

            Refs();
        }
        /// <summary>
        /// Any exception from a lookup, including a missing parameter whose KeyValue cannot be
        /// read, counts as an empty string. Only when is_pos_extension is exactly "1" is the
        /// pos_word_logo text shown, blank if empty; any other value shows the fixed product name.
        /// </summary>
        public void Refs()
        {
            VelnoFen.BLL.SysParms sp = new VelnoFen.BLL.SysParms();
            string value;
            string posExtension;

            try
            {
                value = sp.GetModel("pos_word_logo").KeyValue;

            }
            catch (Exception)
            {
                value = "";
            }
            try
            {
                posExtension = sp.GetModel("is_pos_extension").KeyValue;

            }
            catch (Exception)
            {
                posExtension = "";
            }
            if(posExtension=="1" )
            {
                if (value == "")
                {
                    LoginText.Text = "";
                }
                else
                {
                    LoginText.Text = value;
                }
            }
            else
            {
                LoginText.Text = "云果OS";
            }
        }
        private void username_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The placeholder text is cleared on the first press only; any other text is left for
            // editing.
            if (username.Text == "请输入账号")
            {
                username.Text = "";
                this.Focus();
            }
        }

        private void min_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void close_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Runs on a worker thread, so the controls are read and the button disabled through a
        /// synchronous Dispatcher.Invoke; name and pwd are therefore filled before UpdateData runs.
        /// The user name is trimmed, the password is not.
        /// </summary>
        private void bgLogin_DoWork(object sender, DoWorkEventArgs e)
        {
            String name = "";
            String pwd = "";

            this.Dispatcher.Invoke(new Action(delegate
            {
                logintext.Content = "正在登录";
                login.IsEnabled = false;

                name = username.Text.Trim();
                pwd = password.Password;
            }));
            UpdateData(name, pwd);
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling backslashes and single quotes:
        /// O'Brien becomes O''Brien and a\b becomes a\\b. Null is returned unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void UpdateData(string name, string pwd)
        {
            String username = name;
            String password = pwd;

            // An empty name or password stops here without touching the application properties.
            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(password))
            {
                MessageBox.Show("账号密码不能为空");
            }
            else
            {
                VelnoFen.BLL.Operators bll = new VelnoFen.BLL.Operators();
                VelnoFen.BLL.SysParms sm = new VelnoFen.BLL.SysParms();
                VelnoFen.Model.SysParms sp = sm.GetModel("seller_id");
                // A missing seller_id parameter means the machine has not been authorised, and
                // nothing is logged in.
                if (sp == null)
                {

                    System.Windows.MessageBox.Show("登录前请先进行授权机器操作！");
                }

                else
                {
                    // Two derived forms of the password: pwdSign, built with the seller id, is
                    // what the local table stores and is compared against; pwdMd5 is what the
                    // online login receives.
                    string pwdSign = Common.StaticFunction.resetPwd(password, sp.KeyValue); //重制密码算法
                    string pwdMd5 = Common.StaticFunction.MD5Pwd(password);

                    VelnoFen.Model.SysParms shopid = sm.GetModel("shop_id");
                    VelnoFen.Model.SysParms access_token = sm.GetModel("access_token");
                    VelnoFen.Model.SysParms machine_no = sm.GetModel("machine_no");
                    // Clearing first drops every key left by an earlier login, such as username,
                    // password and user_id, before the shop settings are added again; Add would
                    // throw on a key that already exists.
                    Application.Current.Properties.Clear();
                    Application.Current.Properties.Add("pos_url", "http://" + sm.GetModel("shop_url").KeyValue);
                    Application.Current.Properties.Add("seller_id", sp.KeyValue);
                    Application.Current.Properties.Add("shop_id", shopid.KeyValue);
                    Application.Current.Properties.Add("port_name", StaticFunction.port_name);//打印机端口
                    Application.Current.Properties.Add("seller_name", sm.GetModel("seller_name").KeyValue);//店铺名称
                    Application.Current.Properties.Add("shop_name", sm.GetModel("shop_name").KeyValue);//门店名称
                    Application.Current.Properties.Add("shop_tel", sm.GetModel("services_tel").KeyValue);//电话号码

                    Application.Current.Properties.Add("access_token", access_token.KeyValue);
                    Application.Current.Properties.Add("machine_no", machine_no.KeyValue);

                    // Counts operators whose code, signed password, tenant and branch all match;
                    // TenantId and BranchId are placed unquoted. Only a count of exactly 1 is a
                    // local login, so 0 or 2 matches both fall through to the online check.
                    int matchCount = bll.GetRecordCount(" Code='" + SqlQuote(username) + "' and Password='" + SqlQuote(pwdSign) + "' and TenantId=" + sp.KeyValue + " and BranchId=" + shopid.KeyValue);

                    //本地登录判断
                    if (!(matchCount == 1))
                    {
                        //判断当前是否可以访问线上
                        if (StaticFunction.ZXPing())
                        {
                            // The online login posts username, MD5 password and machine code as a
                            // form body with the stored access token, and expects JSON with a
                            // "state" field and an "info" object or message.
                            try
                            {
                                StringBuilder strBuilder = new StringBuilder();

                                string url = Application.Current.Properties["pos_url"].ToString() + "/pos/login/login";
                                strBuilder.Clear();

                                strBuilder.Append("username=" + username);
                                strBuilder.Append("&password=" + pwdMd5);
                                strBuilder.Append("&machinecode=" + StaticFunction.GetMachineCode());//机器码

                                string rst = StaticFunction.Request_WebClient(url, strBuilder.ToString(), Encoding.UTF8, access_token.KeyValue);
                                JsonData jd = JsonMapper.ToObject(rst);
                                // "state" equal to "1" is success; then info carries user_id,
                                // nick_name, shop_id, seller_id and employee_name, all read as
                                // strings and converted.
                                if (jd["state"].ToString() == "1")
                                {
                                    Application.Current.Properties.Add("username", username);
                                    // The plain password kept here is what LockScreen compares
                                    // against when unlocking.
                                    Application.Current.Properties.Add("password", password);
                                    Application.Current.Properties.Add("user_id", jd["info"]["user_id"].ToString());
                                    VelnoFen.Model.Operators op = new VelnoFen.Model.Operators();
                                    // The server's user_id decides between updating the existing
                                    // local operator and adding a new one; both store pwdSign, so
                                    // the next login with the same password can succeed locally.
                                    if (bll.Exists(Convert.ToInt64(jd["info"]["user_id"].ToString())))
                                    {

                                        op.Id = Convert.ToInt64(jd["info"]["user_id"].ToString());
                                        op.Code = jd["info"]["nick_name"].ToString();
                                        op.Password = pwdSign;
                                        op.BranchId = Convert.ToInt64(jd["info"]["shop_id"].ToString());
                                        op.TenantId = Convert.ToInt64(jd["info"]["seller_id"].ToString());
                                        op.Name = jd["info"]["employee_name"].ToString();
                                        op.EmployeeId = bll.GetModel(op.Id).EmployeeId;//店长标志按同步所存，登录不改
                                        op.BranchCode = username;
                                        op.TenantCode = username;
                                        op.Status = "89";
                                        op.IsCashier = "1";
                                        // PosGrant takes the seller id through int.Parse, so a
                                        // value beyond the int range throws and ends in the catch
                                        // below with a login failure message.
                                        op.PosGrant = int.Parse(jd["info"]["seller_id"].ToString());
                                        op.DiscountLimit = 100;
                                        op.DiscountAmount = 0;
                                        op.LoginTime = DateTime.Now;
                                        bll.Update(op);
                                    }
                                    else
                                    {
                                        op.Id = Convert.ToInt64(jd["info"]["user_id"].ToString());
                                        op.Code = jd["info"]["nick_name"].ToString();
                                        op.Password = pwdSign;
                                        op.BranchId = Convert.ToInt64(jd["info"]["shop_id"].ToString());
                                        op.TenantId = Convert.ToInt64(jd["info"]["seller_id"].ToString());
                                        op.Name = jd["info"]["employee_name"].ToString();
                                        op.EmployeeId = 1;//非店长，店长标志由同步写入
                                        op.BranchCode = username;
                                        op.TenantCode = username;
                                        op.Status = "89";
                                        op.IsCashier = "1";
                                        op.PosGrant = int.Parse(jd["info"]["seller_id"].ToString());
                                        op.DiscountLimit = 100;
                                        op.DiscountAmount = 0;
                                        op.LoginTime = DateTime.Now;
                                        bll.Add(op);
                                    }
                                }

                                else
                                {
                                    // On a rejected login the server's info text is shown, the
                                    // password box is cleared on the UI thread, and the shop keys
                                    // are removed so that RunWorkerCompleted sees no seller_id and
                                    // keeps the window open.
                                    MessageBox.Show(jd["info"].ToString());

                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        this.password.Clear();
                                    }));

                                    Application.Current.Properties.Remove("pos_url");
                                    Application.Current.Properties.Remove("seller_id");
                                    Application.Current.Properties.Remove("shop_id");
                                    Application.Current.Properties.Remove("port_name");//打印机端口
                                    Application.Current.Properties.Remove("seller_name");//店铺名称
                                    Application.Current.Properties.Remove("shop_name");//门店名称
                                    Application.Current.Properties.Remove("shop_tel");//电话
                                    Application.Current.Properties.Remove("access_token");
                                    Application.Current.Properties.Remove("machine_no");
                                }

                            }
                            catch (Exception ex)
                            {
                                // A WebException is reported as a timeout; any other exception,
                                // including a missing JSON field or a failed conversion, shows its
                                // own message. The same keys are removed.
                                MessageBox.Show(ex is System.Net.WebException ? "访问线上超时，请重试！" : "登录失败：" + ex.Message);
                                Application.Current.Properties.Remove("pos_url");
                                Application.Current.Properties.Remove("seller_id");
                                Application.Current.Properties.Remove("shop_id");
                                Application.Current.Properties.Remove("port_name");//打印机端口
                                Application.Current.Properties.Remove("seller_name");//店铺名称
                                Application.Current.Properties.Remove("shop_name");//门店名称
                                Application.Current.Properties.Remove("shop_tel");
                                Application.Current.Properties.Remove("access_token");
                                Application.Current.Properties.Remove("machine_no");

                            }
                        }

                        else
                        {
                            // No local match and no network: the attempt fails without asking the
                            // server.
                            MessageBox.Show("账号或者密码错误，尝试访问线上未联网！");
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                this.password.Clear();
                            }));
                            Application.Current.Properties.Remove("pos_url");
                            Application.Current.Properties.Remove("seller_id");
                            Application.Current.Properties.Remove("shop_id");
                            Application.Current.Properties.Remove("port_name");//打印机端口
                            Application.Current.Properties.Remove("seller_name");//店铺名称
                            Application.Current.Properties.Remove("shop_name");//门店名称
                            Application.Current.Properties.Remove("shop_tel");//电话
                            Application.Current.Properties.Remove("access_token");
                            Application.Current.Properties.Remove("machine_no");
                        }

                    }
                    else
                    {

                        // Local success takes the first operator with this code and tenant;
                        // user_id here holds the record's Id, whereas the online path stores it as
                        // a string.
                        VelnoFen.Model.Operators localOperator = bll.GetModelList(" code='" + SqlQuote(username) + "' and TenantId=" + Application.Current.Properties["seller_id"].ToString())[0];
                        Application.Current.Properties.Add("username", username);
                        Application.Current.Properties.Add("password", password);
                        Application.Current.Properties.Add("user_id", localOperator.Id);
                    }
                }

            }

        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, the UI thread here, so the
        /// Invoke below runs at once. The login button is re-enabled on every outcome.
        /// </summary>
        private void bgLogin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (TouchScreenKeyboard._InstanceObject != null)
            {
                TouchScreenKeyboard._InstanceObject.Close();
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                logintext.Content = "登录";
                login.IsEnabled = true;

                // A present seller_id is taken as success; the failed online and offline paths in
                // UpdateData remove it, so the window then stays open.
                if (Application.Current.Properties["seller_id"] != null)
                {
                    Main win = Main.GetInstance();
                    win.Show();
                    // 增量同步：每 3 分钟拉一次 /pos/updatelog/uplist（商品、价格、收银员等改动），
                    // 间隔够短能及时看到后台改价，又不会频繁占用收银机网络；只启动一次
                    if (tmr == null)
                    {
                        // 3 * 60 * 1000 = 180000 ms, restarting itself after each tick. The timer
                        // is static and created only once per process, so later logins reuse it,
                        // and its Elapsed handler runs on a thread-pool thread.
                        tmr = new System.Timers.Timer(3 * 60 * 1000);
                        tmr.Elapsed += tmr_Elapsed;
                        tmr.AutoReset = true;
                        tmr.Start();
                    }

                    // Each successful user name is appended to the history once; names already
                    // present, after removing duplicates, are not written again.
                    List<string> userNames = Utilities.Read().Distinct().ToList<string>();
                    if (!userNames.Contains(username.Text))
                    {
                        Utilities.Write(username.Text);
                    }
                    Close();
                }
            }));
        }

        private void login_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // A fresh worker per attempt; DoWork disables the login button, and RunWorkerCompleted
            // enables it again.
            BackgroundWorker bgLogin = new BackgroundWorker();
            bgLogin.WorkerReportsProgress = true;
            bgLogin.DoWork += new DoWorkEventHandler(bgLogin_DoWork);
            bgLogin.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgLogin_RunWorkerCompleted);
            bgLogin.RunWorkerAsync();
        }

        private void keyboard_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.username.Focus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The update check runs only when the online ping succeeds; the remembered user names
            // load either way.
            if (StaticFunction.ZXPing())
            {

                //判断是否可以访问线上版本
                Ezhu.AutoUpdater.Updater.CheckUpdateStatus();

            }
            SetUserName();
        }

        public void SetUserName()
        {
            // The list is rebuilt from the stored history, with duplicates and null or empty
            // entries left out.
            this.usernmaelistitem.Items.Clear();
            List<string> userNames = Utilities.Read().Distinct().ToList<string>();
            for (int i = 0; i <= userNames.Count - 1; i++)
            {
                if (userNames[i] != null && userNames[i] != "")
                {
                    this.usernmaelistitem.Items.Add(userNames[i]);

                }


            }
        }

        //登录窗口关闭后仍由静态字段持有，计时器不会被回收
        private static System.Timers.Timer tmr;
        private static void tmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick, every three minutes, calls Synchronous.State from the timer thread.
            Synchronous.State();

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void password_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box starts the same background login as clicking the login
            // control.
            if (e.Key == Key.Return)
            {
                login_MouseLeftButtonDown(null, null);
            }

        }

        private void jianPan_Click(object sender, RoutedEventArgs e)
        {
            this.username.Focus();
        }

        private void username_MouseEnter(object sender, MouseEventArgs e)
        {
            List<string> data = Utilities.Read();
            // The history popup opens only when the stored list is non-empty and its first entry
            // is not blank.
            if (data.Count > 0 && data[0] != "")
            {
                popup.IsOpen = true;
            }
            else
            {
                popup.IsOpen = false;
            }
        }

        private void usernmae_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Picking a remembered name fills the user name box, trimmed, and closes the popup.
            String text = (sender as ListBox).SelectedItem.ToString();
            username.Text = text.Trim();
            popup.IsOpen = false;
        }

        private void popup_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over the popup keeps it open and leaving it closes it, while leaving the
            // user name box does nothing.
            popup.IsOpen = true;
        }

        private void username_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void popup_MouseLeave(object sender, MouseEventArgs e)
        {
            popup.IsOpen = false;
        }
    }
}
