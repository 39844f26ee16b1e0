/*
 * Pulls a change log from the POS server and writes each section it contains into the local
 * database through the BLL classes. State is the entry point. When ZXPing succeeds, it sends the
 * user id and access token to the server, parses the reply with LitJson and passes the same
 * JsonData to each section method in a fixed order. It then refreshes Main and stamps the sync
 * date. Each section method looks for its own top-level key, does nothing when that key is absent,
 * and catches and logs its own exceptions inside its body. Sections either upsert key/value rows
 * in SysParms or delete rows by id and rebuild them from the payload, downloading any images they
 * reference into folders under the application base directory.
 */
using Common;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using System.Linq;
namespace VelnoFen
{
    /// <summary>
    /// Holds no fields. Every method builds its own BLL and Model objects, so calls share state
    /// only through the database, the files they write and Application.Current.Properties.
    /// </summary>
    static class Synchronous
    {
        /// <summary>
        /// 同步商品分类
        /// </summary>
        public static void CategoryGet(JsonData jd)
        {
            // Rebuilds categories from the array under key "1". Two fixed categories are queued
            // first when they are missing. Then every row id is recorded for deletion, and each
            // visible row is queued as an insert.
            try
            {
                // A payload without key "1" leaves the category table untouched, and no fixed
                // categories are created either.
                if (jd.Keys.Contains("1"))
                {
                    BLL.Categories bll_Categories = new BLL.Categories();
                    Model.Categories Categories_model = new Model.Categories();
                    // Insert statements collect in this list, ordered by the MySort comparer, and
                    // run only at AddSqlTran below.
                    SortedList Categories_Sql = new SortedList(new MySort());
                    //判断商品是否存在，存在才创建 热销商品
                    BLL.SaleFlows Sf = new BLL.SaleFlows();
                    // The 99999 category is queued only when SaleFlows reports at least one record
                    // (GetRecordCount with an empty filter) and no category with that id exists
                    // yet.
                    if (Sf.GetRecordCount("") > 0)
                    {
                        if (!bll_Categories.Exists(99999))
                        {
                            // The ids, parent, tenant and colour here are literal values. Code
                            // repeats the id as text, and Sort places this entry at 99999.
                            Categories_model.Id = 99999;
                            Categories_model.Name = "热销商品";
                            Categories_model.ParentId = 65536;
                            Categories_model.TenantId = 37;
                            Categories_model.Code = "99999";
                            Categories_model.BackColor = "#33CC99";
                            Categories_model.Sort = 99999;
                            Categories_Sql = bll_Categories.AddSqlSortedList(Categories_Sql, Categories_model);
                        }
                    }

                    //判断其它商品是否存在，存在才创建其它商品
                    if (!bll_Categories.Exists(99998))
                    {
                        // Id 99998 is also the category Goodslist assigns to goods whose
                        // cate_shop_id is "0". The same model object is refilled here and for
                        // every row below before each AddSqlSortedList call.
                        Categories_model.Id = 99998;
                        Categories_model.Name = "其它商品";
                        Categories_model.ParentId = 65536;
                        Categories_model.TenantId = 37;
                        Categories_model.Code = "99998";
                        Categories_model.BackColor = "#33CC99";
                        Categories_model.Sort = 1;
                        Categories_Sql = bll_Categories.AddSqlSortedList(Categories_Sql, Categories_model);
                    }

                    //添加商品分类
                    List<long> deleteIds = new List<long>();
                    // Rows are read in payload order. A null is_visible, seller_id or sort value
                    // throws on ToString, and the catch ends the whole pass.
                    for (int i = 0; i < jd["1"].Count; i++)
                    {
                        // bll_Categories is replaced on each row, so the delete loop and
                        // AddSqlTran below use the last instance created. With zero rows they use
                        // the instance made above.
                        bll_Categories = new BLL.Categories();
                        // Each listed category is deleted outside the batch, but only after every
                        // row has been read, just before AddSqlTran. A row that throws while
                        // parsing ends the method in the catch with nothing deleted.
                        deleteIds.Add(long.Parse(jd["1"][i]["cate_shop_id"].ToString()));
                        // Hidden rows (is_visible other than "1") are still in deleteIds but are
                        // not queued, so after the pass they are gone from the local table.
                        if (jd["1"][i]["is_visible"].ToString() == "1")
                        {
                            Categories_model.Id = Convert.ToInt64(jd["1"][i]["cate_shop_id"].ToString());
                            Categories_model.Name = jd["1"][i]["cate_name"].ToString();
                            Categories_model.ParentId = Convert.ToInt64(jd["1"][i]["seller_id"].ToString());
                            // TenantId comes from the shop_id kept in
                            // Application.Current.Properties, not from the row. A missing property
                            // throws on ToString and ends the pass.
                            Categories_model.TenantId = long.Parse(Application.Current.Properties["shop_id"].ToString());
                            Categories_model.Code = jd["1"][i]["cate_shop_id"].ToString();
                            // A null cate_color falls back to #FD711E. Any other value is stored
                            // as the string it converts to.
                            if (jd["1"][i]["cate_color"] == null)
                            {
                                Categories_model.BackColor = "#FD711E";
                            }
                            else
                            {
                                Categories_model.BackColor = jd["1"][i]["cate_color"].ToString();
                            }
                            // sort must parse as an int. For example "3" gives Sort 3, while "" or
                            // "1.5" throws and nothing from this pass is written.
                            Categories_model.Sort = int.Parse(jd["1"][i]["sort"].ToString());
                            Categories_Sql = bll_Categories.AddSqlSortedList(Categories_Sql, Categories_model);
                        }
                    }
                    foreach (long id in deleteIds)
                        bll_Categories.Delete(id);
                    // Runs every queued statement in one AddSqlTran call, including the fixed
                    // categories. With no visible rows and both fixed categories already present,
                    // the list is empty.
                    bll_Categories.AddSqlTran(Categories_Sql);


                }

            }
            catch (Exception)
            {
                // The failure is logged without the exception details and the method returns
                // normally, so State goes on to the next section.
                LogHelper.WriteLog("同步商品分类异常");
            }
        }

        //获取轮播图
        public static void GetPosSliers(JsonData jd)
        {
            // Replaces the carousel images with the rows under key "2". Each shown row is
            // downloaded into imglist, and the relative paths are saved as a JSON array under the
            // SysParms key imglist.
            BLL.SysParms bll_SysParms = new BLL.SysParms();

            List<String> list = new List<string>();
            try
            {

                // Without key "2", neither the image folder nor the imglist value is touched.
                if (jd.Keys.Contains("2"))
                {
                    Utilities.DeleteImage();
                    list.Clear();
                    for (int i = 0; i < jd["2"].Count; i++)
                    {
                        // Each row has its own try, so one failed download is logged and the loop
                        // moves on to the next row.
                        try
                        {

                            // Rows with is_show other than "1" are skipped but still use up their
                            // index i, so the numbers in the file names can have gaps.
                            if (jd["2"][i]["is_show"].ToString() == "1")
                            {
                                // File names join the current Unix time in whole seconds with the
                                // row index. For time 1000 and i = 2, the name is 10002.jpg.
                                string time = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
                                string path = AppDomain.CurrentDomain.BaseDirectory + "imglist\\" + time + i + ".jpg";
                                // path is absolute and used for the download. path2 is relative to
                                // the base directory and is the form that gets stored.
                                string path2 = "imglist\\" + time + i + ".jpg";
                                // The relative path is added before the download, so a row whose
                                // download throws still appears in the saved list.
                                list.Add(path2);
                                StaticFunction.SavePhotoFromUrl(path, jd["2"][i]["image_url"].ToString());

                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.ErrorLog("下载图片出错,图片正在使用", ex);
                        }
                    }
                    // LitJson turns the list into a JSON array of the relative paths. An empty
                    // list, for example when no row is shown, gives [].
                    string slidejson = JsonMapper.ToJson(list);
                    // The imglist row is updated when it exists and added otherwise.
                    Model.SysParms sys_Parms = bll_SysParms.GetModel("imglist");
                    if (sys_Parms != null)
                    {
                        sys_Parms.KeyValue = slidejson;
                        bll_SysParms.Update(sys_Parms);

                    }
                    else
                    {
                        sys_Parms = new Model.SysParms();
                        sys_Parms.KeyId = "imglist";
                        sys_Parms.KeyValue = slidejson;
                        bll_SysParms.Add(sys_Parms);
                    }
                }
            }
            catch (Exception)
            {

                // Logged without the exception. Files already downloaded in this pass stay on
                // disk.
                LogHelper.WriteLog("同步轮播图异常");
            }

        }

        //同步店铺信息
        public static void GetShopInfo(JsonData jd)
        {
            // Copies shop settings from the first element of the array under key "4". The QR code
            // image and its four two_dimension_code_* keys are handled first, then each recognised
            // field is written to SysParms.
            try
            {
                if (jd.Keys.Contains("4"))
                {

                    string path = "";
                    // Only element 0 is read, and a null qrcode leaves path empty.
                    if (jd["4"][0]["qrcode"] != null)
                    {
                        path = jd["4"][0]["qrcode"].ToString();
                    }
                    // An empty or null qrcode skips the QR code block. The shop fields in the
                    // switch below are written either way.
                    if (path != "")
                    {
                        // The QR code block sits in one try. A failure there goes straight to the
                        // catch, so the two_dimension_code_* keys are not written in that pass.
                        if (!System.IO.File.Exists(path))
                        {
                            try
                            {
                                // The file name is the text after the last '/' plus ".jpg", inside
                                // downimg. A qrcode ending in /qr7 becomes downimg\qr7.jpg, and
                                // with no '/' the whole value is used. InFolder throws if the name
                                // resolves outside downimg.
                                string filename = InFolder(AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + path.Substring(path.LastIndexOf('/') + 1) + ".jpg", "downimg\\");
                                StaticFunction.SavePhotoFromUrl(filename, path);
                                if (jd["4"][0]["qrcode"] != null)
                                {
                                    BLL.SysParms bll_SysParms = new BLL.SysParms();
                                    Model.SysParms Sys_Parms_model = bll_SysParms.GetModel("two_dimension_code_url");
                                    if (Sys_Parms_model != null)
                                    {
                                        // two_dimension_code_url stores only the last path
                                        // segment, which is the downloaded file's name without its
                                        // .jpg suffix.
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode"].ToString().Substring(jd["4"][0]["qrcode"].ToString().LastIndexOf('/') + 1);
                                        bll_SysParms.Update(Sys_Parms_model);

                                    }
                                    else
                                    {
                                        Sys_Parms_model = new Model.SysParms();
                                        Sys_Parms_model.KeyId = "two_dimension_code_url";
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode"].ToString().Substring(jd["4"][0]["qrcode"].ToString().LastIndexOf('/') + 1);
                                        bll_SysParms.Add(Sys_Parms_model);

                                    }
                                    // qrcode_type, qrcode_title and qrcode_description are read
                                    // without null checks. A null one throws, the catch skips the
                                    // remaining keys, and the keys already written stay.
                                    Sys_Parms_model = bll_SysParms.GetModel("two_dimension_code_state");
                                    if (Sys_Parms_model != null)
                                    {
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_type"].ToString();
                                        bll_SysParms.Update(Sys_Parms_model);

                                    }
                                    else
                                    {
                                        Sys_Parms_model = new Model.SysParms();
                                        Sys_Parms_model.KeyId = "two_dimension_code_state";
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_type"].ToString();
                                        bll_SysParms.Add(Sys_Parms_model);

                                    }
                                    Sys_Parms_model = bll_SysParms.GetModel("two_dimension_code_title");
                                    if (Sys_Parms_model != null)
                                    {
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_title"].ToString();
                                        bll_SysParms.Update(Sys_Parms_model);

                                    }
                                    else
                                    {
                                        Sys_Parms_model = new Model.SysParms();
                                        Sys_Parms_model.KeyId = "two_dimension_code_title";
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_title"].ToString();
                                        bll_SysParms.Add(Sys_Parms_model);

                                    }
                                    Sys_Parms_model = bll_SysParms.GetModel("two_dimension_code_description");
                                    if (Sys_Parms_model != null)
                                    {
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_description"].ToString();
                                        bll_SysParms.Update(Sys_Parms_model);

                                    }
                                    else
                                    {
                                        Sys_Parms_model = new Model.SysParms();
                                        Sys_Parms_model.KeyId = "two_dimension_code_description";
                                        Sys_Parms_model.KeyValue = jd["4"][0]["qrcode_description"].ToString();
                                        bll_SysParms.Add(Sys_Parms_model);

                                    }



                                }
                            }
                            catch (Exception ex)
                            {
                                // Logged with the qrcode value only. The shop fields below still
                                // run because this catch sits inside the outer try.
                                LogHelper.WriteLog("下载图片出错" + path);
                            }
                        }
                    }

                    // A single model is reused for every field. KeyId and KeyValue are overwritten
                    // before each call.
                    BLL.SysParms SysParms = new BLL.SysParms();
                    Model.SysParms sysm = new Model.SysParms();
                    // Iterates the properties of element 0 in payload order. Properties not named
                    // in the switch are ignored.
                    foreach (KeyValuePair<string, JsonData> kv in jd["4"][0])
                    {
                        // Most fields call Update without checking for an existing row. store_id
                        // and is_pos_extension call GetModel first and use Add when it returns
                        // null.
                        switch (kv.Key)
                        {
                            case "seller_id":
                                sysm.KeyId = "seller_id";
                                // A JSON null value makes ToString throw here, and the outer catch
                                // stops the remaining fields.
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "shop_id":
                                sysm.KeyId = "shop_id";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "shop_url":
                                sysm.KeyId = "shop_url";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "shop_type":
                                sysm.KeyId = "shop_type";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "shop_name":
                                sysm.KeyId = "shop_name";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "services_tel":
                                sysm.KeyId = "services_tel";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "store_id":
                                sysm.KeyId = "store_id";
                                sysm.KeyValue = kv.Value.ToString();
                                if (SysParms.GetModel("store_id") != null)
                                {//存在更新 修改门店ID
                                    SysParms.Update(sysm);
                                }
                                else
                                {
                                    SysParms.Add(sysm);
                                }
                                break;
                            case "is_shop_closed":
                                sysm.KeyId = "is_shop_closed";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "page_title":
                                sysm.KeyId = "page_title";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "page_keywords":
                                sysm.KeyId = "page_keywords";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "page_description":
                                sysm.KeyId = "page_description";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "seller_name":
                                sysm.KeyId = "seller_name";
                                sysm.KeyValue = kv.Value.ToString();
                                SysParms.Update(sysm);
                                break;
                            case "is_pos_extension":
                                Model.SysParms issho = SysParms.GetModel("is_pos_extension");
                                if (issho != null)
                                {
                                    sysm.KeyId = "is_pos_extension";
                                    sysm.KeyValue = kv.Value.ToString();
                                    SysParms.Update(sysm);
                                }
                                else
                                {
                                    sysm.KeyId = "is_pos_extension";
                                    sysm.KeyValue = kv.Value.ToString();
                                    SysParms.Add(sysm);
                                }


                                break;
                        }
                    }


                }
            }
            catch (Exception)
            {
                // Logged without the exception. Values already written in this pass stay.
                LogHelper.WriteLog("同步店铺信息异常");
            }
        }

        //同步支付方式
        public static void GetPosPayment(JsonData jd)
        {
            // Replaces local payment methods with the rows under key "8" and downloads the icon of
            // each kept row into downimg.
            try
            {
                if (jd.Keys.Contains("8"))
                {
                    BLL.Payments bll_Payments = new BLL.Payments();
                    // One model object is refilled and passed to Add for every kept row.
                    Model.Payments Payments_model = new Model.Payments();
                    // Payments are fully replaced: all rows are removed first, then only entries
                    // with status "1" are added. A failed download is logged by SavePhotoFromUrl
                    // and the loop goes on.
                    bll_Payments.DeleteAllPayments();
                    for (int i = 0; i < jd["8"].Count; i++)
                    {
                        if (jd["8"][i]["status"].ToString() == "1")
                        {
                            // Id comes from auto_id and TenantId from seller_id. Both must parse
                            // as Int64, or the catch ends the pass with the delete already done
                            // and the rows added so far kept.
                            Payments_model.Id = Convert.ToInt64(jd["8"][i]["auto_id"].ToString());
                            Payments_model.TenantId = Convert.ToInt64(jd["8"][i]["seller_id"].ToString());
                            Payments_model.Code = jd["8"][i]["code"].ToString();
                            Payments_model.Name = jd["8"][i]["name"].ToString();
                            // The currency fields are fixed for every payment: id 1, and the same
                            // text for code and name.
                            Payments_model.CurrencyId = 1;
                            Payments_model.CurrencyCode = "人民币";
                            Payments_model.CurrencyName = "人民币";
                            // PayImg keeps the remote URL. The local copy is written under the
                            // last URL segment plus .jpg, so a pic ending in /wx becomes
                            // downimg\wx.jpg.
                            Payments_model.PayImg = jd["8"][i]["pic"].ToString();
                            if (!string.IsNullOrEmpty(Payments_model.PayImg))
                            {
                                // If InFolder throws here, nothing catches it locally. The outer
                                // catch ends the loop, and later payments are not added.
                                string filename = InFolder(AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + Payments_model.PayImg.Substring(Payments_model.PayImg.LastIndexOf('/') + 1) + ".jpg", "downimg\\");
                                StaticFunction.SavePhotoFromUrl(filename, Payments_model.PayImg);
                            }

                            bll_Payments.Add(Payments_model);
                        }
                    }
                }



            }
            catch (Exception)
            {
                // Logged without the exception. Payments added before the failure stay.
                LogHelper.WriteLog("同步支付方式异常");
            }
        }

        //同步商品
        public static void Goodslist(JsonData jd)
        {

            // Rebuilds goods from the array under key "16". Every listed goods_id is deleted, and
            // visible, undeleted rows that have a unit type are queued as inserts.
            BLL.Items bll_Items;
            SortedList Items_Sql;
            try
            {
                // Goods rows are deleted one by one once every row has been read, just before
                // the re-inserts go out together in AddSqlTran.
                if (jd.Keys.Contains("16"))
                {
                    bll_Items = new BLL.Items();
                    // Inserts are collected in MySort order and run only at AddSqlTran.
                    Items_Sql = new SortedList(new MySort());
                    List<long> deleteIds = new List<long>();
                    for (int i = 0; i < jd["16"].Count; i++)
                    {
                        // A new model is made for each row, so fields that are not set for a row
                        // keep the model's defaults.
                        Model.Items Items_model = new Model.Items();
                        deleteIds.Add(long.Parse(jd["16"][i]["goods_id"].ToString()));
                        // Only goods that are visible and not deleted are rebuilt. Others stay
                        // deleted by the deletes below.
                        if (jd["16"][i]["is_visible"].ToString() == "1" && jd["16"][i]["is_deleted"].ToString() == "0")
                        {
                            Items_model.Id = long.Parse(jd["16"][i]["goods_id"].ToString());
                            // TenantId is the shop_id application property, not a field of the
                            // row.
                            Items_model.TenantId = long.Parse(Application.Current.Properties["shop_id"].ToString());
                            // A null goods_no or goods_name becomes an empty string. goods_name
                            // fills both Name and ShortName.
                            Items_model.Code = jd["16"][i]["goods_no"] == null ? "" : jd["16"][i]["goods_no"].ToString();
                            Items_model.Name = jd["16"][i]["goods_name"] == null ? "" : jd["16"][i]["goods_name"].ToString();
                            Items_model.ShortName = jd["16"][i]["goods_name"] == null ? "" : jd["16"][i]["goods_name"].ToString();
                            // A JSON null price becomes 0. A non-numeric string makes
                            // decimal.Parse throw, and the outer catch ends the pass before any
                            // goods row is deleted.
                            Items_model.SalePrice = jd["16"][i]["sale_price"] == null ? 0 : decimal.Parse(jd["16"][i]["sale_price"].ToString());
                            // vip_price and cost_price follow the same rule as sale_price.
                            // cost_price is stored as PurcPrice.
                            Items_model.VipPrice = jd["16"][i]["vip_price"] == null ? 0 : decimal.Parse(jd["16"][i]["vip_price"].ToString());
                            Items_model.PurcPrice = jd["16"][i]["cost_price"] == null ? 0 : decimal.Parse(jd["16"][i]["cost_price"].ToString());
                            // image_url is read without a null check. An empty string means no
                            // image, and ImagePath stays empty.
                            string pic = jd["16"][i]["image_url"].ToString();
                            if (jd["16"][i]["image_url"].ToString() != "")
                            {
                                // The file name is the last URL segment plus a dot and image_tips.
                                // A URL ending in /p9 with image_tips png gives p9.png.
                                string FilePath = AppDomain.CurrentDomain.BaseDirectory + "downimg\\\\" + pic.Substring(pic.LastIndexOf('/') + 1) + "." + jd["16"][i]["image_tips"].ToString();
                                // When a file with that name already exists, it is kept and not
                                // downloaded again.
                                if (!System.IO.File.Exists(FilePath))
                                {
                                    // A failed download, or InFolder rejecting the name, is logged
                                    // here. The row is still queued with the relative path.
                                    try
                                    {
                                        string path = InFolder(AppDomain.CurrentDomain.BaseDirectory + "downimg\\" + pic.Substring(pic.LastIndexOf('/') + 1) + "." + jd["16"][i]["image_tips"].ToString(), "downimg\\");
                                        StaticFunction.SavePhotoFromUrl(path, pic);

                                    }
                                    catch (Exception ex)
                                    {
                                        LogHelper.WriteLog("下载图片出错" + pic);
                                    }
                                }
                                // ImagePath gets this relative form, downimg\p9.png in the example
                                // above.
                                pic = "downimg\\" + pic.Substring(pic.LastIndexOf('/') + 1) + "." + jd["16"][i]["image_tips"].ToString();

                            }
                            Items_model.ImagePath = jd["16"][i]["image_url"].ToString() == "" ? "" : pic;
                            // cate_shop_id "0" maps to 99998, the category CategoryGet creates.
                            // Other values must parse as an int.
                            Items_model.CategoryId = jd["16"][i]["cate_shop_id"].ToString() == "0" ? 99998 : int.Parse(jd["16"][i]["cate_shop_id"].ToString());
                            // A null sales_default_unit gives UnitId 0.
                            Items_model.UnitId = jd["16"][i]["sales_default_unit"] == null ? 0 : long.Parse(jd["16"][i]["sales_default_unit"].ToString());
                            if (jd["16"][i]["sale_unit_type"] != null)
                            {
                                // Any non-null unit type other than "2" is treated as per-piece. A
                                // null leaves MeasureFlag unset, and that row is not queued below.
                                if (jd["16"][i]["sale_unit_type"].ToString() == "2")
                                {
                                    Items_model.MeasureFlag = "Z";//称重
                                }
                                else
                                {
                                    Items_model.MeasureFlag = "P";//计件
                                }
                            }
                            Items_model.UnitName = jd["16"][i]["sale_unit_name"] == null ? "" : jd["16"][i]["sale_unit_name"].ToString();
                            Items_model.Mnemonic = jd["16"][i]["goods_shorthand"] == null ? "" : jd["16"][i]["goods_shorthand"].ToString();
                            // These values are the same for every synced goods row: discountable,
                            // stocked, no serial number or colour/size, zero validity days and
                            // status "48".
                            Items_model.IsDiscount = "Y";
                            Items_model.ItemType = "G";
                            Items_model.DeductType = "N";
                            Items_model.IsStock = "Y";
                            Items_model.IsSerialNo = "N";
                            Items_model.IsColorSize = "N";
                            Items_model.ValidityDays = 0;
                            Items_model.Status = "48";
                            // goods_sku_code copies Code, so it is empty when goods_no was null.
                            Items_model.goods_sku_code = Items_model.Code;
                            // bll_Items is replaced for each rebuilt row. The delete loop and
                            // AddSqlTran use the last instance.
                            bll_Items = new BLL.Items();

                            //如果没有商品单位数据就不添加该商品
                            if (jd["16"][i]["sale_unit_type"] != null)
                            {
                                Items_Sql = bll_Items.AddSqlSortedList(Items_Sql, Items_model);

                            }
                        }

                    }

                    // All queued goods inserts are applied together here, after every per-row
                    // delete has run.
                    foreach (long id in deleteIds)
                        bll_Items.Delete(id);
                    bll_Items.AddSqlTran(Items_Sql);
                }

            }
            catch (Exception ex)
            {
                // Logged without the exception. When the failure comes while reading rows, no
                // delete or insert has run yet.
                LogHelper.WriteLog("同步商品异常");
            }


        }

        //同步商品单位
        public static void Goodsunit(JsonData jd)
        {

            // Rebuilds goods unit prices from the array under key "32". Rows are identified by the
            // pair of seller_id and goods_id.
            try
            {
                if (jd.Keys.Contains("32"))
                {
                    BLL.ItemPrice bll_ItemPrice = new BLL.ItemPrice();
                    // Queued inserts are ordered by MySort and run together at AddSqlTran.
                    SortedList ItemPrice_Sql = new SortedList(new MySort());
                    List<KeyValuePair<long, int>> deleteKeys = new List<KeyValuePair<long, int>>();
                    for (int i = 0; i < jd["32"].Count; i++)
                    {
                        // The deletes run once every row has been read, and the inserts join the
                        // batch. Every delete for the payload therefore happens before any insert
                        // at AddSqlTran. Two rows with the same seller_id and goods_id both
                        // survive: the second delete runs before the first row has been inserted.
                        deleteKeys.Add(new KeyValuePair<long, int>(long.Parse(jd["32"][i]["seller_id"].ToString()), int.Parse(jd["32"][i]["goods_id"].ToString())));

                        // The unit row is kept only when it is visible and not deleted. Otherwise
                        // the delete below removes it for good.
                        if (jd["32"][i]["is_visible"].ToString() == "1" && jd["32"][i]["is_deleted"].ToString() == "0")
                        {
                            Model.ItemPrice itemprice_info = new Model.ItemPrice();
                            // Every field is parsed without a null check. A null or non-numeric
                            // value throws, the catch ends the pass, and neither the deletes nor
                            // the inserts run.
                            itemprice_info.basic_unit_id = int.Parse(jd["32"][i]["basic_unit_id"].ToString());
                            itemprice_info.cost_price = decimal.Parse(jd["32"][i]["cost_price"].ToString());
                            itemprice_info.description = jd["32"][i]["description"].ToString();
                            // goods_id is parsed as an int here and in the delete key, while
                            // Goodslist parses it as a long. An id above Int32.MaxValue throws in
                            // this method.
                            itemprice_info.goods_id = int.Parse(jd["32"][i]["goods_id"].ToString());
                            itemprice_info.sale_price = decimal.Parse(jd["32"][i]["sale_price"].ToString());
                            itemprice_info.sale_unit_id = int.Parse(jd["32"][i]["sale_unit_id"].ToString());
                            itemprice_info.sale_unit_name = jd["32"][i]["sale_unit_name"].ToString();
                            itemprice_info.sale_unit_number = int.Parse(jd["32"][i]["sale_unit_number"].ToString());
                            itemprice_info.sale_unit_type = int.Parse(jd["32"][i]["sale_unit_type"].ToString());
                            itemprice_info.seller_id = long.Parse(jd["32"][i]["seller_id"].ToString());
                            itemprice_info.vip_price = decimal.Parse(jd["32"][i]["vip_price"].ToString());
                            // sku_code comes from barcode, and is_weight keeps the raw is_weigh
                            // text.
                            itemprice_info.sku_code = jd["32"][i]["barcode"].ToString();
                            itemprice_info.is_weight = jd["32"][i]["is_weigh"].ToString();
                            bll_ItemPrice = new BLL.ItemPrice();
                            ItemPrice_Sql = bll_ItemPrice.AddSqlSortedList(ItemPrice_Sql, itemprice_info);

                        }
                    }

                    // bll_ItemPrice is whichever instance was created last. It only runs the
                    // statements collected in ItemPrice_Sql.
                    foreach (KeyValuePair<long, int> key in deleteKeys)
                        bll_ItemPrice.Delete(key.Key, key.Value);
                    bll_ItemPrice.AddSqlTran(ItemPrice_Sql);

                }
            }
            catch (Exception)
            {
                // Logged without the exception details.
                LogHelper.WriteLog("同步单位异常");
            }


        }

        //同步用户数据

        public static void GetUser(JsonData jd)
        {
            // Syncs operators from the array under key "64". Each listed user_id is deleted at
            // once, then active cashiers are updated or added.
            try
            {
                if (jd.Keys.Contains("64"))
                {
                    BLL.Operators operators = new BLL.Operators();
                    Model.Operators operatorsmodel = new Model.Operators();
                    // The inner try stops the loop at the first failing row. Rows before it stay
                    // as written, because each Delete, Update or Add is a separate call.
                    try
                    {
                        for (int i = 0; i < jd["64"].Count; i++)
                        {
                            // The delete runs right away inside the loop, before the row's own
                            // checks, rather than being deferred as in the category and goods
                            // sections.
                            operators.Delete(long.Parse(jd["64"][i]["user_id"].ToString()));
                            // A user is restored only when not deleted, a cashier and not locked.
                            // Anyone else stays removed.
                            if (jd["64"][i]["is_deleted"].ToString() == "0" && jd["64"][i]["is_cashier"].ToString() == "1" && jd["64"][i]["is_lock"].ToString() == "0")
                            {
                                operators = new BLL.Operators();
                                // GetModel decides the branch. Update changes only Password, while
                                // Add writes a full record.
                                operatorsmodel = operators.GetModel(long.Parse(jd["64"][i]["user_id"].ToString()));
                                if (operatorsmodel != null)
                                {
                                    //更新
                                    operatorsmodel.Password = jd["64"][i]["account_pwd"].ToString();
                                    operators.Update(operatorsmodel);

                                }
                                else
                                {
                                    operatorsmodel = new Model.Operators();
                                    operatorsmodel.Id = long.Parse(jd["64"][i]["user_id"].ToString());
                                    operatorsmodel.Code = jd["64"][i]["nick_name"].ToString();
                                    operatorsmodel.TenantCode = jd["64"][i]["nick_name"].ToString();
                                    operatorsmodel.Password = jd["64"][i]["account_pwd"].ToString();
                                    // BranchId is read from the top-level shop_id of the whole
                                    // payload, not from the row. Without a usable shop_id value,
                                    // every insert throws.
                                    operatorsmodel.BranchId = long.Parse(jd["shop_id"].ToString());
                                    operatorsmodel.TenantId= long.Parse(jd["64"][i]["seller_id"].ToString());
                                    operatorsmodel.Name = jd["64"][i]["employee_name"].ToString();
                                    // EmployeeId is 1 when is_manager is "0", and 0 otherwise.
                                    operatorsmodel.EmployeeId = jd["64"][i]["is_manager"].ToString() == "0" ? 1 : 0;
                                    operatorsmodel.BranchCode = jd["64"][i]["nick_name"].ToString();
                                    operatorsmodel.Status = "89";
                                    // IsCashier takes is_lock, which the condition above has
                                    // already fixed at "0".
                                    operatorsmodel.IsCashier = jd["64"][i]["is_lock"].ToString();
                                    // PosGrant parses seller_id as an int, so a seller_id above
                                    // Int32.MaxValue throws here even though TenantId took it as a
                                    // long.
                                    operatorsmodel.PosGrant = int.Parse(jd["64"][i]["seller_id"].ToString());
                                    // New operators start with DiscountLimit 100 and
                                    // DiscountAmount 0.
                                    operatorsmodel.DiscountLimit = 100;
                                    operatorsmodel.DiscountAmount = 0;
                                    operators.Add(operatorsmodel);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Row errors are logged here with the exception and do not reach the outer
                        // catch.
                        LogHelper.ErrorLog("保存用户信息出错", ex);
                    }
                }
            }
            catch (Exception)
            {
                LogHelper.WriteLog("同步员工数据异常");
            }


        }


        //支付宝微信支付接口配置
        public static void GetPayInfo(JsonData jd)
        {
            // Stores Alipay and WeChat Pay settings from the object under key "128". Each field
            // becomes its own SysParms row, updated if present and added if not.
            try
            {
                if (jd.Keys.Contains("128"))
                {

                    ///支付宝
                    BLL.SysParms SysParms = new BLL.SysParms();
                    Model.SysParms sysm;
                    // An empty alipay object skips this whole block. Each field inside is written
                    // only when it is not null.
                    if (jd["128"]["alipay"].Count > 0)
                    {
                        if (jd["128"]["alipay"]["account_name"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_account_name");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["account_name"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_account_name";
                                sysm.KeyValue = jd["128"]["alipay"]["account_name"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["alipay"]["app_id"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_app_id");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["app_id"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_app_id";
                                sysm.KeyValue = jd["128"]["alipay"]["app_id"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["alipay"]["pid"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_pid");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["pid"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_pid";
                                sysm.KeyValue = jd["128"]["alipay"]["pid"].ToString();
                                SysParms.Add(sysm);
                            }
                        }


                        if (jd["128"]["alipay"]["merchant_private_key"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_merchant_private_key");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["merchant_private_key"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_merchant_private_key";
                                sysm.KeyValue = jd["128"]["alipay"]["merchant_private_key"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["alipay"]["merchant_public_key"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_merchant_public_key");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["merchant_public_key"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_merchant_public_key";
                                sysm.KeyValue = jd["128"]["alipay"]["merchant_public_key"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["alipay"]["alipay_public_key"] != null)
                        {
                            sysm = SysParms.GetModel("alipay_public_key");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["alipay_public_key"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_public_key";
                                sysm.KeyValue = jd["128"]["alipay"]["alipay_public_key"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        // sign_type is saved under the key sign_type, without an alipay prefix.
                        if (jd["128"]["alipay"]["sign_type"] != null)
                        {
                            sysm = SysParms.GetModel("sign_type");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["sign_type"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "sign_type";
                                sysm.KeyValue = jd["128"]["alipay"]["sign_type"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["alipay"]["terminal"].ToString() != null)
                        {
                            // The terminal value is stored under Alipayterminal.
                            sysm = SysParms.GetModel("Alipayterminal");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["alipay"]["terminal"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "Alipayterminal";
                                sysm.KeyValue = jd["128"]["alipay"]["terminal"].ToString();
                                SysParms.Add(sysm);
                            }
                        }
                        // terminal must parse as an int, and the status is copied only when bit 16
                        // is set. For terminal 17, 17 & 16 = 16 and the status is stored. For
                        // terminal 1 the result is 0 and alipay_status is forced to "0".
                        if ((int.Parse(jd["128"]["alipay"]["terminal"].ToString()) & 16) == 16)//PC终端
                        {
                            // Inside the bit-16 branch, a null status leaves alipay_status as it
                            // was.
                            if (jd["128"]["alipay"]["status"] != null)
                            {
                                sysm = SysParms.GetModel("alipay_status");
                                if (sysm != null)
                                {
                                    sysm.KeyValue = jd["128"]["alipay"]["status"].ToString();
                                    SysParms.Update(sysm);
                                }
                                else
                                {
                                    sysm = new Model.SysParms();
                                    sysm.KeyId = "alipay_status";
                                    sysm.KeyValue = jd["128"]["alipay"]["status"].ToString();
                                    SysParms.Add(sysm);
                                }
                            }
                        }
                        else
                        {
                            // Without bit 16, alipay_status becomes "0" whatever status the
                            // payload carries.
                            sysm = SysParms.GetModel("alipay_status");
                            if (sysm != null)
                            {
                                sysm.KeyValue = "0";
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "alipay_status";
                                sysm.KeyValue = "0";
                                SysParms.Add(sysm);
                            }
                        }


                    }


                    ///微信支付
                    if (jd["128"]["wxpay"].Count > 0)
                    {
                        // The WeChat block follows the same steps as the Alipay one. Its keys are
                        // prefixed wxpay_, and terminal is stored under WeiXinterminal.
                        if (jd["128"]["wxpay"]["app_id"] != null)
                        {
                            sysm = SysParms.GetModel("wxpay_app_id");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["wxpay"]["app_id"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "wxpay_app_id";
                                sysm.KeyValue = jd["128"]["wxpay"]["app_id"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["wxpay"]["mch_id"] != null)
                        {
                            sysm = SysParms.GetModel("wxpay_mch_id");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["wxpay"]["mch_id"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "wxpay_mch_id";
                                sysm.KeyValue = jd["128"]["wxpay"]["mch_id"].ToString();
                                SysParms.Add(sysm);
                            }
                        }


                        // The payload field kcy is saved under wxpay_app_key.
                        if (jd["128"]["wxpay"]["kcy"] != null)
                        {
                            sysm = SysParms.GetModel("wxpay_app_key");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["wxpay"]["kcy"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "wxpay_app_key";
                                sysm.KeyValue = jd["128"]["wxpay"]["kcy"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["wxpay"]["secret"] != null)
                        {
                            sysm = SysParms.GetModel("wxpay_secret");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["wxpay"]["secret"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "wxpay_secret";
                                sysm.KeyValue = jd["128"]["wxpay"]["secret"].ToString();
                                SysParms.Add(sysm);
                            }
                        }

                        if (jd["128"]["wxpay"]["terminal"] != null)
                        {
                            sysm = SysParms.GetModel("WeiXinterminal");
                            if (sysm != null)
                            {
                                sysm.KeyValue = jd["128"]["wxpay"]["terminal"].ToString();
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "WeiXinterminal";
                                sysm.KeyValue = jd["128"]["wxpay"]["terminal"].ToString();
                                SysParms.Add(sysm);
                            }
                        }
                        // This is the same bit-16 test as for Alipay. A null terminal skips the
                        // write above but throws here, and the catch leaves wxpay_status unchanged
                        // while earlier writes remain.
                        if ((int.Parse(jd["128"]["wxpay"]["terminal"].ToString()) & 16) == 16)
                        {
                            if (jd["128"]["wxpay"]["status"] != null)
                            {
                                sysm = SysParms.GetModel("wxpay_status");
                                if (sysm != null)
                                {
                                    sysm.KeyValue = jd["128"]["wxpay"]["status"].ToString();
                                    SysParms.Update(sysm);
                                }
                                else
                                {
                                    sysm = new Model.SysParms();
                                    sysm.KeyId = "wxpay_status";
                                    sysm.KeyValue = jd["128"]["wxpay"]["status"].ToString();
                                    SysParms.Add(sysm);
                                }
                            }
                        }
                        else
                        {
                            sysm = SysParms.GetModel("wxpay_status");
                            if (sysm != null)
                            {
                                sysm.KeyValue = "0";
                                SysParms.Update(sysm);
                            }
                            else
                            {
                                sysm = new Model.SysParms();
                                sysm.KeyId = "wxpay_status";
                                sysm.KeyValue = "0";
                                SysParms.Add(sysm);
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                // Logged without the exception. Keys written before the failure stay.
                LogHelper.WriteLog("同步支付宝微信支付异常");
            }
        }

        //通用配置

        public static void GetConfigInfo(JsonData jd)
        {
            // Copies general settings from the array under key "256". Each element is a
            // set_key/set_value pair.
            try
            {
                if (jd.Keys.Contains("256"))
                {
                    BLL.SysParms SysParms = new BLL.SysParms();
                    for (int i = 0; i < jd["256"].Count; i++)
                    {
                        // Only the set_key values listed below are stored, each under a SysParms
                        // key equal to its set_key. Others fall through to default and are
                        // ignored.
                        switch (jd["256"][i]["set_key"].ToString())
                        {
                            case "jiaoban_display":
                                SaveKey(jd, SysParms, i, "jiaoban_display");
                                break;
                            case "sms_aliyun_status":
                                SaveKey(jd, SysParms, i, "sms_aliyun_status");
                                break;
                            case "sms_card_consume_sn":
                                SaveKey(jd, SysParms, i, "sms_card_consume_sn");
                                break;
                            case "sms_card_recharge_sn":
                                SaveKey(jd, SysParms, i, "sms_card_recharge_sn");
                                break;
                            case "sms_card_account_sn":
                                SaveKey(jd, SysParms, i, "sms_card_account_sn");
                                break;
                            case "sms_aliyun_appkey":
                                SaveKey(jd, SysParms, i, "sms_aliyun_appkey");
                                break;
                            case "sms_aliyun_secretkey":
                                SaveKey(jd, SysParms, i, "sms_aliyun_secretkey");
                                break;
                            case "sms_card_consume_status":
                                SaveKey(jd, SysParms, i, "sms_card_consume_status");
                                break;
                            case "sms_card_recharge_status":
                                SaveKey(jd, SysParms, i, "sms_card_recharge_status");
                                break;
                            case "sms_card_account_status":
                                SaveKey(jd, SysParms, i, "sms_card_account_status");
                                break;
                            case "sms_aliyun_signname":
                                SaveKey(jd, SysParms, i, "sms_aliyun_signname");
                                break;
                           
                            case "sms_card_refund_status":
                                SaveKey(jd, SysParms, i, "sms_card_refund_status");
                                break;
                            case "sms_card_refund_sn":
                                SaveKey(jd, SysParms, i, "sms_card_refund_sn");
                                break;
                            case "pos_word_logo":
                                SaveKey(jd, SysParms, i, "pos_word_logo");
                                break;
                            case "pos_file_logo":
                                SaveKey(jd, SysParms, i, "pos_file_logo");
                                // The URL is saved first, so it stays stored even when the
                                // download below fails.
                                try
                                {
                                    // The logo is always written to Logoico\pos_file_logo.png.
                                    // Utilities.DelectDir is called on that path before the new
                                    // download.
                                    string filename = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_file_logo.png";
                                    Utilities.DelectDir(filename);
                                    StaticFunction.SavePhotoFromUrl(filename, jd["256"][i]["set_value"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteLog("图片LOGO同步失败");
                                    // A failure is logged and also shown in a message box with the
                                    // exception text. The loop then goes on with the next setting.
                                    MessageBox.Show("图片LOGO同步失败" + ex.Message);
                                }
                                break;
                            case "pos_default_photo":
                                SaveKey(jd, SysParms, i, "pos_default_photo");
                                try
                                {
                                    // The steps match pos_file_logo, with the image written to
                                    // Logoico\pos_default_photo.png.
                                    string filename = AppDomain.CurrentDomain.BaseDirectory + "Logoico\\pos_default_photo.png";
                                    Utilities.DelectDir(filename);
                                    StaticFunction.SavePhotoFromUrl(filename, jd["256"][i]["set_value"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteLog("商品默认图片同步失败");
                                    MessageBox.Show("商品默认图片失败" + ex.Message);
                                }
                                break;
                            case "pos_ticket_text":
                                SaveKey(jd, SysParms, i, "pos_ticket_text");
                                break;
                            case "pos_ticket_phone":
                                SaveKey(jd, SysParms, i, "pos_ticket_phone");
                                break;

                            case "pos_slide_text":
                                SaveKey(jd, SysParms, i, "pos_slide_text");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged without the exception. Settings saved before the failure stay.
                LogHelper.WriteLog("同步通用设置异常");
            }
        }

        //更新时间
        public static void UpdataTime()
        {
            // Records the local date of the last sync as yyyy-MM-dd under UpdateTime, adding the
            // row the first time.
            string timenow = DateTime.Now.ToString("yyyy-MM-dd");
            BLL.SysParms SysParms = new BLL.SysParms();
            Model.SysParms sysm = SysParms.GetModel("UpdateTime");
            if (sysm == null)
            {
                Model.SysParms Sys_Parms_model = new Model.SysParms();
                Sys_Parms_model.KeyId = "UpdateTime";
                Sys_Parms_model.KeyValue = timenow;
                // New rows get an empty Type.
                Sys_Parms_model.Type = "";
                SysParms.Add(Sys_Parms_model);
            }
            else
            {
                sysm.KeyValue = timenow;
                SysParms.Update(sysm);
            }
        }
        /// <summary>
        /// Runs one sync pass. It returns at once when ZXPing reports false, and it logs any
        /// exception that escapes the steps below.
        /// </summary>
        public static void State()
        {
            try
            {
                if (!StaticFunction.ZXPing())
                {
                    return;
                }
                else
                {
                    // The endpoint is the pos_url application property followed by
                    // /pos/updatelog/uplist.
                    string url = Application.Current.Properties["pos_url"].ToString() + "/pos/updatelog/uplist";

                    // Sends user_id as form text in UTF-8 together with the access_token property.
                    // A missing property throws on ToString, and the catch logs it.
                    string res = StaticFunction.Request_WebRequest(url, "user_id=" + Application.Current.Properties["user_id"].ToString(), System.Text.Encoding.UTF8, Application.Current.Properties["access_token"].ToString());

                    // An empty reply ends the pass without touching UpdateTime.
                    if (res.Length > 0)
                    {
                        // Invalid JSON throws from JsonMapper.ToObject and is caught below.
                        JsonData jd = JsonMapper.ToObject(res);
                        // A reply with no top-level entries is also skipped.
                        if (jd.Count > 0)
                        {
                            // CategoryGet runs before Goodslist, so the 99998 fallback category is
                            // queued before goods that point at it. Each section catches its own
                            // errors inside its try, so a failing section does not stop the later
                            // ones.
                            CategoryGet(jd);

                            Goodslist(jd);

                            // Goodsunit follows Goodslist, so goods rows are rebuilt before their
                            // unit prices.
                            Goodsunit(jd);


                            GetPosSliers(jd);


                            GetShopInfo(jd);

                            GetPosPayment(jd);

                            GetUser(jd);

                            GetPayInfo(jd);

                            GetConfigInfo(jd);
                            // Main's category and goods buttons are refreshed once, after every
                            // section of the pass is stored.
                            Main.GetInstance().addProductClass();
                            // UpdateTime is stamped after any non-empty reply has been processed,
                            // whether or not every section succeeded.
                            UpdataTime();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the exception. Sections already run keep what they wrote.
                LogHelper.ErrorLog("同步状态请求异常", ex);
            }
        }

        public static void SysnMethod(object obj)
        {
        }
        /// <summary>
        /// Checks that path resolves inside BaseDirectory plus folder, and returns path unchanged
        /// rather than its full form. Both sides go through Path.GetFullPath, so a name like
        /// ..\x.jpg under downimg resolves to the base directory and throws ArgumentException. The
        /// prefix test ignores case.
        /// </summary>
        private static string InFolder(string path, string folder)
        {
            string root = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + folder);
            string full = System.IO.Path.GetFullPath(path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("文件路径不在目录内: " + path);
            }
            return path;
        }
        /// <summary>
        /// Upserts one setting. The set_value of element i under key "256" is written to KeyId,
        /// with Update when GetModel finds the row and Add otherwise. A null set_value throws on
        /// ToString and ends GetConfigInfo's loop through its catch.
        /// </summary>
        private static void SaveKey(JsonData jd, BLL.SysParms bll_SysParms, int i, string KeyId)
        {
            Model.SysParms Sys_Parms_model = bll_SysParms.GetModel(KeyId);
            if (Sys_Parms_model != null)
            {
                Sys_Parms_model.KeyValue = jd["256"][i]["set_value"].ToString();
                bll_SysParms.Update(Sys_Parms_model);

            }
            else
            {
                Sys_Parms_model = new Model.SysParms();
                Sys_Parms_model.KeyId = KeyId;
                Sys_Parms_model.KeyValue = jd["256"][i]["set_value"].ToString();
                bll_SysParms.Add(Sys_Parms_model);

            }
        }
    }
}
