/*
 * Asks for a store manager's account and password, then posts a member card recharge or deduction
 * to the server. The caller sets cardno, money, songmoney and type before showing the window. The
 * credentials are checked locally through IsManager before any network call. Only after the server
 * reports success does the window write a local card record, close, and raise RechargeEvent(true).
 * Application.Current.Properties must already hold pos_url, user_id, access_token and seller_id.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Common;
using LitJson;

namespace VelnoFen
{
    /// <summary>
    /// 店长密码验证：验证通过后向服务端提交会员卡充值（或扣钱）
    /// </summary>
    public partial class MangerPass : Window
    {
        /// <summary>
        /// 充值完成后通知打开本窗口的充值窗口
        /// </summary>
        public delegate void RechargeHandler(bool flag);
        /// <summary>
        /// Raised only with true, after the server accepted the recharge and the local record was
        /// written; cancel and failure paths never raise it.
        /// </summary>
        public event RechargeHandler RechargeEvent;
        /// <summary>
        /// 会员卡号
        /// </summary>
        public long cardno;
        /// <summary>
        /// 充值金额，扣钱时为负数
        /// </summary>
        public decimal money;
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal songmoney;
        /// <summary>
        /// 付款方式（服务端 pay_type）：1 微信，2 支付宝，4 现金，8 其他
        /// </summary>
        public int type;

        public MangerPass()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the account box so the manager can type at once.
            managerCode.Focus();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter and Escape reuse the button handlers, which ignore sender and e, so null
                // is passed for both.
                btnEnter_Click(null, null);
            }
            else if (e.Key == Key.Escape)
            {
                btnCancle_Click(null, null);
            }
        }

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            // Relies on the caller having set Owner, whose opacity is put back to fully visible.
            this.Owner.Opacity = 1;
            this.Close();
        }

        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            // Only the account is trimmed; spaces in the password count as characters.
            if (string.IsNullOrEmpty(managerCode.Text.Trim()) || string.IsNullOrEmpty(managerPwd.Password))
            {
                MessageBox.Show("请输入店长账号和密码！");
                return;
            }
            if (!IsManager(managerCode.Text.Trim(), managerPwd.Password))
            {
                // On a wrong login the password is cleared but the account is kept, so it can be
                // retyped.
                managerPwd.Password = "";
                MessageBox.Show("店长账号或密码错误！");
                return;
            }
            try
            {
                string url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/recharge";
                // InvariantCulture keeps '.' as the decimal point on any machine culture: card
                // 123, money 50.5, songmoney 5 and type 4 give
                // "...&member_card=123&money=50.5&songmoney=5&pay_type=4".
                string body = "user_id=" + Application.Current.Properties["user_id"].ToString()
                    + "&member_card=" + cardno
                    + "&money=" + money.ToString(CultureInfo.InvariantCulture)
                    + "&songmoney=" + songmoney.ToString(CultureInfo.InvariantCulture)
                    + "&pay_type=" + type;
                string result = StaticFunction.Request_WebClient(url, body, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                JsonData json = JsonMapper.ToObject(result);
                // Any returnState other than "1" shows the server's error_msg and returns, so
                // nothing is written locally.
                if (json["returnState"].ToString() != "1")
                {
                    MessageBox.Show(json["returnData"]["error_msg"].ToString());
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception lands here, including a parse error or a missing JSON key, and is
                // shown as a network timeout; the window stays open for a retry.
                LogHelper.ErrorLog("会员卡充值出错", ex);
                MessageBox.Show("网络超时请重试！");
                return;
            }
            //记录会员卡储值变动：type 3 为充值（扣钱时金额为负）
            Model.MemberCardRecord record = new Model.MemberCardRecord();
            record.cardno = cardno;
            // Stores paid plus bonus amounts together: money 100 with songmoney 20 records 120,
            // and a deduction of -30 with no bonus records -30.
            record.money = money + songmoney;
            record.type = 3;
            record.times = DateTime.Now;
            new BLL.MemberCardRecord().Add(record);

            // The window is closed before the event fires, so the handler runs after it is gone.
            this.Close();
            if (RechargeEvent != null)
            {
                RechargeEvent(true);
            }
        }

        /// <summary>
        /// 本地收银员中是否有此店长：EmployeeId 为 0 的是店长（同步时由 is_manager 得出），
        /// 密码按 resetPwd 保存
        /// </summary>
        private static bool IsManager(string code, string password)
        {
            string sellerId = Application.Current.Properties["seller_id"].ToString();
            // The typed password is turned into a sign salted with the seller id and compared in
            // that form, matching how operator passwords are stored.
            string pwdSign = StaticFunction.resetPwd(password, sellerId);
            return new BLL.Operators().ExistsManager(code, pwdSign, long.Parse(sellerId));
        }
    }
}
