/*
 * Shared helpers for the shop server, image downloads and hashing. ZXPing reads the server address
 * from SysParms through DbHelperSQLite and probes it with a short TCP connect; the two Request
 * methods send the same form-typed POST with an optional access-token header and return the body
 * text. MD5Pwd is the base hash that resetPwd and GetMachineCode build on, and Hiddenstr masks
 * card numbers for receipts.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// 公共方法：线上服务器请求、图片下载、密码、机器码
    /// </summary>
    public static class StaticFunction
    {
        /// <summary>
        /// 小票打印机端口（App.config appSettings "port_name"）
        /// </summary>
        public static string port_name = ConfigurationManager.AppSettings["port_name"] ?? "";

        /// <summary>
        /// 线上服务器当前是否可达：地址取 SysParms 的 shop_url（host[:port]），没有该设置或 1.5 秒内连不上时为 false
        /// </summary>
        public static bool ZXPing()
        {
            try
            {
                object shopUrl = DbHelperSQLite.GetSingle("select KeyValue from SysParms where KeyId=@KeyId",
                    new SQLiteParameter("@KeyId", "shop_url"));
                if (shopUrl == null || shopUrl.ToString().Trim() == "")
                    return false;
                Uri uri = new Uri("http://" + shopUrl.ToString().Trim());
                using (TcpClient client = new TcpClient())
                {
                    // Wait returns false on timeout and the using block then disposes the client;
                    // a refused connection makes Wait throw, which the catch turns into false.
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(1500) && client.Connected;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// POST 请求（WebClient）：postData 原样发送（不做 URL 编码），null 时发送空的请求体；
        /// token 放在请求头 access-token 中；返回应答文本
        /// </summary>
        public static string Request_WebClient(string url, string postData, Encoding encoding, string accessToken)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = encoding;
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                if (accessToken != null)
                    client.Headers["access-token"] = accessToken;
                // The same encoding encodes the body and decodes the reply; a non-success HTTP
                // status makes UploadString throw WebException, which callers must catch.
                return client.UploadString(url, "POST", postData ?? "");
            }
        }

        /// <summary>
        /// POST 请求（HttpWebRequest），与 Request_WebClient 相同的发送方式
        /// </summary>
        public static string Request_WebRequest(string url, string postData, Encoding encoding, string accessToken)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            if (accessToken != null)
                request.Headers["access-token"] = accessToken;
            byte[] body = encoding.GetBytes(postData ?? "");
            // ContentLength counts encoded bytes, not characters: two Chinese characters in UTF-8
            // make 6 bytes.
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 下载图片到本地文件，目录不存在时创建；失败只记日志
        /// </summary>
        public static void SavePhotoFromUrl(string localPath, string url)
        {
            try
            {
                // GetFullPath comes first, so a bare file name resolves to the current directory
                // instead of an empty directory name, which CreateDirectory would reject.
                string dir = Path.GetDirectoryName(Path.GetFullPath(localPath));
                Directory.CreateDirectory(dir);
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, localPath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog("下载图片出错 " + url + " -> " + localPath, ex);
            }
        }

        /// <summary>
        /// 本机机器码：机器名与处理器数的 MD5 前 16 位（大写）
        /// </summary>
        public static string GetMachineCode()
        {
            // Example: a machine named POS1 with 4 processors hashes the text "POS1|4"; the
            // 32-character hex digest is cut to 16 and upper-cased, so the code changes if the
            // machine is renamed or its processor count changes.
            return MD5Pwd(Environment.MachineName + "|" + Environment.ProcessorCount).Substring(0, 16).ToUpper();
        }

        /// <summary>
        /// 本地密码：resetPwd(p, sellerId) = MD5Pwd(MD5Pwd(p) + sellerId)。
        /// 本地 Operators.Password 保存这个值；线上服务器只保存 MD5Pwd(p)（登录时比对），
        /// 同步时下发 account_pwd = MD5Pwd(所存值 + seller_id)，与此相等。
        /// </summary>
        public static string resetPwd(string password, string sellerId)
        {
            return MD5Pwd(MD5Pwd(password) + sellerId);
        }

        /// <summary>
        /// 登录发给服务器的密码：UTF-8 字节的 MD5，32 位小写十六进制
        /// </summary>
        public static string MD5Pwd(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 小票上的卡号：只显示最后 n 位，其余用 * 代替；不足 n 位原样返回
        /// </summary>
        public static string Hiddenstr(string cardNo, int n)
        {
            if (cardNo == null || cardNo.Length <= n)
                return cardNo ?? "";
            // Example: "6212345678" with n = 4 gives six stars followed by 5678; n = 0 masks every
            // character.
            return new string('*', cardNo.Length - n) + cardNo.Substring(cardNo.Length - n);
        }
    }
}
