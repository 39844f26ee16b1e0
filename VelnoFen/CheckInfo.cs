/*
 * Holds the result of an update check: whether an update is needed, false by default, and a
 * download URL, empty by default.
 */
using System.Web.Script.Serialization;
using System.Windows;

namespace VelnoFen
{
    public class CheckInfo
    {
        private bool if_need_update = false;
        public bool IfNeedUpdate
        {
            get { return if_need_update; }
            set { if_need_update = value; }
        }
        private string download_url = string.Empty;
        public string DownloadUrl
        {
            get { return download_url; }
            set { download_url = value; }
        }
    }
}
