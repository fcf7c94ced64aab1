namespace TORLELIX.DeviceDetailsViewModel
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    using TORLELIX.CommonDialog;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModuleExtensionFramework;
    using TORLELIX.ModuleExtensionInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.UIFramework;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Class which provides data for a tree view representing device configuration  menu options
    /// </summary>
    public class DeviceTreeViewModel : ViewModelBase
    {
        /// <summary>
        /// Field caching the XML which defines the Device page tree
        /// </summary>
        private XElement xmlRoot_;

        /// <summary>
        /// Field caching the first level of the tree
        /// </summary>
        private TreeItemViewModel treeRoot_;

        /// <summary>
        /// PluginTreeItem Root.
        /// </summary>
        private TreeItemViewModel pluginItem_;

        /// <summary>
        /// _pluginItemName Root.
        /// </summary>
        private readonly string PluginItemName = "Plugins";

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTreeViewModel"/> class.
        /// Constructor
        /// </summary>
        public DeviceTreeViewModel()
        {
            // Subscriptions are made before the tree is built; the tree is built from an embedded
            // layout resource.
            this.Initialize();
        }

        /// <summary>
        /// Initializes the device tree.
        /// </summary>
        private void Initialize()
        {
            this.ErrorTaskService = GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService;
            if (null != this.ErrorTaskService)
            {
                // Removing before adding keeps a single subscription even if initialization runs
                // again.
                this.ErrorTaskService.ErrorNavigation -= this.TreeNodeNavigation;
                this.ErrorTaskService.ErrorNavigation += this.TreeNodeNavigation;
            }

            if (ModuleMgr != null && ModuleMgr.ActiveFactory != null)
            {
                ModuleMgr.ActiveFactory.PluginViewChanged += this.OnUpdateModuleItems;
            }

            if (ViewMgr != null && ViewMgr.ActiveDeviceViewFactory != null)
            {
                ViewMgr.ActiveDeviceViewFactory.SelectedHotSpotChanged += this.OnHotSpotSelectionChanged;
            }

            string deviceTreeLayout = ControllerStatusRes.deviceInfoLayout;
            // The layout is parsed on every construction; malformed XML throws here and no tree is
            // built.
            this.xmlRoot_ = XElement.Parse(deviceTreeLayout);
            this.CreateTree();
        }

        /// <summary>
        /// Build the device tree from the XML definition.
        /// </summary>
        private void CreateTree()
        {
            this.treeRoot_ = new TreeItemViewModel();
            this.BuildTreeRecursive(this.treeRoot_, this.xmlRoot_);

            // Must follow BuildTreeRecursive because the plugin node is looked up by name in the
            // finished tree.
            this.InitializeModuleTreeItems();

            // Runs last so the default selection and expansion apply to the complete tree, plugin
            // slots included.
            this.SetDefaultTreeStyle(); 
        }

        /// <summary>
        /// Recursively build a tree from the XML definition.
        /// </summary>
        /// <param name="parent">The current parent tree item</param>
        /// <param name="xEl">The current XML node being converted into a tree item</param>
        private void BuildTreeRecursive(TreeItemViewModel parent, XElement xEl)
        {
            // Only child elements named "Element" become tree items; other elements and their
            // subtrees are ignored.
            TreeItemViewModel treeItemNode = null;
            foreach (XElement el in xEl.Elements("Element"))
            {
                if (this.IsFeatureSupported(el))
                {
                    XAttribute categoryIdAttr = el.Attribute("categoryID");
                    // Attributes that are absent leave the matching tree item property null.
                    string catagory = null;
                    if (null != categoryIdAttr)
                    {
                        catagory = categoryIdAttr.Value;
                    }

                    string treeItemNodeName = null;
                    XAttribute nameAttribute = el.Attribute("name");
                    if (null != nameAttribute)
                    {
                        treeItemNodeName = nameAttribute.Value;
                    }

                    string treeItemNodeText = null;
                    XAttribute textAttribute = el.Attribute("text");
                    if (null != textAttribute)
                    {
                        // The text attribute only marks that a caption exists; its value is
                        // unused, and the caption is looked up by resource key built from the
                        // name. For name "General" the key is "DeviceTreeGeneralCaption"; a
                        // missing resource yields null.
                        treeItemNodeText = 
                            ControllerStatusRes.ResourceManager.GetString("DeviceTree" + treeItemNodeName + "Caption", ControllerStatusRes.Culture);
                    }

                    string helpPage = null;
                    XAttribute helpTopicAttribute = el.Attribute("helptopic");
                    if (null != helpTopicAttribute)
                    {
                        helpPage = helpTopicAttribute.Value;
                    }

                    //// Check the minimum firmware revision to be displayed
                    MajorMinorRevision minFmRevision = null;
                    XAttribute minFmRevisionAttrib = el.Attribute("minFMVersion");
                    if (null != minFmRevisionAttrib)
                    {
                        minFmRevision = new MajorMinorRevision(minFmRevisionAttrib.Value);
                    }

                    // Only the major revision is compared; an item with a minimum of 3.x is shown
                    // on any device with major revision 3 or higher, regardless of minor revision.
                    if ((null == minFmRevision) ||
                        (minFmRevision.MajorRev <= this.DataMgr.ActiveDeviceMetaData.GsrFWRevision.MajorRev))
                    {
                        treeItemNode = new TreeItemViewModel(parent) { Name = treeItemNodeName, Text = treeItemNodeText, Catagory = catagory, HelpTopic = helpPage };

                        if (null != treeItemNode)
                        {
                            parent.Children.Add(treeItemNode);
                            // Children are added before recursing, so a filtered-out element also
                            // hides its whole subtree.
                            this.BuildTreeRecursive(treeItemNode, el);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the module tree items.
        /// </summary>
        public void InitializeModuleTreeItems()
        {
            // Without a node named "Plugins" in the layout, no slot items are created.
            if (null == this.PluginItem)
            {
                return;
            }

            if (null != this.DataMgr)
            {
                // One child per slot is added in slot order, so child index equals slot index; the
                // event handlers below rely on this.
                for (int i = 0; i < this.DataMgr.ActiveDeviceMetaData.SlotCount; i++)
                {
                    IModule module = ViewModelBase.ModuleMgr.ActiveConfig.GetModule(i);
                    this.PluginItem.Children.Add(this.CreateModuleTreeItem(i, module));
                }
            }
        }

        /// <summary>
        /// Called when [update module items].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TORLELIX.ModuleExtensionInterface.PluginEventArgs"/> instance containing the event data.</param>
        private void OnUpdateModuleItems(object sender, PluginEventArgs e)
        {
            // Replaces the item at the slot's position instead of adding, keeping child index
            // equal to slot index; the index must be within the slot count.
            if (null == this.PluginItem)
            {
                return;
            }

            this.PluginItem.Children[e.SlotIndex] = this.CreateModuleTreeItem(e.SlotIndex, e.Module);
            this.PluginItem.Children[e.SlotIndex].IsSelected = true;    
        }

        /// <summary>
        /// Creates the module tree item.
        /// </summary>
        private PluginTreeItemViewModel CreateModuleTreeItem(int slotIndex, IModule module)
        {
            PluginTreeItemViewModel treeItem = new PluginTreeItemViewModel(this.PluginItem);
            treeItem.Index = slotIndex;
            if (null != module)
            {
                treeItem.Name = module.ToString();
                treeItem.Text = module.ToString();
            }
            else
            {
                // Empty slots get a name built from the slot index so each empty item still has a
                // distinct name.
                treeItem.Name = ConfigViewsRex.PluginItemName + slotIndex ;
                treeItem.Text = ControllerStatusRes.DeviceTreeEmptyUPM;
            }

            return treeItem;
        }

        /// <summary>
        /// Called when [hot spot selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnHotSpotSelectionChanged(object sender, EventArgs e)
        {
            HotSpotCategory hotSpot = ViewMgr.ActiveDeviceViewFactory.HotSpotSelection;
            // The hot spot value is used as a one-based slot number, so a value of 1 selects child
            // 0.
            int selectSlotNodeIdx = (int)hotSpot;
            if (selectSlotNodeIdx <= this.PluginItem.Children.Count)
            {
                this.PluginItem.Children[selectSlotNodeIdx - 1].IsSelected = true;
            }
        }

        /// <summary>
        /// Returns true if the page in the xml fragment x is supported by the firmware
        /// </summary>
        /// <param name="x">Xml page to test</param>
        /// <returns>true if this page is supported</returns>
        private bool IsFeatureSupported(XElement x)
        {
            // Elements without a family attribute are always shown.
            bool isSupported = true;
            XAttribute familyAttribute = x.Attribute("family");
            string familyStr = null;

            // If no family attribute, we display by default.
            if (null != familyAttribute)
            {
                familyStr = familyAttribute.Value;

                // if the family starts with 'not', remove it and see if current device is within the designated family.
                bool isFeatureNot = familyStr.StartsWith("not");
                if (isFeatureNot)
                {
                    // Strips the three-character prefix, so "not830" is compared as "830".
                    familyStr = familyStr.Substring(3);
                }

                //// Determine if current device falls into this family
                switch (familyStr)
                {
                    // With the prefix only "not830" is hidden; plain "830" is shown.
                    case "830":
                        //// If this treeitem meets with 'family="not830"', remove it.
                        if (isFeatureNot)
                        {
                            isSupported = false;
                        }

                        break;
                    default:
                        //// If this treeitem has not been categoried in 'if(null!=familyAttribute)', remove it.
                        isSupported = false;
                        break;
                }
            }

            return isSupported;
        }

        /// <summary>
        /// Method to initialize the visual tree with the "General" category tree item selected.
        /// </summary>
        public void SetDefaultTreeStyle()
        {
            if (null == this.TreeRoot)
            {
                return;
            }

            foreach (TreeItemViewModel child in this.TreeRoot.Children)
            {
                child.IsExpanded = true;
                
                if (null != child.Catagory)
                {
                    // The category is compared to the General page GUID text ignoring case, since
                    // GUID strings may differ in letter case.
                    if (child.Catagory.Equals(Guids.CAT_ConfigPage_General.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        child.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Retrieve a first level root item by that items name.
        /// </summary>
        /// <param name="itemName">Name of the item to find</param>
        /// <returns>The tree item that has the given name</returns>
        public TreeItemViewModel FindItemByName(string itemName)
        {
            if (null == this.TreeRoot)
            {
                return null;
            }

            return this.TreeRoot.FindItemByName(itemName);
        }

        /// <summary>
        /// Frees some resources held onto by this instance.
        /// Since this instance is a singleton, it's not called via IDisposable.Dispose, but rather when the configuration
        /// is switched.
        /// </summary>
        public void ClearTree()
        {
            // Clearing the children first lets any view still bound to the old root drop its
            // items.
            this.xmlRoot_ = null;

            //// Add null checking since tree may never been built
            if (null != this.treeRoot_)
            {
                this.treeRoot_.Children.Clear();   
            }
            
            this.treeRoot_ = null;

            // Resetting the cache makes PluginItem search the next tree for its node again.
            this.pluginItem_ = null;
        }

        /// <summary>
        /// Gets the tree root.
        /// </summary>
        public TreeItemViewModel TreeRoot
        {
            get { return this.treeRoot_; }
        }

        /// <summary>
        /// Gets module tree item.
        /// </summary>
        public TreeItemViewModel PluginItem
        {
            get
            {
                if (this.pluginItem_ == null)
                {
                    // Looked up lazily and cached; a null result is not cached, so the search
                    // repeats until the node exists.
                    this.pluginItem_ = this.FindItemByName(this.PluginItemName);
                }

                return this.pluginItem_;
            }
        }

        /// <summary>
        /// Gets or sets the error task service.
        /// </summary>
        public IErrorTaskService ErrorTaskService { get; set; }

        /// <summary>
        /// Gets the data manager.
        /// </summary>
        private IDeviceDataManager DataMgr
        {
            get
            {
                // Resolved on every access rather than cached, so it follows whichever data
                // manager is currently registered.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Handles tree node navigation.
        /// </summary>
        /// <param name="sender">Error event instance.</param>
        /// <param name="e">EventArgs.</param>
        private void TreeNodeNavigation(object sender, EventArgs e)
        {
            // Plugin errors are checked first; other errors only navigate when they name a feature
            // page.
            PluginErrorTask pluginError = sender as PluginErrorTask;
            if (pluginError != null)
            {
                this.NavigatePluginNode(pluginError);
            }
            else
            {
                GSRErrorTask error = sender as GSRErrorTask;
                // An empty page GUID means the error has no page to jump to.
                if (null != error && !error.FeaturePageID.Equals(Guid.Empty))
                {
                    this.NavigateEmbeddedNode(error);
                }
            }
        }

        /// <summary>
        /// Navigates the embedded tree node.
        /// </summary>
        /// <param name="error">The GSR error instance.</param>
        private void NavigateEmbeddedNode(GSRErrorTask error)
        {
            // Categories are stored as GUID strings, so the page ID is converted to the same text
            // form for the lookup.
            string catagory = error.FeaturePageID.ToString();
            TreeItemViewModel node = null;
            if (null != this.treeRoot_)
            {
                node = this.treeRoot_.FindItemByCatagory(catagory);
            }

            // The window is opened even when no node matches the category.
            this.FocusTreeNode(node);
        }

        /// <summary>
        /// Navigates the plugin tree node.
        /// </summary>
        /// <param name="error">The GSR error instance.</param>
        private void NavigatePluginNode(PluginErrorTask error)
        {
            int slotIndex = error.SlotIndex;
            // Negative slot indexes are not rejected by this check.
            if (slotIndex >= this.PluginItem.Children.Count)
            {
                return;
            }

            TreeItemViewModel node = this.PluginItem.Children[slotIndex];
            this.FocusTreeNode(node); 
        }

        /// <summary>
        /// Focuses the tree node.
        /// </summary>
        /// <param name="nodeVm">The node VM.</param>
        private void FocusTreeNode(TreeItemViewModel nodeVm)
        {
            // Show window.
            ShellUtils.OpenGSRConfigWindow();

            //// Highlight the tree node.
            if (nodeVm != null)
            {
                nodeVm.IsSelected = true;
                if (nodeVm.Children != null)
                {
                    nodeVm.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Clean up resource for device tree
        /// </summary>
        protected override void Cleanup()
        {
            if (null != this.ErrorTaskService)
            {
                this.ErrorTaskService.ErrorNavigation -= this.TreeNodeNavigation;
            }

            if (ModuleMgr != null && ModuleMgr.ActiveFactory != null)
            {
                // Unsubscribes from the same factory event added during initialization so this
                // instance is no longer kept alive by it.
                ModuleMgr.ActiveFactory.PluginViewChanged -= this.OnUpdateModuleItems;
            }

            if (ViewMgr != null && ViewMgr.ActiveDeviceViewFactory != null)
            {
                ViewMgr.ActiveDeviceViewFactory.SelectedHotSpotChanged -= this.OnHotSpotSelectionChanged;
            }
        }
    }
}
