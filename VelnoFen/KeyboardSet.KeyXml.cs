/*
 * Editor for the shortcut table stored in key.xml. keyPaths pairs each shortcut box with a
 * Section/Element path; LoadKeys fills the boxes from those paths, and BtnEnter_Click rebuilds the
 * whole file from the same list. While a box is being set, ShortcutKeyDown writes the name keyDown
 * derived from the key and ShortcutTextChanged then strips what the typed character added.
 * judgekeyboard and judgekeyboardLittle turn a saved name back into the two WPF keys it can stand
 * for, and LoadKeyXml is also used by JieSuan to react to shortcuts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace VelnoFen
{
    /// <summary>
    /// 快捷键设置：构造、键名换算、保存 key.xml，以及 ConnectEvents 中其余各框的事件
    /// </summary>
    public partial class KeyboardSet : System.Windows.Window
    {
        /// <summary>
        /// keyDown 得出的键名：字母 "A"…"Z"，数字 "0"…"9"（主键盘与小键盘相同），"F1"…"F24"，
        /// "Esc"、"Ctrl"、"Alt"；其余键为空串（随后键入的字符由 TextChanged 过滤）
        /// </summary>
        private string pressedKeyName = "";

        /// <summary>
        /// 每个快捷键框在 key.xml 根元素下的位置（区段/元素）
        /// </summary>
        private readonly KeyValuePair<TextBox, string>[] keyPaths;

        public KeyboardSet()
        {
            InitializeComponent();
            // Built after InitializeComponent because the entries reference the boxes it creates;
            // the part before each slash becomes a key.xml section, and the list order is the
            // element order on save.
            keyPaths = new KeyValuePair<TextBox, string>[]
            {
                new KeyValuePair<TextBox, string>(jiesuan, "主界面/结算"),
                new KeyValuePair<TextBox, string>(add, "主界面/增加"),
                new KeyValuePair<TextBox, string>(minus, "主界面/减少"),
                new KeyValuePair<TextBox, string>(quantity, "主界面/数量"),
                new KeyValuePair<TextBox, string>(delete, "主界面/删除"),
                new KeyValuePair<TextBox, string>(discount, "主界面/折扣"),
                new KeyValuePair<TextBox, string>(changeprice, "主界面/改价"),
                new KeyValuePair<TextBox, string>(temporary, "主界面/挂单"),
                new KeyValuePair<TextBox, string>(baddebt, "主界面/赊欠"),
                new KeyValuePair<TextBox, string>(vipcard, "主界面/会员卡"),
                new KeyValuePair<TextBox, string>(moreaction, "主界面/更多操作"),
                new KeyValuePair<TextBox, string>(lastpage, "主界面/上一页"),
                new KeyValuePair<TextBox, string>(nextpage, "主界面/下一页"),
                new KeyValuePair<TextBox, string>(yifu, "结算窗口/已付"),
                new KeyValuePair<TextBox, string>(huiyuan, "结算窗口/会员"),
                new KeyValuePair<TextBox, string>(zhekou, "结算窗口/折扣"),
                new KeyValuePair<TextBox, string>(moling, "结算窗口/抹零"),
                new KeyValuePair<TextBox, string>(chedan, "结算窗口/撤单"),
                new KeyValuePair<TextBox, string>(guadandelete, "挂单窗口/删除"),
                new KeyValuePair<TextBox, string>(guadanok, "挂单窗口/确定"),
                new KeyValuePair<TextBox, string>(huiyuankaread, "会员卡窗口/读卡"),
                new KeyValuePair<TextBox, string>(huiyuankasearch, "会员卡窗口/查询"),
                new KeyValuePair<TextBox, string>(huiyuankapay, "会员卡窗口/付款"),
                new KeyValuePair<TextBox, string>(huiyuankaedit, "会员卡窗口/修改"),
                new KeyValuePair<TextBox, string>(huiyuankanew, "会员卡窗口/新建"),
                new KeyValuePair<TextBox, string>(chajiaoyi, "更多操作窗口/查交易"),
                new KeyValuePair<TextBox, string>(shujutongbu, "更多操作窗口/数据同步"),
                new KeyValuePair<TextBox, string>(zhengdantuikuan, "更多操作窗口/整单退款"),
                new KeyValuePair<TextBox, string>(danpintuikuan, "更多操作窗口/单品退款"),
                new KeyValuePair<TextBox, string>(shangpinxiaoshou, "更多操作窗口/商品销售"),
                new KeyValuePair<TextBox, string>(jiaoban, "更多操作窗口/交班"),
                new KeyValuePair<TextBox, string>(suoping, "更多操作窗口/锁屏"),
                new KeyValuePair<TextBox, string>(dakaiqiangui, "更多操作窗口/打开钱柜"),
                new KeyValuePair<TextBox, string>(xitongshezhi, "更多操作窗口/系统设置"),
                new KeyValuePair<TextBox, string>(dingdanhexiao, "更多操作窗口/订单核销"),
                new KeyValuePair<TextBox, string>(kuaijiejianset, "更多操作窗口/快捷键设置"),
                new KeyValuePair<TextBox, string>(chajiaoyisearch, "查交易明细/搜索"),
                new KeyValuePair<TextBox, string>(chajiaoyibuda, "查交易明细/补打小票"),
                new KeyValuePair<TextBox, string>(chajiaoyicancel, "查交易明细/取消"),
                new KeyValuePair<TextBox, string>(chajiaoyilast, "查交易明细/上一单"),
                new KeyValuePair<TextBox, string>(chajiaoyinext, "查交易明细/下一单"),
                new KeyValuePair<TextBox, string>(zhengdansearch, "整单退款窗口/搜索"),
                new KeyValuePair<TextBox, string>(zhengdanlast, "整单退款窗口/上一单"),
                new KeyValuePair<TextBox, string>(zhengdannext, "整单退款窗口/下一单"),
                new KeyValuePair<TextBox, string>(zhengdanxianjin, "整单退款窗口/现金"),
                new KeyValuePair<TextBox, string>(zhengdanweixin, "整单退款窗口/微信"),
                new KeyValuePair<TextBox, string>(zhengdanalipay, "整单退款窗口/支付宝"),
                new KeyValuePair<TextBox, string>(zhengdanvipcard, "整单退款窗口/会员卡"),
                new KeyValuePair<TextBox, string>(jiaobanok, "交班锁屏窗口/交班确定"),
                new KeyValuePair<TextBox, string>(clockok, "交班锁屏窗口/锁屏确定"),
                new KeyValuePair<TextBox, string>(clockno, "交班锁屏窗口/锁屏取消"),
                new KeyValuePair<TextBox, string>(hexiaosearch, "订单核销窗口/搜索"),
                new KeyValuePair<TextBox, string>(hexiaosure, "订单核销窗口/确定"),
                new KeyValuePair<TextBox, string>(chongzhixianjin, "充值/现金"),
                new KeyValuePair<TextBox, string>(chongzhialipay, "充值/支付宝"),
                new KeyValuePair<TextBox, string>(chongzhiweixin, "充值/微信"),
                new KeyValuePair<TextBox, string>(goodsprint, "商品打印窗口/打印")
            };
            ConnectEvents();
            // Runs after the table is built, since LoadKeys walks keyPaths.
            LoadKeys();
        }

        /// <summary>
        /// 程序目录下的 key.xml（Orders、Recharge 读同一文件）
        /// </summary>
        private static string KeyFile
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "key.xml"; }
        }

        /// <summary>
        /// 已保存的 key.xml（Main、结算窗口也按它响应快捷键），没有时为 null
        /// </summary>
        internal static XmlDocument LoadKeyXml()
        {
            // Checked on every call, so a file saved by BtnEnter_Click is seen by the next caller
            // without restarting.
            if (!System.IO.File.Exists(KeyFile))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, references in the file to external DTDs or entities are not
            // fetched.
            doc.XmlResolver = null;
            // A malformed file throws XmlException here; this method does not catch it.
            doc.Load(KeyFile);
            return doc.DocumentElement == null ? null : doc;
        }

        /// <summary>
        /// 用 key.xml 中已保存的键名填各框；文件不存在时各框为空
        /// </summary>
        private void LoadKeys()
        {
            // A missing file leaves every box with its designer text.
            XmlDocument doc = LoadKeyXml();
            if (doc == null)
            {
                return;
            }
            foreach (KeyValuePair<TextBox, string> p in keyPaths)
            {
                // Paths are relative to the root element whatever its name, so a file written by
                // BtnEnter_Click matches; a missing element leaves that box as it was.
                XmlNode node = doc.DocumentElement.SelectSingleNode(p.Value);
                if (node != null)
                {
                    p.Key.Text = node.InnerText;
                }
            }
        }

        /// <summary>
        /// 保存：每个框写成 key.xml 中的一个元素，按区段分组
        /// </summary>
        private void BtnEnter_Click(object sender, RoutedEventArgs e)
        {
            // A new document each time: the file is replaced whole, so elements not listed in
            // keyPaths are dropped on save.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("快捷键");
            doc.AppendChild(root);
            foreach (KeyValuePair<TextBox, string> p in keyPaths)
            {
                string[] parts = p.Value.Split('/');
                // root[name] returns the first child element with that name, so entries of one
                // section share an element even when they are not adjacent in keyPaths.
                XmlElement section = root[parts[0]];
                if (section == null)
                {
                    section = doc.CreateElement(parts[0]);
                    root.AppendChild(section);
                }
                // Each path needs a slash, since parts[1] is the element name.
                XmlElement item = doc.CreateElement(parts[1]);
                // Empty boxes are still written as empty elements, so an unset shortcut is saved
                // as an empty string.
                item.InnerText = p.Key.Text.Trim();
                section.AppendChild(item);
            }
            // An IO failure here escapes the handler before the success message.
            doc.Save(KeyFile);
            MessageBox.Show("快捷键保存成功");
            // Closing raises Window_Closed, which restores the owner's opacity.
            this.Close();
        }

        /// <summary>
        /// Esc 关闭窗口；在快捷键框内按下的 Esc 是要设置的键，不关闭
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // When a box has focus, OriginalSource is that TextBox, so Esc pressed there is left
            // for the box's KeyDown to record.
            if (e.Key == Key.Escape && !(e.OriginalSource is TextBox))
            {
                this.Close();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Without an owner there is nothing to restore.
            if (this.Owner != null)
            {
                this.Owner.Opacity = 1;
            }
        }

        /// <summary>
        /// 记下按下的键的名称（见 pressedKeyName）
        /// </summary>
        private void keyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held WPF reports Key.System and puts the real key in SystemKey, so Alt
            // alone and Alt+letter are seen here too.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            // The Key enum keeps A–Z, D0–D9, NumPad0–NumPad9 and F1–F24 in consecutive values,
            // which these range tests and subtractions rely on.
            if (key >= Key.A && key <= Key.Z)
            {
                pressedKeyName = key.ToString();
            }
            else if (key >= Key.D0 && key <= Key.D9)
            {
                // Subtracting the enum values gives the digit: D7 − D0 = 7, written as "7".
                pressedKeyName = (key - Key.D0).ToString();
            }
            else if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                pressedKeyName = (key - Key.NumPad0).ToString();
            }
            else if (key >= Key.F1 && key <= Key.F24)
            {
                // Key.ToString gives names such as "F5" and "F12".
                pressedKeyName = key.ToString();
            }
            else if (key == Key.Escape)
            {
                pressedKeyName = "Esc";
            }
            else if (key == Key.LeftCtrl || key == Key.RightCtrl)
            {
                pressedKeyName = "Ctrl";
            }
            else if (key == Key.LeftAlt || key == Key.RightAlt)
            {
                pressedKeyName = "Alt";
            }
            else
            {
                // Shift, Enter, Backspace and every other key give an empty name.
                pressedKeyName = "";
            }
        }

        /// <summary>
        /// 保存的键名对应的键：数字为主键盘数字键，字母不分大小写
        /// </summary>
        public Key judgekeyboard(string keyText)
        {
            // Example: "7" gives Key.D7, "a" and "A" give Key.A, "F5" or "f5" give Key.F5 through
            // the enum parse, and an empty or unknown name gives Key.None.
            string text = keyText.Trim();
            if (text.Length == 1 && text[0] >= '0' && text[0] <= '9')
            {
                // Digit arithmetic: '3' − '0' = 3, so Key.D0 + 3 is Key.D3.
                return Key.D0 + (text[0] - '0');
            }
            if (text.Length == 1 && char.ToUpperInvariant(text[0]) >= 'A' && char.ToUpperInvariant(text[0]) <= 'Z')
            {
                // The letter is upper-cased first, so 'q' and 'Q' both give Key.A + 16, which is
                // Key.Q.
                return Key.A + (char.ToUpperInvariant(text[0]) - 'A');
            }
            switch (text)
            {
                case "Esc":
                    return Key.Escape;
                case "Ctrl":
                    // Saved Ctrl and Alt map to the left keys; judgekeyboardLittle supplies the
                    // right ones.
                    return Key.LeftCtrl;
                case "Alt":
                    return Key.LeftAlt;
            }
            Key key;
            // Names starting with a digit are kept from Enum.TryParse, which would otherwise
            // accept numbers like "12" as raw enum values; any other Key name such as Enter is
            // accepted even though keyDown never produces it.
            if (text.Length > 1 && !char.IsDigit(text[0]) && Enum.TryParse(text, true, out key))
            {
                return key;
            }
            return Key.None;
        }

        /// <summary>
        /// 同一键名的第二种键：数字为小键盘数字键，Ctrl、Alt 为右侧键，其余同 judgekeyboard
        /// </summary>
        public Key judgekeyboardLittle(string keyText)
        {
            string text = keyText.Trim();
            // Example: "7" gives Key.NumPad7 here and Key.D7 from judgekeyboard, so a caller
            // testing both results catches either row of digit keys.
            if (text.Length == 1 && text[0] >= '0' && text[0] <= '9')
            {
                return Key.NumPad0 + (text[0] - '0');
            }
            switch (text)
            {
                case "Ctrl":
                    return Key.RightCtrl;
                case "Alt":
                    return Key.RightAlt;
            }
            // Letters, function keys and Esc map to the same key as in judgekeyboard.
            return judgekeyboard(text);
        }

        /// <summary>
        /// 各快捷键框共用的 KeyDown，与 huiyuankaread_KeyDown 相同：框内改为按下的键名，光标移到末尾
        /// </summary>
        private void ShortcutKeyDown(TextBox box, object sender, KeyEventArgs e)
        {
            // keyDown runs first so pressedKeyName holds this press.
            keyDown(sender, e);
            // Cleared first so TextChanged fires even when the new name equals the old text.
            box.Text = "";
            box.Text = pressedKeyName;
            // The caret goes to the end so any character the key then types is appended, where
            // ShortcutTextChanged can strip it. Example: pressing A writes "A", the typed a makes
            // "Aa", and the two-character rule leaves "a".
            box.SelectionStart = box.Text.Length;
        }

        /// <summary>
        /// 快捷键框中要清除的符号（与 huiyuankaread_TextChanged 等的列表相同）
        /// </summary>
        private static readonly string[] ShortcutSymbols = { ":", "“", "”", "\"", "<", ">", "！", "@", "#", "%", "（", "）", "：", "《", "》", "？", "?", "|", "{", "}", "1!", "2@", "3#", "￥", "4$", "5%", "6^", "……", "&", "(", "0)", "_", "——", "=", "~", "`", "·" };

        /// <summary>
        /// 各快捷键框共用的 TextChanged，与 huiyuankaread_TextChanged 相同：保留 "F"+数字，
        /// 清除残缺的 Esc/Ctrl/Alt，两个字母数字只留后一个，清除符号
        /// </summary>
        private void ShortcutTextChanged(TextBox box)
        {
            // "F" followed by a digit is kept as it is: F1 to F9 arrive as two characters and must
            // not reach the letter-digit rule below; F10 and longer match no rule.
            if (box.Text.Length == 2 && box.Text.Substring(0, 1) == "F" && Regex.IsMatch(box.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (box.Text == "Es" || box.Text == "Ctr" || box.Text == "Al")
            {
                // Assigning Text here raises TextChanged again; the empty or one-character result
                // matches no rule, so the second call changes nothing.
                box.Text = "";
            }
            else if (Regex.IsMatch(box.Text, "[0-9a-zA-Z]+$") && box.Text.Length == 2)
            {
                box.Text = box.Text.Substring(1, 1);
            }
            else if (Array.IndexOf(ShortcutSymbols, box.Text) >= 0)
            {
                box.Text = "";
            }
        }

        #region ConnectEvents 中其余各框的事件
        /// <summary>
        /// Each box has its own KeyDown and TextChanged pair that passes the box itself, so the
        /// shared handlers never rely on sender.
        /// </summary>
        private void jiesuan_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(jiesuan, sender, e); }
        private void jiesuan_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(jiesuan); }
        private void add_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(add, sender, e); }
        private void add_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(add); }
        private void minus_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(minus, sender, e); }
        private void minus_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(minus); }
        private void quantity_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(quantity, sender, e); }
        private void quantity_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(quantity); }
        private void delete_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(delete, sender, e); }
        private void delete_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(delete); }
        private void discount_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(discount, sender, e); }
        private void discount_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(discount); }
        private void changeprice_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(changeprice, sender, e); }
        private void changeprice_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(changeprice); }
        private void temporary_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(temporary, sender, e); }
        private void temporary_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(temporary); }
        private void baddebt_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(baddebt, sender, e); }
        private void baddebt_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(baddebt); }
        private void vipcard_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(vipcard, sender, e); }
        private void vipcard_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(vipcard); }
        private void moreaction_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(moreaction, sender, e); }
        private void moreaction_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(moreaction); }
        private void lastpage_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(lastpage, sender, e); }
        private void lastpage_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(lastpage); }
        private void nextpage_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(nextpage, sender, e); }
        private void nextpage_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(nextpage); }
        /// <summary>
        /// yifu, huiyuan, zhekou, moling and chedan feed the 结算窗口 shortcuts that
        /// JieSuan.Window_KeyDown checks.
        /// </summary>
        private void yifu_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(yifu, sender, e); }
        private void yifu_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(yifu); }
        private void huiyuan_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(huiyuan, sender, e); }
        private void huiyuan_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(huiyuan); }
        private void zhekou_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhekou, sender, e); }
        private void zhekou_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhekou); }
        /// <summary>
        /// moling here is this window's box for the rounding shortcut, saved as 结算窗口/抹零, not
        /// JieSuan's field of the same name.
        /// </summary>
        private void moling_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(moling, sender, e); }
        private void moling_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(moling); }
        private void chedan_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chedan, sender, e); }
        private void chedan_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chedan); }
        private void guadandelete_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(guadandelete, sender, e); }
        private void guadandelete_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(guadandelete); }
        private void guadanok_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(guadanok, sender, e); }
        private void suoping_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(suoping); }
        private void dakaiqiangui_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(dakaiqiangui, sender, e); }
        private void dakaiqiangui_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(dakaiqiangui); }
        private void xitongshezhi_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(xitongshezhi, sender, e); }
        private void xitongshezhi_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(xitongshezhi); }
        /// <summary>
        /// dingdanhexiao is the 更多操作窗口 entry; the boxes of the 订单核销窗口 section itself are
        /// hexiaosearch and hexiaosure.
        /// </summary>
        private void dingdanhexiao_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(dingdanhexiao, sender, e); }
        private void dingdanhexiao_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(dingdanhexiao); }
        private void kuaijiejianset_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(kuaijiejianset, sender, e); }
        private void kuaijiejianset_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(kuaijiejianset); }
        /// <summary>
        /// The chajiaoyi boxes map to the 查交易明细 section, separate from the 更多操作窗口/查交易 entry.
        /// </summary>
        private void chajiaoyisearch_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chajiaoyisearch, sender, e); }
        private void chajiaoyisearch_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chajiaoyisearch); }
        private void chajiaoyibuda_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chajiaoyibuda, sender, e); }
        private void chajiaoyibuda_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chajiaoyibuda); }
        private void chajiaoyicancel_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chajiaoyicancel, sender, e); }
        private void chajiaoyicancel_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chajiaoyicancel); }
        private void chajiaoyilast_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chajiaoyilast, sender, e); }
        private void chajiaoyilast_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chajiaoyilast); }
        private void chajiaoyinext_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chajiaoyinext, sender, e); }
        private void chajiaoyinext_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chajiaoyinext); }
        /// <summary>
        /// The zhengdan boxes fill the 整单退款窗口 section in keyPaths order: 搜索, 上一单, 下一单, then the
        /// payment methods.
        /// </summary>
        private void zhengdansearch_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdansearch, sender, e); }
        private void zhengdansearch_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdansearch); }
        private void zhengdanlast_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdanlast, sender, e); }
        private void zhengdanlast_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdanlast); }
        private void zhengdannext_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdannext, sender, e); }
        private void zhengdannext_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdannext); }
        private void zhengdanxianjin_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdanxianjin, sender, e); }
        private void zhengdanxianjin_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdanxianjin); }
        private void zhengdanweixin_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdanweixin, sender, e); }
        private void zhengdanweixin_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdanweixin); }
        private void zhengdanalipay_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdanalipay, sender, e); }
        private void zhengdanalipay_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdanalipay); }
        private void zhengdanvipcard_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(zhengdanvipcard, sender, e); }
        private void zhengdanvipcard_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(zhengdanvipcard); }
        /// <summary>
        /// jiaobanok, clockok and clockno are saved under the 交班锁屏窗口 section.
        /// </summary>
        private void jiaobanok_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(jiaobanok, sender, e); }
        private void jiaobanok_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(jiaobanok); }
        private void clockok_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(clockok, sender, e); }
        private void clockok_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(clockok); }
        private void clockno_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(clockno, sender, e); }
        private void clockno_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(clockno); }
        private void hexiaosearch_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(hexiaosearch, sender, e); }
        private void hexiaosearch_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(hexiaosearch); }
        private void hexiaosure_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(hexiaosure, sender, e); }
        private void hexiaosure_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(hexiaosure); }
        /// <summary>
        /// The 充值 boxes are saved in the same key.xml that Recharge reads.
        /// </summary>
        private void chongzhixianjin_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chongzhixianjin, sender, e); }
        private void chongzhixianjin_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chongzhixianjin); }
        private void chongzhialipay_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chongzhialipay, sender, e); }
        private void chongzhialipay_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chongzhialipay); }
        private void chongzhiweixin_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(chongzhiweixin, sender, e); }
        private void chongzhiweixin_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(chongzhiweixin); }
        /// <summary>
        /// goodsprint is the last entry of keyPaths, so its section is the last one written to
        /// key.xml.
        /// </summary>
        private void goodsprint_KeyDown(object sender, KeyEventArgs e) { ShortcutKeyDown(goodsprint, sender, e); }
        private void goodsprint_TextChanged(object sender, TextChangedEventArgs e) { ShortcutTextChanged(goodsprint); }
        #endregion
    }
}
