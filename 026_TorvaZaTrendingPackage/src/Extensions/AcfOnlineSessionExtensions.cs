/*
 * Exposes an online session's Status, and throws on a null session because Status is read
 * directly.
 */
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace TorvaZa.TrendingPackage.Extensions
{
    public static class AcfOnlineSessionExtensions
    {
        public static AcfOnlineStatus GetOnlineSessionStatus(this IAcfOnlineSession session)
        {
            return session.Status;
        }
    }
}
