/*
 * Checkout dialog for Main's current sale. Every pay button first calls ReadAmounts, which
 * validates discount and rounding and sets the youhui, moling and yingfu fields that Build copies
 * into a PayInfos; the button then passes it to Pay either directly or from the ChangePayEvent of
 * an OthersPay or ScorePay child dialog. Pay compares Main's order number before and after
 * Main.Pay_Method to tell whether the sale went through.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using VelnoFen.Model;

namespace VelnoFen
{
    /// <summary>
    /// 结算窗口（Main.js）：显示应收，录入优惠、抹零和实收，算出找零，按所选方式组装 Pay_Method 各分支读取的
    /// PayInfos 并调用 Main.Pay_Method。Pay_Method 换了单号即结算完成，窗口关闭；否则（如会员卡扣款失败）留在窗口
    /// </summary>
    public partial class JieSuan : Window
    {
        private Main main;
        /// <summary>
        /// The amount due as shown by Main when the window opened; it is not reread if Main
        /// changes.
        /// </summary>
        private decimal yingshou;
        private decimal youhui;
        private decimal moling;
        /// <summary>
        /// Set only by ReadAmounts; Build and the child dialogs read youhui, moling and this value,
        /// so every pay path calls ReadAmounts first.
        /// </summary>
        private decimal yingfu;
        /// <summary>
        /// Set in Window_Closed, so Pay does not close a window that already closed while a payment
        /// dialog was open.
        /// </summary>
        private bool closed = false;

        public JieSuan(Main main)
        {
            InitializeComponent();
            this.main = main;
            // decimal.Parse throws if the total text is not a plain number, so the window cannot
            // be built then.
            yingshou = decimal.Parse(main.heji.Text);
            lblYingshou.Content = yingshou.ToString("0.00");
            if (main.vipcarno != 0)
            {
                txtCardNo.Text = main.vipcarno.ToString();
            }
            // 其他支付方式：同步来的 Payments（编码、名称）
            foreach (Model.Payments p in new BLL.Payments().GetModelList(""))
            {
                cmbOther.Items.Add(new ComboBoxItem { Content = p.Name, Tag = p.Code });
            }
            // With no synced payment methods, one entry with an empty code keeps the Other button
            // usable.
            if (cmbOther.Items.Count == 0)
            {
                cmbOther.Items.Add(new ComboBoxItem { Content = "其它", Tag = "" });
            }
            cmbOther.SelectedIndex = 0;
            // Run once by hand because TextChanged can fire during InitializeComponent before the
            // labels exist, when the handler returns early.
            Reduce_TextChanged(null, null);
            Loaded += (s, e) => { txtShishou.Focus(); txtShishou.SelectAll(); };
        }

        #region 金额
        //空为 0；不是最多两位小数的非负数时为 false
        private static bool Amount(TextBox box, out decimal value)
        {
            value = 0;
            string text = box.Text.Trim();
            if (text == "")
            {
                return true;
            }
            // Up to ten integer digits and at most two decimals, no sign: "12.5" passes, while
            // "12.345", "-1" and "12." fail; the out value is 0 whenever false is returned.
            return Regex.IsMatch(text, @"^\d{1,10}(\.\d{1,2})?$") && decimal.TryParse(text, out value);
        }

        //优惠、抹零改变：重算应付，实收默认等于应付
        private void Reduce_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lblYingfu == null || txtShishou == null)
            {
                return;
            }
            decimal y, m;
            // With either box invalid the old labels stay; a payable that goes negative is still
            // shown and only rejected by ReadAmounts. Example: due 100, discount 5 and rounding
            // 0.50 give 94.50 in both the label and the paid box.
            if (Amount(txtYouhui, out y) && Amount(txtMoling, out m))
            {
                lblYingfu.Content = (yingshou - y - m).ToString("0.00");
                txtShishou.Text = (yingshou - y - m).ToString("0.00");
            }
        }

        private void Shishou_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lblZhaoling == null)
            {
                return;
            }
            decimal s, f;
            decimal.TryParse(lblYingfu.Content == null ? "0" : lblYingfu.Content.ToString(), out f);
            // Change appears only when paid exceeds the payable label: paid 100 against 94.50
            // shows 5.50; anything lower or malformed shows 0.00.
            lblZhaoling.Content = Amount(txtShishou, out s) && s > f ? (s - f).ToString("0.00") : "0.00";
        }

        /// <summary>
        /// 读优惠和抹零，算应付；格式不对或应付为负时提示并返回 false
        /// </summary>
        private bool ReadAmounts()
        {
            if (!Amount(txtYouhui, out youhui) || !Amount(txtMoling, out moling))
            {
                MessageBox.Show("优惠或抹零金额格式不对！");
                return false;
            }
            yingfu = yingshou - youhui - moling;
            // Zero passes, so a fully discounted sale still goes through.
            if (yingfu < 0)
            {
                MessageBox.Show("优惠和抹零不能大于应收！");
                return false;
            }
            return true;
        }

        //会员卡号或付款码：必须是数字（Pay_Method 按 long 解析）
        private string CardNo()
        {
            string card = txtCardNo.Text.Trim();
            // At most 18 digits, so every accepted value fits in a long.
            if (!Regex.IsMatch(card, "^[0-9]{1,18}$"))
            {
                MessageBox.Show("请输入会员卡号或扫描会员付款码！");
                txtCardNo.Focus();
                return null;
            }
            return card;
        }
        #endregion

        #region 组装 PayInfos 并结算
        /// <summary>
        /// shishou 为实收，zhaoling 为找零；payMoneys 先放一条本方式的金额（应付）
        /// </summary>
        private PayInfos Build(PayType type, decimal shishou, decimal zhaoling, string cardNo)
        {
            PayInfos info = new PayInfos();
            info.paytype = type;
            info.yingshou = yingshou;
            info.youhui = youhui;
            info.moling = moling;
            info.zhekou = 0;
            info.shishou = shishou;
            info.zhaoling = zhaoling;
            info.payMoneys = new List<PayMoney>();
            // The recorded amount is what the shop keeps: cash paid 100 with 5.50 change records
            // 94.50; a missing card number is stored as "0".
            info.payMoneys.Add(new PayMoney { PayType = type, Money = shishou - zhaoling, CardNo = cardNo ?? "0" });
            return info;
        }

        /// <summary>
        /// 调 Pay_Method；单号变了说明已结算（购物车已清空），关闭窗口
        /// </summary>
        private void Pay(PayInfos info)
        {
            // Captured before the call; a different number afterwards is what marks success here.
            string before = main.orderno.Content.ToString();
            payed.Visibility = Visibility.Visible;
            main.DoEvents();
            main.Pay_Method(info);
            if (main.orderno.Content.ToString() != before)
            {
                main.SaleDone();
                if (!closed)
                {
                    Close();
                }
            }
            else
            {
                // On failure the overlay is hidden and the window stays open for another attempt.
                payed.Visibility = Visibility.Hidden;
            }
        }

        //现金：实收不少于应付，多出部分找零
        private void btnCash_Click(object sender, RoutedEventArgs e)
        {
            if (!ReadAmounts())
            {
                return;
            }
            decimal shishou;
            // Paid below payable or malformed stops here; the excess over payable becomes the
            // change.
            if (!Amount(txtShishou, out shishou) || shishou < yingfu)
            {
                MessageBox.Show("实收金额不足或格式不对！");
                txtShishou.Focus();
                return;
            }
            Pay(Build(PayType.Xianjin, shishou, shishou - yingfu, null));
        }

        //银行卡：OthersPay 录入刷卡金额和卡号，确认时它先关闭本窗口再通过 ChangePayEvent 回报
        private void btnBank_Click(object sender, RoutedEventArgs e)
        {
            if (!ReadAmounts())
            {
                return;
            }
            OthersPay win = new OthersPay();
            win.Owner = this;
            win.payname = "银行卡";
            win.paytitle = "银行卡";
            // The child dialog receives the payable after discount and rounding as its yingshou,
            // not the original amount due.
            win.yingshou = yingfu;
            win.youhui = youhui;
            win.moling = moling;
            win.orderno = main.orderno.Content.ToString();
            win.ChangePayEvent += OthersPay_ChangePayEvent;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
        }

        private void OthersPay_ChangePayEvent(PayModel paymodel)
        {
            // Exact decimal comparison: any difference from payable, even one cent, aborts instead
            // of paying.
            if (paymodel.shishou != yingfu)
            {
                MessageBox.Show("刷卡金额与应付不符，请重新结算！");
                return;
            }
            PayInfos info = Build(PayType.BankCard, yingfu, 0, null);
            info.Remark = paymodel.Remark;
            Pay(info);
        }

        //微信、支付宝：ScorePay 扫顾客付款码，支付成功时通过 ChangePayEvent 回报；退货时直接结算
        private void btnWeixin_Click(object sender, RoutedEventArgs e)
        {
            ScanPay(PayType.WeiXin);
        }

        private void btnAlipay_Click(object sender, RoutedEventArgs e)
        {
            ScanPay(PayType.Alipay);
        }

        private void ScanPay(PayType type)
        {
            if (!ReadAmounts())
            {
                return;
            }
            //退货：Pay_Method 的微信、支付宝分支直接保存退货单，不再扫码扣款
            if (main.refundGoods == 1)
            {
                Pay(Build(type, yingfu, 0, null));
                return;
            }
            ScorePay win = new ScorePay();
            win.Owner = this;
            win.paytype = type;
            win.shifu = yingfu.ToString("0.00");
            win.yingshou = yingfu;
            win.youhui = youhui;
            win.moling = moling;
            win.zhaoling = 0;
            win.orderno = main.orderno.Content.ToString();
            win.ChangePayEvent += ScorePay_ChangePayEvent;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
        }

        private void ScorePay_ChangePayEvent(PayModel paymodel)
        {
            // Any pay type other than Alipay is recorded as WeiXin, and the amount is the one
            // ScorePay reports, not yingfu.
            Pay(Build(paymodel.paytype == PayType.Alipay ? PayType.Alipay : PayType.WeiXin, paymodel.shishou, 0, null));
        }

        //会员付款码：Pay_Method 的付款码分支经 createorder 扣款
        private void btnCode_Click(object sender, RoutedEventArgs e)
        {
            string card = CardNo();
            // The card number is checked before the amounts, so a missing card is reported first.
            if (card == null || !ReadAmounts())
            {
                return;
            }
            // 离线时该分支只存单不扣款，所以要求能连上服务器
            if (!StaticFunction.ZXPing())
            {
                MessageBox.Show("会员付款码支付需要连接服务器！");
                return;
            }
            Pay(Build(PayType.SNPay, yingfu, 0, card));
        }

        //会员卡：Pay_Method 的会员卡分支经 carddebit 扣款
        private void btnCard_Click(object sender, RoutedEventArgs e)
        {
            string card = CardNo();
            if (card == null || !ReadAmounts())
            {
                return;
            }
            Pay(Build(PayType.Card, yingfu, 0, card));
        }

        //赊欠
        private void btnCredit_Click(object sender, RoutedEventArgs e)
        {
            if (!ReadAmounts())
            {
                return;
            }
            Pay(Build(PayType.AccountPaid, yingfu, 0, null));
        }

        //其他支付：付款编码和名称取所选的支付方式
        private void btnOther_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem item = cmbOther.SelectedItem as ComboBoxItem;
            if (item == null || !ReadAmounts())
            {
                return;
            }
            PayInfos info = Build(PayType.Other, yingfu, 0, null);
            info.payMoneys[0].PayCode = item.Tag.ToString();
            info.payMoneys[0].Remark = item.Content.ToString();
            Pay(info);
        }

        //组合支付：各方式金额之和等于应付，会员卡部分经 carddebit 扣款
        private void btnCombination_Click(object sender, RoutedEventArgs e)
        {
            if (!ReadAmounts())
            {
                return;
            }
            // The two arrays are paired by index, and their order sets the order of the payMoneys
            // entries.
            TextBox[] boxes = { zhXianjin, zhWeixin, zhAlipay, zhBank, zhCard };
            PayType[] types = { PayType.Xianjin, PayType.WeiXin, PayType.Alipay, PayType.BankCard, PayType.Card };
            PayInfos info = Build(PayType.Combination, yingfu, 0, null);
            // The single entry Build adds is removed; only nonzero parts below are recorded.
            info.payMoneys.Clear();
            decimal sum = 0;
            for (int i = 0; i < boxes.Length; i++)
            {
                decimal money;
                if (!Amount(boxes[i], out money))
                {
                    MessageBox.Show("组合支付金额格式不对！");
                    boxes[i].Focus();
                    return;
                }
                if (money == 0)
                {
                    continue;
                }
                string card = "0";
                // A card number is asked for only when the card part is nonzero.
                if (types[i] == PayType.Card)
                {
                    card = CardNo();
                    if (card == null)
                    {
                        return;
                    }
                }
                info.payMoneys.Add(new PayMoney { PayType = types[i], Money = money, CardNo = card });
                sum += money;
            }
            // An exact match is required and combined payment gives no change: payable 94.50 can
            // be cash 50 plus card 44.50. When payable is 0 and every box is empty, the check
            // passes with no entries.
            if (sum != yingfu)
            {
                MessageBox.Show("组合支付金额之和(" + sum.ToString("0.00") + ")应等于应付(" + yingfu.ToString("0.00") + ")！");
                return;
            }
            Pay(info);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Esc 取消；key.xml 的结算窗口快捷键：已付=现金结算，会员=会员卡结算，折扣、抹零=到对应输入框，撤单=取消
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                return;
            }
            // key.xml is reloaded on every key press, so saved changes apply without reopening
            // this window; without the file only Esc acts.
            XmlDocument doc = KeyboardSet.LoadKeyXml();
            if (doc == null)
            {
                return;
            }
            // Checked in this order and the first match wins, so when two actions share a key only
            // the first runs.
            if (main.IsHotKey(doc, "结算窗口/已付", e)) btnCash_Click(null, null);
            else if (main.IsHotKey(doc, "结算窗口/会员", e)) btnCard_Click(null, null);
            else if (main.IsHotKey(doc, "结算窗口/折扣", e)) txtYouhui.Focus();
            else if (main.IsHotKey(doc, "结算窗口/抹零", e)) txtMoling.Focus();
            else if (main.IsHotKey(doc, "结算窗口/撤单", e)) Close();
            else return;
            // Only a matched shortcut marks the key handled; other keys still reach the focused
            // box.
            e.Handled = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            closed = true;
            // Main's opacity is reset to 1 on every close, whatever the payment outcome.
            main.Opacity = 1;
        }
    }
}
