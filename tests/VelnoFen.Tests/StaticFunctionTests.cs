/*
 * Tests for StaticFunction covering password hashing, string masking, the two HTTP POST helpers
 * and ZXPing. The HTTP tests use OneShotServer, a loopback listener that serves one request on a
 * background thread, records its method, body, access-token header and content type, then answers
 * with a fixed reply. Tests call WaitServed before reading those recorded fields. The ZXPing tests
 * point the static DbHelperSQLite connection string at a temporary database file and restore it
 * afterwards, which is why that class sits in the "db" collection.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common;
using Xunit;

namespace VelnoFen.Tests
{
    /// <summary>
    /// A one-request HTTP listener on 127.0.0.1 that records what arrived and answers a fixed reply.
    /// </summary>
    internal sealed class OneShotServer : IDisposable
    {
        public readonly int Port;
        public string Method, Body, Token, ContentType;
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread served;

        public OneShotServer(string reply)
        {
            // Binding to port 0 lets the OS choose a free port; the probe is stopped right away so
            // that HttpListener can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            // This thread accepts exactly one request. The fields it sets are only read after
            // WaitServed, because the thread join makes those writes visible to the test.
            served = new Thread(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                Method = ctx.Request.HttpMethod;
                Token = ctx.Request.Headers["access-token"];
                ContentType = ctx.Request.ContentType;
                using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    Body = r.ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            // A background thread does not keep the test process alive if no request ever arrives
            // and GetContext stays blocked.
            served.IsBackground = true;
            served.Start();
        }

        public string Url => "http://127.0.0.1:" + Port + "/pos/order/poslogadd";

        /// <summary>
        /// This fails the test if no request has been served within 5 seconds.
        /// </summary>
        public void WaitServed() => Assert.True(served.Join(5000));

        public void Dispose() => listener.Close();
    }

    public class StaticFunctionTests
    {
        [Fact]
        public void MD5Pwd_IsLowercaseHexMd5OfUtf8()
        {
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", StaticFunction.MD5Pwd("123456"));
        }

        [Fact]
        public void ResetPwd_IsMd5OfMd5PwdPlusSellerId()
        {
            // The shop server keeps MD5Pwd(plain) and hands out account_pwd = MD5Pwd(kept + seller_id).
            string kept = StaticFunction.MD5Pwd("123456");
            // Worked case: resetPwd("123456", "5") must equal MD5Pwd(MD5Pwd("123456") + "5"), so
            // changing the seller id to "6" must change the result.
            Assert.Equal(StaticFunction.MD5Pwd(kept + "5"), StaticFunction.resetPwd("123456", "5"));
            Assert.NotEqual(StaticFunction.resetPwd("123456", "5"), StaticFunction.resetPwd("123456", "6"));
        }

        [Fact]
        public void Hiddenstr_ShowsOnlyLastDigits()
        {
            // A 16-character input that keeps 4 characters gives 12 asterisks followed by "5678".
            // A null input gives an empty string, not an exception.
            Assert.Equal("************5678", StaticFunction.Hiddenstr("6222020012345678", 4));
            Assert.Equal("", StaticFunction.Hiddenstr(null, 4));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Request_SendsBodyAsGivenWithToken(bool webRequest)
        {
            // The body contains non-ASCII text, '&', '=', a literal "%20" and spaces, so the test
            // shows that each helper sends the string exactly as given, with no re-encoding.
            string body = "data={\"action_content\":\"登录 a&b=c%20\"}&create_time=2024/5/6 13:04:05";
            using (OneShotServer server = new OneShotServer("{\"returnState\":\"1\"}"))
            {
                string reply = webRequest
                    ? StaticFunction.Request_WebRequest(server.Url, body, Encoding.UTF8, "tok-1")
                    : StaticFunction.Request_WebClient(server.Url, body, Encoding.UTF8, "tok-1");
                server.WaitServed();
                Assert.Equal("{\"returnState\":\"1\"}", reply);
                Assert.Equal("POST", server.Method);
                Assert.Equal(body, server.Body);
                Assert.Equal("tok-1", server.Token);
                // This uses StartsWith because the content type may carry a charset suffix.
                Assert.StartsWith("application/x-www-form-urlencoded", server.ContentType);
            }
        }

        [Fact]
        public void Request_WebClient_NullBodyIsEmptyPost()
        {
            using (OneShotServer server = new OneShotServer("1"))
            {
                // A null body must still produce a POST, and the server must receive an empty
                // body.
                Assert.Equal("1", StaticFunction.Request_WebClient(server.Url, null, Encoding.UTF8, "t"));
                server.WaitServed();
                Assert.Equal("POST", server.Method);
                Assert.Equal("", server.Body);
            }
        }
    }

    [Collection("db")]
    public class ZXPingTests
    {
        private static void WithDb(Action action)
        {
            string saved = DbHelperSQLite.connectionString;
            string file = Path.Combine(Path.GetTempPath(), "velnofen-zxping-" + Guid.NewGuid().ToString("N") + ".db");
            DbHelperSQLite.connectionString = "Data Source=" + file;
            try
            {
                action();
            }
            finally
            {
                DbHelperSQLite.connectionString = saved;
                // Pooled SQLite connections can keep the file open, so the pools are cleared
                // before File.Delete.
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Fact]
        public void ZXPing_TrueWhenShopUrlListens()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                WithDb(() =>
                {
                    // shop_url is stored as host:port with no scheme, pointing at the listener
                    // started above.
                    DbHelperSQLite.ExecuteSql("insert into SysParms(KeyId,KeyValue) values(@KeyId,@KeyValue)",
                        new SQLiteParameter("@KeyId", "shop_url"), new SQLiteParameter("@KeyValue", "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port));
                    Assert.True(StaticFunction.ZXPing());
                });
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ZXPing_FalseWithoutShopUrl()
        {
            // With no shop_url row in SysParms, ZXPing must return false.
            WithDb(() => Assert.False(StaticFunction.ZXPing()));
        }
    }
}
