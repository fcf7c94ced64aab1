using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.ViewModels;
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
        /// How long the browser waits after the last key in the search box before it searches;
        /// zero searches at once.
        /// </summary>
        public TimeSpan CustomAutoSearchTimerDelay { get; set; }

        /// <summary>
        /// The columns of the browser's lists as XML, where a manager ships them; none by default
        /// (the lists then show the filter types' columns).
        /// </summary>
        public virtual Stream GridColumnMetadata
        {
            get { return null; }
        }

        /// <summary>
        /// The columns the search box searches and the lists show; the item name by default.
        /// </summary>
        public virtual ObservableCollection<FilterType> DefaultFilterTypes
        {
            get { return new ObservableCollection<FilterType> { new FilterType("Name", true) }; }
        }

        /// <summary>
        /// The model that orders the rows of the browser's lists.
        /// </summary>
        public virtual DIBGridViewModel createDIBGridViewModel(DataItemBrowserViewModel dibVM)
        {
            return new DIBGridViewModel(dibVM);
        }

        /// <summary>
        /// How the items of a drill-in of the given resource type are shown; as a tree by default.
        /// </summary>
        public virtual IDIBDataViewType GetDataViewTypeFor(string resourceType)
        {
            return new DIBDataViewTypeTreeView();
        }

        /// <summary>
        /// Whether a search from the given path goes to SearchFor (true by default) or only
        /// filters the items the browser shows under the path's last item.
        /// </summary>
        public virtual bool ShouldSearchViaQuery(TorvaZa.UI.Models.Path path)
        {
            return true;
        }

        /// <summary>
        /// The text the browser gives for the chosen item, whose path from the top level ends
        /// the list: the item's tree ID by default.
        /// </summary>
        public virtual string PathToString(System.Collections.Generic.List<TorvaZa.UI.Models.IPathElement> fullPath, string nameToSelect, TorvaZa.UI.Models.VisualPerspectiveEnum browserPerspective)
        {
            DataItemBase dataItem = fullPath[fullPath.Count - 1].DataItem;
            return dataItem == null ? null : dataItem.GUITreeViewID;
        }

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
