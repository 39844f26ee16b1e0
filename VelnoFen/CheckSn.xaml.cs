/*
 * Takes an order number that is scanned, typed or entered on an on-screen keypad, posts it to the
 * POS server to mark the order as picked up, and on success prints a receipt and closes. The Enter
 * key and the confirm button (also reached by F1) both go through checkSN, but only the confirm
 * path raises loaddataEvent. sn_TextChanged keeps the box to digits only by restoring lastSnText.
 * Showing the keypad panel widens the window from 400 to 720, and hiding it narrows it back. Every
 * close path resets Owner.Opacity, so Owner must be set, and checkSN reads several
 * Application.Current.Properties keys.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using LitJson;
using Common;
using System.Web;
using System.Text.RegularExpressions;

namespace VelnoFen
{
    /// <summary>
    /// CheckSn.xaml 的交互逻辑
    /// </summary>
    public partial class CheckSn : Window
    {
        /// <summary>
        /// Signature for loaddataEvent; the only flag value this class passes is 1.
        /// </summary>
        public delegate void loaddata(int flag);
        public event loaddata loaddataEvent;//声明一个事件
        #region 成员
        /// <summary>
        /// Last content of sn that was all digits or empty, which sn_TextChanged puts back when an
        /// edit adds any other character.
        /// </summary>
        public string lastSnText = "";
        #endregion

        /// <summary>
        /// The window starts at the narrow 400 width with the keypad hidden, and the keypad's own
        /// Enter button is wired up here.
        /// </summary>
        public CheckSn()
        {
            InitializeComponent();
            this.Width = 400;
            this.LayoutRoot.Visibility = Visibility.Hidden;
            this.LayoutRoot.ButtonEnter.Click += ButtonEnter_Click;
        }
        #region  窗体事件

        /// <summary>
        /// Clicking the border closes the dialog the same way cancel does.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Owner.Opacity = 1;
            this.Close();
        }

        #endregion

        /// <summary>
        /// F1 also calls this with null arguments, which it never reads. loaddataEvent(1) fires
        /// after checkSN returns, whether the check succeeded, was rejected or failed.
        /// </summary>
        private void btnEnter_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.checkSN(sn.Text.Trim());
            this.loaddataEvent(1);

        }
        /// <summary>
        /// 核销订单
        /// </summary>
        /// <param name="sn"></param>
        private void checkSN(string sn)
        {
            //判断是否为数字
            if (!String.IsNullOrEmpty(this.sn.Text.Trim()))
            {
                // The text box is checked rather than the parameter, but every caller passes
                // sn.Text.Trim(), so both hold the same value. "12a" is rejected here, while empty
                // input falls through to the check below.
                if (!Regex.IsMatch(this.sn.Text.Trim(), "^[0-9]+$"))//判断是否为整数
                {
                    MessageBox.Show("扫码格式有误请检测！");
                    return;
                }
            }           
            // A network failure is reported as a timeout; any other exception, such as a missing
            // JSON key, a parse failure or a print error, is logged and shown as it is.
            try
            {
                if (String.IsNullOrEmpty(sn))
                {
                    MessageBox.Show("请扫码或输入核销订单号");
                    return;
                }
                // sn has already passed the digits-only check, so it cannot add separators to this
                // form-encoded body.
                string url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/checkordersn";
                string parameters = "user_id=" + Application.Current.Properties["user_id"].ToString() + "&order_id=" + sn;
                string result = StaticFunction.Request_WebClient(url, parameters, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                // Any returnState other than "1" goes to the error branch, which reads
                // returnData.error_msg.
                JsonData json = JsonMapper.ToObject(result);
                if (json["returnState"].ToString() == "1")//核销成功
                {
                    //打小票
                    StringBuilder h1 = new StringBuilder();
                    h1.Append(Application.Current.Properties["seller_name"].ToString() + "\r\n");
                    h1.Append(string.Format("核销小票:{0}\r\n", sn));
                    // The order's details sit under returnData keyed by the order number itself. A
                    // missing key throws and ends in the catch below.
                    h1.Append(string.Format("下单时间:{0}\r\n", json["returnData"][sn]["create_time"].ToString()));
                    h1.Append(string.Format("取货门店:{0}\r\n", json["returnData"][sn]["deliver_address"]["shop_name"].ToString()));
                    // The two address parts are joined with no separator.
                    h1.Append(string.Format("门店地址:{0}\r\n", json["returnData"][sn]["deliver_address"]["shop_address1"].ToString() + json["returnData"][sn]["deliver_address"]["shop_address2"].ToString()));//门店地址
                    h1.Append(string.Format("联系电话:{0}\r\n", json["returnData"][sn]["deliver_address"]["services_tel"].ToString()));
                    h1.Append(string.Format("预约提货时间:{0}\r\n", json["returnData"][sn]["deliver_address"]["ziti_time"].ToString()));
                    h1.Append(string.Format("操作员:{0}\r\n", Application.Current.Properties["username"].ToString()));
                    h1.Append("--------------------------------\r\n");
                    h1.Append("品名  原价  售价  数量  金额\r\n");
                    // Each item prints as two lines: the name with its unit in brackets, then four
                    // values under the header above.
                    for (int i = 0; i < json["returnData"][sn]["orderlist"].Count; i++)
                    {
                        h1.Append(string.Format("{0}\r\n", json["returnData"][sn]["orderlist"][i]["goods_name"].ToString() + "(" + json["returnData"][sn]["orderlist"][i]["sale_unit_name"].ToString() + ")"));
                        // The values appear in the header's column order: sale_sale_price as the
                        // original price, then sale_price, goods_qty and order_amount.
                        h1.Append(string.Format("  {0} {1} {2} {3}\r\n", json["returnData"][sn]["orderlist"][i]["sale_sale_price"].ToString(), json["returnData"][sn]["orderlist"][i]["sale_price"].ToString(), json["returnData"][sn]["orderlist"][i]["goods_qty"].ToString(), json["returnData"][sn]["orderlist"][i]["order_amount"].ToString()));
                    }
                    h1.Append("--------------------------------\r\n");
                    h1.Append("合计                   " + json["returnData"][sn]["amount"].ToString() + "元\r\n");

                    h1.Append("--------------------------------\r\n");
                    //1-微信；2-支付宝；8-会员卡
                    switch (json["returnData"][sn]["pay_type"].ToString())
                    {
                        case "1":
                            h1.Append(string.Format("支付方式:{0}\r\n", "微信"));
                            break;
                        case "2":
                            h1.Append(string.Format("支付方式:{0}\r\n", "支付宝"));
                            break;
                        case "8":
                            h1.Append(string.Format("支付方式:{0}\r\n", "会员卡"));
                            break;
                    }
                    // end_amount is the amount received, amount is the amount due and down_amount
                    // is the discount.
                    h1.Append(string.Format("实收:{0}元\r\n", json["returnData"][sn]["end_amount"].ToString()));
                    h1.Append(string.Format("应收:{0}元\r\n", json["returnData"][sn]["amount"].ToString()));
                    h1.Append(string.Format("优惠:{0}元\r\n", json["returnData"][sn]["down_amount"].ToString()));
                    h1.Append(string.Format("取货人姓名:{0}\r\n", json["returnData"][sn]["deliver_address"]["deliver_name"].ToString()));
                    h1.Append(string.Format("取货人电话:{0}\r\n", json["returnData"][sn]["deliver_address"]["contact_mobile"].ToString()));
                    // The pickup time is the local clock at print time, not a value from the
                    // server.
                    h1.Append(string.Format("取货时间:{0}\r\n", System.DateTime.Now.ToString()));
                    h1.Append(string.Format("核销状态:{0}\r\n", "已提货"));
                    h1.Append("--------------------------------\r\n");
                    h1.Append("请妥善保留小票以保障您的权益\r\n");
                    h1.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                    h1.Append(string.Format("  　{0}　\r\n\r\n\r\n", "送货电话" + Application.Current.Properties["shop_tel"].ToString()));
                    // The printer is set up again on every receipt, as serial port with EPL2 on
                    // the system default printer, before the whole text is sent at once.
                    POSPrinter.ZebraPrintHelper.PrinterType = POSPrinter.DeviceType.SerialPort;
                    POSPrinter.ZebraPrintHelper.PrinterProgrammingLanguage = POSPrinter.ProgrammingLanguage.EPL2;
                    POSPrinter.ZebraPrintHelper.PrinterName = POSPrinter.GetPrinterInfo.GetDefaultPrinterName();
                    POSPrinter.ZebraPrintHelper.PrintCommand(h1.ToString());
                    // The dialog closes before the success message, so the message shows over the
                    // owner.
                    this.Owner.Opacity = 1;
                    this.Close();
                    MessageBox.Show("核销成功");
                }
                else
                {
                    MessageBox.Show(json["returnData"]["error_msg"].ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("核销订单异常超时", ex);
                MessageBox.Show(ex is System.Net.WebException ? "网络超时请重试！" : "核销订单出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Escape also reaches this handler through Window_KeyDown.
        /// </summary>
        private void btnCancle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Owner.Opacity = 1;
            this.Close();
        }


        /// <summary>
        /// Focus starts in the box so that scanner input lands there directly.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            sn.Focus();
        }

        private void sn_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            // Enter closes the KeyboardStart popup and runs the check, but does not raise
            // loaddataEvent.
            if (e.Key == Key.Return)
            {
                this.KeyboardStart.IsOpen = false;
                this.checkSN(sn.Text.Trim());
            }
        }

        private void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            // Assigning sn triggers sn_TextChanged, so keypad text with non-digits is replaced by
            // the last valid value.
            this.sn.Text = this.LayoutRoot.input.Text;
            this.LayoutRoot.Visibility = Visibility.Hidden;
            this.Width = 400;
        }
        /// <summary>
        /// 键盘显示按钮单机事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the keypad. For example, with sn "123", opening copies "123" into the keypad
            // input, widens to 720 and puts the caret at 3.
            if (this.LayoutRoot.IsVisible)
            {
                this.LayoutRoot.Visibility = Visibility.Hidden;
                this.Width = 400;
                this.sn.Focus();
            }
            else
            {
                // Focus moves to the keypad input only if it was empty before the copy from sn
                // below.
                if (String.IsNullOrEmpty(this.LayoutRoot.input.Text))
                {
                    this.LayoutRoot.input.Focus();
                }
                this.LayoutRoot.input.Text = this.sn.Text;
                this.LayoutRoot.Visibility = Visibility.Visible;
                this.Width = 720;
                this.LayoutRoot.input.SelectionStart = this.LayoutRoot.input.Text.Length;
            }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Both the key state and e.Key must be F1 before confirming.
            if (e.KeyboardDevice.IsKeyDown(Key.F1))
            {
                if (e.Key == Key.F1)
                {
                    this.btnEnter_MouseLeftButtonDown(null, null);
                }
            }
            if (e.KeyboardDevice.IsKeyDown(Key.Escape))
            {
                if (e.Key == Key.Escape)
                {
                    this.btnCancle_MouseLeftButtonDown(null, null);
                }
            }
        }

        private void sn_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string restoreText = "";
            // For example, lastSnText "12" and a typed "12a" fail the match, so "12" is restored
            // with the caret at 2.
            if (Regex.IsMatch(sn.Text, "^[0-9]+$") || string.IsNullOrEmpty(sn.Text))
            {
                lastSnText = sn.Text;
            }
            else
            {
                // The last valid text is saved first, because setting "" re-enters this handler
                // and resets lastSnText to "". The restored digits then pass on re-entry.
                restoreText = lastSnText;
                sn.Text = "";
                sn.Text = restoreText;
                sn.SelectionStart = sn.Text.Length;
            }
        }
    }
}
