/*
 * String keys naming trend-node property changes: a rename or a save request.
 */
namespace TorvaZa.TrendingPackage.Nodes
{
    public static class TrendNodePropertyChangeTypes
    {
        public const string NameChanged = "Name";
        public const string SaveRequested = "SaveRequested";
    }
}
