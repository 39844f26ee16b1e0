/*
 * Settles the sale shown on the till. Pay_Method branches on PayInfo.paytype, writes the bill
 * header and its line rows to the local store, and for stored value card sales debits the card on
 * the server before anything is saved. SNPay posts the built order to the server, Card does so
 * only for refunds, and Combination writes one payment row per entry. A second stage prints the
 * receipt, issues a fresh order number, clears the till and rebuilds the product buttons. The
 * fields cardmoneybalance, tempcardno, serverReply, refundGoods and vipprice carry state between
 * these stages and across sales.
 */
using Aliyun.Acs.Core;
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core.Profile;
using Aliyun.Acs.Dysmsapi.Model.V20170525;
using Common;
using LitJson;
using POSPrinter;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using VelnoFen.Model;


namespace VelnoFen
{
    /// <summary>
    /// Main.xaml 的交互逻辑
    /// </summary>
    public partial class Main : Window
    {
         /// <summary>
        /// 支付方式
        /// </summary>
        /// <param name="PayInfo"></param>
        public void Pay_Method(PayInfos PayInfo)
        {
            // Both fields start each call at "0", the value the receipt code tests for. If they
            // kept an earlier sale's values, that sale's card number and balance would print on
            // this receipt. The card branches overwrite them from the debit or order reply when
            // the server returns a balance.
            cardmoneybalance = "0";
            // tempcardno stays "0" for payments without a member card, which suppresses the card
            // number line on the receipt.
            tempcardno = "0";
            try
            {
                // url holds whichever server endpoint the current branch calls next. It is always
                // set just before the request that reads it.
                string url = string.Empty;
                #region 退货操作
                // refundGoods is 1 while the till is in refund mode. Here it only writes a log
                // entry with the bill number. The branches below test it again to skip card
                // debits, to pick the refund endpoint and to store DataFlag 4.
                if (refundGoods == 1)
                {
                    // PosLogMethod is given the bill number text and the code 7. Settling goes on
                    // whatever it does.
                    CommonMethod.PosLogMethod("单号" + this.orderno.Content.ToString() + "单品退款",7);
                }
                #endregion
                // sb is shared by every request made in this call and is cleared before each use.
                // Without the clear, the parameters of one card debit would be sent again with the
                // next request.
                StringBuilder sb = new StringBuilder();
                #region 组合支付
                // Combination handles a split payment. Each PayInfo.payMoneys entry carries its
                // own type, amount and card number, and the bill records SaleWay 6.
                if (PayInfo.paytype == PayType.Combination)
                {
                    // The header model, a single line model reused for every line, and the two
                    // stores they are written through. The same four objects are set up in each
                    // branch.
                    Model.BillInfo temporder = new Model.BillInfo();
                    SaleFlows temprow = new SaleFlows();
                    BLL.BillInfo tempbillbll = new BLL.BillInfo();
                    BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                    // Scheme starts as the member price flag text. It becomes "1" once any card
                    // entry is charged. A new bill keeps that value, but the existing-bill path
                    // below writes vipprice again.
                    temporder.Scheme = vipprice.ToString();
                    // tempcardno is reset inside the branch as well, so a split with no card entry
                    // records "0" as its card number.
                    tempcardno = "0";
                    // With an empty goods list nothing is charged or saved. Only the displays at
                    // the end of this branch are reset.
                    if (goodslistview.Items.Count > 0)
                    {
                        // In refund mode no card entry is charged. A refund settled this way only
                        // writes the local bill, its lines and its payment rows.
                        if (refundGoods != 1)
                        {
                            for (int i = 0; i < PayInfo.payMoneys.Count; i++)
                            {
                                // Card and SNPay entries both charge the stored value card here.
                                // Other entries are only recorded below.
                                if (PayInfo.payMoneys[i].PayType == PayType.Card || PayInfo.payMoneys[i].PayType == PayType.SNPay)
                                {
                                    // obj is declared outside the try because the SMS step after
                                    // it reads the member's phone number from the same debit
                                    // reply.
                                    JsonData obj = null;
                                    try
                                    {
                                        //扣除会员卡金额 
                                        url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/carddebit";
                                        // sb survives across loop passes, so clearing it first
                                        // makes each card entry send only its own card number,
                                        // order and amount.
                                        sb.Clear();
                                        // The body is user_id followed by these pairs. For
                                        // example, user 5, card 1001, order A1 and 12.50 give
                                        // "user_id=5&member_card=1001&order_id=A1&pay_price=12.50".
                                        // Each entry debits only its own Money, not the whole
                                        // bill.
                                        sb.Append("&member_card=" + PayInfo.payMoneys[i].CardNo + "");
                                        sb.Append("&order_id=" + this.orderno.Content.ToString() + "");
                                        sb.Append("&pay_price=" + PayInfo.payMoneys[i].Money + "");                                      
                                        // Any charged card entry switches the new bill's Scheme to
                                        // "1", whatever vipprice was.
                                        temporder.Scheme = "1";//会员价支付
                                        // With several card entries, tempcardno and
                                        // cardmoneybalance end up holding the last charged card
                                        // and its balance. Only those reach the bill header and
                                        // the receipt.
                                        tempcardno = PayInfo.payMoneys[i].CardNo;
                                        // Request_WebClient gets the endpoint, the form body,
                                        // UTF-8 and the access token from the application
                                        // properties. Its reply text is parsed as JSON on the next
                                        // line. Anything thrown here or while parsing is caught
                                        // below.
                                        serverReply = Common.StaticFunction.Request_WebClient(url, "user_id=" + Application.Current.Properties["user_id"].ToString() + sb, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());                                      
                                        obj = JsonMapper.ToObject(serverReply);
                                        // returnState "1" marks an accepted debit. Any other value
                                        // shows the server's error text and stops the whole
                                        // settlement.
                                        if (obj["returnState"].ToString() == "1")
                                        {
                                            // memcard_money, when the reply has it, is taken as
                                            // the card balance after the debit. It goes to the
                                            // bill's MemberCode and to the receipt's member block.
                                            if (obj["returnData"]["memcard_money"] != null)
                                            {
                                                cardmoneybalance = obj["returnData"]["memcard_money"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // A rejected debit shows the server's error_msg and
                                            // leaves the method. No bill, line or payment row is
                                            // written for this sale, and the goods stay on the
                                            // till.
                                            System.Windows.MessageBox.Show(obj["returnData"]["error_msg"].ToString());
                                            return;
                                        }
                                    }catch (Exception ex)
                                    {
                                        // A network or parse failure ends the same way as a
                                        // rejection: the sale is not saved, nothing is printed and
                                        // the order number is kept. The handler also hides
                                        // js.payed before returning.
                                        LogHelper.ErrorLog("会员卡扣款失败", ex);
                                        System.Windows.MessageBox.Show("会员卡扣款失败，请重试！");
                                        js.payed.Visibility = Visibility.Hidden;
                                        return;
                                    }              
       
                                    // 会员消费 短信发送

                                    BLL.SysParms bllsys = new BLL.SysParms();
                                    Model.SysParms apk = bllsys.GetModel("sms_aliyun_appkey");//SysParm 表里面的Key
                                    Model.SysParms aseck = bllsys.GetModel("sms_aliyun_secretkey");//SysParm 表里面的Key
                                    Model.SysParms aaliSigname = bllsys.GetModel("sms_aliyun_signname");//SysParm 表里面的Key
                                    Model.SysParms asstatu = bllsys.GetModel("sms_aliyun_status");//SysParm 表里面的Key
                                    if (apk != null && aseck != null && asstatu != null && aaliSigname != null)
                                    {
                                        // Only the exact text "1" turns SMS on. Any other stored
                                        // value, including "true", leaves messages off.
                                        if (asstatu.KeyValue == "1")
                                        {
                                            if (apk.KeyValue != "" && aseck.KeyValue != "" && aaliSigname.KeyValue != "")
                                            {
                                                // The product name, endpoint and region are fixed
                                                // values passed to the SDK profile. Only the key
                                                // pair and the signature come from settings.
                                                String product = "Dysmsapi";//短信API产品名称（短信产品名固定，无需修改）
                                                String domain = "dysmsapi.aliyuncs.com";//短信API产品域名（接口地址固定，无需修改）

                                                String accessKeyId = apk.KeyValue;//key
                                                String accessKeySecret = aseck.KeyValue;//key                      
                             
                                                //初始化acsClient,暂不支持region化
                                                String regionId = "cn-hangzhou";
                                                // A new profile and client are built for every
                                                // message, and the endpoint is registered again each
                                                // time. Nothing from the SDK is kept between entries
                                                // or sales.
                                                IClientProfile profile = DefaultProfile.GetProfile(regionId, accessKeyId, accessKeySecret);
                                                DefaultProfile.AddEndpoint(regionId, regionId, product, domain);
                                                IAcsClient acsClient = new DefaultAcsClient(profile);

                                                // 组装请求对象-具体描述见控制台-文档部分内容
                                                SendSmsRequest request = new SendSmsRequest();
                                                try
                                                {
                                                    // A second pair of settings picks the template. Its
                                                    // code must be non-empty and its own switch "1", on
                                                    // top of the global SMS switch checked above.
                                                    Model.SysParms cardconsume_sn = bllsys.GetModel("sms_card_consume_sn");//SysParm 表里面的Key
                                                    Model.SysParms cardconsume_status = bllsys.GetModel("sms_card_consume_status");//SysParm 表里面的Key

                                                    //必填:待发送手机号。支持以逗号分隔的形式进行批量调用，批量上限为1000个手机号码,批量调用相对于单条调用及时性稍有延迟,验证码类型的短信推荐使用单条调用的方式
                                                    request.PhoneNumbers = obj["returnData"]["mobile"].ToString();
                                                    if (request.PhoneNumbers.Length > 0)
                                                    {
                                                        if (cardconsume_sn != null && cardconsume_status != null)
                                                        {
                                                            if (cardconsume_status.KeyValue == "1" && cardconsume_sn.KeyValue != "")
                                                            {
                                                                //必填:短信签名-可在短信控制台中找到
                                                                request.SignName = aaliSigname.KeyValue;

                                                                //必填:短信模板-可在短信控制台中找到
                                                                request.TemplateCode = cardconsume_sn.KeyValue;

                                                                //可选:模板中的变量替换JSON串
                                                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                                                // The template parameters are serialized as one JSON
                                                                // object, for example
                                                                // {"order":"A1","cardnum":"1001","monetary":"12.50","remainingsum":"87.50"}.
                                                                // The keys are the variable names the configured
                                                                // template is filled with.
                                                                dic.Add("order", this.orderno.Content.ToString());
                                                                dic.Add("cardnum", PayInfo.payMoneys[i].CardNo);
                                                                dic.Add("monetary", PayInfo.payMoneys[i].Money.ToString());
                                                                // remainingsum is the balance text from this entry's
                                                                // reply, or "0" if the reply had none.
                                                                dic.Add("remainingsum", cardmoneybalance);

                                                                request.TemplateParam = JsonMapper.ToJson(dic);

                                                                //可选:outId为提供给业务方扩展字段,最终在短信回执消息中将此值带回给调用者
                                                                request.OutId = PayInfo.payMoneys[i].CardNo;

                                                                //hint 此处可能会抛出异常，注意catch
                                                                SendSmsResponse sendSmsResponse = acsClient.GetAcsResponse<SendSmsResponse>(request);

                                                                // A reply other than "OK" is only logged. It does
                                                                // not stop the payment, because the debit has
                                                                // already been made.
                                                                if (sendSmsResponse.Message != "OK") LogHelper.WriteLog(sendSmsResponse.Message);
                                                            }
                                                        }
                                                    }

                                                }
                                                catch (ServerException e)
                                                {
                                                    // Only the SDK's ServerException and ClientException
                                                    // are caught here. Any other exception from this
                                                    // block reaches the method's outer handler and ends
                                                    // the settlement before the bill is saved.
                                                    LogHelper.ErrorLog("发送短信失败", e);
                                                }
                                                catch (ClientException e)
                                                {
                                                    LogHelper.ErrorLog("发送短信失败", e);
                                                }
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                        // 会员消费 短信发送 结束


                        temporder.MemberCardNo = tempcardno;
                        // MemberCode stores the card balance text, not a member identifier. It
                        // stays "0" when no card entry was charged or the reply carried no
                        // balance.
                        temporder.MemberCode = cardmoneybalance;
                        temporder.BillNo = this.orderno.Content.ToString();
                        // Shop and seller ids are parsed from application properties each time
                        // they are used. A missing or non-numeric property throws into the outer
                        // handler.
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        // SaleWay is the payment code stored locally. It is 6 here and 0, 1, 2, 3,
                        // 3, 4, 5 and 7 in the cash, WeChat, Alipay, Card, SNPay, bank card,
                        // account and Other branches.
                        temporder.SaleWay = 6;
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        // DataFlag is 1 for a sale and becomes 4 when refundGoods is 1. Every
                        // branch applies the same rule to both new and existing bills.
                        temporder.DataFlag = 1;//数据标志        
                        // The operator id is parsed from user_id. A non-numeric value throws and
                        // the sale is not saved.
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        // IsSaving starts as "N" on every settled bill. Only the Card and SNPay
                        // branches change it later in this method.
                        temporder.IsSaving = "N";//挂单标识
                        // addTime is the settle time, not the time the sale was started. The
                        // existing-bill path below overwrites it the same way.
                        temporder.addTime = DateTime.Now;
                        // objgoodslist collects the server form of each line while the local rows
                        // are written, so both lists hold the lines in the same order.
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // The bill number has its single quotes doubled so it stays one SQL string
                        // literal inside the where text given to GetModelList. In this branch the
                        // lookup comes before the old lines are deleted.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        // Lines an earlier save stored under this bill number go before this
                        // sale's lines are added, so an existing bill keeps only the new ones.
                        // The same order appears in every branch.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        // temprow is one object reused for every line, and each pass overwrites
                        // its fields before Add. When no price row is found, OriginalPrice and
                        // UnitName keep what the previous pass set.
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            // The price lookup takes the seller id, item id and unit id. Item and
                            // unit ids go through Int32.Parse of their text, so a value outside
                            // the Int32 range throws.
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            // Every line row carries the bill number, which is how DeleteWhere
                            // above finds them again on a repeat save.
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            // RowNo is the till line's own id, not its position in the list.
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            // ColorSizeNo holds the line's isScan flag as text, for example "True"
                            // or "False" if isScan is a bool.
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            // SaleMoney takes the line's Count and SaleQty its Num. The receipt
                            // below computes line amounts from SalePrice times Num instead.
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            // Specification holds the unit id as text.
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            // DeductValue is rounded to two places by formatting and parsing back.
                            // For example, 1.234 becomes "1.23" and then 1.23. Both steps use the
                            // current culture, so they agree on the decimal mark.
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            // Add runs once for each till line, inside the loop, so a failure on
                            // one line leaves the earlier lines written and the bill header not
                            // yet saved.
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            // The Combination branch sends the till's SalePrice to the server,
                            // whereas the Card and SNPay branches send prices from the price
                            // table.
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            // discount_price copies the already rounded DeductValue through its
                            // text form.
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // billid is the local key the payment rows below point to: the id of the
                        // existing bill, or the value Add returns for a new one.
                        var billid = 0;
                        // A bill saved earlier under this number is updated in place instead of
                        // getting a second header. Only the first match is updated.
                        if (tempbill.Count > 0)
                        {
                            billid = tempbill[0].Id;
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 6;
                            // For an existing bill Scheme goes back to vipprice even when a card
                            // entry was charged, unlike the new-bill path.
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].DataFlag = 1;//数据标志        
                            // The existing bill also receives the latest balance and card number,
                            // so a repeat save replaces any earlier card data on it.
                            tempbill[0].MemberCode = cardmoneybalance;
                            tempbill[0].MemberCardNo = tempcardno;
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            // Update writes back the model fetched above, so fields this branch
                            // does not set keep their stored values.
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            billid = tempbillbll.Add(temporder);
                        }
                        // Each entry gets one payment row, numbered from 1. For example, cash 50
                        // and card 20 give rows 1 and 2 with PayAmt 50 and 20.
                        for (var i = 0; i < PayInfo.payMoneys.Count; i++)
                        {
                            // A new store object is created on every pass. The rows share nothing
                            // but billid and the branch's shop and seller ids.
                            BLL.OffPayFlows tempofflows = new BLL.OffPayFlows();
                            Model.OffPayFlows tempoffpayflow = new Model.OffPayFlows();
                            tempoffpayflow.BillInfoId = billid;
                            tempoffpayflow.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            tempoffpayflow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            tempoffpayflow.RowNo = i + 1;
                            tempoffpayflow.PayFlag = 0;
                            // PaymentCode is the enum member's name, for example "WeiXin". For
                            // Other it is replaced by the entry's own PayCode, and only Other
                            // entries also store the Remark as Memo.
                            tempoffpayflow.PaymentCode = PayInfo.payMoneys[i].PayType.ToString();
                            if (PayInfo.payMoneys[i].PayType == PayType.Other)
                            {
                                tempoffpayflow.PaymentCode = PayInfo.payMoneys[i].PayCode.ToString();//支付方式Id                                                                           
                            }
                            // PaymentName holds the bill number rather than a payment name.
                            tempoffpayflow.PaymentName = this.orderno.Content.ToString();
                            // The currency is fixed at id 1, RMB, rate 1. No score or change is
                            // recorded per row, since the change lives on the bill header.
                            tempoffpayflow.CurrencyId = 1;
                            tempoffpayflow.CurrencyCode = "RMB";
                            tempoffpayflow.CurrencyName = "人民币";
                            tempoffpayflow.CurrencyRate = 1;
                            tempoffpayflow.PayAmt = PayInfo.payMoneys[i].Money;
                            tempoffpayflow.PayScore = 0;
                            // PayCardNo is stored as given, so non-card entries keep whatever
                            // CardNo they carry, possibly empty or "0".
                            tempoffpayflow.PayCardNo = PayInfo.payMoneys[i].CardNo;
                            tempoffpayflow.ChgAmount = 0;
                            if (PayInfo.payMoneys[i].PayType == PayType.Other)
                            {
                                tempoffpayflow.Memo = PayInfo.payMoneys[i].Remark;
                            }
                            tempoffpayflow.OperDate = DateTime.Now;
                            tempofflows.Add(tempoffpayflow);
                        }




                        heji.Text = "0";
                        // The server order mirrors the bill: customer 0, order_type 16, the amount
                        // due as amount, and goods_info from the loop above.
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        // down_amount adds the discount and the write-off. For example, youhui
                        // 5.00 and moling 0.30 give 5.30.
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;
                        order.amount = PayInfo.yingshou;
                        // small_amount converts MoLing to decimal through its text form. For
                        // example, 0.30 stays 0.30.
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        List<payInfo> tempInfo = new List<payInfo>();
                        for (var i = 0; i < PayInfo.payMoneys.Count; i++)
                        {
                            payInfo item = new payInfo();
                            // Entries without a card send member_card 0. A card number that is not
                            // a whole number fitting Int64 makes Int64.Parse throw, which the
                            // outer handler reports as a failed settlement after the bill is
                            // already saved.
                            if (string.IsNullOrEmpty(PayInfo.payMoneys[i].CardNo) || PayInfo.payMoneys[i].CardNo == "0")
                            {
                                item.member_card = 0;
                            }
                            else
                            {
                                item.member_card = Int64.Parse(PayInfo.payMoneys[i].CardNo);
                            }
                            // These are the server's pay_type codes. Card and SNPay share 8, and
                            // AccountPaid is 32. An unlisted type keeps the default
                            // pay_type.
                            switch (PayInfo.payMoneys[i].PayType)
                            {
                                // The single-type branches below use the same codes for their one
                                // payment entry.
                                case PayType.Xianjin: item.pay_type = 4; break;
                                case PayType.WeiXin: item.pay_type = 1; break;
                                case PayType.Alipay: item.pay_type = 2; break;
                                case PayType.Card: item.pay_type = 8; break;
                                case PayType.SNPay: item.pay_type = 8; break;
                                case PayType.BankCard: item.pay_type = 16; break;
                                case PayType.AccountPaid: item.pay_type = 32; break;
                                case PayType.Other: item.pay_type = 128; break;
                            }
                            // Each entry keeps its own amount, so the server form shows the split
                            // exactly as it was entered.
                            item.pay_price = PayInfo.payMoneys[i].Money;
                            tempInfo.Add(item);
                        }
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();

                        // serverReply is reused as a scratch string. After the request it holds
                        // the bill number.
                        serverReply = temporder.BillNo;
                        // displayCustomer is called with "clear" here and again after this block,
                        // so it runs twice for a non-empty combination.
                        displayCustomer("clear");
                        heji.Text = "0";
                        // Opacity is set back to 1 on the window once the sale is settled.
                        this.Opacity = 1;
                    }
                    // These displays are reset even when the goods list was empty. They receive
                    // the double 0 here, but the string "0" after printing.
                    zhongliang.Text = "0.00";
                    danjian.Content = 0d;
                    xiaoji.Content = 0d;
                    displayCustomer("clear");
                }
                #endregion

                #region  其他支付
                else if (PayInfo.paytype == PayType.Other)
                {

                    // Other records a single nonstandard payment. The bill gets SaleWay 7 and the
                    // first entry's PayCode and Remark. A call with no entries throws on
                    // payMoneys[0] and is caught by the outer handler before anything is saved.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        // The single-type branches set their fields in the same order as
                        // Combination but never touch MemberCode or MemberCardNo, except Card and
                        // SNPay.
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.MoLing = PayInfo.moling;

                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        // CategoryCode and CategoryName are used only by this branch, to keep the
                        // chosen payment code and its remark on the header.
                        temporder.CategoryCode = PayInfo.payMoneys[0].PayCode;
                        temporder.CategoryName = PayInfo.payMoneys[0].Remark;
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        temporder.SaleWay = 7;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // The bill number is escaped the same way as in the lookup, by doubling
                        // single quotes.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        // This loop is the same in the Other, Alipay, bank card, WeChat, cash and
                        // account branches. A change to how lines are saved must be made in each
                        // of them and in the Combination, Card and SNPay loops.
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // Here the existing bill is looked up after the lines are written, unlike
                        // in Combination.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            // On an existing bill the category fields set above are not written.
                            // Only the new-bill path stores the Other code and remark.
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 7;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].DataFlag = 1;//数据标志        
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            // The id Add returns is not kept here, since this branch writes no
                            // payment rows.
                            tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;
                        // The server form carries one payment with code 128 and the full amount
                        // taken, plus the code and remark chosen for Other.
                        payInfo item1 = new payInfo();
                        item1.pay_type = 128;
                        item1.pay_code = PayInfo.payMoneys[0].PayCode;
                        item1.pay_remark = PayInfo.payMoneys[0].Remark;
                        // pay_price is the amount taken, shishou, not the amount due. Any change
                        // stays only on the bill's ZhaoLing.
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        // serverReply is left holding the bill number, as every branch does once
                        // its bill is saved.
                        serverReply = temporder.BillNo;
                        displayCustomer("clear");
                        heji.Text = "0";
                        this.Opacity = 1;
                    }
                }
                #endregion

                #region 支付宝支付
                else if (PayInfo.paytype == PayType.Alipay)
                {
                    // The Alipay, bank card, WeChat, cash and account branches differ only in
                    // SaleWay, pay_type and the order of their last screen resets.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        // Alipay is stored as SaleWay 2 locally and sent as pay_type 2.
                        temporder.SaleWay = 2;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // Removing the old lines first lets a bill number that was saved before be
                        // saved again without doubling its lines.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;

                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // When the bill already exists, its stored MemberCode and MemberCardNo are
                        // left as they were, because this branch does not set them.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 2;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing =PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].DataFlag = 1;//数据标志        
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        // order_type 16 is used for both sales and refunds. The refund mark
                        // travels only in DataFlag and in the choice of endpoint.
                        order.order_type = 16;// 销售单                                  
                        payInfo item1 = new payInfo();
                        // pay_type 2 matches the Alipay code in the Combination switch.
                        item1.pay_type = 2;
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        serverReply = temporder.BillNo;
                        heji.Text = "0";
                        this.Opacity = 1;
                        displayCustomer("clear");
                    }
                }
                #endregion

                #region  刷卡支付
                else if (PayInfo.paytype == PayType.BankCard)
                {
                    // Bank card settling stores SaleWay 4 locally and sends pay_type 16.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou =PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.MoLing =PayInfo.moling;
                        temporder.ZhaoLing =PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        temporder.SaleWay = 4;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // Old lines are deleted before the bill header is looked up or changed, so
                        // if the header step fails only the new lines are left.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;

                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].SaleMoney =PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou =PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 4;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].DataFlag = 1;//数据标志        
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单                                  
                        payInfo item1 = new payInfo();
                        // pay_type 16 matches the bank card code in the Combination switch.
                        item1.pay_type = 16;
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                      
                        serverReply = temporder.BillNo;
                        heji.Text = "0";
                        this.Opacity = 1;
                        displayCustomer("clear");
                    }
                }
                #endregion

                #region  微信支付
                else if (PayInfo.paytype == PayType.WeiXin)
                {
                    // WeChat settling stores SaleWay 1 locally and sends pay_type 1.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.SaleWay = 1;
                        temporder.MoLing =PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        // Scheme records the member price flag that was in effect when the sale
                        // was settled.
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 1;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].DataFlag = 1;//数据标志        
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单                                  
                        payInfo item1 = new payInfo();
                        // pay_type 1 matches the WeChat code in the Combination switch.
                        item1.pay_type = 1;
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        serverReply = temporder.BillNo;
                        heji.Text = "0";
                        this.Opacity = 1;
                        displayCustomer("clear");
                    }
                }
                #endregion

                #region 会员卡支付
                else if (PayInfo.paytype == PayType.Card)
                {
                    // Only a sale debits the card. A refund goes straight to saving, with
                    // cardmoneybalance at "0" unless the refund post below returns a balance.
                    if (refundGoods != 1)
                    {
                        JsonData obj = null;
                        try
                        {
                            //扣除会员卡金额
                            url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/carddebit";
                            sb.Clear();
                            // The whole amount taken, shishou, is debited from the first entry's
                            // card, whatever amounts the entries list. An empty payMoneys list
                            // throws here and is reported as a failed settlement.
                            sb.Append("&member_card=" + PayInfo.payMoneys[0].CardNo);
                            sb.Append("&order_id=" + this.orderno.Content.ToString());
                            sb.Append("&pay_price=" + PayInfo.shishou);
                            serverReply = Common.StaticFunction.Request_WebClient(url, "user_id=" + Application.Current.Properties["user_id"].ToString() + sb, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                            obj = JsonMapper.ToObject(serverReply);
                            // As in Combination, only returnState "1" lets the sale go on.
                            // Anything else shows the server's text and returns before saving.
                            if (obj["returnState"].ToString() == "1")
                            {
                                if (obj["returnData"]["memcard_money"] != null)
                                {
                                    // The balance after the debit is kept for the bill header, the
                                    // card SMS handler and the receipt.
                                    cardmoneybalance = obj["returnData"]["memcard_money"].ToString();
                                }
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(obj["returnData"]["error_msg"].ToString());
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed debit request leaves nothing saved. The cashier is asked to
                            // retry with the same order number.
                            LogHelper.ErrorLog("会员卡扣款失败", ex);
                            System.Windows.MessageBox.Show("会员卡扣款失败，请重试！");
                            js.payed.Visibility = Visibility.Hidden;
                            return;
                        }
                        // CardMessage receives the debit reply and the payment info, and is called
                        // only after the debit succeeded.
                        CardMessage(obj, PayInfo);
                    }
                    // tempcardno is set for sales and refunds alike, so the receipt can show the
                    // card whenever a balance is known.
                    tempcardno = PayInfo.payMoneys[0].CardNo;
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        // The bill keeps the card number and the balance after the debit. On a
                        // refund the balance is still "0" at this point.
                        temporder.MemberCode = cardmoneybalance;
                        temporder.MemberCardNo = tempcardno;
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        // Card and SNPay share SaleWay 3, so only the bill's other fields tell
                        // them apart locally.
                        temporder.SaleWay = 3;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // The line rows are replaced before the header is saved, the same order as
                        // in the branches above.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code = ((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            // Card and SNPay lines send prices from the price table: sale, cost
                            // and member price. With no price row those fields keep their
                            // defaults, while the local row still uses the till's SalePrice.
                            if (tempItemPrice != null)
                            {
                                goodsinfo.sale_price = tempItemPrice.sale_price;
                                goodsinfo.cost_price = tempItemPrice.cost_price;
                                goodsinfo.vip_price = tempItemPrice.vip_price;
                            }
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // The header lookup runs after the lines, as in the other single-type
                        // branches.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].DataFlag = 1;//数据标志
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            // An existing bill gets the new balance and card number too, so a
                            // repeat save of a card bill reflects the latest debit.
                            tempbill[0].MemberCode = cardmoneybalance;
                            tempbill[0].MemberCardNo = tempcardno;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 3;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            // The new bill's id is kept on temporder because the refund post below
                            // updates the header through temporder.
                            temporder.Id = tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单
                        payInfo item1 = new payInfo();
                        // pay_type 8 goes with the card number parsed to Int64. A non-numeric card
                        // number throws here, and the outer handler reports a failed settlement
                        // after the debit and the local save have both happened.
                        item1.pay_type = 8;
                        item1.member_card = Int64.Parse(PayInfo.payMoneys[0].CardNo);
                        // pay_price is the full amount taken, matching what the debit above
                        // charged.
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        // Change is sent as a second, negative payment. For example, ZhaoLing 2.00
                        // adds pay_price -2.00. It uses pay_type 8 when SourceBillNo is longer
                        // than 3 characters and pay_type 0 otherwise.
                        if (temporder.ZhaoLing > 0)
                        {
                            if (temporder.SourceBillNo.Length > 3)
                            {
                                payInfo item2 = new payInfo();
                                item2.pay_price = -temporder.ZhaoLing;
                                item2.pay_type = item1.pay_type;
                                tempInfo.Add(item2);
                            }
                            else
                            {
                                payInfo item2 = new payInfo();
                                item2.pay_price = -temporder.ZhaoLing;
                                item2.pay_type = 0;
                                tempInfo.Add(item2);
                            }
                        }
                        // The order is posted only when ZXPing returns true, and in this branch
                        // only for refunds. A card sale makes no further request after the debit.
                        if (Common.StaticFunction.ZXPing())
                        {
                            if (refundGoods == 1)
                            {
                                // Refunds go to addrefundorder. The header is updated afterwards
                                // only when the reply accepts the refund.
                                url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/addrefundorder";
                                // The order, including the negative change entry when there is
                                // one, is serialized as one JSON string.
                                string orderjson = JsonMapper.ToJson(order);
                                sb.Clear();
                                sb.Append("&data=" + orderjson);
                                // The body is vipprice, then the order JSON under data, then
                                // create_time as the bill's addTime in its default text form, for
                                // example "vipprice=0&data={...}&create_time=...".
                                serverReply = Common.StaticFunction.Request_WebClient(url, "vipprice=" + vipprice + sb + "&create_time=" + temporder.addTime, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                                JsonData obj = JsonMapper.ToObject(serverReply);
                                // On any other returnState nothing more happens: no message is
                                // shown and the bill stays marked "N".
                                if (obj["returnState"].ToString() == "1")
                                {
                                    try
                                    {
                                        // The balance from the refund reply replaces MemberCode.
                                        // When memcard_money is absent, the last known balance is
                                        // kept.
                                        if (obj["returnData"]["memcard_money"] != null)
                                        {
                                            cardmoneybalance = obj["returnData"]["memcard_money"].ToString();
                                        }
                                        temporder.MemberCode = cardmoneybalance;
                                        temporder.IsSaving = "Y";
                                        // temporder keeps the Id that Add gave the new bill, so this
                                        // Update reaches its row. IsSaving "Y" marks it uploaded.
                                        tempbillbll.Update(temporder);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure while reading the reply or updating still
                                        // marks the bill as sent, with MemberCode cleared, and
                                        // shows the exception text.
                                        System.Windows.MessageBox.Show(ex.Message ?? "");
                                        temporder.MemberCode = "";
                                        temporder.IsSaving = "Y";
                                        tempbillbll.Update(temporder);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When ZXPing is false the bill stays marked "N". In either case
                            // serverReply is overwritten with the bill number right after.
                            serverReply = "";
                        }
                        serverReply = temporder.BillNo;
                        // A local card record is written on every settlement in this branch,
                        // whatever the server replied. It needs a numeric first card number, or
                        // Int64.Parse throws after the bill was saved.
                        long cardno = Int64.Parse(PayInfo.payMoneys[0].CardNo);
                        BLL.MemberCardRecord tempcardrecordbll = new BLL.MemberCardRecord();
                        Model.MemberCardRecord tempcardrecord = new Model.MemberCardRecord();
                        tempcardrecord.cardno = cardno;
                        tempcardrecord.money = PayInfo.shishou;
                        // type is 1 when refundGoods is 0 and 2 for any other value. money is
                        // shishou, the amount taken, for both.
                        tempcardrecord.type = refundGoods == 0 ? 1 : 2;
                        tempcardrecord.times = DateTime.Now;
                        tempcardrecordbll.Add(tempcardrecord);
                        // The screen is reset only when the goods list was not empty. A card debit
                        // with no goods leaves these displays as they were.
                        heji.Text = "0";
                        displayCustomer("clear");
                        this.Opacity = 1;
                    }
                }
                #endregion

                #region 会员付款码支付
                else if (PayInfo.paytype == PayType.SNPay)
                {
                    // Member payment code settling sends the card as pay_type 8, like Card, but
                    // makes no carddebit request here. The balance and phone number come from the
                    // reply to the createorder or addrefundorder post below.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        // Only the card number is stored up front. MemberCode is filled from the
                        // server reply, and stays unset if that post is skipped or rejected.
                        temporder.MemberCardNo = PayInfo.payMoneys[0].CardNo;
                        tempcardno = PayInfo.payMoneys[0].CardNo;
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        // The same SaleWay 3 as Card is stored, so reports reading SaleWay see
                        // both as card payments.
                        temporder.SaleWay = 3;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;
                        temporder.Scheme = vipprice.ToString();
                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // As in the other branches, the lines for this bill number are replaced
                        // before the header is saved.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code = ((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            // As in the Card branch, server prices come from the price table when
                            // a row exists for the item and unit.
                            if (tempItemPrice != null)
                            {
                                goodsinfo.sale_price = tempItemPrice.sale_price;
                                goodsinfo.cost_price = tempItemPrice.cost_price;
                                goodsinfo.vip_price = tempItemPrice.vip_price;
                            }
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].DataFlag = 1;//数据标志
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            // An existing bill keeps its stored MemberCode here. Only the post
                            // below updates it, through temporder.
                            tempbill[0].MemberCardNo = PayInfo.payMoneys[0].CardNo;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 3;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            // Add's return value is kept as the Id of temporder so the header
                            // update after a successful post reaches the new row.
                            temporder.Id = tempbillbll.Add(temporder);
                        }
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单
                        payInfo item1 = new payInfo();
                        item1.pay_type = 8;
                        item1.member_card = Int64.Parse(PayInfo.payMoneys[0].CardNo);
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        // Change is handled the same way as in the Card branch, as a negative
                        // second entry whose type depends on SourceBillNo.
                        if (temporder.ZhaoLing > 0)
                        {
                            if (temporder.SourceBillNo.Length > 3)
                            {
                                payInfo item2 = new payInfo();
                                item2.pay_price = -temporder.ZhaoLing;
                                item2.pay_type = item1.pay_type;
                                tempInfo.Add(item2);
                            }
                            else
                            {
                                payInfo item2 = new payInfo();
                                item2.pay_price = -temporder.ZhaoLing;
                                item2.pay_type = 0;
                                tempInfo.Add(item2);
                            }
                        }
                        // Unlike Card, this branch posts sales to createorder and refunds to
                        // addrefundorder whenever ZXPing returns true.
                        if (Common.StaticFunction.ZXPing())
                        {
                            if (refundGoods == 1)
                            {
                                url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/addrefundorder";
                            }
                            else
                            {
                                url = Application.Current.Properties["pos_url"].ToString() + "/pos/order/createorder";
                            }
                            string orderjson = JsonMapper.ToJson(order);
                            sb.Clear();
                            sb.Append("&data=" + orderjson);
                            // The body has the same layout as the Card refund post: vipprice, the
                            // order JSON under data, and create_time.
                            serverReply = Common.StaticFunction.Request_WebClient(url, "vipprice=" + vipprice + sb + "&create_time=" + temporder.addTime, Encoding.UTF8, Application.Current.Properties["access_token"].ToString());
                            JsonData obj = JsonMapper.ToObject(serverReply);
                            // A reply with another returnState changes nothing and shows no
                            // message. The card record below is still written.
                            if (obj["returnState"].ToString() == "1")
                            {
                                if (obj["returnData"]["memcard_money"] != null)
                                {
                                    // The balance from the reply becomes the receipt's card
                                    // balance and the bill's MemberCode.
                                    cardmoneybalance = obj["returnData"]["memcard_money"].ToString();
                                }
                                temporder.MemberCode = cardmoneybalance;
                                // temporder.Id is set from Add only when the bill was new. When
                                // the bill already existed, this update goes through a model whose
                                // Id came from no lookup.
                                temporder.IsSaving = "Y";
                                tempbillbll.Update(temporder);

                                // 会员消费 短信发送
                                BLL.SysParms bllsys = new BLL.SysParms();
                                Model.SysParms apk = bllsys.GetModel("sms_aliyun_appkey");//SysParm 表里面的Key
                                Model.SysParms aseck = bllsys.GetModel("sms_aliyun_secretkey");//SysParm 表里面的Key
                                Model.SysParms aaliSigname = bllsys.GetModel("sms_aliyun_signname");//SysParm 表里面的Key
                                Model.SysParms asstatu = bllsys.GetModel("sms_aliyun_status");//SysParm 表里面的Key
                                if (apk != null && aseck != null && asstatu != null && aaliSigname != null)
                                {
                                    if (asstatu.KeyValue == "1")
                                    {
                                        if (apk.KeyValue != "" && aseck.KeyValue != "" && aaliSigname.KeyValue != "")
                                        {
                                            String product = "Dysmsapi";//短信API产品名称
                                            String domain = "dysmsapi.aliyuncs.com";//短信API产品域名
                                            String accessKeyId = apk.KeyValue;//key
                                            String accessKeySecret = aseck.KeyValue;//key
                                            String regionId = "cn-hangzhou";
                                            IClientProfile profile = DefaultProfile.GetProfile(regionId, accessKeyId, accessKeySecret);
                                            DefaultProfile.AddEndpoint(regionId, regionId, product, domain);
                                            IAcsClient acsClient = new DefaultAcsClient(profile);
                                            SendSmsRequest request = new SendSmsRequest();
                                            try
                                            {
                                                Model.SysParms cardconsume_sn = bllsys.GetModel("sms_card_consume_sn");//SysParm 表里面的Key
                                                Model.SysParms cardconsume_status = bllsys.GetModel("sms_card_consume_status");//SysParm 表里面的Key
                                                // The phone number comes from the order reply, since
                                                // this branch made no debit request.
                                                request.PhoneNumbers = obj["returnData"]["mobile"].ToString();
                                                if (request.PhoneNumbers.Length > 0 && cardconsume_sn != null && cardconsume_status != null)
                                                {
                                                    if (cardconsume_status.KeyValue == "1" && cardconsume_sn.KeyValue != "")
                                                    {
                                                        request.SignName = aaliSigname.KeyValue;
                                                        request.TemplateCode = cardconsume_sn.KeyValue;
                                                        Dictionary<string, string> dic = new Dictionary<string, string>();
                                                        // order, cardnum, monetary and remainingsum fill the
                                                        // template, for example bill A1, card 1001, 12.50
                                                        // and the balance text from the reply.
                                                        dic.Add("order", temporder.BillNo);
                                                        dic.Add("cardnum", item1.member_card.ToString());
                                                        dic.Add("monetary", temporder.SaleMoney.ToString());
                                                        dic.Add("remainingsum", cardmoneybalance);
                                                        request.TemplateParam = JsonMapper.ToJson(dic);
                                                        request.OutId = item1.member_card.ToString();
                                                        SendSmsResponse sendSmsResponse = acsClient.GetAcsResponse<SendSmsResponse>(request);
                                                        // A reply other than "OK" is only logged, and
                                                        // settling goes on.
                                                        if (sendSmsResponse.Message != "OK") LogHelper.WriteLog(sendSmsResponse.Message);
                                                    }
                                                }
                                            }
                                            catch (ServerException e)
                                            {
                                                // Any exception other than these two reaches the
                                                // outer handler after the bill was saved and marked
                                                // sent, and the receipt is then skipped.
                                                LogHelper.ErrorLog("发送短信失败", e);
                                            }
                                            catch (ClientException e)
                                            {
                                                LogHelper.ErrorLog("发送短信失败", e);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a post the header keeps IsSaving "N", and serverReply is
                            // replaced by the bill number right after.
                            serverReply = "";
                        }
                        serverReply = temporder.BillNo;
                        // The local card record is written whether or not the post was made or
                        // accepted. A non-numeric card number throws here.
                        long cardno = Int64.Parse(PayInfo.payMoneys[0].CardNo);
                        BLL.MemberCardRecord tempcardrecordbll = new BLL.MemberCardRecord();
                        Model.MemberCardRecord tempcardrecord = new Model.MemberCardRecord();
                        tempcardrecord.cardno = cardno;
                        tempcardrecord.money = PayInfo.shishou;
                        // As in Card, type is 1 for a sale and 2 otherwise, with shishou as the
                        // money.
                        tempcardrecord.type = refundGoods == 0 ? 1 : 2;
                        tempcardrecord.times = DateTime.Now;
                        tempcardrecordbll.Add(tempcardrecord);
                        heji.Text = "0";
                        displayCustomer("clear");
                        this.Opacity = 1;
                    }
                }
                #endregion

                #region 现金支付
                else if (PayInfo.paytype == PayType.Xianjin)
                {
                    // Cash stores SaleWay 0 and sends pay_type 4. It is the only branch that sets
                    // SourceBillNo, to an empty string.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.SaleWay = 0;
                        temporder.Scheme = vipprice.ToString();
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        // An empty SourceBillNo on a new cash bill is what is stored, since
                        // nothing else in this method sets the field for it.
                        temporder.SourceBillNo = "";
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;

                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // Old line rows go first here too, so saving the same number again leaves
                        // one set of lines.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // The existing bill's SourceBillNo is not reset. Only the new-bill path
                        // sets it.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].SaleMoney = PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 0;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].DataFlag = 1;//数据标志     
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            tempbillbll.Add(temporder);
                        }
                        // heji is cleared before the order is built. This branch does not reset
                        // Opacity.
                        heji.Text = "0";
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单     
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        payInfo item1 = new payInfo();
                        // pay_type 4 matches the cash code in the Combination switch. pay_price is
                        // the amount taken, with change kept only on the bill.
                        item1.pay_type = 4;
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        serverReply = temporder.BillNo;
                        displayCustomer("clear");
                    }
                }
                #endregion

                #region 赊欠支付
                else if (PayInfo.paytype == PayType.AccountPaid)
                {
                    // Account payment stores SaleWay 5 and sends pay_type 32. The receipt below
                    // has no payment method line for it, because the type switch there has no case
                    // for AccountPaid.
                    if (goodslistview.Items.Count > 0)
                    {
                        Model.BillInfo temporder = new Model.BillInfo();
                        SaleFlows temprow = new SaleFlows();
                        BLL.BillInfo tempbillbll = new BLL.BillInfo();
                        BLL.SaleFlows tempsaleflowsbll = new BLL.SaleFlows();
                        temporder.BillNo = this.orderno.Content.ToString();
                        temporder.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                        temporder.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                        //单据金额
                        temporder.SaleMoney = PayInfo.shishou;//单据金额
                        temporder.ZheKou = PayInfo.youhui;
                        temporder.YingShou = PayInfo.yingshou;
                        temporder.SaleWay = 5;
                        temporder.Scheme = vipprice.ToString();
                        temporder.MoLing = PayInfo.moling;
                        temporder.ZhaoLing = PayInfo.zhaoling;
                        temporder.DataFlag = 1;//数据标志        
                        temporder.OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                        if (refundGoods == 1)
                            temporder.DataFlag = 4;
                        temporder.IsSaving = "N";//挂单标识
                        temporder.addTime = DateTime.Now;

                        List<goods_info> objgoodslist = new List<goods_info>();
                        BLL.ItemPrice tempitemprice = new BLL.ItemPrice();
                        // Replacing the lines works the same way as in the other branches.
                        tempsaleflowsbll.DeleteWhere(" BillNo='" + temporder.BillNo.Replace("'", "''") + "'");
                        for (var i = 0; i < goodslistview.Items.Count; i++)
                        {
                            Model.ItemPrice tempItemPrice = tempitemprice.GetModel(Int64.Parse(Application.Current.Properties["seller_id"].ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.Id.ToString()), Int32.Parse(((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString()));
                            temprow.BranchId =  Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            temprow.TenantId = Int64.Parse(Application.Current.Properties["seller_id"].ToString());
                            temprow.BillNo = this.orderno.Content.ToString();
                            temprow.ItemCode = ((Goodslist)goodslistview.Items[i]).Code;
                            temprow.goods_sku_code=((Goodslist)goodslistview.Items[i]).Item.goods_sku_code;
                            temprow.ZheKou = ((Goodslist)goodslistview.Items[i]).ZheKou;
                            temprow.ItemId = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            temprow.ItemName = ((Goodslist)goodslistview.Items[i]).ShortName;//商品名称
                            temprow.RowNo = ((Goodslist)goodslistview.Items[i]).id;
                            temprow.SalePrice = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            temprow.ColorSizeNo = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            if (tempItemPrice != null)
                            {
                                temprow.OriginalPrice = tempItemPrice.sale_price;
                                temprow.UnitName = tempItemPrice.sale_unit_name;
                            }
                            temprow.SaleMoney = ((Goodslist)goodslistview.Items[i]).Count;
                            temprow.SaleQty = ((Goodslist)goodslistview.Items[i]).Num;
                            temprow.Specification = ((Goodslist)goodslistview.Items[i]).Item.UnitId.ToString();
                            temprow.DeductValue = decimal.Parse(((Goodslist)goodslistview.Items[i]).Item.DeductValue.ToString("#0.00"));
                            tempsaleflowsbll.Add(temprow);
                            goods_info goodsinfo = new goods_info();
                            goodsinfo.sale_price = ((Goodslist)goodslistview.Items[i]).SalePrice;
                            goodsinfo.goods_id = ((Goodslist)goodslistview.Items[i]).Item.Id;
                            goodsinfo.goods_qty = ((Goodslist)goodslistview.Items[i]).Num;
                            goodsinfo.sale_unit_id = ((Goodslist)goodslistview.Items[i]).Item.UnitId;
                            goodsinfo.discount_price = decimal.Parse(temprow.DeductValue.ToString());
                            goodsinfo.isScan = ((Goodslist)goodslistview.Items[i]).isScan.ToString();
                            objgoodslist.Add(goodsinfo);
                        }
                        // The existing-bill path rewrites the same fields as cash, with SaleWay 5.
                        List<Model.BillInfo> tempbill = tempbillbll.GetModelList(" BillNo='" + this.orderno.Content.ToString().Replace("'", "''") + "'");
                        if (tempbill.Count > 0)
                        {
                            tempbill[0].SaleMoney =PayInfo.shishou;//单据金额
                            tempbill[0].ZheKou = PayInfo.youhui;
                            tempbill[0].YingShou = PayInfo.yingshou;
                            tempbill[0].SaleWay = 5;
                            tempbill[0].Scheme = vipprice.ToString();
                            tempbill[0].MoLing = PayInfo.moling;
                            tempbill[0].DataFlag = 1;//数据标志    
                            tempbill[0].ZhaoLing = PayInfo.zhaoling;
                            tempbill[0].OperId = Int64.Parse(Application.Current.Properties["user_id"].ToString());//操作员id
                            if (refundGoods == 1)
                                tempbill[0].DataFlag = 4;
                            tempbill[0].IsSaving = "N";//挂单标识
                            tempbill[0].addTime = DateTime.Now;
                            tempbillbll.Update(tempbill[0]);
                        }
                        else
                        {
                            tempbillbll.Add(temporder);
                        }
                        heji.Text = "0";
                        orderClass order = new orderClass();
                        order.customer_id = 0;
                        order.down_amount = PayInfo.youhui + PayInfo.moling;
                        order.goods_info = objgoodslist;
                        order.order_id = temporder.BillNo;
                        order.order_type = 16;// 销售单     
                        order.amount = PayInfo.yingshou;
                        order.small_amount = decimal.Parse(temporder.MoLing.ToString());
                        payInfo item1 = new payInfo();
                        // pay_type 32 matches the account code in the Combination switch.
                        item1.pay_type = 32;
                        item1.pay_price = temporder.SaleMoney;
                        List<payInfo> tempInfo = new List<payInfo>();
                        tempInfo.Add(item1);
                        order.pay_info = tempInfo;
                        order.user_id = Application.Current.Properties["user_id"].ToString();
                        // Like the other branches, this one leaves serverReply holding the bill
                        // number.
                        serverReply = temporder.BillNo;
                        displayCustomer("clear");
                    }

                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure above is logged and shown, and the method returns before the receipt
                // and the reset, so the sale stays on the till to be settled again.
                LogHelper.ErrorLog("结算网络超时", ex);
                // The log text and the message are the same whatever step failed, so only the
                // logged exception tells card, database and settings failures apart.
                System.Windows.MessageBox.Show("结算失败，请重试！");
                return;
            }
            // The receipt step runs only when settling did not throw. A failure here has its own
            // handler, which issues a new order number but leaves the goods list and refund mode
            // as they were.
            try
            {
                StringBuilder sbm = new StringBuilder();
                // The header prints the seller name, the bill number labelled as a refund or a
                // sale by refundGoods, the time to the minute, the shop and the operator. Each
                // line ends with CR LF.
                sbm.Append(Application.Current.Properties["seller_name"].ToString() + "\r\n");
                if (refundGoods == 1)
                {
                    // refundGoods is read before the reset below, so the label matches the
                    // settlement just saved.
                    sbm.Append(string.Format("退款单号:{0}\r\n", this.orderno.Content));
                }
                else
                {
                    sbm.Append(string.Format("销售单号:{0}\r\n", this.orderno.Content));
                }
                sbm.Append(string.Format("时间:{0}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm")));
                sbm.Append(string.Format("门店:{0}\r\n", Application.Current.Properties["shop_name"].ToString()));
                sbm.Append(string.Format("操作员:{0}\r\n", Application.Current.Properties["username"].ToString()));
                sbm.Append("--------------------------------\r\n");
                // The column heading lists name, original price, sale price, quantity, amount and
                // discount, matching the indented item row below.
                sbm.Append("品名 原价 售价  数量  金额  折扣\r\n");
                // print_price sums each line rounded to two places. For example, 2.499 × 2 = 4.998
                // rounds to 5.00. It is both the printed total and the member price total.
                decimal print_price = 0;
                decimal print_oldprice = 0;
                for (int i = 0; i < goodslistview.Items.Count; i++)
                {
                    print_price = print_price + Math.Round(((Goodslist)goodslistview.Items[i]).SalePrice * ((Goodslist)goodslistview.Items[i]).Num, 2);
                    // This is the original-price total, used only for the member savings lines.
                    print_oldprice = print_oldprice + (((Goodslist)goodslistview.Items[i]).Num * ((Goodslist)goodslistview.Items[i]).OriginalPrice);
                    // Each item takes two rows: the short name, then original price, sale price,
                    // quantity, rounded amount and ZheKou.
                    sbm.Append(string.Format("{0}\r\n", ((Goodslist)goodslistview.Items[i]).ShortName));
                    sbm.Append(string.Format("    {0}   {1}   {2}   {3}    {4}\r\n", ((Goodslist)goodslistview.Items[i]).OriginalPrice, ((Goodslist)goodslistview.Items[i]).SalePrice, ((Goodslist)goodslistview.Items[i]).Num, Math.Round(((Goodslist)goodslistview.Items[i]).SalePrice * ((Goodslist)goodslistview.Items[i]).Num, 2), ((Goodslist)goodslistview.Items[i]).ZheKou));
                }
                sbm.Append("--------------------------------\r\n");
                // The printed total comes from the till lines, not from PayInfo, so it can differ
                // from the due and taken amounts printed below.
                sbm.Append("合计                   " + print_price.ToString("#0.00") + "元\r\n");
                sbm.Append("--------------------------------\r\n");
                // The method line follows PayInfo.paytype. AccountPaid has no case, so it prints
                // none.
                switch (PayInfo.paytype)
                {
                    case PayType.Xianjin:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "现金"));
                        break;
                    case PayType.WeiXin:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "微信"));
                        break;
                    case PayType.Alipay:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "支付宝"));
                        break;
                    case PayType.Card:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "会员卡"));
                        break;
                    case PayType.SNPay:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "会员付款码"));
                        break;
                    case PayType.BankCard:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "银行卡"));
                        break;
                    case PayType.Combination:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "多种组合付款"));
                        // A split payment gets one line per entry. AccountPaid and Other entries
                        // have no name here, so they print with an empty label, for example
                        // "支付:20.00元".
                        for (var i = 0; i < PayInfo.payMoneys.Count; i++)
                        {
                            string pays = "";
                            switch (PayInfo.payMoneys[i].PayType)
                            {
                                case PayType.Xianjin: pays = "现金"; break;
                                case PayType.WeiXin: pays = "微信"; break;
                                case PayType.Alipay: pays = "支付宝"; break;
                                case PayType.Card: pays = "会员卡"; break;
                                case PayType.BankCard: pays = "银行卡"; break;
                                case PayType.SNPay: pays = "会员付款码"; break;
                            }
                            sbm.Append(string.Format("{0}支付:{1}元\r\n", pays, PayInfo.payMoneys[i].Money.ToString("#0.00")));
                        }
                        break;
                    case PayType.Other:
                        sbm.Append(string.Format("支付方式:{0}\r\n", "其它支付"));
                        break;
                }
                // The amounts print with two decimals, for example 12.5 as 12.50.
                sbm.Append(string.Format("应收:{0}元\r\n", PayInfo.yingshou.ToString("#0.00")));
                sbm.Append(string.Format("实收:{0}元\r\n", PayInfo.shishou.ToString("#0.00")));
                sbm.Append(string.Format("优惠:{0}元\r\n", PayInfo.youhui.ToString("#0.00")));
                sbm.Append(string.Format("抹零:{0}元\r\n", PayInfo.moling.ToString("#0.00")));
                sbm.Append(string.Format("找零:{0}元\r\n", PayInfo.zhaoling.ToString("#0.00")));
                // The member block prints only when this call set a balance other than "0". The
                // card number line also needs tempcardno other than "0", and Hiddenstr is given
                // the number and 4.
                if (cardmoneybalance != "0")
                {
                    if (tempcardno != "0")
                    {
                        sbm.Append(string.Format("会员卡卡号:{0}\r\n", Common.StaticFunction.Hiddenstr(tempcardno, 4)));
                    }
                    // The savings line is the rounded original total minus print_price. For
                    // example, originals worth 10.00 and a member total of 9.00 print 1.00.
                    sbm.Append(string.Format("原价合计:{0}元\r\n", Math.Round(print_oldprice, 2)));
                    sbm.Append(string.Format("会员价合计:{0}元\r\n", print_price));
                    sbm.Append(string.Format("会员价优惠:{0}元\r\n", Math.Round(print_oldprice, 2) - print_price));
                    // The balance is printed as the server text, without reformatting.
                    sbm.Append(string.Format("会员卡余额:{0}元\r\n", cardmoneybalance));
                }
                sbm.Append("--------------------------------\r\n");
                sbm.Append("请妥善保留小票以保障您的权益\r\n");
                sbm.Append(string.Format("  　{0}　\r\n", "谢谢惠顾，欢迎下次光临！"));
                // shop_tel must be set in the application properties, or reading it throws and the
                // print handler below takes over.
                sbm.Append(string.Format("  　{0}　\r\n", "送货电话" + Application.Current.Properties["shop_tel"].ToString()));
                sbm.Append("\r\n");
                // The ESC command printer is set to the 58 series model and the default printer
                // before the print switch is checked.
                ZebraPrintHelper.PrinterType = DeviceType.Receipt58Series;
                ZebraPrintHelper.PrinterProgrammingLanguage = ProgrammingLanguage.ESC;
                ZebraPrintHelper.PrinterName = GetPrinterInfo.GetDefaultPrinterName();
                // Printing happens only while printStatus shows "打票状态". Otherwise just a line
                // break goes to the printer.
                if (printStatus.Content.ToString() == "打票状态")
                {
                    // The receipt text is sent as raw commands first, then a PrintDocument is
                    // printed as well, with its page drawn by PrintDocument_PrintPage.
                    ZebraPrintHelper.PrintCommand(sbm.ToString());
                    // StandardPrintController prints without the status dialog the default
                    // controller shows.
                    System.Drawing.Printing.PrintController printController = new System.Drawing.Printing.StandardPrintController();
                    System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
                    printDoc.PrintController = printController;
                    // Margins are in hundredths of an inch, so 20 is 0.2 inch on each side.
                    System.Drawing.Printing.Margins margin = new System.Drawing.Printing.Margins();
                    margin.Left = 20;
                    margin.Right = 20;
                    margin.Bottom = 20;
                    margin.Top = 20;
                    printDoc.DefaultPageSettings.Margins = margin;

                    //设置纸张大小
                    System.Drawing.Printing.PaperSize paper = new System.Drawing.Printing.PaperSize("First custom size", Orders.getYc(58), 600);

                    // The paper is Orders.getYc(58) wide and 600 hundredths of an inch tall.
                    printDoc.DefaultPageSettings.PaperSize = paper;
                    // A new PrintDocument and handler are created on every call, so handlers never
                    // pile up on one document.
                    printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintDocument_PrintPage);
                    try
                    {
                        printDoc.Print();
                        // The balance is cleared only after a successful Print. On a print failure
                        // it is logged, and the balance text stays until the next call resets it
                        // to "0".
                        cardmoneybalance = "";
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorLog("打印二维码出错或超时！", ex);
                    }
                }
                else
                {
                    ZebraPrintHelper.PrintCommand("\r\n");
                }

                /* 退款初始化*/
                TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                //获取秒单位的时间戳
                long timestamp = (long)ts.TotalSeconds;
                // The new order number is machine_no followed by whole seconds since the epoch.
                // For example, machine "01" and 1700000000 seconds give "011700000000".
                // Settlements within the same second get the same number.
                string machineno = Application.Current.Properties["machine_no"].ToString();
                this.orderno.Content = machineno + timestamp.ToString();
                // The till is cleared after the receipt because the receipt reads the goods list
                // and the bill number. Clearing earlier would print an empty receipt.
                goodslistview.Items.Clear();
                vipprice = 0;
                vipmobile = "";
                // refundGoods goes back to 0 here, so refund mode lasts for one settlement only.
                refundGoods = 0;
                orderType.Content = "销售单";
                vipcarno = 0;
                heji.Text = "0.00";
                // The chained assignment gives both labels the string "0".
                this.xiaoji.Content = this.danjian.Content=("0");
                goodname.Text = "";
                #region

                // The product panel is rebuilt from GetTopList only when Main.feileiid is 99999.
                // Otherwise the panel keeps its current buttons.
                BLL.SaleFlows caimodel = new BLL.SaleFlows();
                DataSet cai = caimodel.GetTopList();
                VelnoFen.BLL.SysParms bllsysparms = new VelnoFen.BLL.SysParms();
                // DisplayImg set to "1" lets each button use the image file named by its row's
                // ImagePath1.
                VelnoFen.Model.SysParms model = bllsysparms.GetModel("DisplayImg");
                bool flagimg = false;
                if (model != null)
                {
                    if (model.KeyValue == "1")
                    {
                        flagimg = true;
                    }
                }
                string pstr = "";
                string strpath = "";
                // A null data set skips the rebuild and leaves the old buttons in place. Clearing
                // happens only once the rebuild is certain.
                if (cai != null && VelnoFen.Main.feileiid == 99999)
                {
                    goodspanel.Children.Clear();
                    for (int i = 0; i < cai.Tables[0].Rows.Count; i++)
                    {
                        try
                        {
                            VelnoFen.Controls.ProductButton em = new Controls.ProductButton();
                            // Button names are "goods" plus the item code. The price text is
                            // SalePrice1, "元/" and UnitName1, for example "3.50元/" followed by the
                            // unit name.
                            em.Name = "goods" + cai.Tables[0].Rows[i]["Code"].ToString();
                            em.TextTitle = cai.Tables[0].Rows[i]["ShortName"].ToString();
                            em.TextPrice = cai.Tables[0].Rows[i]["SalePrice1"].ToString()+"元/"+ cai.Tables[0].Rows[i]["UnitName1"].ToString();
                            string img = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\default.png";
                            string pimg = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_default_photo.png";
                            // The fallback image is pos_default_photo.png when is_pos_extension is
                            // "1" and that file exists, default.png when it is "1" but the file is
                            // missing, and the packaged Images/lanbebex.png otherwise.
                            if (is_pos_extension == "1")
                            {
                                if (File.Exists(pimg))
                                {
                                    pstr = pimg;
                                }
                                else
                                {
                                    pstr = img;
                                }
                            }
                            else
                            {
                                pstr = "Images/lanbebex.png";
                            }
                            if (flagimg)
                            {
                                // The row's ImagePath1 is joined to the application folder. If no
                                // file exists there, the same fallback is chosen again.
                                strpath = AppDomain.CurrentDomain.BaseDirectory + cai.Tables[0].Rows[i]["ImagePath1"].ToString();

                                if (File.Exists(strpath))
                                {
                                    pstr = strpath;
                                }
                                else
                                {
                                    if (is_pos_extension == "1")
                                    {
                                        if (File.Exists(pimg))
                                        {
                                            pstr = pimg;
                                        }
                                        else
                                        {
                                            pstr = img;
                                        }
                                    }
                                    else
                                    {
                                        pstr = "Images/lanbebex.png";
                                    }
                                }
                            }
                            em.ImgPath = pstr;
                            em.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            em.Background = new System.Windows.Media.SolidColorBrush(Colors.White);
                            em.Foreground = new System.Windows.Media.SolidColorBrush(Colors.Black);
                            em.Margin = new Thickness(0, 0, 5, 5);
                            // Every button is wired to Btn_goods_Click.
                            em.Click += new RoutedEventHandler(Btn_goods_Click);
                            goodspanel.Children.Add(em);
                            // DoEvents runs after each button is added. A failure on one row is
                            // logged, and the loop moves on to the next row.
                            DoEvents();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.ErrorLog("商品分类点击错误", ex);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // If the receipt or reset fails, a new order number is still issued the same way,
                // so the next sale does not reuse this bill number. The goods list and refund mode
                // are not cleared.
                TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                //获取秒单位的时间戳
                long timestamp = (long)ts.TotalSeconds;
                string machineno = Application.Current.Properties["machine_no"].ToString();
                this.orderno.Content = machineno + timestamp.ToString();
                LogHelper.ErrorLog("订单打印异常", ex);
                // The message is shown after the new number is set, and the method then ends
                // without rebuilding the panel.
                System.Windows.MessageBox.Show("订单打印异常");
            }
        }
    }
}
