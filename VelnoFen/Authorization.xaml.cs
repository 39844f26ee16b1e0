/*
 * Validates the three typed fields, fetches shop info from the server with the token, and only
 * after the reply passes the seller_id check writes each value to SysParms through SaveKey before
 * handing over to a new Login window. The two try blocks split the failure cases: the first covers
 * both network errors and replies that are not JSON, which show the same connection message, and
 * the second covers the database writes; every failure returns with this window still open for
 * another attempt.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Common;
using LitJson;

namespace VelnoFen
{
    /// <summary>
    /// Authorization.xaml 的交互逻辑：首次启动（SysParms 无 seller_id）时登记服务器地址、令牌和机器编号，
    /// 向 /pos/user/getshopinfo 取店铺信息，写入 Login 读取、同步只做 Update 的 SysParms 行，然后打开登录窗口
    /// </summary>
    public partial class Authorization : Window
    {
        public Authorization()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string url = shopurl.Text.Trim();
            string accessToken = token.Text.Trim();
            string machine = machineno.Text.Trim();
            // All three are trimmed before the check, so a field of only spaces counts as empty.
            if (url == "" || accessToken == "" || machine == "")
            {
                MessageBox.Show("服务器地址、授权令牌和机器编号都不能为空！");
                return;
            }
            // 单号 = 机器编号 + 秒时间戳，查交易只接受纯数字单号，所以机器编号只能是数字
            if (!Regex.IsMatch(machine, "^[0-9]+$"))
            {
                MessageBox.Show("机器编号只能是数字！");
                return;
            }
            JsonData info;
            try
            {
                // No body is sent; the token travels in the access-token header and the path is
                // appended to the typed host.
                string rst = StaticFunction.Request_WebClient("http://" + url + "/pos/user/getshopinfo", null, Encoding.UTF8, accessToken);
                JsonData jd = JsonMapper.ToObject(rst);
                // Accepted reply: info is a non-empty array whose first element has seller_id;
                // anything else counts as a refusal.
                if (!jd.Keys.Contains("info") || !jd["info"].IsArray || jd["info"].Count == 0 || !jd["info"][0].Keys.Contains("seller_id"))
                {
                    // 拒绝时服务器的说明（info 为文本时）原样显示
                    string msg = jd.Keys.Contains("info") && jd["info"] != null && jd["info"].IsString ? jd["info"].ToString() : "授权失败，请检查令牌！";
                    MessageBox.Show(msg);
                    return;
                }
                info = jd["info"][0];
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("机器授权失败", ex);
                MessageBox.Show("连接服务器失败，请检查服务器地址！");
                return;
            }
            try
            {
                SaveKey("shop_url", url);
                SaveKey("access_token", accessToken);
                SaveKey("machine_no", machine);
                // Fields missing from info are stored as empty strings rather than skipped, so
                // every key exists after a complete run.
                SaveKey("shop_id", Value(info, "shop_id"));
                SaveKey("seller_name", Value(info, "seller_name"));
                SaveKey("shop_name", Value(info, "shop_name"));
                SaveKey("services_tel", Value(info, "services_tel"));
                SaveKey("is_pos_extension", Value(info, "is_pos_extension"));
                // seller_id 最后写：App 启动时凭它决定进登录还是授权，中途失败时下次仍会回到授权
                SaveKey("seller_id", Value(info, "seller_id"));
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("保存授权信息失败", ex);
                MessageBox.Show("保存授权信息失败！");
                return;
            }
            new Login().Show();
            Close();
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        //缺少的字段或 JSON null 存为空串
        private static string Value(JsonData info, string key)
        {
            return info.Keys.Contains(key) && info[key] != null ? info[key].ToString() : "";
        }

        //新增一行；上次授权中途失败留下的行改为更新
        private static void SaveKey(string keyId, string keyValue)
        {
            BLL.SysParms bll = new BLL.SysParms();
            Model.SysParms model = new Model.SysParms();
            model.KeyId = keyId;
            model.KeyValue = keyValue;
            // Type is always stored empty for these keys.
            model.Type = "";
            // Existence is checked by KeyId, the same column ZXPing queries.
            if (bll.GetModel(keyId) == null)
            {
                bll.Add(model);
            }
            else
            {
                bll.Update(model);
            }
        }
    }
}
