using CefSharp;

namespace TorvaZa.TrendingPackage.CefExtensions
{
    /// <summary>
    /// Shows no context menu on the trend page: the menu is emptied before it opens.
    /// </summary>
    public class NoContextMenuHandler : IContextMenuHandler
    {
        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IMenuModel model)
        {
            model.Clear();
        }
    }
}
