/*
 * WebClient that applies one millisecond value, set in the constructor, to both the timeout and
 * the read/write timeout of each request it creates. The hard cast in GetWebRequest needs the
 * request to be an HttpWebRequest.
 */
using System;
using System.Net;

namespace VelnoFen
{
    public class MyWebClient : System.Net.WebClient
    {
        private int timeout;
        //超时时间(毫秒)
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        public MyWebClient(int timeout)
        {
            Timeout = timeout;
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            var w = base.GetWebRequest(address);
            ((System.Net.HttpWebRequest)w).Timeout = this.Timeout;
            ((System.Net.HttpWebRequest)w).ReadWriteTimeout = this.Timeout;
            return w;
        }
    }
}
