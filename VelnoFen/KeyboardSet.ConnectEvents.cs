/*
 * Wires the KeyboardSet window's events to its handler methods in one place. ConnectEvents
 * subscribes the window's Closed and KeyDown events and the Click event of BtnEnter. For every
 * other listed element it subscribes both KeyDown and TextChanged, each to a handler named after
 * the element plus the event suffix, so the element list and the set of handler methods must stay
 * in step. Its caller must invoke it after the named elements are assigned, and only once per
 * window, because every call adds a further subscription to every event and doubles each handler's
 * runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Model;

namespace VelnoFen
{
    /// <summary>
    /// KeyboardSet.xaml 的交互逻辑
    /// </summary>
    public partial class KeyboardSet : System.Windows.Window
    {
        /// <summary>
        /// Only adds subscriptions and returns nothing. If any element field is still null when
        /// this runs, the += on it throws NullReferenceException and every later line is skipped,
        /// which leaves the window partly wired.
        /// </summary>
        private void ConnectEvents()
        {
            // Closed is raised after the window has closed, and a closed WPF window cannot be
            // shown again, so Window_Closed runs on a window at the end of its life.
            this.Closed += new EventHandler(Window_Closed);
            // KeyDown is a bubbling routed event. A key pressed while one of the elements below
            // has focus reaches that element's own KeyDown handler first and then Window_KeyDown,
            // unless the earlier handler sets e.Handled to true.
            this.KeyDown += new KeyEventHandler(Window_KeyDown);

            // Each element gets two independent paths: KeyDown reacts to the key itself, and
            // TextChanged reacts to any change of the text. TextChanged also fires when code
            // assigns the text, so a handler that writes its own element's text re-enters that
            // element's TextChanged handler.
            jiesuan.KeyDown += new KeyEventHandler(jiesuan_KeyDown);
            jiesuan.TextChanged += new TextChangedEventHandler(jiesuan_TextChanged);
            // BtnEnter is the only element wired to Click rather than to the KeyDown and
            // TextChanged pair.
            BtnEnter.Click += new RoutedEventHandler(BtnEnter_Click);
            add.KeyDown += new KeyEventHandler(add_KeyDown);
            add.TextChanged += new TextChangedEventHandler(add_TextChanged);
            minus.KeyDown += new KeyEventHandler(minus_KeyDown);
            minus.TextChanged += new TextChangedEventHandler(minus_TextChanged);
            quantity.KeyDown += new KeyEventHandler(quantity_KeyDown);
            quantity.TextChanged += new TextChangedEventHandler(quantity_TextChanged);
            delete.KeyDown += new KeyEventHandler(delete_KeyDown);
            delete.TextChanged += new TextChangedEventHandler(delete_TextChanged);
            discount.KeyDown += new KeyEventHandler(discount_KeyDown);
            discount.TextChanged += new TextChangedEventHandler(discount_TextChanged);
            changeprice.KeyDown += new KeyEventHandler(changeprice_KeyDown);
            changeprice.TextChanged += new TextChangedEventHandler(changeprice_TextChanged);
            temporary.KeyDown += new KeyEventHandler(temporary_KeyDown);
            temporary.TextChanged += new TextChangedEventHandler(temporary_TextChanged);
            baddebt.KeyDown += new KeyEventHandler(baddebt_KeyDown);
            baddebt.TextChanged += new TextChangedEventHandler(baddebt_TextChanged);
            vipcard.KeyDown += new KeyEventHandler(vipcard_KeyDown);
            vipcard.TextChanged += new TextChangedEventHandler(vipcard_TextChanged);
            moreaction.KeyDown += new KeyEventHandler(moreaction_KeyDown);
            moreaction.TextChanged += new TextChangedEventHandler(moreaction_TextChanged);
            lastpage.KeyDown += new KeyEventHandler(lastpage_KeyDown);
            lastpage.TextChanged += new TextChangedEventHandler(lastpage_TextChanged);
            nextpage.KeyDown += new KeyEventHandler(nextpage_KeyDown);
            // Every event here has exactly one handler, so the order of these lines and of the
            // blocks does not change when or how often any handler runs; the blocks only group
            // elements.
            nextpage.TextChanged += new TextChangedEventHandler(nextpage_TextChanged);

            //结算
            yifu.KeyDown += new KeyEventHandler(yifu_KeyDown);
            // Renaming or removing an element in the window's markup breaks the build at its line
            // here, because the field this code subscribes through would no longer exist.
            yifu.TextChanged += new TextChangedEventHandler(yifu_TextChanged);
            huiyuan.KeyDown += new KeyEventHandler(huiyuan_KeyDown);
            huiyuan.TextChanged += new TextChangedEventHandler(huiyuan_TextChanged);
            zhekou.KeyDown += new KeyEventHandler(zhekou_KeyDown);
            zhekou.TextChanged += new TextChangedEventHandler(zhekou_TextChanged);
            moling.KeyDown += new KeyEventHandler(moling_KeyDown);
            moling.TextChanged += new TextChangedEventHandler(moling_TextChanged);
            chedan.KeyDown += new KeyEventHandler(chedan_KeyDown);
            chedan.TextChanged += new TextChangedEventHandler(chedan_TextChanged);

            //挂单
            guadandelete.KeyDown += new KeyEventHandler(guadandelete_KeyDown);
            // Renaming a handler method without updating its line here is also a compile error.
            // The delegate constructor needs a method whose parameters accept (object,
            // KeyEventArgs) or (object, TextChangedEventArgs).
            guadandelete.TextChanged += new TextChangedEventHandler(guadandelete_TextChanged);
            guadanok.KeyDown += new KeyEventHandler(guadanok_KeyDown);
            guadanok.TextChanged += new TextChangedEventHandler(guadanok_TextChanged);

            //会员卡
            huiyuankaread.KeyDown += new KeyEventHandler(huiyuankaread_KeyDown);
            // To detach one of these handlers later, -= must name the same method on the same
            // window instance. A new delegate built that way compares equal to the one added here
            // and removes it.
            huiyuankaread.TextChanged += new TextChangedEventHandler(huiyuankaread_TextChanged);
            huiyuankasearch.KeyDown += new KeyEventHandler(huiyuankasearch_KeyDown);
            huiyuankasearch.TextChanged += new TextChangedEventHandler(huiyuankasearch_TextChanged);
            huiyuankapay.KeyDown += new KeyEventHandler(huiyuankapay_KeyDown);
            huiyuankapay.TextChanged += new TextChangedEventHandler(huiyuankapay_TextChanged);
            huiyuankaedit.KeyDown += new KeyEventHandler(huiyuankaedit_KeyDown);
            huiyuankaedit.TextChanged += new TextChangedEventHandler(huiyuankaedit_TextChanged);
            huiyuankanew.KeyDown += new KeyEventHandler(huiyuankanew_KeyDown);
            huiyuankanew.TextChanged += new TextChangedEventHandler(huiyuankanew_TextChanged);

            //更多操作
            chajiaoyi.KeyDown += new KeyEventHandler(chajiaoyi_KeyDown);
            // This block subscribes eleven elements, from chajiaoyi to kuaijiejianset, each to its
            // own KeyDown and TextChanged pair, exactly as in the first block.
            chajiaoyi.TextChanged += new TextChangedEventHandler(chajiaoyi_TextChanged);
            shujutongbu.KeyDown += new KeyEventHandler(shujutongbu_KeyDown);
            shujutongbu.TextChanged += new TextChangedEventHandler(shujutongbu_TextChanged);
            zhengdantuikuan.KeyDown += new KeyEventHandler(zhengdantuikuan_KeyDown);
            zhengdantuikuan.TextChanged += new TextChangedEventHandler(zhengdantuikuan_TextChanged);
            danpintuikuan.KeyDown += new KeyEventHandler(danpintuikuan_KeyDown);
            danpintuikuan.TextChanged += new TextChangedEventHandler(danpintuikuan_TextChanged);
            shangpinxiaoshou.KeyDown += new KeyEventHandler(shangpinxiaoshou_KeyDown);
            shangpinxiaoshou.TextChanged += new TextChangedEventHandler(shangpinxiaoshou_TextChanged);
            jiaoban.KeyDown += new KeyEventHandler(jiaoban_KeyDown);
            jiaoban.TextChanged += new TextChangedEventHandler(jiaoban_TextChanged);
            suoping.KeyDown += new KeyEventHandler(suoping_KeyDown);
            suoping.TextChanged += new TextChangedEventHandler(suoping_TextChanged);
            dakaiqiangui.KeyDown += new KeyEventHandler(dakaiqiangui_KeyDown);
            dakaiqiangui.TextChanged += new TextChangedEventHandler(dakaiqiangui_TextChanged);
            xitongshezhi.KeyDown += new KeyEventHandler(xitongshezhi_KeyDown);
            xitongshezhi.TextChanged += new TextChangedEventHandler(xitongshezhi_TextChanged);
            dingdanhexiao.KeyDown += new KeyEventHandler(dingdanhexiao_KeyDown);
            dingdanhexiao.TextChanged += new TextChangedEventHandler(dingdanhexiao_TextChanged);
            kuaijiejianset.KeyDown += new KeyEventHandler(kuaijiejianset_KeyDown);
            kuaijiejianset.TextChanged += new TextChangedEventHandler(kuaijiejianset_TextChanged);

            //查交易
            chajiaoyisearch.KeyDown += new KeyEventHandler(chajiaoyisearch_KeyDown);
            // chajiaoyi in the previous block and the chajiaoyi-prefixed elements here are
            // separate fields with separate handlers; the shared prefix links them only by name,
            // not through this method.
            chajiaoyisearch.TextChanged += new TextChangedEventHandler(chajiaoyisearch_TextChanged);
            chajiaoyibuda.KeyDown += new KeyEventHandler(chajiaoyibuda_KeyDown);
            chajiaoyibuda.TextChanged += new TextChangedEventHandler(chajiaoyibuda_TextChanged);
            chajiaoyicancel.KeyDown += new KeyEventHandler(chajiaoyicancel_KeyDown);
            chajiaoyicancel.TextChanged += new TextChangedEventHandler(chajiaoyicancel_TextChanged);
            chajiaoyilast.KeyDown += new KeyEventHandler(chajiaoyilast_KeyDown);
            chajiaoyilast.TextChanged += new TextChangedEventHandler(chajiaoyilast_TextChanged);
            chajiaoyinext.KeyDown += new KeyEventHandler(chajiaoyinext_KeyDown);
            chajiaoyinext.TextChanged += new TextChangedEventHandler(chajiaoyinext_TextChanged);

            //整单退款
            zhengdansearch.KeyDown += new KeyEventHandler(zhengdansearch_KeyDown);
            // In the same way, zhengdantuikuan above and the zhengdan-prefixed elements here each
            // keep their own handler pair; nothing in this method passes an event from one to
            // another.
            zhengdansearch.TextChanged += new TextChangedEventHandler(zhengdansearch_TextChanged);
            zhengdanlast.KeyDown += new KeyEventHandler(zhengdanlast_KeyDown);
            zhengdanlast.TextChanged += new TextChangedEventHandler(zhengdanlast_TextChanged);
            zhengdannext.KeyDown += new KeyEventHandler(zhengdannext_KeyDown);
            zhengdannext.TextChanged += new TextChangedEventHandler(zhengdannext_TextChanged);
            zhengdanxianjin.KeyDown += new KeyEventHandler(zhengdanxianjin_KeyDown);
            zhengdanxianjin.TextChanged += new TextChangedEventHandler(zhengdanxianjin_TextChanged);
            zhengdanweixin.KeyDown += new KeyEventHandler(zhengdanweixin_KeyDown);
            zhengdanweixin.TextChanged += new TextChangedEventHandler(zhengdanweixin_TextChanged);
            zhengdanalipay.KeyDown += new KeyEventHandler(zhengdanalipay_KeyDown);
            zhengdanalipay.TextChanged += new TextChangedEventHandler(zhengdanalipay_TextChanged);
            zhengdanvipcard.KeyDown += new KeyEventHandler(zhengdanvipcard_KeyDown);
            zhengdanvipcard.TextChanged += new TextChangedEventHandler(zhengdanvipcard_TextChanged);

            //交班、锁屏
            jiaobanok.KeyDown += new KeyEventHandler(jiaobanok_KeyDown);
            // A disabled element receives no keyboard input, so its KeyDown handler never runs.
            // Its TextChanged handler still runs when code changes its text.
            jiaobanok.TextChanged += new TextChangedEventHandler(jiaobanok_TextChanged);
            clockok.KeyDown += new KeyEventHandler(clockok_KeyDown);
            clockok.TextChanged += new TextChangedEventHandler(clockok_TextChanged);
            clockno.KeyDown += new KeyEventHandler(clockno_KeyDown);
            clockno.TextChanged += new TextChangedEventHandler(clockno_TextChanged);

            //订单核销
            hexiaosearch.KeyDown += new KeyEventHandler(hexiaosearch_KeyDown);
            // These two elements follow the same pairing, so a key press in hexiaosearch runs
            // hexiaosearch_KeyDown first and then Window_KeyDown, as described at the window
            // subscription.
            hexiaosearch.TextChanged += new TextChangedEventHandler(hexiaosearch_TextChanged);
            hexiaosure.KeyDown += new KeyEventHandler(hexiaosure_KeyDown);
            hexiaosure.TextChanged += new TextChangedEventHandler(hexiaosure_TextChanged);

            //充值
            chongzhixianjin.KeyDown += new KeyEventHandler(chongzhixianjin_KeyDown);
            // The three elements in this block are subscribed independently, so typing in one of
            // them runs only that element's handlers and the window's bubbling KeyDown.
            chongzhixianjin.TextChanged += new TextChangedEventHandler(chongzhixianjin_TextChanged);
            chongzhialipay.KeyDown += new KeyEventHandler(chongzhialipay_KeyDown);
            chongzhialipay.TextChanged += new TextChangedEventHandler(chongzhialipay_TextChanged);
            chongzhiweixin.KeyDown += new KeyEventHandler(chongzhiweixin_KeyDown);
            chongzhiweixin.TextChanged += new TextChangedEventHandler(chongzhiweixin_TextChanged);

            //商品打印
            goodsprint.KeyDown += new KeyEventHandler(goodsprint_KeyDown);
            // goodsprint is the last subscription. A new element added to the window needs its own
            // pair of lines here, because no element is subscribed automatically.
            goodsprint.TextChanged += new TextChangedEventHandler(goodsprint_TextChanged);
        }
    }
}
