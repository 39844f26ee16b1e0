/*
 * A payment dialog that takes an amount and a card number, checks the amount against the
 * receivable, and reports the payment to subscribers as a PayModel. Window_Loaded sets the amount
 * box and the limit maxMoney from yingshou. Either keypad button shows the on-screen keypad
 * LayoutRoot, widens the window to 720, and records in Flag which box the keypad edits (1 amount,
 * 2 card number). ButtonEnter_Click copies the keypad text back into that box.
 * txtMoney_TextChanged rolls back any edit that isn't digits with at most one dot. btnEnter_Click
 * validates the amount, closes the owner and this window, then raises ChangePayEvent.
 */
using VelnoFen.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace VelnoFen
{
    /// <summary>
    /// OthersPay.xaml 的交互逻辑
    /// </summary>
    public partial class OthersPay : Window
    {
        public delegate void ChangePayHandler(PayModel paymodel);

        /// <summary>
        /// Explicit event accessors store handlers in this field so btnEnter_Click can test it for
        /// null and invoke it directly.
        /// </summary>
        private ChangePayHandler changePay;

        public event ChangePayHandler ChangePayEvent
        {
            add
            {
                changePay = (ChangePayHandler)Delegate.Combine(this.changePay, value);
            }
            remove
            {
                changePay = (ChangePayHandler)Delegate.Remove(this.changePay, value);
            }
        }
        public PayType paytype { get; set; }
        public string shifu { get; set; }
        public decimal yingshou { get; set; }
        public decimal youhui { get; set; }
        public decimal moling { get; set; }
        public decimal zhekou { get; set; }
        public decimal zhaoling { get; set; }
        public string orderno { get; set; }
        public string paytitle { get; set; }
        public string payname { get; set; }

        /// <summary>
        /// Upper limit for the amount; it equals yingshou after Window_Loaded and is used by
        /// ButtonEnter_Click, sn_GotFocus and btnEnter_Click.
        /// </summary>
        public decimal maxMoney { get; set; }
        public string lastMoneyText = "";
        public string str3 = "";
        /// <summary>
        /// 0 means the keypad is closed, 1 means it edits txtMoney, and 2 means it edits sn. It
        /// decides where ButtonEnter_Click writes the keypad text.
        /// </summary>
        public int Flag = 0;
        public string PayType = "";
        public OthersPay()
        {
            InitializeComponent();
            LayoutRoot.Visibility = Visibility.Collapsed;
            Width = 400;
            LayoutRoot.ButtonEnter.Click += ButtonEnter_Click;
            txtMoney.Text = txtMoney.ToString();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PayName.Content = payname;
            money.Content = "金额";
            // Fills the amount box with the full receivable, for example 100, so the default
            // payment is exactly the limit.
            txtMoney.Text = this.yingshou.ToString();//应收金额
            maxMoney = this.yingshou;
            sn.Focus();
        }

        private void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            if (Flag == 1)
            {
                txtMoney.Text = LayoutRoot.input.Text;
                LayoutRoot.Visibility = Visibility.Collapsed;
                // A keypad amount that doesn't parse skips this check and is caught later by
                // btnEnter_Click's format check.
                if (decimal.TryParse(txtMoney.Text, out decimal m) && m > maxMoney)
                {
                    MessageBox.Show("付款金额不应高于应收金额");
                    txtMoney.SelectionStart = txtMoney.Text.Length;
                    txtMoney.Focus();
                }
            }
            else if (Flag == 2)
            {
                sn.Text = LayoutRoot.input.Text;
                LayoutRoot.Visibility = Visibility.Collapsed;
            }
            // Every keypad confirm shrinks the window and resets Flag, even when Flag was already
            // 0.
            Width = 400;
            Flag = 0;
        }

        /// <summary>
        /// Toggles the keypad for the amount. Closing it discards any keypad text not yet confirmed
        /// with ButtonEnter.
        /// </summary>
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
                Width = 400;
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
                LayoutRoot.Visibility = Visibility.Visible;

                // The extra width makes room for the keypad beside the form; the caret is then
                // placed after the copied text.
                Width = 720;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;
                Flag = 1;
            }
        }

        /// <summary>
        /// Same toggle as keypadpad_Click, but for the card number box sn with Flag 2.
        /// </summary>
        private void keyboardpadkahao_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
                Width = 400;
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
                LayoutRoot.Visibility = Visibility.Visible;
                Width = 720;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;
                Flag = 2;
            }
        }
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            // Restores the owner's opacity to full before this dialog closes.
            this.Owner.Opacity = 1;
            this.Close();
        }

        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            //判断金额格式（最多两位小数）的正则表达式；空金额也不符合
            string moneyPattern = "^([1-9]\\d{0,9}|0)([.]?|(\\.\\d{1,2})?)$";
            // Accepts up to ten integer digits without a leading zero (or a single 0), optionally
            // followed by a dot and one or two decimals. "12.5" and "5." pass, while "012",
            // "1.234" and "" fail.
            if (!Regex.IsMatch(txtMoney.Text, moneyPattern))
            {
                MessageBox.Show("金额格式不对！");
                return;
            }
            // With maxMoney 100, entering 120 shows the message and keeps the dialog open.
            if (decimal.Parse(txtMoney.Text) > maxMoney)
            {
                MessageBox.Show("付款金额不应高于应收金额！");
            }
            else
            {
                // With no subscriber, nothing is built or closed and the dialog stays open.
                if (changePay != null)
                {
                    Model.PayModel paymodel = new PayModel();
                    paymodel.paytype = Model.PayType.BankCard;
                    paymodel.shishou = decimal.Parse(this.txtMoney.Text);
                    paymodel.youhui = this.youhui;
                    paymodel.yingshou = this.yingshou;
                    paymodel.zhekou = this.zhekou;
                    paymodel.zhaoling = this.zhaoling;
                    // An empty card number becomes 0; otherwise the text is parsed as a long, and
                    // the raw text is also kept in Remark.
                    paymodel.cardno = this.sn.Text == "" ? 0 : long.Parse(this.sn.Text);
                    paymodel.Remark = this.sn.Text;
                    paymodel.PayContent = this.txtMoney.Text;
                    // Both windows are closed before the handler runs, so the subscriber receives
                    // the payment after this dialog is gone.
                    this.Owner.Close();
                    this.Close();
                    this.Opacity = 1;
                    changePay(paymodel);
                }
            }
        }


        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F1 confirms and Escape cancels. The null arguments are not read by either handler.
            if (e.KeyboardDevice.IsKeyDown(System.Windows.Input.Key.F1))
            {
                if (e.Key == System.Windows.Input.Key.F1)
                {
                    btnEnter_Click(null, null);
                }
            }
            if (e.KeyboardDevice.IsKeyDown(System.Windows.Input.Key.Escape))
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    btnCancle_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Keeps the last accepted text in lastMoneyText and puts it back when the new text has anything
        /// other than digits and dots, or more than one dot.
        /// </summary>
        private void txtMoney_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // For example, with lastMoneyText "1.2", typing "." gives "1.2.", which has two dots
            // and is rolled back to "1.2". Typing "a" also rolls back. Because lastMoneyText
            // starts empty, a first invalid input rolls back to an empty box.
            string restoreText = "";

            //判断是否为正浮点数
            string numberStrRegex = @"^[0-9.]+$";

            if (Regex.IsMatch(txtMoney.Text, numberStrRegex) || string.IsNullOrEmpty(txtMoney.Text))
            {
                int ncount = txtMoney.Text.Count(ch => ch == '.');
                if (ncount > 1)  //判断"."有几个
                {
                    restoreText = lastMoneyText;
                    // Clearing first makes the restore a real text change even when restoreText equals
                    // the current text; both assignments re-enter this handler, which then accepts
                    // restoreText.
                    txtMoney.Text = "";
                    txtMoney.Text = restoreText;
                    txtMoney.SelectionStart = txtMoney.Text.Length;
                    return;
                }
                else
                {
                    // Only text that passed both checks is remembered, so each rollback returns
                    // the last valid text.
                    lastMoneyText = txtMoney.Text;
                }
            }
            else
            {
                restoreText = lastMoneyText;
                txtMoney.Text = "";
                txtMoney.Text = restoreText;
                txtMoney.SelectionStart = txtMoney.Text.Length;
                return;
            }
        }

        /// <summary>
        /// Leaving the amount box for the card number box re-checks the limit; an empty or lone "."
        /// amount is left for btnEnter_Click's format check.
        /// </summary>
        private void sn_GotFocus(object sender, RoutedEventArgs e)
        {
            // With maxMoney 100 and 150 in the amount box, moving to the card number box shows the
            // message and returns focus to the amount.
            if (decimal.TryParse(txtMoney.Text, out decimal m) && m > maxMoney)
            {
                MessageBox.Show("付款金额不应高于应收金额");
                txtMoney.SelectionStart = txtMoney.Text.Length;
                txtMoney.Focus();
            }
        }
    }
}
