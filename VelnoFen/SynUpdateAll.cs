/*
 * Pulls a full data set from the server in one request and rewrites local tables and settings
 * section by section. UpdateData is the entry point: it checks the network, posts the user id with
 * the access token to pos_url plus "/pos/update/upall", parses the reply into a LitJson object,
 * and passes that object to nine section handlers in a fixed order. Each handler acts only when
 * its own key is present ("1", "2", "4", "8", "16", "32", "64", "128", "256") and catches its own
 * exceptions, so one bad section does not stop the ones after it. Key-value settings go through
 * SysParms, mostly with a get-then-update-or-add pattern. The application properties shop_id,
 * pos_url, user_id and access_token must be set before UpdateData runs. The static ImageIsdelete
 * flag is the one piece of shared state, and GetPosSliers sets it.
 */
using Common;
using LitJson;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using VelnoFen.BLL;

namespace VelnoFen
{
    /// <summary>
    /// 全部同步的逻辑模块
    /// </summary>
    static class SynUpdateAll
    {
        /// <summary>
        /// 商品分类
        /// </summary>
        /// <param name="jd"></param>
        public static void CategoryGet(JsonData jd)
        {
            // Rebuilds the category table from section "1". It queues the visible server
            // categories, clears the table, queues the two fixed categories, and writes them all
            // in one batch. A missing section leaves the table untouched.
            try
            {
                // jd is the whole reply object, so the Keys check finds out whether the server
                // sent a category section at all.
                if (jd.Keys.Contains("1"))
                {
                    // One Category model is filled in again for each visible row and for the two
                    // fixed categories. TranSql is replaced with whatever AddSqlSortedList returns
                    // each time.
                    VelnoFen.BLL.Categories CategoriesBLL = new VelnoFen.BLL.Categories();
                    VelnoFen.Model.Categories Category = new VelnoFen.Model.Categories();
                    // The MySort comparer sets the order in which the queued statements are kept
                    // and later run by AddSqlTran.
                    SortedList TranSql = new SortedList(new MySort());
                    // saleFlows is used only to count local sale records, which decides below
                    // whether the hot-sellers category is created.
                    VelnoFen.BLL.SaleFlows saleFlows = new VelnoFen.BLL.SaleFlows();

                    for (int i = 0; i < jd["1"].Count; i++)
                    {
                        // Hidden categories are not added back, and DeleteAll below removes them
                        // locally.
                        if (jd["1"][i]["is_visible"].ToString() == "1") // 只有前端设置线上展示的分类做数据同步
                        {
                            // Both Id and Code come from cate_shop_id, and ParentId comes from
                            // seller_id. Convert.ToInt64 throws on a non-numeric value, and that
                            // sends control to the catch at the end of the method.
                            Category.Id = Convert.ToInt64(jd["1"][i]["cate_shop_id"].ToString());
                            Category.Name = jd["1"][i]["cate_name"].ToString();
                            Category.ParentId = Convert.ToInt64(jd["1"][i]["seller_id"].ToString());
                            // TenantId comes from the application's shop_id property, not from the
                            // row. A missing property makes ToString throw, and the whole section
                            // is then skipped.
                            Category.TenantId = Int64.Parse(Application.Current.Properties["shop_id"].ToString());
                            Category.Code = jd["1"][i]["cate_shop_id"].ToString();
                            // When the colour value is null, the category gets the default orange
                            // shown below, so BackColor is never left null.
                            if (jd["1"][i]["cate_color"] == null)
                            {
                                Category.BackColor = "#FD711E";
                            }
                            else
                            {
                                Category.BackColor = jd["1"][i]["cate_color"].ToString();
                            }
                            // Sort must parse as an int. A value such as "1.5" or an empty string
                            // throws and ends the section before anything is deleted.
                            Category.Sort = int.Parse(jd["1"][i]["sort"].ToString());
                            // The row is only queued here. Nothing is written until AddSqlTran at
                            // the end.
                            TranSql = CategoriesBLL.AddSqlSortedList(TranSql, Category);
                        }
                    }

                    // A fresh BLL instance runs the delete and the existence checks that follow.
                    CategoriesBLL = new VelnoFen.BLL.Categories();
                    // DeleteAll runs on its own, outside the TranSql batch, once every record above
                    // has been read, so a record that throws leaves the categories as they were.
                    CategoriesBLL.DeleteAll();

                    // GetRecordCount("") counts every sale flow row. With 0 rows the hot-sellers
                    // category is not created. With 1 or more it is queued, unless the table
                    // already holds id 99999.
                    if (saleFlows.GetRecordCount("") > 0)
                    {
                        // Exists looks at the table as DeleteAll left it. Rows queued in TranSql
                        // are written only at AddSqlTran, so they are not seen by this check.
                        if (!CategoriesBLL.Exists(99999))
                        {
                            // The fixed category uses the constant id 99999, parent 65536 and
                            // tenant 37, not the shop_id property. Its Sort of 99999 keeps it
                            // apart from the Sort of 1 given to 99998.
                            Category.Id = 99999;
                            Category.Name = "热销商品";
                            Category.ParentId = 65536;
                            Category.TenantId = 37;
                            Category.Code = "99999";
                            Category.BackColor = "#33CC99";
                            Category.Sort = 99999;
                            TranSql = CategoriesBLL.AddSqlSortedList(TranSql, Category);
                        }
                    }

                    // The "other goods" category 99998 is queued whether or not sales exist.
                    // Goodslist maps any item whose cate_shop_id is "0" to this id.
                    if (!CategoriesBLL.Exists(99998))
                    {
                        Category.Id = 99998;
                        Category.Name = "其它商品";
                        Category.ParentId = 65536;
                        Category.TenantId = 37;
                        Category.Code = "99998";
                        Category.BackColor = "#33CC99";
                        Category.Sort = 1;
                        TranSql = CategoriesBLL.AddSqlSortedList(TranSql, Category);
                    }
                    // Every row queued above, from the server and the fixed ones, is written here
                    // in one call.
                    CategoriesBLL.AddSqlTran(TranSql);
                }
            }
            catch (Exception ex)
            {
                // The log gets only the fixed text, while the message box adds ex.Message.
                // MessageBox.Show is modal, so the sync pauses here until the user closes it.
                LogHelper.WriteLog("同步商品分类异常");
                System.Windows.MessageBox.Show("同步商品分类异常" + ex.Message);
            }
        }
        /// <summary>
        /// 静态轮播图
        /// </summary>
        /// <param name="jd"></param>
        public static void GetPosSliers(JsonData jd)
        {
            // The failure of a single image is caught inside the loop. This outer catch handles
            // errors from the delete, the JSON serialisation and the settings write.
            try
            {
                // The SysParms BLL is created even when section "2" is missing. In that case
                // nothing is read or written.
                VelnoFen.BLL.SysParms bll_SysParms = new VelnoFen.BLL.SysParms();
                List<string> listSliders = new List<string>();
                if (jd.Keys.Contains("2"))
                {
                    // Utilities.DeleteImage runs before any new image is fetched, and
                    // ImageIsdelete is set as soon as section "2" exists. Neither depends on how
                    // many images download.
                    Utilities.DeleteImage();
                    // ImageIsdelete only ever changes from false to true in this class. Nothing
                    // here sets it back.
                    SynUpdateAll.ImageIsdelete = true;
                    listSliders.Clear();
                    for (int i = 0; i < jd["2"].Count; i++)
                    {
                        try
                        {
                            // Only slides with is_show equal to "1" are downloaded and listed. The
                            // others are dropped and their index i is skipped in the file names.
                            if (jd["2"][i]["is_show"].ToString() == "1")
                            {
                                // sec is the number of whole seconds since the Unix epoch in UTC.
                                // Convert.ToInt64 rounds the double to the nearest integer.
                                string sec = Convert.ToInt64(((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds)).ToString();
                                // The file name is sec with the loop index appended as text. For
                                // example, sec 500 and i 3 give "5003.jpg". The absolute savePath
                                // is used for the download, and the relative imgPath is what gets
                                // stored.
                                string savePath = AppDomain.CurrentDomain.BaseDirectory + "imglist\\" + sec + i + ".jpg";
                                string imgPath = "imglist\\" + sec + i + ".jpg";
                                listSliders.Add(imgPath);
                                // If the download throws, the catch below logs it and the loop
                                // goes on to the next slide.
                                StaticFunction.SavePhotoFromUrl(savePath, jd["2"][i]["image_url"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            // ErrorLog gets the exception object, so the log holds the details
                            // while the user sees nothing.
                            LogHelper.ErrorLog("下载图片出错,图片正在使用", ex);
                        }

                    }
                    // The relative paths are stored as a JSON array of strings. If no slide has
                    // is_show "1", the stored value becomes an empty array.
                    string slidejson = JsonMapper.ToJson(listSliders);
                    // This is an upsert: an existing "imglist" row is updated, and otherwise a new
                    // one is added.
                    VelnoFen.Model.SysParms modelsSysParmssetting = bll_SysParms.GetModel("imglist");
                    if (modelsSysParmssetting != null)
                    {
                        modelsSysParmssetting.KeyValue = slidejson;
                        bll_SysParms.Update(modelsSysParmssetting);
                    }
                    else
                    {
                        modelsSysParmssetting = new VelnoFen.Model.SysParms();
                        modelsSysParmssetting.KeyId = "imglist";
                        modelsSysParmssetting.KeyValue = slidejson;
                        bll_SysParms.Add(modelsSysParmssetting);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this failure is only logged and no message box is
                // shown.
                LogHelper.WriteLog("同步轮播图异常");
            }
        }
        /// <summary>
        /// 店铺信息
        /// </summary>
        /// <param name="jd"></param>
        public static void GetShopInfo(JsonData jd)
        {
            try
            {
                // Only the first element of section "4" is read. Any later elements are ignored.
                if (jd.Keys.Contains("4"))
                {
                    string QrCodeUrl = "";
                    // A null qrcode leaves QrCodeUrl empty, which skips the QR download and the
                    // four QR settings. The property loop below still runs.
                    if (jd["4"][0]["qrcode"] != null)
                    {
                        QrCodeUrl = jd["4"][0]["qrcode"].ToString();
                    }
                    if (QrCodeUrl != "")
                    {
                        // The existence check is made on the qrcode value as given, while the
                        // download target path is built separately on the next line.
                        if (!System.IO.File.Exists(QrCodeUrl))
                        {
                            // The local name is the text after the last '/' with ".jpg" appended.
                            // For example, "a/b/qr.png" becomes "downimg\qr.png.jpg". With no '/',
                            // LastIndexOf returns -1 and the whole string is used.
                            string savePath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + QrCodeUrl.Substring(QrCodeUrl.LastIndexOf('/') + 1) + ".jpg";
                            StaticFunction.SavePhotoFromUrl(savePath, QrCodeUrl);
                            if (jd["4"][0]["qrcode"] != null)
                            {
                                VelnoFen.BLL.SysParms bll_SysParms = new VelnoFen.BLL.SysParms();
                                // Only the file name part of the URL is stored, which is the
                                // download path's file name without the added ".jpg".
                                VelnoFen.Model.SysParms syskeyvalue = bll_SysParms.GetModel("two_dimension_code_url");//二维码URL
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode"].ToString().Substring(jd["4"][0]["qrcode"].ToString().LastIndexOf('/') + 1);
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "two_dimension_code_url";
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode"].ToString().Substring(jd["4"][0]["qrcode"].ToString().LastIndexOf('/') + 1);
                                    bll_SysParms.Add(syskeyvalue);
                                }

                                // qrcode_type, qrcode_title and qrcode_description are read with
                                // ToString and no null check. A null one throws, and the outer
                                // catch then skips the rest of this section, including the
                                // property loop.
                                syskeyvalue = bll_SysParms.GetModel("two_dimension_code_state");
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_type"].ToString();
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "two_dimension_code_state";
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_type"].ToString();
                                    bll_SysParms.Add(syskeyvalue);
                                }

                                syskeyvalue = bll_SysParms.GetModel("two_dimension_code_title");
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_title"].ToString();
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "two_dimension_code_title";
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_title"].ToString();
                                    bll_SysParms.Add(syskeyvalue);
                                }

                                syskeyvalue = bll_SysParms.GetModel("two_dimension_code_description");
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_description"].ToString();
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "two_dimension_code_description";
                                    syskeyvalue.KeyValue = jd["4"][0]["qrcode_description"].ToString();
                                    bll_SysParms.Add(syskeyvalue);
                                }
                            }//二维码URL
                        }
                    }
                    // Every property of the first shop record is visited, and only the names
                    // listed in the switch are kept. A single SysParms model is reused, with its
                    // KeyId reset in each case.
                    VelnoFen.BLL.SysParms bll_SysParms1 = new VelnoFen.BLL.SysParms();
                    VelnoFen.Model.SysParms syskeyvalue1 = new VelnoFen.Model.SysParms();
                    foreach (KeyValuePair<string, JsonData> item in jd["4"][0])
                    {
                        switch (item.Key)
                        {
                            // For most keys only Update is called, with no existence check and no
                            // Add. Whether a missing row gets created depends on SysParms.Update.
                            case "seller_id":
                                syskeyvalue1.KeyId = "seller_id";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "shop_id":
                                syskeyvalue1.KeyId = "shop_id";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "shop_url":
                                syskeyvalue1.KeyId = "shop_url";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "shop_type":
                                syskeyvalue1.KeyId = "shop_type";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "shop_name":
                                syskeyvalue1.KeyId = "shop_name";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "services_tel":
                                syskeyvalue1.KeyId = "services_tel";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "store_id":
                                syskeyvalue1.KeyId = "store_id";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                // store_id is the one plain key that is upserted. GetModel decides
                                // between Add and Update.
                                if (bll_SysParms1.GetModel("store_id") == null)
                                {
                                    bll_SysParms1.Add(syskeyvalue1);
                                }
                                else
                                {
                                    bll_SysParms1.Update(syskeyvalue1);
                                }
                                break;
                            case "is_shop_closed":
                                syskeyvalue1.KeyId = "is_shop_closed";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "page_title":
                                syskeyvalue1.KeyId = "page_title";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "page_keywords":
                                syskeyvalue1.KeyId = "page_keywords";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "page_description":
                                syskeyvalue1.KeyId = "page_description";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "seller_name":
                                syskeyvalue1.KeyId = "seller_name";
                                syskeyvalue1.KeyValue = item.Value.ToString();
                                bll_SysParms1.Update(syskeyvalue1);
                                break;
                            case "is_pos_extension":
                                try
                                {
                                    // GetModel returns null when no row exists, and reading
                                    // KeyValue then throws. The catch below turns that case into
                                    // an Add.
                                    string sysParms = bll_SysParms1.GetModel("is_pos_extension").KeyValue;
                                    // A row that exists with a null KeyValue is also handled by
                                    // Add rather than Update.
                                    if (sysParms != null)
                                    {
                                        syskeyvalue1.KeyId = "is_pos_extension";
                                        syskeyvalue1.KeyValue = item.Value.ToString();
                                        bll_SysParms1.Update(syskeyvalue1);
                                    }
                                    else
                                    {
                                        syskeyvalue1.KeyId = "is_pos_extension";
                                        syskeyvalue1.KeyValue = item.Value.ToString();
                                        bll_SysParms1.Add(syskeyvalue1);
                                    }
                                }
                                catch (Exception)
                                {
                                    syskeyvalue1.KeyId = "is_pos_extension";
                                    syskeyvalue1.KeyValue = item.Value.ToString();
                                    bll_SysParms1.Add(syskeyvalue1);
                                }

                                break;
                            default:
                                // Properties not named in the switch, such as qrcode, are ignored
                                // by this loop.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步店铺信息异常");
                // As in the other handlers, the message is modal and the sync waits until it is
                // closed.
                System.Windows.MessageBox.Show("同步店铺信息异常" + ex.Message);
            }
        }
        /// <summary>
        /// 支付方式
        /// </summary>
        /// <param name="jd"></param>
        public static void GetPosPayment(JsonData jd)
        {
            try
            {
                // Section "8" holds the payment methods.
                if (jd.Keys.Contains("8"))
                {
                    VelnoFen.BLL.Payments bll_Payment = new VelnoFen.BLL.Payments();
                    VelnoFen.Model.Payments model_Payment = new VelnoFen.Model.Payments();
                    // All payments are deleted before any record is read. If a record throws, the
                    // rows added before it stay, and those after it are lost until the next sync.
                    bll_Payment.DeleteAllPayments();
                    for (int i = 0; i < jd["8"].Count; i++)
                    {
                        // Only methods with status "1" are added back, so disabled ones disappear
                        // from the local table.
                        if (jd["8"][i]["status"].ToString() == "1")
                        {
                            // One Payments model is reused for every row. Id comes from auto_id,
                            // and TenantId comes from the row's seller_id.
                            model_Payment.Id = Convert.ToInt64(jd["8"][i]["auto_id"].ToString());
                            model_Payment.TenantId = Convert.ToInt64(jd["8"][i]["seller_id"].ToString());
                            model_Payment.Code = jd["8"][i]["code"].ToString();
                            model_Payment.Name = jd["8"][i]["name"].ToString();
                            // The currency fields are fixed for every method and are not read from
                            // the server.
                            model_Payment.CurrencyId = 1; model_Payment.CurrencyCode = "人民币"; model_Payment.CurrencyName = "人民币";
                            // PayImg keeps the remote URL. The local file name is derived from it
                            // on the next line.
                            model_Payment.PayImg = jd["8"][i]["pic"].ToString();
                            if (!string.IsNullOrEmpty(model_Payment.PayImg))
                            {
                                // Payment images follow the same naming as the QR image. For
                                // example, "x/y/wx.png" is saved as "downimg\wx.png.jpg".
                                string payImgfilePath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + model_Payment.PayImg.Substring(model_Payment.PayImg.LastIndexOf('/') + 1) + ".jpg";
                                // The old file is removed first, so each sync downloads every
                                // payment image again.
                                Utilities.DeleteFile(payImgfilePath);
                                StaticFunction.SavePhotoFromUrl(payImgfilePath, jd["8"][i]["pic"].ToString());
                            }
                            // A download error is not caught locally. It stops the loop through
                            // the outer catch before this Add runs for that row.
                            bll_Payment.Add(model_Payment);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步支付方式异常");
                System.Windows.MessageBox.Show("同步支付方式异常" + ex.Message);
            }
        }
        /// <summary>
        /// 商品列表
        /// </summary>
        /// <param name="jd"></param>
        public static void Goodslist(JsonData jd)
        {
            try
            {
                // Section "16" holds the goods.
                if (jd.Keys.Contains("16"))
                {
                    // bllItems is replaced with a new instance for each kept row. The last
                    // instance runs DeleteAll and AddSqlTran, and if no row was kept the first
                    // instance does.
                    VelnoFen.BLL.Items bllItems = new VelnoFen.BLL.Items();
                    SortedList TranSqlIteams = new SortedList(new MySort());
                    // The table is emptied only after every record has been read, just before
                    // AddSqlTran writes the new rows, so a record that throws leaves the goods as
                    // they were.
                    for (int goodscout = 0; goodscout < jd["16"].Count; goodscout++)
                    {
                        // A new Items model is made for each row, so values from one row do not
                        // carry into the next.
                        Model.Items mitems = new Model.Items();
                        // Rows must be both visible and not deleted. Any other rows are left out
                        // and disappear from the local table after the rebuild.
                        if (jd["16"][goodscout]["is_visible"].ToString() == "1" && jd["16"][goodscout]["is_deleted"].ToString() == "0")
                        {
                            mitems.Id = long.Parse(jd["16"][goodscout]["goods_id"].ToString());
                            // TenantId comes from the application's shop_id property, as it does
                            // for categories.
                            mitems.TenantId = long.Parse(Application.Current.Properties["shop_id"].ToString());    //店铺id
                            mitems.Code = (jd["16"][goodscout]["goods_no"] == null) ? "" : jd["16"][goodscout]["goods_no"].ToString();
                            mitems.Name = (jd["16"][goodscout]["goods_name"] == null) ? "" : jd["16"][goodscout]["goods_name"].ToString();
                            mitems.ShortName = (jd["16"][goodscout]["goods_name"] == null) ? "" : jd["16"][goodscout]["goods_name"].ToString();
                            // A null price becomes 0. Otherwise decimal.Parse uses the current
                            // culture's number format, and a bad value throws and ends the section
                            // before the delete.
                            mitems.SalePrice = (jd["16"][goodscout]["sale_price"] == null) ? 0 : decimal.Parse(jd["16"][goodscout]["sale_price"].ToString());
                            mitems.VipPrice = (jd["16"][goodscout]["vip_price"] == null) ? 0 : decimal.Parse(jd["16"][goodscout]["vip_price"].ToString());
                            mitems.PurcPrice = (jd["16"][goodscout]["cost_price"] == null) ? 0 : decimal.Parse(jd["16"][goodscout]["cost_price"].ToString());
                            // image_url is read with ToString and no null check, so the field must
                            // be present and non-null for a kept row.
                            string filePath = jd["16"][goodscout]["image_url"].ToString();

                            if (jd["16"][goodscout]["image_url"].ToString() != "")
                            {
                                // The file name is the last URL segment plus "." plus image_tips.
                                // For example, image_url "p/123.png" with image_tips "jpg" gives
                                // "downimg\123.png.jpg".
                                string savePath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\\\" + filePath.Substring(filePath.LastIndexOf('/') + 1) + "." + jd["16"][goodscout]["image_tips"].ToString();
                                // A file that is already on disk is not fetched again. Unlike
                                // payment images, goods images are downloaded once and then
                                // reused.
                                if (!System.IO.File.Exists(savePath))
                                {
                                    // A failed download is logged with its URL and the row is
                                    // still queued, keeping the local path it would have had.
                                    try
                                    {
                                        string saveimgPath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + filePath.Substring(filePath.LastIndexOf('/') + 1) + "." + jd["16"][goodscout]["image_tips"].ToString();
                                        StaticFunction.SavePhotoFromUrl(saveimgPath, filePath);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogHelper.WriteLog("下载图片出错" + filePath);
                                    }
                                }
                                // The stored path is relative to the application folder, built
                                // from the same pieces as the download path.
                                filePath = "downimg\\" + filePath.Substring(filePath.LastIndexOf('/') + 1) + "." + jd["16"][goodscout]["image_tips"].ToString();
                            }
                            mitems.ImagePath = (jd["16"][goodscout]["image_url"].ToString() == "") ? "" : filePath;
                            // cate_shop_id "0" maps to the fixed category 99998 that CategoryGet
                            // always queues. Any other value must parse as an int.
                            mitems.CategoryId = jd["16"][goodscout]["cate_shop_id"].ToString() == "0" ? 99998 : int.Parse(jd["16"][goodscout]["cate_shop_id"].ToString());
                            mitems.UnitId = (jd["16"][goodscout]["sales_default_unit"] == null) ? 0 : long.Parse(jd["16"][goodscout]["sales_default_unit"].ToString());
                            // sale_unit_type "2" gives MeasureFlag "Z", and any other non-null
                            // value gives "P". A null value leaves the flag unset, and the row is
                            // not queued at the check below.
                            if (jd["16"][goodscout]["sale_unit_type"] != null)
                            {
                                if (jd["16"][goodscout]["sale_unit_type"].ToString() == "2")
                                {
                                    mitems.MeasureFlag = "Z";
                                }
                                else
                                {
                                    mitems.MeasureFlag = "P";
                                }
                            }
                            mitems.UnitName = (jd["16"][goodscout]["sale_unit_name"] == null) ? "" : jd["16"][goodscout]["sale_unit_name"].ToString();
                            mitems.Mnemonic = (jd["16"][goodscout]["goods_shorthand"] == null) ? "" : jd["16"][goodscout]["goods_shorthand"].ToString();
                            // These flags and Status "48" are fixed for every synced item and do
                            // not come from the server.
                            mitems.IsDiscount = "Y";
                            mitems.ItemType = "G";
                            mitems.DeductType = "N";
                            mitems.IsStock = "Y";
                            mitems.IsSerialNo = "N";
                            mitems.IsColorSize = "N";
                            mitems.ValidityDays = 0;
                            mitems.Status = "48";
                            // The SKU code copies the goods number, which is an empty string when
                            // goods_no is null.
                            mitems.goods_sku_code = mitems.Code;
                            bllItems = new VelnoFen.BLL.Items();
                            if (jd["16"][goodscout]["sale_unit_type"] != null)
                            {
                                TranSqlIteams = bllItems.AddSqlSortedList(TranSqlIteams, mitems);
                            }
                        }
                    }
                    // When no row was queued, for example an empty or fully hidden section,
                    // DeleteAll still runs and the goods table ends up empty.
                    bllItems.DeleteAll();
                    bllItems.AddSqlTran(TranSqlIteams);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步商品异常");
                System.Windows.MessageBox.Show("同步商品异常" + ex.Message);
            }
        }
        /// <summary>
        /// 商品单位
        /// </summary>
        /// <param name="jd"></param>
        public static void Goodsunit(JsonData jd)
        {
            try
            {
                // Section "32" holds the sale units and prices per goods id.
                if (jd.Keys.Contains("32"))
                {
                    VelnoFen.BLL.ItemPrice bllItemPrice = new VelnoFen.BLL.ItemPrice();
                    SortedList TranSqlItemPrice = new SortedList(new MySort());
                    // This follows the same pattern as Goodslist: every record is read first, then
                    // the unit price table is cleared and rows are written in one batch at the end.
                    for (int goodscout = 0; goodscout < jd["32"].Count; goodscout++)
                    {
                        // Rows must be visible and not deleted, the same filter that Goodslist
                        // uses.
                        if (jd["32"][goodscout]["is_visible"].ToString() == "1" && jd["32"][goodscout]["is_deleted"].ToString() == "0")
                        {
                            VelnoFen.Model.ItemPrice itemPrice = new Model.ItemPrice();
                            // A row whose sale_unit_id is null is not queued.
                            if (jd["32"][goodscout]["sale_unit_id"] != null)
                            {
                                // Every field here is read with ToString and parsed without a null
                                // check. Any null or non-numeric value throws and ends the
                                // section, and since the table has not been cleared yet, it is
                                // left untouched.
                                itemPrice.basic_unit_id = int.Parse(jd["32"][goodscout]["basic_unit_id"].ToString());
                                itemPrice.cost_price = decimal.Parse(jd["32"][goodscout]["cost_price"].ToString());
                                itemPrice.description = jd["32"][goodscout]["description"].ToString();
                                // goods_id is parsed as an int here, while Goodslist parses the
                                // same id as a long. A value above int.MaxValue throws here.
                                itemPrice.goods_id = int.Parse(jd["32"][goodscout]["goods_id"].ToString());
                                itemPrice.sale_price = decimal.Parse(jd["32"][goodscout]["sale_price"].ToString());
                                itemPrice.sale_unit_id = int.Parse(jd["32"][goodscout]["sale_unit_id"].ToString());
                                itemPrice.sale_unit_name = jd["32"][goodscout]["sale_unit_name"].ToString();
                                itemPrice.sale_unit_number = int.Parse(jd["32"][goodscout]["sale_unit_number"].ToString());
                                itemPrice.sale_unit_type = int.Parse(jd["32"][goodscout]["sale_unit_type"].ToString());
                                itemPrice.seller_id = long.Parse(jd["32"][goodscout]["seller_id"].ToString());
                                itemPrice.vip_price = decimal.Parse(jd["32"][goodscout]["vip_price"].ToString());
                                // sku_code comes from the barcode field, and is_weight keeps the
                                // raw is_weigh text.
                                itemPrice.sku_code = jd["32"][goodscout]["barcode"].ToString();
                                itemPrice.is_weight = jd["32"][goodscout]["is_weigh"].ToString();
                                bllItemPrice = new VelnoFen.BLL.ItemPrice();
                                TranSqlItemPrice = bllItemPrice.AddSqlSortedList(TranSqlItemPrice, itemPrice);
                            }
                        }
                    }
                    // An empty or fully filtered section still clears the unit price table,
                    // because DeleteAll runs whether or not anything was queued.
                    bllItemPrice.DeleteAll();
                    bllItemPrice.AddSqlTran(TranSqlItemPrice);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步单位异常");
                System.Windows.MessageBox.Show("同步单位异常" + ex.Message);
            }
        }
        /// <summary>
        /// 同步用户
        /// </summary>
        /// <param name="jd"></param>
        public static void GetUser(JsonData jd)
        {
            try
            {
                // Section "64" holds the staff accounts, and only cashiers are kept.
                if (jd.Keys.Contains("64"))
                {
                    VelnoFen.BLL.Operators bllOperators = new VelnoFen.BLL.Operators();
                    VelnoFen.Model.Operators modelOperators = new VelnoFen.Model.Operators();
                    // Operators are deleted before the loop, so users that are later filtered out
                    // or that fail are gone until the next sync.
                    bllOperators.DeleteAll();
                    // A bad user record, for example a seller_id too large for int.Parse at
                    // PosGrant, is skipped with the error logged and no message; the other users
                    // are still added.
                    for (int i = 0; i < jd["64"].Count; i++)
                    {
                        try
                        {
                            // A user must be not deleted, a cashier, and not locked. For example,
                            // is_lock "1" drops the user even when is_cashier is "1".
                            if (jd["64"][i]["is_deleted"].ToString() == "0" && jd["64"][i]["is_cashier"].ToString() == "1" && jd["64"][i]["is_lock"].ToString() == "0")
                            {
                                bllOperators = new VelnoFen.BLL.Operators();
                                // GetModel runs after DeleteAll. The update branch therefore only
                                // fires for a user_id that is still present, such as a duplicate
                                // id earlier in this same section. In that case only the password
                                // is changed.
                                modelOperators = bllOperators.GetModel(long.Parse(jd["64"][i]["user_id"].ToString()));
                                if (modelOperators != null)
                                {
                                    modelOperators.Password = jd["64"][i]["account_pwd"].ToString();
                                    bllOperators.Update(modelOperators);
                                }
                                else
                                {
                                    modelOperators = new VelnoFen.Model.Operators();
                                    modelOperators.Id = long.Parse(jd["64"][i]["user_id"].ToString());
                                    modelOperators.Code = jd["64"][i]["nick_name"].ToString();
                                    modelOperators.TenantCode = jd["64"][i]["nick_name"].ToString();
                                    modelOperators.Password = jd["64"][i]["account_pwd"].ToString();
                                    // BranchId comes from the top-level shop_id of the reply, not
                                    // from the user record. If it is missing, each new user throws
                                    // and is skipped.
                                    modelOperators.BranchId = long.Parse(jd["shop_id"].ToString());
                                    modelOperators.TenantId = long.Parse(jd["64"][i]["seller_id"].ToString());
                                    modelOperators.Name = jd["64"][i]["employee_name"].ToString();
                                    // is_manager "0" gives EmployeeId 1, and any other value gives
                                    // 0.
                                    modelOperators.EmployeeId = (jd["64"][i]["is_manager"].ToString() == "0" ? 1 : 0);
                                    modelOperators.BranchCode = jd["64"][i]["nick_name"].ToString();
                                    modelOperators.Status = "89";
                                    // The filter above lets only is_lock "0" through, so IsCashier
                                    // is always "0" for added users.
                                    modelOperators.IsCashier = jd["64"][i]["is_lock"].ToString();
                                    modelOperators.PosGrant = int.Parse(jd["64"][i]["seller_id"].ToString());
                                    // Every new operator gets a discount limit of 100 and an
                                    // amount of 0, whatever the server sends.
                                    modelOperators.DiscountLimit = 100;
                                    modelOperators.DiscountAmount = 0;
                                    bllOperators.Add(modelOperators);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.ErrorLog("保存用户信息出错", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步员工数据异常");
                System.Windows.MessageBox.Show("同步员工数据异常" + ex.Message);
            }
        }
        /// <summary>
        /// 支付宝微信支付
        /// </summary>
        /// <param name="jd"></param>
        public static void GetPayInfo(JsonData jd)
        {
            try
            {
                // Section "128" is an object with "alipay" and "wxpay" members. Each member's
                // settings are upserted one key at a time.
                if (jd.Keys.Contains("128"))
                {
                    VelnoFen.BLL.SysParms bll_SysParms = new VelnoFen.BLL.SysParms();
                    VelnoFen.Model.SysParms syskeyvalue = new VelnoFen.Model.SysParms();
                    // An empty alipay object skips every alipay key, including alipay_status, so
                    // the stored values stay as they were.
                    if (jd["128"]["alipay"].Count > 0)
                    {
                        // Each field is written only when it is non-null. A null field keeps its
                        // previously stored value instead of being cleared.
                        if (jd["128"]["alipay"]["account_name"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_account_name");
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["account_name"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_account_name";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["account_name"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }
                        //支付宝应用ID
                        if (jd["128"]["alipay"]["app_id"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_app_id");   //支付宝应用ID
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["app_id"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_app_id";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["app_id"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//支付宝应用ID
                        //合作身份者ID
                        if (jd["128"]["alipay"]["pid"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_pid");   //合作身份者ID
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["pid"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_pid";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["pid"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//合作身份者ID
                        //商户私钥
                        if (jd["128"]["alipay"]["merchant_private_key"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_merchant_private_key");   //商户私钥
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["merchant_private_key"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_merchant_private_key";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["merchant_private_key"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//商户私钥

                        //商户公钥
                        if (jd["128"]["alipay"]["merchant_public_key"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_merchant_public_key");   //商户公钥
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["merchant_public_key"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_merchant_public_key";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["merchant_public_key"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//商户公钥

                        //支付宝公钥
                        if (jd["128"]["alipay"]["alipay_public_key"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_public_key");   //支付宝公钥
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["alipay_public_key"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_public_key";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["alipay_public_key"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//支付宝公钥

                        //签名类型
                        if (jd["128"]["alipay"]["sign_type"] != null)
                        {
                            // The signature type is stored under the plain key "sign_type",
                            // without the alipay prefix that the other keys carry.
                            syskeyvalue = bll_SysParms.GetModel("sign_type");   //签名类型
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["sign_type"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "sign_type";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["sign_type"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//签名类型

                        //启用条件
                        if (jd["128"]["alipay"]["terminal"] != null)
                        {
                            // The raw terminal value is kept under "Alipayterminal" before the bit
                            // test below reads it.
                            syskeyvalue = bll_SysParms.GetModel("Alipayterminal");   //启用条件
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["terminal"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "Alipayterminal";
                                syskeyvalue.KeyValue = jd["128"]["alipay"]["terminal"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//启用条件 
                        // The terminal value is a bit set tested for bit 16. Example: 24 (16 + 8)
                        // keeps the server status, while 8 or a null terminal forces alipay_status to
                        // "0". A non-numeric terminal throws here; the outer catch reports it and the
                        // wxpay block is not reached.
                        if (jd["128"]["alipay"]["terminal"] != null && (int.Parse(jd["128"]["alipay"]["terminal"].ToString()) & 16) == 16)
                        {
                            // When bit 16 is set but status is null, alipay_status keeps its
                            // earlier value.
                            if (jd["128"]["alipay"]["status"] != null)
                            {
                                syskeyvalue = bll_SysParms.GetModel("alipay_status");   //启用条件
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["128"]["alipay"]["status"].ToString();
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "alipay_status";
                                    syskeyvalue.KeyValue = jd["128"]["alipay"]["status"].ToString();
                                    bll_SysParms.Add(syskeyvalue);
                                }
                            }
                        }
                        else
                        {
                            syskeyvalue = bll_SysParms.GetModel("alipay_status");   //支付宝接口状态
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = "0";
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "alipay_status";
                                syskeyvalue.KeyValue = "0";
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }
                    }
                    // The wxpay block runs only after the alipay block finishes. An exception in
                    // the alipay block skips all WeChat settings.
                    if (jd["128"]["wxpay"].Count > 0)
                    {
                        //微信APP_ID
                        if (jd["128"]["wxpay"]["app_id"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("wxpay_app_id");   //微信APP_ID
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["app_id"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "wxpay_app_id";
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["app_id"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//微信APP_ID
                        //微信MCH_ID
                        if (jd["128"]["wxpay"]["mch_id"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("wxpay_mch_id");   //微信MCH_ID
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["mch_id"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "wxpay_mch_id";
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["mch_id"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//微信MCH_ID
                        //微信KCY
                        if (jd["128"]["wxpay"]["kcy"] != null)
                        {
                            // The server field "kcy" is stored under the key "wxpay_app_key".
                            syskeyvalue = bll_SysParms.GetModel("wxpay_app_key");   //微信MCH_KCY
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["kcy"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "wxpay_app_key";
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["kcy"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//微信KCY
                        //微信SECRET
                        if (jd["128"]["wxpay"]["secret"] != null)
                        {
                            syskeyvalue = bll_SysParms.GetModel("wxpay_secret");   //微信SECRET
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["secret"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "wxpay_secret";
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["secret"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }//微信SECRET
                        //启用条件
                        if (jd["128"]["wxpay"]["terminal"] != null)
                        {
                            // The raw terminal value is kept under "WeiXinterminal".
                            syskeyvalue = bll_SysParms.GetModel("WeiXinterminal");   //启用条件
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["terminal"].ToString();
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "WeiXinterminal";
                                syskeyvalue.KeyValue = jd["128"]["wxpay"]["terminal"].ToString();
                                bll_SysParms.Add(syskeyvalue);
                            }
                        } //启用条件 
                        // Unlike the alipay test, there is no null check here, so a null terminal
                        // throws and wxpay_status is not changed. For example, 16 or 48 copy the
                        // status, while 8 forces "0".
                        if ((int.Parse(jd["128"]["wxpay"]["terminal"].ToString()) & 16) == 16)
                        {
                            if (jd["128"]["wxpay"]["status"] != null)
                            {

                                syskeyvalue = bll_SysParms.GetModel("wxpay_status");   //微信接口的开启状态
                                if (syskeyvalue != null)
                                {
                                    syskeyvalue.KeyValue = jd["128"]["wxpay"]["status"].ToString();
                                    bll_SysParms.Update(syskeyvalue);
                                }
                                else
                                {
                                    syskeyvalue = new VelnoFen.Model.SysParms();
                                    syskeyvalue.KeyId = "wxpay_status";
                                    syskeyvalue.KeyValue = jd["128"]["wxpay"]["status"].ToString();
                                    bll_SysParms.Add(syskeyvalue);
                                }
                            }

                        }
                        else
                        {
                            syskeyvalue = bll_SysParms.GetModel("wxpay_status");   //微信接口的开启状态
                            if (syskeyvalue != null)
                            {
                                syskeyvalue.KeyValue = "0";
                                bll_SysParms.Update(syskeyvalue);
                            }
                            else
                            {
                                syskeyvalue = new VelnoFen.Model.SysParms();
                                syskeyvalue.KeyId = "wxpay_status";
                                syskeyvalue.KeyValue = "0";
                                bll_SysParms.Add(syskeyvalue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This one message covers failures in both the alipay and the wxpay parts.
                LogHelper.WriteLog("同步支付宝微信支付异常");
                System.Windows.MessageBox.Show("同步支付宝微信支付异常" + ex.Message);
            }
        }
        /// <summary>
        /// 通用设置
        /// </summary>
        /// <param name="jd"></param>
        public static void GetConfigInfo(JsonData jd)
        {
            try
            {
                // Section "256" is an array of set_key and set_value pairs.
                if (jd.Keys.Contains("256"))
                {
                    VelnoFen.BLL.SysParms bll_SysParms = new VelnoFen.BLL.SysParms();
                    for (int i = 0; i < jd["256"].Count; i++)
                    {
                        // Each listed key is saved under the same name through SaveKey. Unlisted
                        // keys are ignored, and a null set_key throws and ends the loop.
                        switch (jd["256"][i]["set_key"].ToString())
                        {
                            case "jiaoban_display":
                                SaveKey(jd, bll_SysParms, i, "jiaoban_display");
                                break;
                            case "sms_aliyun_status":
                                SaveKey(jd, bll_SysParms, i, "sms_aliyun_status");
                                break;
                            case "sms_card_consume_sn":
                                SaveKey(jd, bll_SysParms, i, "sms_card_consume_sn");
                                break;
                            case "sms_card_recharge_sn":
                                SaveKey(jd, bll_SysParms, i, "sms_card_recharge_sn");
                                break;
                            case "sms_card_account_sn":
                                SaveKey(jd, bll_SysParms, i, "sms_card_account_sn");
                                break;
                            case "sms_aliyun_appkey":
                                SaveKey(jd, bll_SysParms, i, "sms_aliyun_appkey");
                                break;
                            case "sms_aliyun_secretkey":
                                SaveKey(jd, bll_SysParms, i, "sms_aliyun_secretkey");
                                break;
                            case "sms_card_consume_status":
                                SaveKey(jd, bll_SysParms, i, "sms_card_consume_status");
                                break;
                            case "sms_card_recharge_status":
                                SaveKey(jd, bll_SysParms, i, "sms_card_recharge_status");
                                break;
                            case "sms_card_account_status":
                                SaveKey(jd, bll_SysParms, i, "sms_card_account_status");
                                break;
                            case "sms_aliyun_signname":
                                SaveKey(jd, bll_SysParms, i, "sms_aliyun_signname");
                                break;
                            case "sms_card_refund_status":
                                SaveKey(jd, bll_SysParms, i, "sms_card_refund_status");
                                break;
                            case "sms_card_refund_sn":
                                SaveKey(jd, bll_SysParms, i, "sms_card_refund_sn");
                                break;
                            case "pos_word_logo":
                                SaveKey(jd, bll_SysParms, i, "pos_word_logo");
                                break;
                            case "pos_file_logo":
                                // The setting is saved before the logo image is fetched, so a
                                // failed download still leaves the new value stored.
                                SaveKey(jd, bll_SysParms, i, "pos_file_logo");
                                try
                                {
                                    string logoSavePath = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_file_logo.png";
                                    // Utilities.DelectDir is called on the fixed target path
                                    // before the new image is downloaded to that same path.
                                    Utilities.DelectDir(logoSavePath);
                                    StaticFunction.SavePhotoFromUrl(logoSavePath, jd["256"][i]["set_value"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteLog("图片LOGO同步失败");
                                    System.Windows.MessageBox.Show("图片LOGO同步失败" + ex.Message);
                                }
                                break;
                            case "pos_default_photo":
                                //商品默认图片
                                SaveKey(jd, bll_SysParms, i, "pos_default_photo");
                                try
                                {
                                    // The default product photo always goes to the same fixed file
                                    // name, so each sync replaces it.
                                    string logoSavePath = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_default_photo.png";
                                    Utilities.DelectDir(logoSavePath);
                                    StaticFunction.SavePhotoFromUrl(logoSavePath, jd["256"][i]["set_value"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteLog("商品默认图片同步失败");
                                    System.Windows.MessageBox.Show("商品默认图片失败" + ex.Message);
                                }
                                break;
                            case "pos_ticket_text":
                                SaveKey(jd, bll_SysParms, i, "pos_ticket_text");
                                break;
                            case "pos_ticket_phone":
                                SaveKey(jd, bll_SysParms, i, "pos_ticket_phone");
                                break;
                            case "pos_slide_text":
                                SaveKey(jd, bll_SysParms, i, "pos_slide_text");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步通用设置异常");
                System.Windows.MessageBox.Show("同步通用设置异常" + ex.Message);
            }
        }
        /// <summary>
        /// Records today's local date as "yyyy-MM-dd" under the UpdateTime key, adding the row with
        /// an empty Type when it does not exist. There is no try block here, so an error reaches
        /// UpdateData's catch and the completion message is not shown.
        /// </summary>
        public static void UpdataTime()
        {
            var NowTime = System.DateTime.Now.ToString("yyyy-MM-dd");
            VelnoFen.BLL.SysParms bll_SysParms = new VelnoFen.BLL.SysParms();
            VelnoFen.Model.SysParms syskeyvalue = bll_SysParms.GetModel("UpdateTime");
            if (syskeyvalue == null)
            {
                VelnoFen.Model.SysParms newParm = new VelnoFen.Model.SysParms();
                newParm.KeyId = "UpdateTime";
                newParm.KeyValue = NowTime;
                newParm.Type = "";
                bll_SysParms.Add(newParm);
            }
            else
            {
                syskeyvalue.KeyValue = NowTime;
                bll_SysParms.Update(syskeyvalue);
            }
        }
        /// <summary>
        /// GetPosSliers sets this to true whenever section "2" is present, and nothing in this
        /// class resets it. It is public and static, so it keeps its value between syncs for as
        /// long as the application runs.
        /// </summary>
        public static bool ImageIsdelete = false;
        /// <summary>
        /// 更新所有线上商品信息
        /// </summary>
        public static void UpdateData()
        {
            try
            {
                // With no network, the user is told and nothing is requested or changed.
                if (!StaticFunction.ZXPing())
                {
                    System.Windows.MessageBox.Show("收银机未连接网络不能进行更新操作！");
                    return;
                }
                // The endpoint is built from the pos_url application property. A missing pos_url,
                // user_id or access_token makes ToString throw, and the catch logs it without a
                // message.
                var url = System.Windows.Application.Current.Properties["pos_url"].ToString() + "/pos/update/upall";
                // The body is the form field user_id, encoded as UTF-8. The access token goes in
                // as the fourth argument.
                string res = StaticFunction.Request_WebRequest(url, "user_id=" + System.Windows.Application.Current.Properties["user_id"].ToString(), System.Text.Encoding.UTF8, System.Windows.Application.Current.Properties["access_token"].ToString());
                // An empty reply ends the sync quietly, with no message and no data changed.
                if (res.Length > 0)
                {
                    // An unparsable reply throws here. The catch logs it, and no section is
                    // touched.
                    JsonData jd = JsonMapper.ToObject(res);
                    if (jd.Count > 0)
                    {
                        // CategoryGet runs before Goodslist, so category 99998, which Goodslist
                        // uses for uncategorised goods, is queued first. Each handler catches its
                        // own errors, so UpdataTime and the completion message still run after a
                        // failed section.
                        CategoryGet(jd);
                        Goodslist(jd);
                        Goodsunit(jd);
                        GetPosSliers(jd);
                        GetShopInfo(jd);
                        GetPosPayment(jd);
                        GetUser(jd);
                        GetPayInfo(jd);
                        GetConfigInfo(jd);
                        UpdataTime();
                        System.Windows.MessageBox.Show("更新完成");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the log records a failure at this level. The user sees no message.
                LogHelper.ErrorLog("同步状态请求异常", ex);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="bll_SysParms"></param>
        /// <param name="i"></param>
        /// <param name="KeyId"></param>
        private static void SaveKey(JsonData jd, VelnoFen.BLL.SysParms bll_SysParms, int i, string KeyId)
        {
            // Upserts one general setting. The value is always taken from section "256" at index
            // i, so this helper only works for that section. A null set_value throws into
            // GetConfigInfo's catch, which skips the remaining settings.
            var syskeyvalue = bll_SysParms.GetModel(KeyId);
            if (syskeyvalue != null)
            {
                syskeyvalue.KeyValue = jd["256"][i]["set_value"].ToString();
                bll_SysParms.Update(syskeyvalue);
            }
            else
            {
                syskeyvalue = new VelnoFen.Model.SysParms();
                syskeyvalue.KeyId = KeyId;
                syskeyvalue.KeyValue = jd["256"][i]["set_value"].ToString();
                bll_SysParms.Add(syskeyvalue);
            }
        }
    }
}
