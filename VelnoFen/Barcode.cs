/*
 * Two independent helpers. readwirtedb reads the Barcode and Name columns of every row in the
 * Barcodes table of a local SQL Server database and inserts each pair into that same table.
 * GetBarcode sends one barcode as a query-string parameter to an HTTP lookup service and returns
 * the raw response body as text. CheckValidationResult is the certificate check GetBarcode
 * installs only when host is an https address. readwirtedb uses none of the class constants.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace VelnoFen
{
    public static class Barcode
    {
        /// <summary>
        /// With this http address, GetBarcode always takes the WebRequest.Create branch, and the
        /// certificate callback is never installed.
        /// </summary>
        private const String host = "http://jisutxmcx.market.alicloudapi.com";
        private const String path = "/barcode2/query";
        private const String method = "GET";
        /// <summary>
        /// Sent in the Authorization header as "APPCODE " followed by this value.
        /// </summary>
        private const String appcode = "YOUR_APPCODE";

        public static void readwirtedb()
        {
            SqlConnection conn = null;
            // A second connection is needed because the open SqlDataReader keeps conn busy, so the
            // inserts cannot run on it while rows are still being read.
            SqlConnection conn2 = null;
            string sqlStr = @"data source=.;initial catalog=TrainDB;user ID=sa;pwd=YOUR_PASSWORD;";

            try
            {
                conn = new SqlConnection(sqlStr);
                conn2 = new SqlConnection(sqlStr);

                conn.Open();
                conn2.Open();

                string sql = "select * from Barcodes";
                SqlCommand cmd = new SqlCommand(sql, conn);

                // Rows are streamed one at a time, and each row's insert runs before the next Read
                // call.
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    String code = reader["Barcode"].ToString();
                    String Name = reader["Name"].ToString();
                    string sql2 = "INSERT INTO [dbo].[Barcodes]([Barcode],[Name])VALUES(@Barcode,@Name)";
                    SqlCommand cmd2 = new SqlCommand(sql2, conn2);
                    cmd2.Parameters.AddWithValue("@Barcode", code);
                    cmd2.Parameters.AddWithValue("@Name", Name);
                    // Each row becomes its own insert, so a failure partway through keeps the rows
                    // already inserted and stops at the first failing one.
                    cmd2.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including SQL errors, is written to the console and passed on to
                // the caller.
                Console.WriteLine("网络异常!" + ex.Message);
                throw;

            }
            finally
            {
                // Both connections are checked separately because either Open call can throw and
                // leave the later connection unopened.
                if (conn != null)
                    conn.Close();
                if (conn2 != null)
                    conn2.Close();
            }
        }

        /// <summary>
        /// 阿里云提供api条形码的查询
        /// </summary>
        /// <param name="barcode">国际通用条形码</param>
        /// <returns></returns>
        public static String GetBarcode(string barcode = "6902538004052")
        {
            // Builds the URL as host + path + "?barcode=" + barcode, for example
            // ".../barcode2/query?barcode=123". The barcode is appended without URL encoding.
            String querys = "barcode=" + barcode;
            String bodys = "";
            String url = host + path;
            HttpWebRequest httpRequest = null;
            HttpWebResponse httpResponse = null;

            if (0 < querys.Length)
            {
                url = url + "?" + querys;
            }

            // Only an https host replaces the process-wide ServicePointManager callback, which
            // then accepts a certificate only when it has no SSL policy errors.
            if (host.Contains("https://"))
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                httpRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
            }
            else
            {
                httpRequest = (HttpWebRequest)WebRequest.Create(url);
            }
            httpRequest.Method = method;
            httpRequest.Headers.Add("Authorization", "APPCODE " + appcode);
            // bodys is empty, so no request body is written for this GET.
            if (0 < bodys.Length)
            {
                byte[] data = Encoding.UTF8.GetBytes(bodys);
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            try
            {
                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException ex)
            {
                // On an HTTP error status the error response body is returned instead of throwing;
                // a failure with no response, such as DNS or a timeout, is passed on.
                if (ex.Response == null)
                    throw;
                httpResponse = (HttpWebResponse)ex.Response;
            }

            // The body is decoded as UTF-8 whether it came from a success or an error response.
            Stream st = httpResponse.GetResponseStream();
            StreamReader reader = new StreamReader(st, Encoding.GetEncoding("utf-8"));

            string data2 = reader.ReadToEnd();
            reader.Close();
            httpResponse.Close();
            return data2;
        }

        /// <summary>
        /// Returns true only when the certificate chain and name checks found no errors.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
    }
}
