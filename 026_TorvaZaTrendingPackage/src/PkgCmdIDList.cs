namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// Command and menu ids of the trend node's context menu (command set GuidTrendVsxCmdSet).
    /// </summary>
    internal static class PkgCmdIDList
    {
        public const int TrendComponentContextMenu = 0x1000;
        public const int CommandOpen = 0x0100;
    }
}
