/*
 * String values naming the two connection states, Connected and Offline.
 */
namespace Trending.Common
{
    public static class ConnectionStatuses
    {
        public const string Connected = "Connected";
        public const string Offline = "Offline";
    }
}
