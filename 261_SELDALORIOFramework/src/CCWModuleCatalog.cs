namespace SELDALOR.IOFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using log4net;

    using SELDALOR.CatalogService;
    using SELDALOR.Micro800.Globalization;
    using LORLEVEX.Comm;
    using SELDALOR.IOFramework.Globalization;

    /// <summary>
    /// Module catalog
    /// </summary>
    public class CCWModuleCatalog : IDeviceCatalog, IDeviceCatalogDragEvents
    {
        /// <summary>
        /// Logger
        /// </summary>        
        private static ILog logger_ = LogManager.GetLogger(typeof(CCWModuleCatalog));

        /// <summary>
        /// Module list
        /// </summary>
        private List<IIOModule> moduleLists;

        /// <summary>
        /// I/O Module manager
        /// </summary>
        private IOModuleManager ioModuleManager;

        #region IDeviceCatalog Members

        #region Notify events

        /// <summary>
        /// Module selected event
        /// </summary>
        public event EventHandler<ModuleSelectedEventArgs> ModuleSeleted;

        /// <summary>
        /// Raises the module selected event
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void OnModuleSelected(ModuleSelectedEventArgs e)
        {
            // Copying the delegate first means a handler removed by another thread between the
            // test and the call does not cause a null call.
            var handler = ModuleSeleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Module begin drag event
        /// </summary>
        public event EventHandler<ModuleDragAndDropEventArgs> ModuleBeginDrag;

        /// <summary>
        /// Raises the module begin drag event
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void OnModuleBeginDrag(ModuleDragAndDropEventArgs e)
        {
            var handler = ModuleBeginDrag;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Module end drag event
        /// </summary>
        public event EventHandler<ModuleDragAndDropEventArgs> ModuleEndDrag;

        /// <summary>
        /// Raises the module end drag event
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void OnModuleEndDrag(ModuleDragAndDropEventArgs e)
        {
            var handler = ModuleEndDrag;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Find module in exist module list
        /// </summary>
        /// <param name="module">Expected module</param>
        /// <returns>Dedicated module exist in list</returns>
        private IIOModule FindExistModule(IIOModule module)
        {
            if (module == null)
            {
                return null;
            }

            if (moduleLists == null)
            {
                return null;
            }

            // Modules count as the same entry when their catalog names match exactly, so one row
            // per catalog name is kept.
            return moduleLists.Find(m => m.CatalogName == module.CatalogName);
        }

        /// <summary>
        /// Add module into module list
        /// </summary>
        /// <param name="module">Module to add</param>
        /// <returns>
        /// true      - add successfully
        /// otherwise - add fail
        /// </returns>
        private bool AddModule(IIOModule module)
        {
            if (module == null)
            {
                return false;
            }

            var existModule = FindExistModule(module);

            if (existModule != null)
            {
                // An existing entry marked as the default revision is never replaced; otherwise
                // only a newer module, by its own comparison, takes its place.
                if (!existModule.IsDefaultRevision && ((IComparable<IIOModule>)module).CompareTo(existModule) > 0)
                {
                    // Remove then Add moves the replacement to the end of the list; order does not
                    // matter because GetCatalogItems sorts afterwards.
                    moduleLists.Remove(existModule);
                    moduleLists.Add(module);

                    return true;
                }
            }
            else
            {
                moduleLists.Add(module);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get I/O module manager
        /// </summary>
        /// <returns>IOModule manager</returns>
        private IIOModuleManager GetIOModuleManager()
        {
            // The manager is fetched and bound to this catalog only once; a failed cast is retried
            // on the next call.
            if (ioModuleManager == null)
            {
                ioModuleManager = IOModuleManager.Instance as IOModuleManager;
                if (ioModuleManager != null)
                {
                    ioModuleManager.BindToDeviceCatalog(this);
                }
            }

            return ioModuleManager;
        }

        /// <summary>
        /// Initialize module catalog item list
        /// </summary>
        private void InitModuleList()
        {
            // Fetched before the list is reset so the binding happens even when the catalog has no
            // modules.
            var moduleMgr = GetIOModuleManager();

            if (moduleLists == null)
            {
                moduleLists = new List<IIOModule>();
            }
            else
            {
                // The list is rebuilt from scratch on every call, so earlier entries never linger.
                moduleLists.Clear();
            }

            var catalogMgr = GetModuleCatalogMgr();
            if (catalogMgr == null)
            {
                return;
            }

            var allModules = catalogMgr.GetAllModules();

            if (allModules == null || allModules.Count <= 0)
            { 
                return;
            }
            
            // With no module manager every module is filtered out and the list stays empty.
            var acceptableModules = allModules.Where(module => moduleMgr != null && moduleMgr.DoCCWVersionCheck(module)); 
            
            foreach (var module in acceptableModules)
            {
                AddModule(module);
            }
        }

        /// <summary>
        /// Get module catalog item collection
        /// </summary>
        /// <returns>Module catalog item list</returns>
        private List<CCWModuleCatalogItem> GetModuleCatalogItem()
        {
            if (moduleLists == null || moduleLists.Count <= 0)
            {
                return null;
            }

            var catlogItemLists = new List<CCWModuleCatalogItem>();
            foreach (IIOModule module in moduleLists)
            {
                try
                {
                    // A module whose category is unsupported makes the item constructor throw; it
                    // is logged and skipped so the rest still appear.
                    catlogItemLists.Add(new CCWModuleCatalogItem(module));
                }
                catch (Exception ex)
                {
                    // The message is used as the format string, so braces in it can make the
                    // logging call throw.
                    logger_.ErrorFormat(ex.Message);
                }
            }

            return catlogItemLists;
        }

        #region IDeviceCatalog Member

        /// <summary>
        /// Gets type identifier of current catalog
        /// </summary>
        public Type CamType
        {
            get
            {
                return typeof(CCWModuleCatalog);
            }
        }

        /// <summary>
        /// Indicates whether current catalog can create module catalog item form commResponseData
        /// </summary>
        /// <param name="commResponseData">Comm response data</param>
        /// <returns>Retrn value always is false</returns>
        public bool CanCreateFromCommResponse(CommConnection commResponseData)
        {
            return false;
        }

        /// <summary>
        /// Create a new catalog item from a specific module catalog item
        /// </summary>
        /// <remarks>
        /// Raise an application defined event of "ModuleSelected" with the given <paramref name="catalogItem"/>.
        /// </remarks>
        /// <param name="catalogItem">
        ///     Catalog item which will be used to create a new module catalog item.
        ///     It may not be null.
        /// </param>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem)
        {
            try
            {
                var ioModuleCatalogItem = catalogItem as CCWModuleCatalogItem;

                if (ioModuleCatalogItem != null)
                {
                    // Selecting an item does not create anything here; it only raises
                    // ModuleSeleted with the module behind the item.
                    OnModuleSelected(new ModuleSelectedEventArgs((IIOModule)ioModuleCatalogItem.CatalogItemData));
                }
            }
            catch (Exception ex)
            {
                // Errors from event handlers are passed to the shared handler and not rethrown to
                // the caller.
                Utilities.ProcessException(ex);
            }
        }

        /// <summary>
        /// Create a new module from comm response data. Not supported by this catalog.
        /// </summary>
        /// <param name="commResponseData">Comm responseData</param>
        public void CreateFromCommResponse(CommConnection commResponseData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Create a new module from a standard module object. Not supported by this catalog.
        /// </summary>
        /// <param name="o">The specific module object</param>
        /// <param name="type">The module type</param>
        public void CreateFromObject(object o, Type type)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets module catalog manager
        /// </summary>
        /// <returns>Module catalog manager</returns>
        protected virtual IModuleCatalogManager GetModuleCatalogMgr()
        {
            // Virtual so a subclass can supply another catalog source.
            return ModuleCatalogManager.Instance;
        }

        /// <summary>
        /// Gets the collection of catalog items available in current module catalog
        /// </summary>
        /// <returns>Catalog items sorted by full name, or null if there are none</returns>
        public List<IDeviceCatalogItem> GetCatalogItems()
        {
            try
            {
                // Every call reloads and rebuilds the whole list.
                InitModuleList();
                var catlogItemLists = GetModuleCatalogItem();
                if (catlogItemLists == null)
                {
                    return null;
                }

                // sort by family/module
                catlogItemLists.Sort(
                    delegate(CCWModuleCatalogItem x, CCWModuleCatalogItem y)
                    {
                        // Order is by full category path and name, ignoring case, so modules group
                        // under their category folders.
                        return x.CompareTo(y);
                    }
                );

                // generate device catalog item
                var items = new List<IDeviceCatalogItem>();
                items.AddRange(catlogItemLists);

                return items;
            }
            catch (Exception ex)
            {
                // On any failure null is returned, the same as for an empty catalog.
                Utilities.ProcessException(ex);
            }

            return null;
        }
        #endregion
        #endregion

        #region IDeviceCatalogDragEvents members
        /// <summary>
        /// Called when the begin drag event raised
        /// </summary>
        /// <param name="e">ItemDragEventArgs</param>
        public void BeginDragEventRaised(ItemDragEventArgs e)
        {
            var node = e.Item as TreeNode;

            // Only tree nodes tagged with this catalog's items raise a drag event; others are
            // ignored.
            if (node != null && node.Tag is CCWModuleCatalogItem)
            {
                var item = node.Tag as CCWModuleCatalogItem;
                OnModuleBeginDrag(new ModuleDragAndDropEventArgs((IIOModule)item.CatalogItemData));
            }
        }

        /// <summary>
        /// Called when the end drag event raised
        /// </summary>
        /// <param name="e">ItemDragEventArgs</param>
        public void EndDragEventRaised(ItemDragEventArgs e)
        {
            var node = e.Item as TreeNode;

            if (node != null && node.Tag is CCWModuleCatalogItem)
            {
                var item = node.Tag as CCWModuleCatalogItem;
                OnModuleEndDrag(new ModuleDragAndDropEventArgs((IIOModule)(item.CatalogItemData)));
            }
        }

        /// <summary>
        /// Called when the item after select event raised
        /// </summary>
        /// <param name="e">TreeViewEventArgs</param>
        public void ItemAfterSelectEventRaised(TreeViewEventArgs e)
        {
            //do nothing
        }
        #endregion
    }
}
