/*
 * Shows one stored sale bill with its goods lines, and lets the cashier search for a bill by a
 * digits-only number, step to the previous or next bill, and reprint the bill as a receipt. Button
 * captions and keyboard shortcuts come from the 查交易明细 elements of key.xml, which the constructor
 * reads for the captions and Window_KeyDown reads again on each key press. getOrder fills the
 * labels and goodslist from BLL.BillInfo and BLL.SaleFlows. The reprint then reads the bill number
 * back from the orderno label and the lines back from goodslist, so a bill must be loaded before
 * printing. orderautoid is the database id that previous/next navigation starts from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WpfKb.Controls;
using System.Runtime.InteropServices;

using POSPrinter;
using System.IO;
using LitJson;
using Common;
using System.Xml;
using System.Text.RegularExpressions;
namespace VelnoFen
{
    /// <summary>
    /// orders.xaml 的交互逻辑
    /// </summary>
    public partial class Orders : Window
    {
        /// <summary>
        /// Database id of the bill reached by navigation, seeded with the highest id in
        /// Window_Loaded. A search by number does not change it, so previous/next carry on from the
        /// last navigated or initial bill.
        /// </summary>
        private int orderautoid = 0;
        public Orders()
        {
            InitializeComponent();
            // The on-screen keyboard overlay starts hidden. Its Enter button copies the typed text
            // into txtSearch through ButtonEnter_Click.
            LayoutRoot.Visibility = Visibility.Collapsed;
            LayoutRoot.ButtonEnter.Click += new RoutedEventHandler(ButtonEnter_Click);

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading key.xml resolves no external DTDs or entities.
            doc.XmlResolver = null;
            string text = AppDomain.CurrentDomain.BaseDirectory + "key.xml";
            // If key.xml is absent, the buttons keep their captions from the XAML.
            if (File.Exists(text))
            {
                doc.Load(text);
                if (doc != null)
                {
                    XmlNodeList xn = doc.SelectNodes("//查交易明细");
                    foreach (XmlElement xe in xn)
                    {
                        // Each 查交易明细 element is expected to hold all five child tags. A missing
                        // tag makes the [0] lookup null, and reading InnerText then throws. An
                        // empty tag leaves that button's caption as it is.
                        if (xe.GetElementsByTagName("搜索")[0].InnerText != "")
                        {
                            sousuo.Content = "搜索 " + xe.GetElementsByTagName("搜索")[0].InnerText;
                            // A key text of three or more characters, such as "F10", drops the
                            // caption font to 14 so the longer label fits. Only the search and
                            // reprint buttons get this.
                            if (xe.GetElementsByTagName("搜索")[0].InnerText.Length >= 3)
                            {
                                sousuo.FontSize = 14.00;
                            }
                        }
                        if (xe.GetElementsByTagName("补打小票")[0].InnerText != "")
                        {
                            budaxiaopiao.Content = "补打小票 " + xe.GetElementsByTagName("补打小票")[0].InnerText;
                            if (xe.GetElementsByTagName("补打小票")[0].InnerText.Length >= 3)
                            {
                                budaxiaopiao.FontSize = 14.00;
                            }
                        }
                        if (xe.GetElementsByTagName("取消")[0].InnerText != "")
                        {
                            cancel.Content = "取消 " + xe.GetElementsByTagName("取消")[0].InnerText;
                        }
                        if (xe.GetElementsByTagName("上一单")[0].InnerText != "")
                        {
                            pre_order.Content = "上一单 " + xe.GetElementsByTagName("上一单")[0].InnerText;
                        }
                        if (xe.GetElementsByTagName("下一单")[0].InnerText != "")
                        {
                            next_order.Content = "下一单 " + xe.GetElementsByTagName("下一单")[0].InnerText;
                        }
                    }
                }
            }
        }

        #region DLL 调用
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFile(String lpFileName,
            int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes,
             int dwCreationDisposition, int dwFlagsAndAttributes,
             int hTemplateFile);
        #endregion

        /// <summary>
        /// Puts the owner window back to full opacity before closing, so the window must have been
        /// opened with Owner set.
        /// </summary>
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Owner.Opacity = 1;
            Close();


        }

        //返回控制面板
        private void btnEnterOrder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Owner.Opacity = 1;
            Close();
        }
        //搜索订单号
        private void btnSearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closes the keyboard popup and searches for the trimmed text. getOrder validates
            // txtSearch itself, not only the value passed in.
            KeyboardStart.IsOpen = false;
            txtSearch.Focus();
            getOrder(txtSearch.Text.Trim());
        }
        //查询订单数据
        private void getOrder(string orderno)
        {
            //判断搜索格式是否正确
            if (!(string.IsNullOrEmpty(this.txtSearch.Text.Trim())))
            {
                // The format check reads txtSearch directly rather than the orderno argument.
                // Navigation sets txtSearch.Text to the bill number before calling, so both hold
                // the same value. Empty text passes here and is caught by the empty-number check
                // below.
                if (!(Regex.IsMatch(this.txtSearch.Text.Trim(), "^[0-9]+$")))
                {
                    MessageBox.Show("搜索格式有误请检测！");
                    return;
                }
            }
            string billNo = orderno;

            // Only an empty number reaches this message. A non-numeric one has already returned
            // above.
            if (billNo.Equals(string.Empty))
            {
                MessageBox.Show("请输入需要搜索的订单号！");
            }
            else
            {
                VelnoFen.BLL.BillInfo bll = new VelnoFen.BLL.BillInfo();
                //判断输入的单号是否存在
                VelnoFen.Model.BillInfo model = bll.GetModel(billNo);
                // A null model means no bill has that number. The labels then keep showing the
                // previous bill.
                if (model != null)
                {
                    // The discount label shows ZheKou plus MoLing together, e.g. 2.00 discount and
                    // 0.30 rounding-off show as 2.30.
                    this.orderzhekou.Content = (model.ZheKou + model.MoLing);
                    this.yingshou.Content = model.YingShou;
                    this.orderno.Content = billNo;
                    // orderTime shows 正在加载 until the lines are loaded and the real add time
                    // replaces it.
                    orderTime.Content = "正在加载";
                    if (Application.Current.Properties["username"] != null)
                        this.username.Content = Application.Current.Properties["username"].ToString();
                    // model is non-null at this point, so this block runs for every bill that is
                    // found.
                    if (orderlist.Items.Count > 0 || model != null)
                    {
                        // Clears the old lines first, so goodslist only ever holds the lines of
                        // the current bill.
                        this.goodslist.Items.Clear();
                        VelnoFen.BLL.SaleFlows bll1 = new VelnoFen.BLL.SaleFlows();
                        DataSet ds1 = bll1.GetList(" BillNo='" + billNo + "'");
                        // addTime is shown to the minute, e.g. "2024-01-05 14:30" style output
                        // from the yyyy-MM-dd HH:mm pattern.
                        orderTime.Content = Convert.ToDateTime(model.addTime).ToString("yyyy-MM-dd HH:mm");
                        SaleFlowslist cc = null;
                        for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                        {
                            // Each SaleFlows row becomes a SaleFlowslist item, with goods_sku_code
                            // mapped to ItemCode. A numeric column holding text that does not
                            // parse makes int.Parse or decimal.Parse throw here.
                            cc = new SaleFlowslist
                            {
                                RowNo = int.Parse(ds1.Tables[0].Rows[i]["RowNo"].ToString()),
                                ItemCode = ds1.Tables[0].Rows[i]["goods_sku_code"].ToString(),
                                ItemName = ds1.Tables[0].Rows[i]["ItemName"].ToString(),
                                OriginalPrice = decimal.Parse(ds1.Tables[0].Rows[i]["OriginalPrice"].ToString()),
                                SalePrice = decimal.Parse(ds1.Tables[0].Rows[i]["SalePrice"].ToString()),

                                SaleMoney = decimal.Parse(ds1.Tables[0].Rows[i]["SaleMoney"].ToString()),
                                DeductValue = decimal.Parse(ds1.Tables[0].Rows[i]["DeductValue"].ToString()),
                                SaleQty = decimal.Parse(ds1.Tables[0].Rows[i]["SaleQty"].ToString()),
                                ZheKou = ds1.Tables[0].Rows[i]["ZheKou"].ToString(),
                            };
                            // PrintDocument_PrintPage later casts these items back to
                            // SaleFlowslist to build the receipt lines.
                            this.goodslist.Items.Add(cc);
                        }
                        this.yingshou.Content = model.YingShou;
                        this.orderzhekou.Content = +(model.ZheKou + model.MoLing);
                        // The total label shows SaleMoney, the amount actually taken, which the
                        // receipt prints as 实收.
                        this.lblSumSaleMoney.Content = (model.SaleMoney);
                        if (goodslist.Items.Count > 0)
                        {
                            // Selects the first line whenever the bill has any lines.
                            goodslist.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("查找订单不存在！");
                }
            }
        }
        //纸宽换算为百分之一英寸
        public static int getYc(double mm)
        {
            // Millimetres to hundredths of an inch (25.4 mm per inch), multiplied before the cast.
            // For example, getYc(58) gives 58 / 25.4 * 100 = 228.3, truncated to 228.
            return (int)(mm / 25.4 * 100);
        }
        /// <summary>
        /// Appends the receipt's contact footer to sb. Each of the three SysParms lookups that
        /// throws becomes an empty string instead. Only when is_pos_extension is "1" are the
        /// configured phone and support text used, phone line first, and each one is skipped if
        /// empty. Any other value, including a failed lookup, appends the two fixed default lines,
        /// support line first.
        /// </summary>
        public static void SetText(StringBuilder sb)
        {

            VelnoFen.BLL.SysParms pp = new VelnoFen.BLL.SysParms();
            String key = null;
            String phone = null;
            String state = null;
            try
            {
                key = pp.GetModel("pos_ticket_text").KeyValue;
            }

            catch (Exception e)
            {
                key = "";
            }
            try
            {
                phone = pp.GetModel("pos_ticket_phone").KeyValue;
            }
            catch (Exception e)
            {
                phone = "";
            }
            try
            {
                state = pp.GetModel("is_pos_extension").KeyValue;
            }
            catch (Exception e)
            {
                state = "";
            }
            if (state == "1")
            {
                if (phone == "")
                {
                }
                else
                {
                    sb.Append(string.Format("{0}\r\n", "商务热线:" + phone));
                }
                if (key == "")
                {
                }
                else
                {
                    sb.Append("技术支持:" + key + "\r\n");
                }
            }
            else
            {
                sb.Append("技术支持:示例软件\r\n");
                sb.Append(string.Format("{0}\r\n", "商务热线:000-12345678"));

            }
        }

        //小票打印方法
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {

            //设置字体
            System.Drawing.FontFamily TicketFont = new System.Drawing.FontFamily("宋体");
            // The drawn footer text uses 7-point 宋体. The main receipt text goes to
            // ZebraPrintHelper instead and is not drawn with this font.
            System.Drawing.Font printFont = new System.Drawing.Font(TicketFont, 7);

            //计价抗锯齿模式
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // 创建图形对象进行绘制  
            float xPos = 2;
            // sb first collects the whole receipt text for ZebraPrintHelper. It is then cleared
            // and reused for the footer drawn on the print page.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            //补打小票
            sb.Append(Application.Current.Properties["seller_name"].ToString()+" 补打小票\r\n");
            //正向订单
            BLL.BillInfo bll=new BLL.BillInfo();

            // The heading depends on the bill's DataFlag. 1 and 8 print a sale number. 4 prints a
            // refund number: a single-item refund unless SourceBillNo trims to exactly 13
            // characters, which marks a whole-bill refund. Any other flag, or no matching bill,
            // prints no number line.
            if (bll.GetModelList("BillNo = " + orderno.Content.ToString()).Count > 0)
            {
                var dataFlag = bll.GetModelList("BillNo = " + orderno.Content.ToString())[0].DataFlag;
                var sourceNo = bll.GetModelList("BillNo = " + orderno.Content.ToString())[0].SourceBillNo;
                if (dataFlag == 1 || dataFlag == 8)
                {
                    sb.Append(string.Format("{0}:{1}\r\n", "销售单号", this.orderno.Content));
                }

                //单品退款
                else if (dataFlag == 4 && sourceNo.Trim().Length != 13)
                {
                    sb.Append(string.Format("{0}:{1}\r\n", "单品退款单号", this.orderno.Content));
                }
                //整单退款
                else if (dataFlag == 4 && sourceNo.Trim().Length == 13)
                {
                    sb.Append(string.Format("{0}:{1}\r\n", "整单退款单号", this.orderno.Content));
                }
            }
           
            // orderTime holds the add time that getOrder formatted, not the time of the reprint.
            sb.Append(string.Format("{0}:{1}\r\n", "时间", this.orderTime.Content));
            // shop_name, username, seller_name and shop_tel must all be present in
            // Application.Current.Properties, or ToString throws outside any try.
            sb.Append(string.Format("{0}:{1}\r\n", ("门店"), Application.Current.Properties["shop_name"].ToString()));
            sb.Append(string.Format("{0}:{1}\r\n", ("操作员"), Application.Current.Properties["username"].ToString()));
            sb.Append("--------------------------------\r\n");
            sb.Append("品名  原价 售价 数量  金额  折扣\r\n");
            // totalamount adds SalePrice × SaleQty rounded to 2 places for each line.
            // originalTotal adds OriginalPrice × SaleQty unrounded. For example, price 3.35 and
            // quantity 1.5 give 5.025. Math.Round on a decimal rounds halves to even, so the line
            // adds 5.02, and an original price of 4.00 adds 6.00.
            decimal totalamount = 0;
            decimal originalTotal = 0;
            decimal num;
            decimal price;
            for (int i = 0; i < goodslist.Items.Count; i++)
            {

                // num and price are reset for each line, so they hold only this line's quantity
                // and original price.
                num = 0;
                price = 0;
                totalamount += Math.Round(((SaleFlowslist)goodslist.Items[i]).SalePrice * ((SaleFlowslist)goodslist.Items[i]).SaleQty, 2);
                num += ((SaleFlowslist)goodslist.Items[i]).SaleQty;
                price += ((SaleFlowslist)goodslist.Items[i]).OriginalPrice;
                originalTotal += price * num;
                sb.Append(string.Format("{0}\r\n", ((SaleFlowslist)goodslist.Items[i]).ItemName));
                // Columns follow the 原价 售价 数量 金额 折扣 header. The empty {3} argument only adds
                // spacing between quantity and amount.
                sb.Append(string.Format("  {0}  {1}  {2}  {3} {4}  {5}\r\n"
                , ((SaleFlowslist)goodslist.Items[i]).OriginalPrice
                , ((SaleFlowslist)goodslist.Items[i]).SalePrice
                , ((SaleFlowslist)goodslist.Items[i]).SaleQty, ""
                , Math.Round(((SaleFlowslist)goodslist.Items[i]).SalePrice * ((SaleFlowslist)goodslist.Items[i]).SaleQty, 2)
                , ((SaleFlowslist)goodslist.Items[i]).ZheKou));
            }
            sb.Append("--------------------------------\r\n");
            // The "#0.00" format always shows two decimals and at least one integer digit, e.g.
            // 12.5 prints as 12.50 and 0.4 as 0.40.
            sb.Append("合计         " + totalamount.ToString("#0.00") + "元\r\n");
            sb.Append("--------------------------------\r\n");
            String memberCardPaid = "";
            BLL.BillInfo billInfoBLL = new BLL.BillInfo();
            // The [0] index needs the bill to exist. With no match it throws here, outside the
            // later try, and the exception reaches pd.Print in btnPrintOrder_Click.
            Model.BillInfo billInfo = billInfoBLL.GetModelList(" BillNo=" + orderno.Content)[0];
            // Maps SaleWay to the payment label. 4 and 16 both print 银行卡, 5 prints no payment
            // line, and any value without a case prints nothing either.
            switch (billInfo.SaleWay)
            {
                case 0:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "现金"));
                    break;
                case 1:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "微信"));
                    break;
                case 2:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "支付宝"));
                    break;
                case 3:
                    // memberCardPaid is only a flag. It is "1" when a member card took part in the
                    // payment, whether alone or in a split payment, and it turns on the member
                    // block further down.
                    memberCardPaid = "1";
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "会员卡"));
                    break;
                case 4:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "银行卡"));
                    break;
                case 6:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "多种组合支付"));
                    BLL.OffPayFlows offPayFlows = new BLL.OffPayFlows();
                    // A split payment prints one line per OffPayFlows record of this bill, with
                    // its amount to two decimals. An unknown PaymentCode leaves payName empty, so
                    // that line starts with just 支付.
                    List<Model.OffPayFlows> ofPaylist = offPayFlows.GetModelList(" BillInfoId=" + billInfo.Id);
                    for (int k = 0; k < ofPaylist.Count; k++)
                    {
                        string payName = "";
                        switch (ofPaylist[k].PaymentCode)
                        {
                            case "Xianjin":
                                payName = "现金";
                                break;
                            case "WeiXin":
                                payName = "微信";
                                break;
                            case "Alipay":
                                payName = "支付宝";
                                break;
                            case "Card":
                                memberCardPaid = "1";
                                payName = "会员卡";
                                break;
                            case "BankCard":
                                payName = "银行卡";
                                break;
                            case "SNPay":
                                payName = "会员付款码";
                                break;
                        }
                        sb.Append(string.Format("{0}支付:{1}元\r\n", payName, decimal.Parse(ofPaylist[k].PayAmt.ToString()).ToString("#0.00")));
                    }
                    break;
                case 16:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "银行卡"));
                    break;
                case 7:
                    sb.Append(string.Format("{0}:{1}\r\n", ("支付方式"), "其它支付"));
                    break;
                case 5:
                    break;
            }
            // The money block prints, in order, 应收 YingShou, 实收 SaleMoney, 优惠 ZheKou, 抹零 MoLing
            // and 找零 ZhaoLing, each to two decimals.
            sb.Append(string.Format("{0}:{1}元\r\n", ("应收"), decimal.Parse(billInfo.YingShou.ToString()).ToString("#0.00")));
            sb.Append(string.Format("{0}:{1}元\r\n", ("实收"), billInfo.SaleMoney.ToString("#0.00")));
            sb.Append(string.Format("{0}:{1}元\r\n", ("优惠"), decimal.Parse(billInfo.ZheKou.ToString()).ToString("#0.00")));
            sb.Append(string.Format("{0}:{1}元\r\n", ("抹零"), decimal.Parse(billInfo.MoLing.ToString()).ToString("#0.00")));
            sb.Append(string.Format("{0}:{1}元\r\n", ("找零"), billInfo.ZhaoLing.ToString("#0.00")));

            // The member block appears only when a member card paid all or part of the bill. The
            // card number is passed through Hiddenstr with 4. The saving is the rounded original
            // total minus the member total, e.g. 6.00 − 5.02 = 0.98. The balance line prints
            // MemberCode as it stands.
            if (!string.IsNullOrEmpty(memberCardPaid))
            {
                sb.Append(string.Format("会员卡卡号:{0}\r\n", Common.StaticFunction.Hiddenstr(billInfo.MemberCardNo, 4)));
                sb.Append(string.Format("原价合计:{0}元\r\n", Math.Round(originalTotal, 2)));
                sb.Append(string.Format("会员价合计:{0}元\r\n", totalamount));
                sb.Append(string.Format("会员价优惠:{0}元\r\n", Math.Round(originalTotal, 2) - totalamount));
                sb.Append(string.Format("会员卡余额:{0}元\r\n", billInfo.MemberCode));

            }

            sb.Append("--------------------------------\r\n");
            sb.Append(string.Format("  　{0}　\r\n", ("多谢惠顾,下次再来!")));
            sb.Append(string.Format("  　{0}　\r\n", ("送货电话" + Application.Current.Properties["shop_tel"].ToString())));
            // The printer is set to a serial device with the Normal language and the system
            // default printer. The complete receipt text is then handed to PrintCommand before
            // anything is drawn on the page.
            ZebraPrintHelper.PrinterType = DeviceType.SERIAL;
            ZebraPrintHelper.PrinterProgrammingLanguage = ProgrammingLanguage.Normal;
            ZebraPrintHelper.PrinterName = GetPrinterInfo.GetDefaultPrinterName();
            ZebraPrintHelper.PrintCommand(sb.ToString());
            // Everything from here on draws the optional QR and footer section. Any exception is
            // logged with a fixed message and the rest of the page is skipped, so the receipt text
            // already sent is not affected.
            try
            {
                // Sends user_id and order_id (the bill number) with the access_token. The reply is
                // read as JSON with qrcode, qrcode_title and qrcode_description fields.
                string printOrderUrl = Application.Current.Properties["pos_url"].ToString() + "/pos/order/printorder";

                StringBuilder m_Builder = new StringBuilder();
                m_Builder.Clear();

                m_Builder.Append("&order_id=" + billInfo.BillNo);
                String qrcodeinfo = StaticFunction.Request_WebClient(printOrderUrl, "user_id=" + Application.Current.Properties["user_id"].ToString() + m_Builder, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                // Clearing sb leaves only the footer lines to be drawn on the page.
                sb.Clear();
                BLL.SysParms bllpar = new BLL.SysParms();
                String url = Application.Current.Properties["pos_url"].ToString() + "/pos/user/getshopinfo";
                // The shop-info reply supplies info[0].qrcode_type, which chooses the footer
                // layout below.
                String shopInfoResult = StaticFunction.Request_WebClient(url, null, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                String qrImagePath = "";
                // qrImagePath becomes downimg\<value>.jpg under the base directory when
                // two_dimension_code_url is set. Otherwise it stays empty and File.Exists is false
                // for it.
                if (bllpar.GetModel("two_dimension_code_url") != null && bllpar.GetModel("two_dimension_code_url").KeyValue != null)
                {
                    qrImagePath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + bllpar.GetModel("two_dimension_code_url").KeyValue + ".jpg";
                }
                // The page footer is drawn only when printQrcode is "1". Any other value, or no
                // such parameter, leaves the page blank.
                if (bllpar.GetModel("printQrcode") != null && bllpar.GetModel("printQrcode").KeyValue == "1")
                {
                    // A true ZXPing result with a non-empty reply selects the layouts built from
                    // the server reply. In each of them the QR image is drawn at y 0, scaled to
                    // fit 150×150, and the text starts at y 150 below it.
                    if (StaticFunction.ZXPing() && qrcodeinfo.Length > 0)
                    {
                        JsonData info = JsonMapper.ToObject(qrcodeinfo);
                        JsonData qrcodejson = JsonMapper.ToObject(shopInfoResult);
                        // qrcode_type "0" prints the image, the contact footer and the two fixed
                        // closing lines. "1" adds the reply's title and description: when the
                        // local image exists and two_dimension_code_state is "1", they come with
                        // blank lines and the closing lines, otherwise only with the contact
                        // footer. No qrcode_type falls to the same short layout.
                        if (qrcodejson["info"][0]["qrcode_type"] != null)
                        {
                            if (qrcodejson["info"][0]["qrcode_type"].ToString() == "0")
                            {
                                PrintImage(e, info["qrcode"].ToString(), 0);
                                SetText(sb);
                                sb.Append(string.Format("请妥善保留小票以保障您的权益\r\n"));
                                sb.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                                e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);
                            }
                            if (qrcodejson["info"][0]["qrcode_type"].ToString() == "1")
                            {
                                if (File.Exists(qrImagePath))
                                {
                                    if (bllpar.GetModel("two_dimension_code_state").KeyValue == "1")
                                    {
                                        PrintImage(e, info["qrcode"].ToString(), 0);
                                        sb.Append("\r\n");
                                        sb.Append(string.Format("{0}\r\n", info["qrcode_title"]));
                                        sb.Append(string.Format("{0}\r\n", info["qrcode_description"]));
                                        sb.Append("\r\n");
                                        SetText(sb);
                                        sb.Append(string.Format("请妥善保留小票以保障您的权益\r\n"));
                                        sb.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                                        e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);
                                    }
                                    else
                                    {
                                        PrintImage(e, info["qrcode"].ToString(), 0);
                                        sb.Append(string.Format("{0}\r\n", info["qrcode_title"]));
                                        sb.Append(string.Format("{0}\r\n", info["qrcode_description"]));
                                        SetText(sb);
                                        e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);
                                    }
                                }
                                else
                                {
                                    PrintImage(e, info["qrcode"].ToString(), 0);
                                    sb.Append(string.Format("{0}\r\n", info["qrcode_title"]));
                                    sb.Append(string.Format("{0}\r\n", info["qrcode_description"]));
                                    SetText(sb);
                                    e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);

                                }
                            }
                        }
                        else
                        {
                            PrintImage(e, info["qrcode"].ToString(), 0);
                            sb.Append(string.Format("{0}\r\n", info["qrcode_title"]));
                            sb.Append(string.Format("{0}\r\n", info["qrcode_description"]));
                            SetText(sb);
                            e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);

                        }

                    }
                    else if (StaticFunction.ZXPing() && qrcodeinfo.Length <= 0)
                    {
                        SetText(sb);
                        sb.Append(string.Format("请妥善保留小票以保障您的权益\r\n"));
                        sb.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                        e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 0);

                    }
                    else
                    {
                        // When the ZXPing check fails, the local image downimg\<name>.jpg is used
                        // instead. If it is missing, or no image parameter is set (qrImagePath
                        // stays empty), nothing is drawn.
                        if (File.Exists(qrImagePath))
                        {
                            // PrintImage uses WebRequest.Create, which also accepts this absolute
                            // local file path, so the same loading code reads the downloaded
                            // image.
                            PrintImage(e, qrImagePath, 0);
                            sb.Append("\r\n");
                            sb.Append(string.Format("{0}\r\n", "示例OS收银"));
                            sb.Append(string.Format("{0}\r\n", "再小的水果店也有大流量"));
                            sb.Append("\r\n");
                            SetText(sb);
                            sb.Append(string.Format("请妥善保留小票以保障您的权益\r\n"));
                            sb.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                            e.Graphics.DrawString(sb.ToString(), printFont, System.Drawing.Brushes.Black, xPos, 150);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // Only a fixed message is logged. The exception detail is not kept, and the print
                // job still completes with whatever was drawn.
                LogHelper.WriteLog("订单补打票出错");
            }
        }
        /// <summary>
        /// Scales the image by the smaller of the width and height ratios, so it keeps its shape
        /// and fits inside size. For example, 300×200 into 150×150 gives ratios 0.5 and 0.75, so
        /// 0.5 is used and the result is 150×100. The caller owns and must dispose the returned
        /// bitmap.
        /// </summary>
        private static System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, System.Windows.Size size)
        {

            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();
            return b;
        }
        /// <summary>
        /// Loads the image from url, copies it into a Bitmap, fits it inside 150×150 and draws it
        /// at x 15 and the given y. The using blocks dispose the response, stream and images. Load
        /// or decode errors propagate to the caller.
        /// </summary>
        public static void PrintImage(System.Drawing.Printing.PrintPageEventArgs e, String url, float y)
        {
            System.Net.WebRequest httpWebRequest = System.Net.WebRequest.Create(url);
            using (System.Net.WebResponse webResponse = httpWebRequest.GetResponse())
            using (Stream stream = webResponse.GetResponseStream())
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(stream))
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(img))
            using (System.Drawing.Image newimg = resizeImage(bitmap, new System.Windows.Size(150, 150)))
            {
                e.Graphics.DrawImage(newimg, 15, y);
            }
        }

        //上一单
        private void pre_order_Click(object sender, RoutedEventArgs e)
        {
            VelnoFen.BLL.BillInfo bll = new VelnoFen.BLL.BillInfo();
            // Finds the bill with the largest id below orderautoid among DataFlag 1 or 4. For
            // example, with orderautoid 120 and bill 119 flagged 8, bill 118 is chosen. Bills with
            // other flags are stepped over.
            List<VelnoFen.Model.BillInfo> modelSB = bll.GetModelList(" (DataFlag=1 OR DataFlag=4) AND id<" + orderautoid + " ORDER by id DESC LIMIT 1 ");
            if (modelSB.Count == 0)
            {
                MessageBox.Show("没有订单了");
            }
            else
            {
                // txtSearch is set before getOrder because getOrder validates that box.
                // orderautoid moves to the new bill so that the next step starts from it.
                txtSearch.Text = modelSB[0].BillNo;
                orderautoid = modelSB[0].Id;
                getOrder(txtSearch.Text);
            }
        }
        //下一单
        private void next_order_Click(object sender, RoutedEventArgs e)
        {
            VelnoFen.BLL.BillInfo bll = new VelnoFen.BLL.BillInfo();
            // The mirror of pre_order_Click: it finds the smallest matching id above orderautoid,
            // in ascending order.
            List<VelnoFen.Model.BillInfo> modelSB = bll.GetModelList(" (DataFlag=1 OR DataFlag=4) AND id>" + orderautoid + " ORDER by id ASC LIMIT 1 ");
            if (modelSB.Count == 0)
            {
                MessageBox.Show("没有订单了");
            }
            else
            {
                txtSearch.Text = modelSB[0].BillNo;
                orderautoid = modelSB[0].Id;
                getOrder(txtSearch.Text);
            }
        }
        //订单查询窗口初始化
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            VelnoFen.BLL.BillInfo bll = new VelnoFen.BLL.BillInfo();
            // Starts at the highest id, whatever its DataFlag, so 下一单 finds nothing until 上一单 has
            // moved back.
            orderautoid = bll.GetMaxID();
            if (bll.GetModel(orderautoid) == null)
            {
                MessageBox.Show("没有订单了");
            }
            else
            {
                txtSearch.Text = bll.GetModel(orderautoid).BillNo;
                getOrder(txtSearch.Text);
            }
        }
        //键盘输入
        void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            // Copies the overlay keyboard's text into txtSearch, whose TextChanged handler then
            // undoes any non-digit entry, and hides the overlay.
            txtSearch.Text = LayoutRoot.input.Text;

            LayoutRoot.Visibility = Visibility.Collapsed;
        }
        //键盘按键按下事件
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the overlay keyboard. When it opens, the current search text is copied in
            // and the caret is placed at its end. The overlay input gets focus only if it was
            // empty before the copy.
            if (LayoutRoot.IsVisible)
            {
                LayoutRoot.Visibility = Visibility.Collapsed;
                txtSearch.Focus();
            }
            else
            {
                if (String.IsNullOrEmpty(LayoutRoot.input.Text))
                {
                    LayoutRoot.input.Focus();
                }
                LayoutRoot.input.Text = txtSearch.Text;
                LayoutRoot.Visibility = Visibility.Visible;
                LayoutRoot.input.SelectionStart = LayoutRoot.input.Text.Length;


            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Return only closes the KeyboardStart popup. It does not run a search.
            if (e.Key == Key.Return)
            {
                KeyboardStart.IsOpen = false;
            }
        }

        //补打小票
        private void btnPrintOrder_Click(object sender, RoutedEventArgs e)
        {
            // Printing is refused while the orderno label shows 正在加载.
            if (this.orderno.Content.ToString() == "正在加载")
            {
                MessageBox.Show("请查询订单");
                return;
            }
            // The button stays disabled while Print runs. Because the catch does not rethrow, it
            // is enabled again afterwards even when printing fails.
            btnPrintOrder.IsEnabled = false;
            // StandardPrintController prints without showing the progress dialog of the default
            // controller.
            System.Drawing.Printing.PrintController printController = new
  System.Drawing.Printing.StandardPrintController();
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            pd.PrintController = printController;
            // The margins are 20 hundredths of an inch on each side.
            System.Drawing.Printing.Margins margins = new System.Drawing.Printing.Margins(20, 20, 20, 20);
            pd.DefaultPageSettings.Margins = margins;
            // The paper width is getYc(58) = 228 and the height is 600, both in hundredths of an
            // inch.
            System.Drawing.Printing.PaperSize paperSize = new System.Drawing.Printing.PaperSize("First custom size", getYc(58), 600);
            pd.DefaultPageSettings.PaperSize = paperSize;
            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
            try
            {
                // Print raises PrintPage, and because the handler never sets HasMorePages, the job
                // is one page. Exceptions thrown in PrintPage outside its own try end up in this
                // catch.
                pd.Print();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("补打小票出错");
                MessageBox.Show("补打小票出错");
            }

            btnPrintOrder.IsEnabled = true;
        }

        // 判断键盘是否按下 
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts apply only while the overlay keyboard is hidden, and key.xml is read again
            // on every key press. judgekeyboard and judgekeyboardLittle turn each configured text
            // into two Key values. An action fires when the pressed key equals either value and
            // that key is down. Escape closes the window in every case.
            if (LayoutRoot.Visibility == Visibility.Collapsed)
            {
                KeyboardSet set = new KeyboardSet();
                Key skey = Key.None;
                Key skey2 = Key.None;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string text = AppDomain.CurrentDomain.BaseDirectory + "key.xml";
                if (File.Exists(text))
                {
                    doc.Load(text);
                    if (doc != null)
                    {
                        XmlNodeList xn = doc.SelectNodes("//查交易明细");
                        foreach (XmlElement xe in xn)
                        {
                            if (xe.GetElementsByTagName("搜索")[0].InnerText != "")
                            {
                                skey = set.judgekeyboard(xe.GetElementsByTagName("搜索")[0].InnerText);
                                skey2 = set.judgekeyboardLittle(xe.GetElementsByTagName("搜索")[0].InnerText);
                                if (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2))
                                {
                                    if (e.Key == skey || e.Key == skey2)
                                    {
                                        btnSearch_MouseLeftButtonDown(null, null);
                                    }
                                }
                            }
                            if (xe.GetElementsByTagName("补打小票")[0].InnerText != "")
                            {
                                skey = set.judgekeyboard(xe.GetElementsByTagName("补打小票")[0].InnerText);
                                skey2 = set.judgekeyboardLittle(xe.GetElementsByTagName("补打小票")[0].InnerText);
                                if (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2))
                                {
                                    if (e.Key == skey || e.Key == skey2)
                                    {
                                        btnPrintOrder_Click(null, null);
                                    }
                                }
                            }
                            if (xe.GetElementsByTagName("取消")[0].InnerText != "")
                            {
                                skey = set.judgekeyboard(xe.GetElementsByTagName("取消")[0].InnerText);
                                skey2 = set.judgekeyboardLittle(xe.GetElementsByTagName("取消")[0].InnerText);
                                if (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2))
                                {
                                    if (e.Key == skey || e.Key == skey2)
                                    {
                                        btnEnterOrder_MouseLeftButtonDown(null, null);
                                    }
                                }
                            }
                            if (xe.GetElementsByTagName("上一单")[0].InnerText != "")
                            {
                                skey = set.judgekeyboard(xe.GetElementsByTagName("上一单")[0].InnerText);
                                skey2 = set.judgekeyboardLittle(xe.GetElementsByTagName("上一单")[0].InnerText);
                                if (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2))
                                {
                                    if (e.Key == skey || e.Key == skey2)
                                    {
                                        pre_order_Click(null, null);
                                    }
                                }
                            }
                            if (xe.GetElementsByTagName("下一单")[0].InnerText != "")
                            {
                                skey = set.judgekeyboard(xe.GetElementsByTagName("下一单")[0].InnerText);
                                skey2 = set.judgekeyboardLittle(xe.GetElementsByTagName("下一单")[0].InnerText);
                                if (e.KeyboardDevice.IsKeyDown(skey) || e.KeyboardDevice.IsKeyDown(skey2))
                                {
                                    if (e.Key == skey || e.Key == skey2)
                                    {
                                        next_order_Click(null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (e.KeyboardDevice.IsKeyDown(Key.Escape))
            {
                if (e.Key == Key.Escape)
                {
                    btnEnterOrder_MouseLeftButtonDown(null, null);
                }
            }

        }

        /// <summary>
        /// Last accepted search text: digits only, or empty.
        /// </summary>
        public string lastSearchText = "";
        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any non-blank text hides the overlay keyboard.
            if (txtSearch.Text.Trim().Length > 0)
            {

                LayoutRoot.Visibility = Visibility.Collapsed;

            }
            string restoreText = "";
            // A non-digit edit puts back the last accepted text. restoreText is copied first because
            // setting Text to "" fires this handler again and sets lastSearchText to the empty string.
            // Setting restoreText back then restores lastSearchText.
            if (Regex.IsMatch(txtSearch.Text, "^[0-9]+$") || string.IsNullOrEmpty(txtSearch.Text))
            {
                lastSearchText = txtSearch.Text;
            }
            else
            {

                restoreText = lastSearchText;
                txtSearch.Text = "";
                txtSearch.Text = restoreText;
                // Puts the caret back at the end after the text is restored.
                txtSearch.SelectionStart = txtSearch.Text.Length;
            }
        }


    }
}
