/*
 * Runs the till's main sales window. A single instance builds category buttons and product tiles
 * from local tables. A tile click, or Enter in the code box, goes through FindItem and AddGoods
 * into the cart list; SetPrice and SetCount price each line and UpdateHeji sums the lines.
 * Confirming a member card sets vipprice and reprices every cart line. The refund toggle, print
 * toggle, member fields and js are state that the settlement window opened by btnSettle_Click
 * works with. Hot keys are read from the key XML on each key press and call the same handlers as
 * the buttons.
 */
using Aliyun.Acs.Core;
using Aliyun.Acs.Core.Profile;
using Aliyun.Acs.Dysmsapi.Model.V20170525;
using Common;
using LitJson;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using VelnoFen.Controls;
using VelnoFen.Model;

namespace VelnoFen
{
    /// <summary>
    /// Main 的其余部分：窗口、购物车、分类与商品、各功能入口、快捷键、顾客显示屏、小票二维码
    /// （结算本身在 Main.xaml.cs 的 Pay_Method）
    /// </summary>
    public partial class Main : Window
    {
        #region 字段
        /// <summary>
        /// 当前显示的分类（99999 为热销商品）
        /// </summary>
        public static long feileiid = 0;
        /// <summary>
        /// 1 为退货：下一次结算存为退货单（DataFlag 4）
        /// </summary>
        public int refundGoods = 0;
        /// <summary>
        /// Sent as the remaining card balance in the card-consumption SMS; kept as text because it
        /// goes straight into the template parameters.
        /// </summary>
        public string cardmoneybalance = "0";
        public string tempcardno = "0";
        public string serverReply = "";
        /// <summary>
        /// 1 为已输入会员卡：商品取会员价，单据 Scheme 记 1
        /// </summary>
        public int vipprice = 0;
        /// <summary>
        /// Mobile number from the local card record; empty when the card has no local record or the
        /// member input was cleared.
        /// </summary>
        public string vipmobile = "";
        /// <summary>
        /// 0 means no member card is confirmed; btnRecharge_Click then falls back to the text in
        /// the card box.
        /// </summary>
        public long vipcarno = 0;
        /// <summary>
        /// "1" makes GoodsImage use the shop default images; it stays empty when the parameter row
        /// is missing, which GoodsImage treats like any value other than "1".
        /// </summary>
        public string is_pos_extension = "";
        /// <summary>
        /// 当前打开的结算窗口（会员卡扣款失败时 Pay_Method 隐藏其 payed）
        /// </summary>
        public JieSuan js;

        /// <summary>
        /// The one window handed out by GetInstance.
        /// </summary>
        private static Main instance;
        /// <summary>
        /// Null until the display opens successfully, and set back to null after any display error.
        /// </summary>
        private CustomerDisplay display;
        /// <summary>
        /// Set on the first attempt so the config is read and the port opened at most once per run;
        /// a missing port or a failed open is never retried.
        /// </summary>
        private bool displayTried = false;
        /// <summary>
        /// Created on the first hot key check and reused only to turn saved key text into Key
        /// values; it is never shown.
        /// </summary>
        private KeyboardSet keyset;
        #endregion

        /// <summary>
        /// 每次运行只有一个主窗口
        /// </summary>
        public static Main GetInstance()
        {
            if (instance == null)
            {
                instance = new Main();
            }
            return instance;
        }

        /// <summary>
        /// Private so that GetInstance is the only way to get the window.
        /// </summary>
        private Main()
        {
            InitializeComponent();
            // Needs machine_no in Application.Current.Properties before the window is built,
            // otherwise ToString on the missing value throws.
            orderno.Content = NewOrderNo();
            Model.SysParms ext = new BLL.SysParms().GetModel("is_pos_extension");
            is_pos_extension = ext == null ? "" : ext.KeyValue;
            if (Application.Current.Properties["username"] != null)
            {
                cashier.Content = Application.Current.Properties["username"].ToString();
            }
            // Labels the buttons first, then loads categories, which also fills the goods panel.
            SetHotKeyText();
            addProductClass();
            // Focus is deferred to Loaded because the box cannot take keyboard focus before the
            // window is shown.
            Loaded += (s, e) => txtCode.Focus();
        }

        /// <summary>
        /// 单号 = 机器编号 + 秒时间戳（与 Pay_Method 结算后相同）
        /// </summary>
        private static string NewOrderNo()
        {
            // Seconds since 1970-01-01 taken as local time, so the number follows the local clock.
            // Example: machine_no "03" and 5000.7 elapsed seconds gives (long)5000.7 = 5000, so
            // the order number is "035000".
            TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return Application.Current.Properties["machine_no"].ToString() + ((long)ts.TotalSeconds).ToString();
        }

        //关闭主窗口即退出程序
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the display is best effort; an exception is ignored so the shutdown below
            // still runs.
            try
            {
                if (display != null)
                {
                    display.Close();
                }
            }
            catch (Exception)
            {
            }
            // Ends the whole application, including any other open windows.
            Application.Current.Shutdown();
        }

        #region 分类与商品
        /// <summary>
        /// 每个本地分类一个按钮；同步计时器在其他线程调用，所以界面操作转到 Dispatcher
        /// </summary>
        public void addProductClass()
        {
            // When called off the UI thread, Invoke runs this method on the UI thread and blocks
            // the caller until it finishes; the return stops the body from running a second time.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(addProductClass));
                return;
            }
            try
            {
                // Buttons are rebuilt from scratch on every call, so a sync that removes a
                // category also removes its button.
                classpanel.Children.Clear();
                // Sort 大的在前：热销商品（99999）最前，其它商品（1）最后
                List<Model.Categories> list = new BLL.Categories().GetModelList("1=1 order by Sort desc");
                // first holds the id of the top-sorted category and stays 0 for an empty list.
                // current records whether the category shown before is still in the list.
                long first = 0;
                bool current = false;
                foreach (Model.Categories c in list)
                {
                    long id = c.Id;
                    Button btn = new Button();
                    btn.Content = c.Name;
                    btn.Tag = id;
                    btn.MinWidth = 90;
                    btn.Height = 40;
                    btn.FontSize = 14;
                    btn.Margin = new Thickness(0, 0, 5, 5);
                    btn.Foreground = Brushes.White;
                    try
                    {
                        // A BackColor that ColorConverter cannot parse throws, and the button
                        // falls back to the fixed orange below.
                        btn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(c.BackColor));
                    }
                    catch (Exception)
                    {
                        btn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FD711E"));
                    }
                    btn.Click += category_Click;
                    classpanel.Children.Add(btn);
                    // Takes the first id in sort order; this check relies on category ids being
                    // non-zero.
                    if (first == 0)
                    {
                        first = id;
                    }
                    if (id == feileiid)
                    {
                        current = true;
                    }
                }
                // 同步后刷新时留在当前分类，否则显示第一个分类
                if (!current)
                {
                    feileiid = first;
                }
                goodspanel.Children.Clear();
                // feileiid is still 0 only when no category exists; the goods panel then stays
                // empty.
                if (feileiid != 0)
                {
                    ShowGoods(feileiid);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("商品分类加载错误", ex);
            }
        }

        private void category_Click(object sender, RoutedEventArgs e)
        {
            // Tag holds the boxed long set when the button was built, so this unboxing cast
            // matches.
            feileiid = (long)((Button)sender).Tag;
            ShowGoods(feileiid);
        }

        /// <summary>
        /// 分类下每个商品一个 ProductButton，价格取 ItemPrice；热销商品（99999）取 SaleFlows.GetTopList()
        /// </summary>
        private void ShowGoods(long id)
        {
            goodspanel.Children.Clear();
            // DisplayImg is read once per refresh and passed to every tile.
            Model.SysParms model = new BLL.SysParms().GetModel("DisplayImg");
            bool flagimg = model != null && model.KeyValue == "1";
            if (id == 99999)
            {
                // Hot-sale rows carry no Items model, so their tiles get a null item and
                // Btn_goods_Click looks them up by code. Their price text comes from the
                // SalePrice1 and UnitName1 columns, not from ItemPrice.
                DataSet cai = new BLL.SaleFlows().GetTopList();
                foreach (DataRow row in cai.Tables[0].Rows)
                {
                    AddProductButton(null, row["Code"].ToString(), row["ShortName"].ToString(), row["SalePrice1"].ToString() + "元/" + row["UnitName1"].ToString(), row["ImagePath1"].ToString(), flagimg);
                }
                return;
            }
            BLL.Items bll = new BLL.Items();
            BLL.ItemPrice bllprice = new BLL.ItemPrice();
            // seller_id must be set and numeric, otherwise long.Parse throws and the caller's
            // catch logs the error.
            long seller = long.Parse(Application.Current.Properties["seller_id"].ToString());
            // Fetches one page of at most 1000 items; items in the category beyond that are not
            // shown.
            DataSet ds = bll.GetListByPage(id.ToString(), "", 1000, 0);
            foreach (Model.Items item in bll.DataTableToList(ds.Tables[0]))
            {
                // One price lookup per item for this seller and the item's unit. Example:
                // sale_price 12.5 with unit name 瓶 gives "12.50元/瓶"; without a row the item's own
                // SalePrice and UnitName are used.
                Model.ItemPrice price = bllprice.GetModel(seller, (int)item.Id, (int)item.UnitId);
                string text = price != null ? price.sale_price.ToString("0.00") + "元/" + price.sale_unit_name : item.SalePrice.ToString("0.00") + "元/" + item.UnitName;
                AddProductButton(item, item.Code, item.ShortName, text, item.ImagePath, flagimg);
            }
        }

        private void AddProductButton(Model.Items item, string code, string title, string price, string imagePath, bool flagimg)
        {
            try
            {
                // A failure while building one tile is logged and skipped; the other tiles are
                // still added.
                ProductButton em = new ProductButton();
                em.modelitems = item;
                em.Tag = code;
                em.TextTitle = title;
                em.TextPrice = price;
                em.ImgPath = GoodsImage(imagePath, flagimg);
                em.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                em.Background = new SolidColorBrush(Colors.White);
                em.Foreground = new SolidColorBrush(Colors.Black);
                em.Margin = new Thickness(0, 0, 5, 5);
                em.Click += new RoutedEventHandler(Btn_goods_Click);
                goodspanel.Children.Add(em);
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("商品分类点击错误", ex);
            }
        }

        /// <summary>
        /// 图片选择与 Pay_Method 相同：DisplayImg 为 1 且文件存在时用商品图片，否则扩展版用店铺默认图，再否则用内置图
        /// </summary>
        private string GoodsImage(string imagePath, bool flagimg)
        {
            string img = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\default.png";
            string pimg = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_default_photo.png";
            // Example: with is_pos_extension "1" and no pos_default_photo.png, the fallback is
            // default.png; with any other value it is the built-in Images/lanbebex.png.
            string pstr = is_pos_extension == "1" ? (File.Exists(pimg) ? pimg : img) : "Images/lanbebex.png";
            // The product image replaces the fallback only when images are enabled, a path is set
            // and the file exists under the base directory.
            if (flagimg && !string.IsNullOrEmpty(imagePath) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + imagePath))
            {
                pstr = AppDomain.CurrentDomain.BaseDirectory + imagePath;
            }
            return pstr;
        }

        /// <summary>
        /// 商品按钮：加入购物车。热销商品按钮（Pay_Method 所建）没有 modelitems，按名称 "goods"+编码 查商品
        /// </summary>
        public void Btn_goods_Click(object sender, RoutedEventArgs e)
        {
            // Returns quietly when the sender is not a ProductButton.
            ProductButton em = sender as ProductButton;
            if (em == null)
            {
                return;
            }
            Model.Items item = em.modelitems;
            if (item == null)
            {
                // Tag is preferred. Without a Tag the name loses its first five characters, so a
                // button named "goods1001" is looked up with code "1001".
                item = FindItem(em.Tag != null ? em.Tag.ToString() : em.Name.Substring(5));
            }
            if (item == null)
            {
                MessageBox.Show("商品不存在！");
                return;
            }
            // isScan 0 marks a tile click; the code box passes 1.
            AddGoods(item, 0);
        }

        /// <summary>
        /// 按商品编码查商品；找不到时按单位条码（ItemPrice.sku_code）查，商品单位取该条码的单位
        /// </summary>
        private Model.Items FindItem(string code)
        {
            BLL.Items bll = new BLL.Items();
            // The item code is tried first; a unit barcode is tried only when no item has that
            // code.
            Model.Items item = bll.GetModelByCode(code);
            if (item != null)
            {
                return item;
            }
            Model.ItemPrice price = new BLL.ItemPrice().GetModelBySku(code);
            if (price != null)
            {
                item = bll.GetModel(price.goods_id);
                if (item != null)
                {
                    // The unit is replaced with the barcode's unit. AddGoods then puts it on a
                    // separate cart line from the same item in another unit, and SetPrice prices
                    // it for that unit.
                    item.UnitId = price.sale_unit_id;
                    return item;
                }
            }
            return null;
        }
        #endregion

        #region 购物车
        /// <summary>
        /// 加入一件：同一商品同一单位再加时数量加 1；售价为 ItemPrice 的售价，会员取会员价
        /// </summary>
        private void AddGoods(Model.Items item, int isScan)
        {
            // Lines match on item id and unit together. Scanning the same item in two units gives
            // two lines.
            Goodslist line = null;
            foreach (Goodslist g in goodslistview.Items)
            {
                if (g.Item.Id == item.Id && g.Item.UnitId == item.UnitId)
                {
                    line = g;
                    break;
                }
            }
            if (line == null)
            {
                line = new Goodslist();
                // 1-based row number; btnDelete_Click renumbers the rows after a removal.
                line.id = goodslistview.Items.Count + 1;
                line.Item = item;
                line.Code = item.Code;
                line.ShortName = item.ShortName;
                line.isScan = isScan;
                // The price is set once when the line is created. Adding more of the item does not
                // reprice it; only the member-card handler does.
                SetPrice(line);
                goodslistview.Items.Add(line);
            }
            // New lines and existing lines both get their quantity raised here, so creating a line
            // does not count the item.
            line.Num = line.Num + 1;
            SetCount(line);
            // Redraws rows whose fields were changed in place.
            goodslistview.Items.Refresh();
            goodslistview.SelectedItem = line;
            goodslistview.ScrollIntoView(line);
            goodname.Text = line.ShortName;
            danjian.Content = line.SalePrice;
            xiaoji.Content = line.Count;
            UpdateHeji();
            // Sends the unit price just written to danjian to the customer display.
            displayCustomer("price");
        }

        //原价为 ItemPrice 的 sale_price（没有时为商品售价）；会员且有会员价时售价取 vip_price
        private void SetPrice(Goodslist line)
        {
            Model.ItemPrice price = new BLL.ItemPrice().GetModel(long.Parse(Application.Current.Properties["seller_id"].ToString()), (int)line.Item.Id, (int)line.Item.UnitId);
            decimal original = price != null ? price.sale_price : line.Item.SalePrice;
            decimal vip = price != null ? price.vip_price : line.Item.VipPrice;
            line.OriginalPrice = original;
            // Example: original 10.00 and vip 8.00 give 8.00 for a member and 10.00 otherwise. A
            // vip price of 0 means no member price, so members pay 10.00 too.
            line.SalePrice = vipprice == 1 && vip > 0 ? vip : original;
        }

        //金额 = 售价 × 数量；ZheKou 记本行比原价少收的金额
        private static void SetCount(Goodslist line)
        {
            // Example: SalePrice 8.50 and Num 3 give Count 25.50. With OriginalPrice 10.00, ZheKou
            // is (10.00 − 8.50) × 3 = "4.50". ZheKou is negative when the sale price is above the
            // original.
            line.Count = Math.Round(line.SalePrice * line.Num, 2);
            line.ZheKou = ((line.OriginalPrice - line.SalePrice) * line.Num).ToString("0.00");
        }

        private void UpdateHeji()
        {
            decimal total = 0;
            foreach (Goodslist g in goodslistview.Items)
            {
                total += g.Count;
            }
            // Sums the already rounded line amounts, so the total matches the visible rows.
            heji.Text = total.ToString("0.00");
        }

        //条码/编码框：回车按编码或单位条码加入商品
        private void txtCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            // Marking the event handled keeps Enter from also reaching the window-level hot key
            // handler.
            e.Handled = true;
            string code = txtCode.Text.Trim();
            // The box is cleared before the lookup, so the next scan starts empty even when this
            // code is not found.
            txtCode.Text = "";
            if (code == "")
            {
                return;
            }
            Model.Items item = FindItem(code);
            if (item == null)
            {
                MessageBox.Show("没有此商品：" + code);
                return;
            }
            AddGoods(item, 1);
        }

        //会员卡号框：回车查本地会员卡，之后商品取会员价；清空后回车取消会员
        private void txtVipCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            e.Handled = true;
            string text = txtVipCard.Text.Trim();
            // An empty entry cancels member pricing; the loop below then restores original prices.
            if (text == "")
            {
                vipcarno = 0;
                vipmobile = "";
                vipprice = 0;
                vipinfo.Text = "";
            }
            else
            {
                long card;
                // A non-numeric entry is rejected and leaves the previous member state as it was.
                if (!long.TryParse(text, out card))
                {
                    MessageBox.Show("会员卡号格式不对！");
                    return;
                }
                //卡由服务器在付款、充值时校验；本地有记录时取手机号和余额
                Model.MemberCard mc = new BLL.MemberCard().GetModel(card);
                // The card is accepted even without a local record; member pricing switches on
                // either way.
                vipcarno = card;
                vipmobile = mc == null ? "" : mc.mobile ?? "";
                vipprice = 1;
                // The balance is shown only when a local record exists, and a null balance shows
                // as 0.00.
                vipinfo.Text = "会员卡:" + StaticFunction.Hiddenstr(card.ToString(), 4) + (mc == null ? "" : "  余额:" + (mc.money ?? 0).ToString("0.00"));
            }
            // Every line is repriced in both directions, so confirming or clearing a card switches
            // the whole cart at once.
            foreach (Goodslist g in goodslistview.Items)
            {
                SetPrice(g);
                SetCount(g);
            }
            goodslistview.Items.Refresh();
            UpdateHeji();
            txtCode.Focus();
        }

        /// <summary>
        /// 结算完成后（Pay_Method 已清空购物车、换了单号）清掉会员输入
        /// </summary>
        public void SaleDone()
        {
            // Clears only the card box and its label.
            txtVipCard.Text = "";
            vipinfo.Text = "";
            txtCode.Focus();
        }

        //删除选中的行
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Goodslist line = goodslistview.SelectedItem as Goodslist;
            if (line == null)
            {
                return;
            }
            // Example: removing row 2 of 3 leaves rows numbered 1 and 2.
            goodslistview.Items.Remove(line);
            for (int i = 0; i < goodslistview.Items.Count; i++)
            {
                ((Goodslist)goodslistview.Items[i]).id = i + 1;
            }
            goodslistview.Items.Refresh();
            // The detail labels are reset because they may still show the removed line.
            goodname.Text = "";
            danjian.Content = "0";
            xiaoji.Content = "0";
            UpdateHeji();
        }
        #endregion

        #region 功能按钮
        //结算：购物车不空时打开结算窗口
        private void btnSettle_Click(object sender, RoutedEventArgs e)
        {
            // An empty cart never opens settlement.
            if (goodslistview.Items.Count == 0)
            {
                MessageBox.Show("请先添加商品！");
                return;
            }
            // Kept in a field so that the settlement code can reach the open window.
            js = new JieSuan(this);
            js.Owner = this;
            this.Opacity = 0.5;
            // The total goes to the customer display before the modal dialog blocks this method.
            displayCustomer("total");
            // Modal: the main window is restored and refocused only after the settlement window
            // closes.
            js.ShowDialog();
            this.Opacity = 1;
            txtCode.Focus();
        }

        //退货：下一次结算存为退货单；再按一次回到销售
        private void btnRefund_Click(object sender, RoutedEventArgs e)
        {
            // Each press flips between sale and refund; the state holds until it is pressed again
            // or changed elsewhere.
            if (refundGoods == 0)
            {
                refundGoods = 1;
                orderType.Content = "退货单";
            }
            else
            {
                refundGoods = 0;
                orderType.Content = "销售单";
            }
        }

        //查交易
        private void btnOrders_Click(object sender, RoutedEventArgs e)
        {
            Orders win = new Orders();
            win.Owner = this;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
        }

        //会员充值：为会员卡号框中的卡充值
        private void btnRecharge_Click(object sender, RoutedEventArgs e)
        {
            // The confirmed card wins. Otherwise the text typed in the card box is used even if
            // Enter was never pressed; text that does not parse leaves 0 and shows the prompt.
            long card = vipcarno;
            if (card == 0)
            {
                long.TryParse(txtVipCard.Text.Trim(), out card);
            }
            if (card == 0)
            {
                MessageBox.Show("请先输入会员卡号！");
                txtVipCard.Focus();
                return;
            }
            Recharge win = new Recharge();
            win.cardno = card;
            win.Owner = this;
            // Only a successful recharge shows a message.
            win.RechargeEvent += Recharge_RechargeEvent;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
        }

        private void Recharge_RechargeEvent(bool result)
        {
            if (result)
            {
                MessageBox.Show("会员卡充值成功！");
            }
        }

        //订单核销
        private void btnCheckSn_Click(object sender, RoutedEventArgs e)
        {
            CheckSn win = new CheckSn();
            win.Owner = this;
            win.loaddataEvent += CheckSn_loaddataEvent;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
        }

        /// <summary>
        /// flag is not used; the scanner box simply gets focus back.
        /// </summary>
        private void CheckSn_loaddataEvent(int flag)
        {
            txtCode.Focus();
        }

        //锁屏：输入登录密码解锁前主窗口不可用，锁屏窗口也关不掉
        private void btnLock_Click(object sender, RoutedEventArgs e)
        {
            LockScreen win = new LockScreen();
            win.Owner = this;
            // Closing is cancelled while the main window is disabled, so the unlock path must
            // enable the main window before the lock window can close.
            win.Closing += (s, args) =>
            {
                if (!this.IsEnabled)
                {
                    args.Cancel = true;
                }
            };
            this.IsEnabled = false;
            this.Opacity = 0.5;
            win.ShowDialog();
        }

        //快捷键设置
        private void btnKeySet_Click(object sender, RoutedEventArgs e)
        {
            KeyboardSet win = new KeyboardSet();
            win.Owner = this;
            this.Opacity = 0.5;
            win.ShowDialog();
            this.Opacity = 1;
            // Relabels the buttons so that changed key bindings show at once.
            SetHotKeyText();
        }

        //全量数据同步，之后刷新分类与商品
        private void btnSync_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // Runs on the UI thread, so the window stays frozen and shows the wait cursor until
            // the sync returns.
            SynUpdateAll.UpdateData();
            Cursor = null;
            // Reloads categories; the current category stays selected if it still exists after the
            // sync.
            addProductClass();
        }

        //打票/不打票（Pay_Method 只在 "打票状态" 时打印小票）
        private void printStatus_Click(object sender, RoutedEventArgs e)
        {
            // Switches by comparing the label text; any other content becomes "打票状态".
            printStatus.Content = printStatus.Content.ToString() == "打票状态" ? "不打票状态" : "打票状态";
        }
        #endregion

        #region 快捷键
        private static string KeyText(XmlDocument doc, string path)
        {
            // path is relative to the root element; a missing node gives "", which means no key is
            // set.
            XmlNode node = doc.DocumentElement.SelectSingleNode(path);
            return node == null ? "" : node.InnerText.Trim();
        }

        /// <summary>
        /// key.xml 中 path（区段/键）保存的键是否就是这次按下的键；与 Orders 相同，judgekeyboard 与
        /// judgekeyboardLittle 给出的两种键都算
        /// </summary>
        internal bool IsHotKey(XmlDocument doc, string path, KeyEventArgs e)
        {
            string text = KeyText(doc, path);
            if (text == "")
            {
                return false;
            }
            if (keyset == null)
            {
                keyset = new KeyboardSet();
            }
            Key skey = keyset.judgekeyboard(text);
            Key skey2 = keyset.judgekeyboardLittle(text);
            // Only the first conversion is checked for None; the second may still be None.
            if (skey == Key.None)
            {
                return false;
            }
            //F10 与 Alt 组合键以 Key.System 报告，真正的键在 SystemKey（与 KeyboardSet.keyDown 相同）
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            // The saved key must be held down and must also be the key this event reports.
            return (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2)) && (key == skey || key == skey2);
        }

        //按钮上显示已设置的快捷键（与 Orders 相同）
        private void SetHotKeyText()
        {
            XmlDocument doc = KeyboardSet.LoadKeyXml();
            // Each row holds the button, its XML path and its plain label. If 主界面/结算 holds "F2",
            // the settle button reads "结算 F2".
            object[][] keys = {
                new object[] { btnSettle, "主界面/结算", "结算" },
                new object[] { btnDelete, "主界面/删除", "删除" },
                new object[] { btnRefund, "更多操作窗口/单品退款", "退货" },
                new object[] { btnOrders, "更多操作窗口/查交易", "查交易" },
                new object[] { btnCheckSn, "更多操作窗口/订单核销", "订单核销" },
                new object[] { btnLock, "更多操作窗口/锁屏", "锁屏" },
                new object[] { btnKeySet, "更多操作窗口/快捷键设置", "快捷键设置" },
                new object[] { btnSync, "更多操作窗口/数据同步", "数据同步" } };
            foreach (object[] k in keys)
            {
                // Without a key file every button shows its plain label.
                string text = doc == null ? "" : KeyText(doc, (string)k[1]);
                ((Button)k[0]).Content = text == "" ? k[2] : k[2] + " " + text;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // The file is read again on every key press, so changed bindings apply without a
            // restart.
            XmlDocument doc = KeyboardSet.LoadKeyXml();
            if (doc == null)
            {
                return;
            }
            // The first match in this order wins. The 会员卡 key only moves focus. The handlers are
            // called with null arguments, which is fine because none of them reads sender or e.
            if (IsHotKey(doc, "主界面/结算", e)) btnSettle_Click(null, null);
            else if (IsHotKey(doc, "主界面/删除", e)) btnDelete_Click(null, null);
            else if (IsHotKey(doc, "主界面/会员卡", e)) txtVipCard.Focus();
            else if (IsHotKey(doc, "更多操作窗口/单品退款", e)) btnRefund_Click(null, null);
            else if (IsHotKey(doc, "更多操作窗口/查交易", e)) btnOrders_Click(null, null);
            else if (IsHotKey(doc, "更多操作窗口/订单核销", e)) btnCheckSn_Click(null, null);
            else if (IsHotKey(doc, "更多操作窗口/锁屏", e)) btnLock_Click(null, null);
            else if (IsHotKey(doc, "更多操作窗口/快捷键设置", e)) btnKeySet_Click(null, null);
            else if (IsHotKey(doc, "更多操作窗口/数据同步", e)) btnSync_Click(null, null);
            else return;
            // The key is marked handled only when a hot key matched; other keys pass through.
            e.Handled = true;
        }
        #endregion

        #region 顾客显示屏、短信、小票
        /// <summary>
        /// 顾客显示屏：appSettings 的 display_port 为空时什么也不做。
        /// mode：clear 清屏；price 显示当前单价；total 显示合计
        /// </summary>
        public void displayCustomer(string mode)
        {
            try
            {
                if (display == null)
                {
                    if (displayTried)
                    {
                        return;
                    }
                    displayTried = true;
                    string port = ConfigurationManager.AppSettings["display_port"];
                    if (string.IsNullOrEmpty(port))
                    {
                        return;
                    }
                    // If Open throws, display stays null and displayTried stays true, so the
                    // display is not tried again this run.
                    CustomerDisplay d = new CustomerDisplay(port);
                    d.Open();
                    display = d;
                }
                if (mode == "price")
                {
                    // Price mode sends danjian's current text, and total mode sends heji's text;
                    // any other mode sends an empty clear.
                    display.Show('1', danjian.Content.ToString());
                }
                else if (mode == "total")
                {
                    display.Show('2', heji.Text);
                }
                else
                {
                    display.Show('0', "");
                }
            }
            catch (Exception ex)
            {
                // 打不开或写失败时本次运行不再使用客显
                display = null;
                LogHelper.ErrorLog("顾客显示屏出错", ex);
            }
        }

        /// <summary>
        /// 会员卡消费短信（与组合支付中内联发送的相同）：obj 为 carddebit 的应答
        /// </summary>
        public void CardMessage(JsonData obj, PayInfos payInfo)
        {
            try
            {
                // All six parameters must exist, the two status flags must be "1" and the key,
                // secret, signature and template values must be non-empty; otherwise no SMS is
                // sent.
                BLL.SysParms bllsys = new BLL.SysParms();
                Model.SysParms apk = bllsys.GetModel("sms_aliyun_appkey");
                Model.SysParms aseck = bllsys.GetModel("sms_aliyun_secretkey");
                Model.SysParms aaliSigname = bllsys.GetModel("sms_aliyun_signname");
                Model.SysParms asstatu = bllsys.GetModel("sms_aliyun_status");
                Model.SysParms cardconsume_sn = bllsys.GetModel("sms_card_consume_sn");
                Model.SysParms cardconsume_status = bllsys.GetModel("sms_card_consume_status");
                if (apk == null || aseck == null || aaliSigname == null || asstatu == null || cardconsume_sn == null || cardconsume_status == null)
                {
                    return;
                }
                if (asstatu.KeyValue != "1" || apk.KeyValue == "" || aseck.KeyValue == "" || aaliSigname.KeyValue == "" || cardconsume_status.KeyValue != "1" || cardconsume_sn.KeyValue == "")
                {
                    return;
                }
                // The mobile comes from the debit reply. A missing key throws and is logged; an
                // empty number means no SMS.
                string mobile = obj["returnData"]["mobile"].ToString();
                if (mobile.Length == 0)
                {
                    return;
                }
                // The region is fixed, and the endpoint is registered again on every call.
                String regionId = "cn-hangzhou";
                IClientProfile profile = DefaultProfile.GetProfile(regionId, apk.KeyValue, aseck.KeyValue);
                DefaultProfile.AddEndpoint(regionId, regionId, "Dysmsapi", "dysmsapi.aliyuncs.com");
                IAcsClient acsClient = new DefaultAcsClient(profile);
                SendSmsRequest request = new SendSmsRequest();
                request.PhoneNumbers = mobile;
                request.SignName = aaliSigname.KeyValue;
                request.TemplateCode = cardconsume_sn.KeyValue;
                // Template parameters: the current order number, the card from the first payment
                // entry, the amount paid and the stored balance text.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("order", this.orderno.Content.ToString());
                dic.Add("cardnum", payInfo.payMoneys[0].CardNo);
                dic.Add("monetary", payInfo.shishou.ToString());
                dic.Add("remainingsum", cardmoneybalance);
                request.TemplateParam = JsonMapper.ToJson(dic);
                request.OutId = payInfo.payMoneys[0].CardNo;
                SendSmsResponse sendSmsResponse = acsClient.GetAcsResponse<SendSmsResponse>(request);
                // A reply other than OK is only logged; the SMS is not retried.
                if (sendSmsResponse.Message != "OK") LogHelper.WriteLog(sendSmsResponse.Message);
            }
            catch (Exception e)
            {
                // 卡已扣款，短信失败只记日志，单据照常保存
                LogHelper.ErrorLog("发送短信失败", e);
            }
        }

        /// <summary>
        /// 小票正文已由 Pay_Method 发给打印机；这里按 Orders 的方式在页面上画二维码页脚
        /// （printQrcode 为 1 时）：在线时取 printorder 的二维码，离线时用本地保存的店铺二维码
        /// </summary>
        public void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                BLL.SysParms bllpar = new BLL.SysParms();
                Model.SysParms printQrcode = bllpar.GetModel("printQrcode");
                // Cancelling stops the print job here instead of feeding a blank footer page.
                if (printQrcode == null || printQrcode.KeyValue != "1")
                {
                    e.Cancel = true;//没有页脚可画，不出空白页
                    return;
                }
                System.Drawing.Font printFont = new System.Drawing.Font(new System.Drawing.FontFamily("宋体"), 7);
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                StringBuilder sb = new StringBuilder();
                string posurl = Application.Current.Properties["pos_url"].ToString();
                string token = Application.Current.Properties["access_token"].ToString();
                // Online, the QR code comes from the server for this order number; offline, the
                // locally saved shop QR image is used.
                if (StaticFunction.ZXPing())
                {
                    string qrcodeinfo = StaticFunction.Request_WebClient(posurl + "/pos/order/printorder", "user_id=" + Application.Current.Properties["user_id"].ToString() + "&order_id=" + this.orderno.Content, Encoding.UTF8, token);
                    // An empty reply prints only the text from Orders.SetText at the top of the
                    // page, with no QR code.
                    if (qrcodeinfo.Length == 0)
                    {
                        Orders.SetText(sb);
                        e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, 2, 0);
                        return;
                    }
                    JsonData info = JsonMapper.ToObject(qrcodeinfo);
                    JsonData shop = JsonMapper.ToObject(StaticFunction.Request_WebClient(posurl + "/pos/user/getshopinfo", null, Encoding.UTF8, token));
                    // qrcode_type is read from the first shop entry of the shop-info reply.
                    JsonData type = shop["info"][0]["qrcode_type"];
                    // "0"：二维码；"1" 或 null：二维码加标题和说明；其他值不画
                    if (type != null && type.ToString() != "0" && type.ToString() != "1")
                    {
                        e.Cancel = true;
                        return;
                    }
                    Orders.PrintImage(e, info["qrcode"].ToString(), 0);
                    if (type == null || type.ToString() == "1")
                    {
                        sb.Append(string.Format("{0}\r\n", info["qrcode_title"]));
                        sb.Append(string.Format("{0}\r\n", info["qrcode_description"]));
                    }
                }
                else
                {
                    Model.SysParms codeurl = bllpar.GetModel("two_dimension_code_url");
                    // Example: KeyValue "abc" gives the base directory plus downimg\abc.jpg;
                    // without the parameter the path is empty and the page is cancelled.
                    string qrImagePath = codeurl == null ? "" : AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + codeurl.KeyValue + ".jpg";
                    if (qrImagePath == "" || !File.Exists(qrImagePath))
                    {
                        e.Cancel = true;
                        return;
                    }
                    Orders.PrintImage(e, qrImagePath, 0);
                }
                // Appends the common text after any QR title and description.
                Orders.SetText(sb);
                // 二维码缩放在 150×150 以内，文字从 150 开始
                e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, 2, 150);
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("打印小票二维码出错", ex);
            }
        }

        /// <summary>
        /// 处理完当前排队的界面消息（让刚加入的按钮画出来）
        /// </summary>
        public void DoEvents()
        {
            // A nested frame runs the dispatcher until the Background-priority callback stops it;
            // layout and rendering have higher priority, so queued UI work finishes first.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
        #endregion
    }
}
