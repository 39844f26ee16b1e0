/*
 * Takes a payment code for one order and charges it through Alipay, WeChat or a member card,
 * chosen by paytype. The owner sets the amounts, orderno and paytype before showing the window.
 * Pressing Enter in sn calls SnPayMethod to send the request and then Pay to read the reply. On
 * success the window closes, the owner's opacity goes back to 1, and ChangePayEvent carries a
 * PayModel built from the amounts; for member cards all of this happens inside SnPayMethod. An
 * on-screen keyboard in LayoutRoot fills either txtMoney or sn, as tracked by Flag.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using LitJson;
using log4net;
using Common;
using VelnoFen.BLL;
using VelnoFen.Model;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;



namespace VelnoFen
{
    /// <summary>
    /// ScorePay.xaml 的交互逻辑
    /// </summary>
    public partial class ScorePay : Window
    {

        public delegate void ChangePayHandler(PayModel paymodel);
        /// <summary>
        /// Raised once per successful charge, after Close has been called on this window.
        /// </summary>
        public event ChangePayHandler ChangePayEvent;
        public PayType paytype { get; set; }
        /// <summary>
        /// The charged amount as text; it is parsed with decimal.Parse for each PayModel and with
        /// double.Parse for WeChat, so it must be a plain number.
        /// </summary>
        public string shifu { get; set; }
        public decimal yingshou { get; set; }
        public decimal youhui { get; set; }
        public decimal moling { get; set; }
        public decimal zhekou { get; set; }
        public decimal zhaoling { get; set; }
        /// <summary>
        /// Passed to the Alipay and WeChat calls and posted to the send endpoint after a WeChat
        /// payment succeeds.
        /// </summary>
        public string orderno { get; set; }

        //标识当前TextBox,在使用键盘时识别当前为那个TextBox赋值
        //0-无  1-第一个TextBox  2-第二个TextBox
        public int Flag = 0;

        /// <summary>
        /// The window starts 400 wide with the keyboard hidden; the keyboard's own Enter button is
        /// wired to ButtonEnter_Click here.
        /// </summary>
        public ScorePay()
        {
            InitializeComponent();
            this.Width = 400;
            LayoutRoot.Visibility = System.Windows.Visibility.Hidden;
            LayoutRoot.ButtonEnter.Click += new RoutedEventHandler(ButtonEnter_Click);
        }


        #region
        /// <summary>
        /// Clicking this border closes without paying and sets the owner's opacity back to 1.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Owner.Opacity = 1;
            this.Close();
        }
        #endregion


        #region
        /// <summary>
        /// Only shows a notice; F1 in Window_KeyDown routes here as well.
        /// </summary>
        private void btnEnter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("目前未开通此功能！");
        }

        private void Pay(String result)
        {
            if (paytype == PayType.Alipay)
            {
                JsonData json = JsonMapper.ToObject(result);
                // Alipay replies are JSON and code 10000 means paid; any other code clears sn and
                // shows sub_msg.
                if (json["alipay_trade_pay_response"]["code"].ToString() == "10000")
                {
                    Owner.Opacity = 1;
                    this.Close();
                    if (ChangePayEvent != null)
                    {
                        PayModel paymodel = new PayModel();
                        paymodel.paytype = PayType.Alipay;
                        paymodel.shishou = decimal.Parse(shifu);
                        paymodel.youhui = youhui;
                        paymodel.yingshou = yingshou;
                        paymodel.zhekou = zhekou;
                        paymodel.zhaoling = zhaoling;
                        ChangePayEvent(paymodel);
                    }
                }
                else
                {
                    sn.Text = "";
                    MessageBox.Show(json["alipay_trade_pay_response"]["sub_msg"].ToString());
                }
            }
            else
            {
                // Other types get a reply split on <br> into name=value pairs read in order, so
                // err_code_des and openid are used only if they come before result_code. For
                // member cards the reply is empty, which gives one empty item that is skipped, so
                // nothing happens here.
                string[] results = Regex.Split(result, "<br>", RegexOptions.IgnoreCase);
                var errcode = string.Empty;
                var openid = string.Empty;
                foreach (var positem in results)
                {
                    if (!string.IsNullOrEmpty(positem))
                    {
                        var pos = positem.Split('=');
                        if (pos[0] == "err_code_des") errcode = pos[1];
                        if (pos[0] == "openid") openid = pos[1];
                        if (pos[0] == "result_code" && pos[1] == "SUCCESS")
                        {
                            Owner.Opacity = 1;
                            this.Close();
                            if (ChangePayEvent != null)
                            {
                                PayModel paymodel = new PayModel();
                                paymodel.paytype = PayType.WeiXin;
                                paymodel.shishou = decimal.Parse(shifu);
                                paymodel.youhui = youhui;
                                paymodel.yingshou = yingshou;
                                paymodel.zhekou = zhekou;
                                paymodel.zhaoling = zhaoling;
                                ChangePayEvent(paymodel);
                            }

                            // Body example: user_id=5&openid=o1&shifu=12.5&orderno=A1, sent with
                            // the access token; the reply is not read.
                            StringBuilder bodyfs = new StringBuilder();
                            String urlfs = Application.Current.Properties["pos_url"].ToString() + "/pos/order/send";
                            bodyfs.Clear();
                            bodyfs.Append("&openid=" + openid);
                            bodyfs.Append("&shifu=" + shifu);
                            bodyfs.Append("&orderno=" + orderno);
                            Common.StaticFunction.Request_WebClient(urlfs, "user_id=" + Application.Current.Properties["user_id"].ToString() + bodyfs, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                            // Returning stops the loop, so pairs after a successful result_code
                            // are not read.
                            return;
                        }
                        if (pos[0] == "result_code" && pos[1] == "FAIL")
                        {
                            // Clearing sn readies the field for the next code; the loop goes on
                            // through the remaining pairs.
                            sn.Text = "";
                            MessageBox.Show(errcode);
                        }
                    }
                }
            }
        }
        #endregion

        #region

        private void btnCancle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Owner.Opacity = 1;
            this.Close();
        }
        #endregion

        #region
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // txtMoney shows yingshou, but the charge uses shifu and never reads txtMoney.
            txtMoney.Text = yingshou.ToString();
            // Focus goes to sn so a code typed in and ended with Enter reaches sn_KeyDown.
            sn.Focus();
        }
        #endregion

        #region 键盘输入回车键支付时
        /// <summary>
        /// pos支付
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sn_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception from the request or from parsing the reply, such as a missing JSON key
            // or an amount that will not parse, is logged, clears sn and asks for a retry.
            try
            {
                if (e.Key == Key.Return)
                {
                    // The keyboard popup is closed before the charge runs, since the message boxes
                    // block.
                    KeyboardStart.IsOpen = false;
                    sn.Focus();
                    String retString = SnPayMethod();
                    this.Pay(retString);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("支付失败,请重新支付！", ex);
                sn.Text = "";
                MessageBox.Show("支付失败,请重新支付！");
                return;
            }
        }
        #endregion

        #region 扫码付
        /// <summary>
        /// Sends the charge request and returns the raw reply for Pay. For member cards the whole
        /// flow, ChangePayEvent included, finishes here and an empty string is returned.
        /// </summary>
        private String SnPayMethod()
        {
            // The result stays empty for member cards and unsupported types, and Pay ignores an
            // empty reply.
            String result = string.Empty;

            if (paytype == PayType.Alipay)
            {
                VelnoFen.Pay.Alipay.F2FPay alipay = new VelnoFen.Pay.Alipay.F2FPay();
                result = alipay.Alipay_RSA_Submit(orderno, sn.Text.Trim(),
                    shifu, Application.Current.Properties["shop_name"].ToString() + "商品扫码付款");
            }
            else
            {
                if (paytype == PayType.WeiXin)
                {
                    // WeChat takes the amount in cents as text: shifu 12.5 becomes 1250.
                    result = WxPayAPI.MicroPay.Run(orderno, Application.Current.Properties["shop_name"].ToString() + "商品扫码付款", (double.Parse(shifu) * 100).ToString(), sn.Text.Trim());
                }
                else if (paytype == PayType.SNPay)
                {
                    StringBuilder body = new StringBuilder();
                    String url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/cardpay";
                    body.Clear();
                    body.Append("&order_id=" + sn.Text.Trim());
                    body.Append("&shifu=" + shifu);
                    // The scanned code is sent as order_id, with user_id first and the access
                    // token.
                    string cardPayResult = Common.StaticFunction.Request_WebClient(url, "user_id=" + Application.Current.Properties["user_id"].ToString() + body, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                    JsonData cardPayJson = JsonMapper.ToObject(cardPayResult);
                    // Only returnState 1 is handled as accepted; any other state shows the low
                    // balance message.
                    if (cardPayJson["returnState"].ToString() == "1")
                    {
                        // Exactly one returnData entry is required; zero or several clears sn and
                        // asks for a new code.
                        if (cardPayJson["returnData"].Count == 1)
                        {
                            long cardno = long.Parse(cardPayJson["returnData"][0]["member_card"].ToString());
                            //更改会员卡的余额
                            VelnoFen.BLL.MemberCard bllMemberCard = new VelnoFen.BLL.MemberCard();
                            VelnoFen.Model.MemberCard model = bllMemberCard.GetModel(cardno);
                            // The local balance drops by shifu, for example 100 minus 30 leaves
                            // 70, and a type 2 record is added; if the card is not stored locally,
                            // the payment still completes below.
                            if (model != null)
                            {
                                model.money = model.money - decimal.Parse(shifu);
                                bllMemberCard.Update(model);
                                //记录日志
                                VelnoFen.BLL.MemberCardRecord bllRecord = new VelnoFen.BLL.MemberCardRecord();
                                VelnoFen.Model.MemberCardRecord record = new Model.MemberCardRecord();
                                record.cardno = cardno;
                                record.money = decimal.Parse(shifu);
                                record.type = 2;
                                record.times = DateTime.Now;
                                bllRecord.Add(record);
                            }


                            // The window closes before the message box, so the message appears
                            // after it is gone.
                            Owner.Opacity = 1;
                            this.Close();
                            MessageBox.Show("会员卡支付成功");
                            if (ChangePayEvent != null)
                            {
                                PayModel paymodel = new PayModel();
                                paymodel.paytype = PayType.SNPay;
                                paymodel.shishou = decimal.Parse(shifu);
                                paymodel.youhui = youhui;
                                paymodel.yingshou = yingshou;
                                paymodel.zhekou = zhekou;
                                paymodel.zhaoling = zhaoling;
                                // cardno is set on the PayModel only for member card payments.
                                paymodel.cardno = cardno;
                                ChangePayEvent(paymodel);
                            }
                        }
                        else
                        {
                            sn.Text = "";
                            MessageBox.Show("付款码不正确！请重试！");
                        }
                    }
                    else
                    {
                        MessageBox.Show("会员卡余额不足");
                    }
                }
                else
                {
                    MessageBox.Show("未支持此方式扫码付款！");
                }
            }

            return result;
        }
        #endregion

        #region 键盘相关的各个事件

        private void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            // Keyboard text goes back into the field chosen by Flag: 1 for txtMoney, 2 for sn.
            // With Flag 0 nothing is copied and the keyboard stays open.
            if (Flag == 1)
            {
                txtMoney.Text = LayoutRoot.input.Text;
                this.Width = 400;
                LayoutRoot.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (Flag == 2)
            {
                sn.Text = LayoutRoot.input.Text;
                this.Width = 400;
                LayoutRoot.Visibility = System.Windows.Visibility.Hidden;
            }
            Flag = 0;
        }

        /// <summary>
        /// Toggles the keyboard for txtMoney; opening it widens the window to 720, preloads the
        /// current text and puts the caret at its end.
        /// </summary>
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = System.Windows.Visibility.Hidden;
                this.Width = 400;
                txtMoney.Focus();
                Flag = 0;
            }
            else
            {
                if (string.IsNullOrEmpty(LayoutRoot.input.Text))
                {
                    LayoutRoot.input.Focus();
                }
                LayoutRoot.input.Text = txtMoney.Text;
                LayoutRoot.Visibility = System.Windows.Visibility.Visible;
                this.Width = 720;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;//光标位置
                Flag = 1;
            }
        }

        /// <summary>
        /// Same toggle for sn, using Flag 2.
        /// </summary>
        private void keyboardpadkahao_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = System.Windows.Visibility.Hidden;
                this.Width = 400;
                sn.Focus();
                Flag = 0;
            }
            else
            {
                if (string.IsNullOrEmpty(LayoutRoot.input.Text))
                {
                    LayoutRoot.input.Focus();
                }
                LayoutRoot.input.Text = sn.Text;
                LayoutRoot.Visibility = System.Windows.Visibility.Visible;
                this.Width = 720;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;//光标位置
                Flag = 2;
            }
        }

        /// <summary>
        /// F1 and Escape call the two button handlers with null sender and arguments, which those
        /// handlers do not read.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.IsKeyDown(Key.F1))
            {
                if (e.Key == Key.F1)
                {
                    btnEnter_MouseLeftButtonDown(null, null);
                }
            }
            if (e.KeyboardDevice.IsKeyDown(Key.Escape))
            {
                if (e.Key == Key.Escape)
                {
                    btnCancle_MouseLeftButtonDown(null, null);
                }
            }
        }
        #endregion
    }
}
