using System;
using System.Linq;
using System.Text;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.Views;

namespace TorvaZa.UI.WindowsControl.DIBClient
{
    /// <summary>
    /// Supplies the data items of a data item browser from the client side: the browser asks it
    /// to drill in (a null item is the top level) and to search, and shows what it puts in the
    /// query cache.
    /// </summary>
    public abstract class DIBClientManager
    {
        /// <summary>
        /// The text the browser starts from: the item it names is selected after the first
        /// drill-in.
        /// </summary>
        public string InitialLaunchString { get; set; }

        /// <summary>
        /// Sets the browser up before it drills in: an earlier search is cleared, so the browser
        /// opens on the tree.
        /// </summary>
        public void InitializeDIBControlOnStartup(DataItemBrowser dataItemBrowserControl, StringBuilder logger)
        {
            if (dataItemBrowserControl == null)
            {
                throw new ArgumentNullException("dataItemBrowserControl");
            }
            dataItemBrowserControl.ClearSearch();
            if (logger != null)
            {
                logger.AppendLine(GetType().Name + ": " + dataItemBrowserControl.BrowserType + " browser set up.");
            }
        }

        /// <summary>
        /// Puts the items under the given item in the cache; a null item asks for the top level.
        /// </summary>
        public abstract void DrillInFor(DataItemBase dataItemToDrillInto, DIBQueryCache queryCache);

        /// <summary>
        /// Puts in the cache the selectable items of the whole drill-in that meet the condition.
        /// </summary>
        public virtual void SearchFor(QueryConditionConfig queryConditionConfig, DIBQueryCache dibQueryCache)
        {
            DIBQueryCache all = new DIBQueryCache();
            DrillInFor(null, all);
            dibQueryCache.AddDataItems(all.Search(queryConditionConfig).Where(DIBQueryCache.IsSelectable));
        }

        /// <summary>
        /// The resource type that decides how an item is shown; the item's own by default.
        /// </summary>
        public virtual string GetResourceTypeString(DataItemBase dataItem)
        {
            return dataItem.CommonResourceType;
        }
    }
}
