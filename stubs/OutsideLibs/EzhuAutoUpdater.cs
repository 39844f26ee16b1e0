// Stand-in for Ezhu.AutoUpdater: CheckUpdateStatus looks for a newer program version. There is no
// update server here, so it finds no update and does nothing.
namespace Ezhu.AutoUpdater
{
    public static class Updater
    {
        public static void CheckUpdateStatus()
        {
        }
    }
}
