/*
 * Collects a recharge amount and a bonus amount for the card in cardno, then hands them to a
 * MangerPass dialog that performs the charge. Button captions and keyboard shortcuts come from the
 * 充值 element of key.xml beside the executable, which is read in the constructor and again on every
 * key press. Each of the four submit handlers checks both amounts against the same pattern and
 * opens MangerPass modally with its own type code. Each handler listens for the dialog's
 * RechargeEvent, and on success this window raises its own RechargeEvent and closes. An on-screen
 * keypad in LayoutRoot can edit either amount, with Flag recording which one, while the
 * TextChanged handlers keep both fields to digits and one dot.
 */
using LitJson;
using Model;
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace VelnoFen
{
    /// <summary>
    /// Recharge.xaml 的交互逻辑
    /// </summary>
    public partial class Recharge : Window
    {
        public Recharge()
        {
            InitializeComponent();  
            // Width 400 is the layout with the keypad hidden; the keypad handlers switch between
            // 400 and 720 as LayoutRoot is hidden or shown.
            this.Width =400;
            LayoutRoot.Visibility = Visibility.Collapsed;
            // The keypad's confirm button is wired here in code, so ButtonEnter_Click copies
            // keypad text into the field chosen by Flag.
            LayoutRoot.ButtonEnter.Click += new RoutedEventHandler(ButtonEnter_Click);

       
            XmlDocument xmlDoc = new XmlDocument();
            String ConfigPath = AppDomain.CurrentDomain.BaseDirectory + "key.xml";

            // Without key.xml the captions keep whatever the markup gave them.
            if (File.Exists(ConfigPath))
            {            
                xmlDoc.Load(ConfigPath);
                if (xmlDoc != null)
                {
                    // Every 充值 element in the file is visited, so if there is more than one, a
                    // later element's captions overwrite the earlier ones.
                    XmlNodeList nodeList = xmlDoc.SelectNodes("//充值");

                    foreach (XmlElement xe1 in nodeList)//读取节点数据
                    {
                        // Each 充值 element needs 现金, 支付宝 and 微信 children:
                        // GetElementsByTagName(...)[0] is null when one is missing, and reading
                        // its InnerText then throws. An empty child leaves its caption unchanged.
                        if ((xe1.GetElementsByTagName("现金")[0].InnerText) != "")
                        {
                            xianjin.Content = "现金 " + xe1.GetElementsByTagName("现金")[0].InnerText;
                        }

                        if ((xe1.GetElementsByTagName("支付宝")[0].InnerText) != "")
                        {
                            alipay.Content = "支付宝 " + xe1.GetElementsByTagName("支付宝")[0].InnerText;
                            // A 支付宝 text of three or more characters shrinks that caption's font
                            // to 16; a one- or two-character text keeps the markup size.
                            if (xe1.GetElementsByTagName("支付宝")[0].InnerText.Length >= 3)
                            {
                                alipay.FontSize = 16;
                            }
                        }

                        if ((xe1.GetElementsByTagName("微信")[0].InnerText) != "")
                        {
                            weixin.Content = "微信 " + xe1.GetElementsByTagName("微信")[0].InnerText;
                        }
                    }

              }
          }
         
        }
        /// <summary>
        /// Signature for RechargeEvent; Mangerpass_RechargeEvent only ever raises it with true.
        /// </summary>
        public delegate void RechargeHandler(bool result);
        /// <summary>
        /// Backing delegate for the explicit event accessors below; it stays null until a
        /// subscriber is added.
        /// </summary>
        private RechargeHandler rechargeHandler;
        public event RechargeHandler RechargeEvent
        {

            add { rechargeHandler += value; }
            remove { rechargeHandler -= value; }

        }
        /// <summary>
        /// Closing path for the border click and for Escape in Window_KeyDown. The owner's opacity
        /// is reset before closing, so Owner must be set or this line throws.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Owner.Opacity = 1;
            Close();
        }
        /// <summary>
        /// Card number set by the caller before any submit; each submit handler copies it into
        /// MangerPass.cardno.
        /// </summary>
        public long cardno {
            get { return cardNO; }
            set { cardNO = value; }
        }
        private long cardNO;
        /// <summary>
        /// Submit handler for the 现金 shortcut, which Window_KeyDown calls with null arguments;
        /// neither argument is read. The checks run in order and the first failure shows its
        /// message and stops: empty amount, then amount format, then bonus format.
        /// </summary>
        private void btnEnter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(money.Text.Trim()))
            {
                MessageBox.Show("充值金额不能为空！");
            }
            else if (!Regex.IsMatch(money.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                // Reached when the amount fails the pattern: an integer part of 0 or of 1 to 10
                // digits without a leading zero, then optionally a bare dot or a dot with one or
                // two digits. "12.50" and "12." pass; "012", "12.345" and "1,000" fail.
                MessageBox.Show("充值金额格式不对！");
            }
            else if (!Regex.IsMatch(songmoney.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                // The bonus is never checked for emptiness on its own; an empty bonus fails the
                // pattern, which needs at least one digit, and lands here.
                MessageBox.Show("赠送金额格式不对！");
            }
            else
            {
                // MangerPass carries out the charge; this window only passes it the card, amounts
                // and type code and then waits for its RechargeEvent.
                MangerPass M = new MangerPass();
                M.cardno = cardno;
                M.RechargeEvent += Mangerpass_RechargeEvent;
                M.money = decimal.Parse(money.Text.Trim());
                // With kouqian checked the amount is negated before it is sent, so "50" becomes
                // -50; the bonus keeps its sign.
                if (kouqian.IsChecked == true)
                {
                    M.money = -decimal.Parse(money.Text.Trim());
                }
                M.songmoney = decimal.Parse(songmoney.Text.Trim());
                M.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                M.Owner = this;
                // Type code 4 identifies this handler; the other submit handlers send 1, 2 and 8.
                M.type = 4;
                // This window stays dimmed while the modal MangerPass is open; only the success
                // branch of Mangerpass_RechargeEvent sets it back to 1.
                this.Opacity = 0.5;
                M.ShowDialog();
            }
        }
        //充值成功之后传递消息
        private void Mangerpass_RechargeEvent(bool flag)
        {
            // A false result changes nothing here, so the window stays open at half opacity.
            if (flag)
            {
                this.Opacity = 1;
                Owner.Opacity = 1;
                // rechargeHandler is invoked without a null check, so a caller must subscribe to RechargeEvent
                // before a charge can succeed.
                rechargeHandler(true);
                Close();
            }

        }
        /// <summary>
        /// Keypad target: 1 sends the keypad text to money, 2 sends it to songmoney, and 0 means
        /// none. The keypad toggles set it, and ButtonEnter_Click resets it.
        /// </summary>
        public int Flag = 0;
        /// <summary>
        /// Preset amounts; each assignment runs money_TextChanged, which records the value as
        /// lastMoneyText.
        /// </summary>
        private void btn100_Click(object sender, RoutedEventArgs e)
        {
            money.Text = "100";
        }

        private void btn200_Click(object sender, RoutedEventArgs e)
        {
            money.Text = "200";
        }

        private void btn300_Click(object sender, RoutedEventArgs e)
        {
            money.Text = "300";
        }

        private void btn500_Click(object sender, RoutedEventArgs e)
        {
            money.Text = "500";
        }

        /// <summary>
        /// Submit handler for the 微信 shortcut with type code 1. It runs the same checks as
        /// btnEnter_MouseLeftButtonDown, written with early returns instead of else.
        /// </summary>
        private void btnWeixin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(money.Text.Trim()))
            {
                MessageBox.Show("充值金额不能为空！");
                return;
            }
            else if (!Regex.IsMatch(money.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("充值金额格式不对！");
                return;
            }
            else if (!Regex.IsMatch(songmoney.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("赠送金额格式不对！");
                return;
            }
            MangerPass M = new MangerPass();
            M.cardno = cardno;
            M.money = decimal.Parse(money.Text.Trim());
            M.RechargeEvent += new MangerPass.RechargeHandler(Mangerpass_RechargeEvent);

            if (kouqian.IsChecked == true)
            {
                M.money = -decimal.Parse(money.Text.Trim());
            }

            M.songmoney = decimal.Parse(songmoney.Text.Trim());
            M.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            M.Owner = this;
            M.type = 1;
            this.Opacity = 0.5;
            M.ShowDialog();
        }

        /// <summary>
        /// Submit handler for the 支付宝 shortcut with type code 2; otherwise identical to
        /// btnEnter_MouseLeftButtonDown.
        /// </summary>
        private void btnAlipay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (string.IsNullOrEmpty(money.Text.Trim()))
            {
                MessageBox.Show("充值金额不能为空！");
            }
            else if (!Regex.IsMatch(money.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("充值金额格式不对！");
            }
            else if (!Regex.IsMatch(songmoney.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("赠送金额格式不对！");
            }
            else
            {

                MangerPass M = new MangerPass();
                M.cardno = cardno;
                M.money = decimal.Parse(money.Text.Trim());
                M.RechargeEvent += Mangerpass_RechargeEvent;
                if (kouqian.IsChecked == true)
                {
                    M.money = -decimal.Parse(money.Text.Trim());
                }
                M.songmoney = decimal.Parse(songmoney.Text.Trim());
                M.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                M.Owner = this;
                M.type = 2;
                this.Opacity = 0.5;
                M.ShowDialog();
            }
        }

        /// <summary>
        /// Copies the keypad text into the field Flag names and hides the keypad. That assignment
        /// passes through the field's TextChanged filter, so keypad text such as "1.2.3" does not
        /// stick. Width and Flag are reset whatever Flag was.
        /// </summary>
        private void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            if (Flag == 1)
            {
                money.Text = LayoutRoot.input.Text;
                LayoutRoot.Visibility = Visibility.Collapsed;
            }
            else if (Flag == 2)
            {
                songmoney.Text = LayoutRoot.input.Text;
                LayoutRoot.Visibility = Visibility.Collapsed;
            }
            this.Width = 400;
            Flag = 0;
        }

        /// <summary>
        /// Toggles the keypad for the amount field. Hiding it this way discards keypad edits,
        /// because only ButtonEnter_Click copies text back.
        /// </summary>
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
                this.Width = 400;
                money.Focus();
                Flag = 0;
            }
            else
            {
                // The emptiness test reads the keypad's previous text, before the next line
                // overwrites it.
                if (string.IsNullOrEmpty(LayoutRoot.input.Text)) { LayoutRoot.input.Focus(); }
                LayoutRoot.input.Text = money.Text;
                LayoutRoot.Visibility = Visibility.Visible;
                this.Width = 720;
                // The caret goes to the end so that keypad digits append to the copied amount.
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;
                Flag = 1;
            }
        }

        /// <summary>
        /// Same toggle as keyboardpad_Click, but for the bonus field with Flag 2. If the keypad is
        /// already open for the amount, this hides it rather than switching targets.
        /// </summary>
        private void keyboardpad2_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
                this.songmoney.Focus();
                this.Width = 400;
                Flag = 0;
            }
            else
            {
                if (string.IsNullOrEmpty(LayoutRoot.input.Text)) { LayoutRoot.input.Focus(); }
                LayoutRoot.input.Text = songmoney.Text;
                LayoutRoot.Visibility = Visibility.Visible;
                this.Width = 720;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;
                Flag = 2;
            }
        }

        /// <summary>
        /// Focus clears the amount outright, and leaving it blank puts "0" back.
        /// </summary>
        private void chongmoney_GotFocus(object sender, RoutedEventArgs e)
        {
            money.Text = "";
        }

        private void chongmoney_LostFocus(object sender, RoutedEventArgs e)
        {
            if (money.Text.Trim() == "")
            {
                money.Text = "0";
            }
        }

        private void songmoney_GotFocus(object sender, RoutedEventArgs e)
        {
            songmoney.Text = "";
        }

        /// <summary>
        /// A blank bonus becomes "0.00", which passes the submit pattern, so leaving the field
        /// empty after focusing it does not block a submit.
        /// </summary>
        private void songmoney_LostFocus(object sender, RoutedEventArgs e)
        {
            if (songmoney.Text.Trim() == "")
            {
                songmoney.Text = "0.00";
            }
        }

        /// <summary>
        /// Last text each TextChanged filter accepted; a rejected edit is replaced by it.
        /// </summary>
        public string lastMoneyText =""; 
        public string lastSongmoneyText="";
        /// <summary>
        /// Shortcuts work only while the keypad is hidden, and key.xml is reloaded on every key
        /// press. For each non-empty 现金, 支付宝 and 微信 entry, KeyboardSet turns the text into two Key
        /// values. The matching submit handler runs when the pressed key is either one.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {

            if (LayoutRoot.Visibility == Visibility.Collapsed)
            {
                KeyboardSet k = new KeyboardSet();
                Key key = Key.None;
                Key keyLittle = Key.None;

                XmlDocument xmlDoc = new XmlDocument();
                String ConfigPath = AppDomain.CurrentDomain.BaseDirectory + "key.xml";

                if (File.Exists(ConfigPath))
                {
                    xmlDoc.Load(ConfigPath);
                    if (xmlDoc != null)
                    {
                        XmlNodeList nodeList = xmlDoc.SelectNodes("//充值");

                        foreach (XmlElement xe1 in nodeList)//读取节点数据
                        {
                            if ((xe1.GetElementsByTagName("现金")[0].InnerText) != "")
                            {
                                key = k.judgekeyboard(xe1.GetElementsByTagName("现金")[0].InnerText);
                                keyLittle = k.judgekeyboardLittle(xe1.GetElementsByTagName("现金")[0].InnerText);

                                // Both the device state and e.Key must name one of the two
                                // configured keys before the handler runs.
                                if ((e.KeyboardDevice.IsKeyDown(key)) || (e.KeyboardDevice.IsKeyDown(keyLittle)))
                                {
                                    if ((e.Key == key) || (e.Key == keyLittle))
                                    {
                                        btnEnter_MouseLeftButtonDown(null, null);
                                    }
                                    
                                }
                            }

                            if ((xe1.GetElementsByTagName("支付宝")[0].InnerText) != "")
                            {
                                key = k.judgekeyboard(xe1.GetElementsByTagName("支付宝")[0].InnerText);
                                keyLittle = k.judgekeyboardLittle(xe1.GetElementsByTagName("支付宝")[0].InnerText);

                                if ((e.KeyboardDevice.IsKeyDown(key)) || (e.KeyboardDevice.IsKeyDown(keyLittle)))
                                {
                                    if ((e.Key == key) || (e.Key == keyLittle))
                                    {
                                        btnAlipay_MouseLeftButtonDown(null, null);
                                    } 
                                }
                            }

                            if ((xe1.GetElementsByTagName("微信")[0].InnerText) != "")
                            {

                                key = k.judgekeyboard(xe1.GetElementsByTagName("微信")[0].InnerText);
                                keyLittle = k.judgekeyboardLittle(xe1.GetElementsByTagName("微信")[0].InnerText);

                                if ((e.KeyboardDevice.IsKeyDown(key)) || (e.KeyboardDevice.IsKeyDown(keyLittle)))
                                {
                                    if ((e.Key == key) || (e.Key == keyLittle))
                                    {
                                        btnWeixin_MouseLeftButtonDown(null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Escape closes the window whether or not the keypad is showing.
            if (e.KeyboardDevice.IsKeyDown(Key.Escape))
            {
                if (e.Key == Key.Escape)
                {
                    Border_MouseLeftButtonDown(null, null);
                }
            }
        }

        /// <summary>
        /// Keeps only digits and at most one dot; any other edit reverts to lastMoneyText. For example,
        /// "12.5" followed by "." gives "12.5.", which is put back to "12.5".
        /// </summary>
        private void money_TextChanged(object sender, TextChangedEventArgs e)
        {
            string moneystr = "";
            // Empty text is accepted so that the field can be cleared. The character pattern
            // allows any number of dots, and the count below limits them to one.
            if ((Regex.IsMatch(money.Text, @"^[0-9.]+$")) || (string.IsNullOrEmpty(money.Text)))
            {
                int count = money.Text.Count(ch => ch == '.');
                if (count > 1)
                {
                    // Copied first because clearing Text re-enters this handler with an empty
                    // string, which overwrites lastMoneyText.
                    moneystr = lastMoneyText;
                    money.Text = "";
                    money.Text = moneystr;
                    // The caret is moved to the end so that typing continues after the restored
                    // text.
                    money.SelectionStart = money.Text.Length;
                }
                else
                {
                    lastMoneyText = money.Text;
                }
            }
            else
            {
                // Any character other than a digit or a dot reverts the text, so "12a" goes back
                // to "12". The nested TextChanged calls from the two assignments accept "" and
                // then "12", leaving lastMoneyText as it was.
                moneystr = lastMoneyText;
                money.Text = "";
                money.Text = moneystr;
                money.SelectionStart = money.Text.Length; 
            }
        }

        /// <summary>
        /// Same filter as money_TextChanged, with lastSongmoneyText as the last accepted text.
        /// </summary>
        private void songmoney_TextChanged(object sender, TextChangedEventArgs e)
        {
            string moneystr="";
            if ((Regex.IsMatch(songmoney.Text, @"^[0-9.]+$")) || (string.IsNullOrEmpty(songmoney.Text)))
            {
                int count = songmoney.Text.Count(ch => ch == '.');
                if (count > 1)
                {
                    // Same re-entrancy as in money_TextChanged: lastSongmoneyText is copied before
                    // songmoney is cleared.
                    moneystr = lastSongmoneyText;
                    songmoney.Text = "";
                    songmoney.Text = moneystr;
                    songmoney.SelectionStart = songmoney.Text.Length;
                }
                else
                {
                    lastSongmoneyText = songmoney.Text;
                } 
            }
            else
            {
                moneystr = lastSongmoneyText;
                songmoney.Text = "";
                songmoney.Text = moneystr;
                songmoney.SelectionStart = songmoney.Text.Length; 
            }
        }
        /// <summary>
        /// Only the "0.00" placeholder is cleared, so a typed amount survives refocusing;
        /// money_LostFocus restores "0.00" when the field is left blank.
        /// </summary>
        private void money_GotFocus(object sender, RoutedEventArgs e)
        {
            if(money.Text=="0.00"){money.Text = "";}
        }

        private void money_LostFocus(object sender, RoutedEventArgs e)
        {
            if (money.Text.Trim() == "")
            {
                money.Text = "0.00";
            }
        }

        /// <summary>
        /// Fourth submit path, with type code 8; Window_KeyDown has no shortcut for it.
        /// </summary>
        private void btnOther_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (string.IsNullOrEmpty(money.Text.Trim()))
            {
                MessageBox.Show("充值金额不能为空！");
            }
            else if (!Regex.IsMatch(money.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("充值金额格式不对！");
            }
            else if (!Regex.IsMatch(songmoney.Text, @"^([1-9]\d{0,9}|0)([.]?|(\.\d{1,2})?)$"))
            {
                MessageBox.Show("赠送金额格式不对！");
            }
            else
            {

                MangerPass M = new MangerPass();
                M.cardno = cardno;
                M.money = decimal.Parse(money.Text.Trim());
                M.RechargeEvent += Mangerpass_RechargeEvent;
                if (kouqian.IsChecked == true)
                {
                    M.money = -decimal.Parse(money.Text.Trim());
                }
                M.songmoney = decimal.Parse(songmoney.Text.Trim());
                M.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                M.Owner = this;
                M.type = 8;
                this.Opacity = 0.5;
                M.ShowDialog();
            }
        }
    }
}
