/*
 * Shows the page for the node picked in the configuration tree: direct children of the plug-in
 * page node get their control from the module extension manager's active factory, indexed by their
 * position among siblings, while other nodes get one from the device view factory, keyed by their
 * category GUID. Each selection also rebuilds the group box header, moves the hot-spot selection
 * on the device graphic and sets the context help keyword. OnPluginChanged swaps in the control
 * for a changed slot and records whether slot 0 holds an Ethernet module, a flag
 * SetPluginHelpTopic reads later. Both managers are looked up from the services provider on every
 * access.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for ConfigPropertyControl.xaml
    /// </summary>
    public partial class ConfigPropertyControl : UserControl
    {
        #region Privats
        /// <summary>
        /// The logger singleton
        /// </summary>
        private static GSRLogger logger_ = null;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Logger singleton
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Created on first use and reused afterwards; the logger is named after the type
                // that declares this property.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        private IDeviceViewManager ViewMgr
        {
            get
            {
                // The `as` cast yields null when the registered service is not an
                // IDeviceViewManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;
            }
        }
        private IModuleExtensionManager ModuleMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        /// <summary>
        /// Only OnPluginChanged writes this, and only for slot 0; it stays false until such an
        /// event arrives.
        /// </summary>
        private bool IsEthernetModulePresentOrConfigured { get; set; }

        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the ConfigPropertyControl class.
        /// </summary>
        public ConfigPropertyControl()
        {
            InitializeComponent();  
        }

        #endregion

        /// <summary>
        /// Handle the selected item change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The header is refreshed before the page lookup, so it changes even when loading the
            // page fails.
            UpdateViewHeader();

            TreeView tree = sender as TreeView;
            if (tree != null)
            {
                TreeItemViewModel vm = tree.SelectedItem as TreeItemViewModel;
                if (vm != null)
                {
                    UserControl ctrl = null;
                    try
                    {
                        if (IsPluginSelected(vm))
                        {
                            // The slot index is the node's position under its parent; for example,
                            // the second child of the plug-in node gives 1, which maps to
                            // PluginSlot2.
                            int index = GetSlotIndex(vm);
                            SetHotSpotIndex(index);
                            ctrl = ModuleMgr.ActiveFactory.GetPluginControl(index) as UserControl;
                            SetPluginHelpTopic(index);
                        }
                        else
                        {
                            // The Guid constructor throws when the category is not a GUID string,
                            // and the catch below handles that case.
                            Guid cat = new Guid(vm.Catagory);
                            ctrl = ViewMgr.ActiveDeviceViewFactory.GetUserControl(cat) as UserControl;
                            SetHelpTopic(cat);
                        }
                    }
                    catch   
                    {
                        // Any exception from the lookup is logged with the node text, and ctrl
                        // keeps whatever it held, usually null.
                        Logger.ErrorFormat("The Feature Page does not contain a valid Category: {0}", vm.Text);
                    }
                    finally
                    {
                        // This runs on both success and failure, so the previous page is always
                        // replaced, with a blank view if nothing was found.
                        scrollViewer.Content = ctrl;
                    }
                }
            }
        }

        private void SetHotSpotIndex(int slotIndex)
        {
            // Only indexes 0 and 1 map to plug-in slots; anything else selects None.
            HotSpotCategory category = HotSpotCategory.None;
            switch (slotIndex)
            {
                case 0:
                    category = HotSpotCategory.PluginSlot1;
                    break;
                case 1:
                    category = HotSpotCategory.PluginSlot2;
                    break;
                default:
                    category = HotSpotCategory.None;
                    break;
            }
            // DeviceImageControl writes this same factory property when a slot label is clicked,
            // so the tree and the graphic share one selection.
            ViewMgr.ActiveDeviceViewFactory.HotSpotSelection = category;
        }

        /// <summary>
        /// Handle the right click of tree view, in order to show the context menu
        /// of plugin.
        /// </summary>
        private void TreeItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeItem = sender as TreeViewItem;

            if (treeItem != null)
            {
                if (IsPluginSelected(treeItem))
                {
                    // Building a plug-in context menu needs the concrete ConfigViewsFactory, so
                    // any other factory type ends in GsrException.
                    ConfigViewsFactory factory = ViewMgr.ActiveDeviceViewFactory as ConfigViewsFactory;
                    if (factory == null)
                    {
                        throw new GsrException(ToString(), "The ConfigViewsFactory is null.");
                    }
                    System.Collections.Generic.List<Control> items = factory.GetPluginContextMenuList(GetSlotIndex(treeItem));

                    // A null or empty list clears the menu instead of attaching an empty one.
                    if (items != null && items.Count > 0)
                    {
                        treeItem.ContextMenu = new ContextMenu();
                        treeItem.ContextMenu.ItemsSource = items;
                    }
                    else
                    {
                        treeItem.ContextMenu = null;
                    }
                }
            }
            // The event is marked handled for every item, plug-in or not, so it stops bubbling to
            // the parent TreeViewItems.
            e.Handled = true;
        }

        private int GetSlotIndex(TreeViewItem treeItem)
        {
            // Unlike IsPluginSelected, this overload throws when the item is not bound to a
            // TreeItemViewModel.
            TreeItemViewModel vm = treeItem.DataContext as TreeItemViewModel;
            if (vm == null)
            {
                throw new GsrException(ToString(),
                    string.Format("The tree item context is not a TreeItemViewModel : {0}", treeItem.Name));
            }

            return GetSlotIndex(vm);
        }

        private int GetSlotIndex(TreeItemViewModel vm)
        {
            // Callers check IsPluginSelected first, which guarantees Parent is not null; IndexOf
            // returns -1 if vm is not found, and SetHotSpotIndex turns that into None.
            return vm.Parent.Children.IndexOf(vm);
        }

        private bool IsPluginSelected(TreeViewItem treeItem)
        {
            TreeItemViewModel vm = treeItem.DataContext as TreeItemViewModel;
            return IsPluginSelected(vm);
        }

        private bool IsPluginSelected(TreeItemViewModel vm)
        {
            if (vm == null)
            {
                return false;
            }

            if (vm.Parent != null)
            {
                // Only a node whose direct parent has the plug-in page category counts as a
                // plug-in, so deeper descendants do not match.
                if (vm.Parent.Catagory.EqualsOrdinal(Guids.CAT_ConfigPage_Plugin.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        #region Private Methods

        /// <summary>
        /// Updates the view header.
        /// </summary>
        private void UpdateViewHeader()
        {
            if (this.configTreeView.DataContext != null && this.configTreeView.SelectedItem != null)
            {
                TreeItemViewModel obj = this.configTreeView.SelectedItem as TreeItemViewModel;

                // The header is reset first so that the += below does not pile up text across
                // selections.
                this.cofigGroupBox.Header = string.Empty;
                if (obj.Parent != null && !string.IsNullOrEmpty(obj.Parent.Text))
                {
                    // For example, parent "Plug-ins" and child "Slot 1" give "Plug-ins - Slot 1";
                    // a parent with no text gives just "Slot 1".
                    this.cofigGroupBox.Header = obj.Parent.Text + " - ";
                }
                this.cofigGroupBox.Header += obj.Text;
            }
        }
        #endregion



        /// <summary>
        /// Called when [plugin changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void OnPluginChanged(object sender, EventArgs e)
        {
            this.UpdateViewHeader();
            
            PluginEventArgs args = e as PluginEventArgs;
            if (args != null)
            {
                int index = args.SlotIndex;
                // The content is replaced with the slot's control whatever node is selected in the
                // tree at that moment.
                this.scrollViewer.Content = this.ModuleMgr.ActiveFactory.GetPluginControl(index);

                // Changes to other slots leave the Ethernet flag as it was.
                if (index == 0)
                {
                    // The flag is true only when the feature is supported and a module is present
                    // and is an Ethernet module, so removing the module (null) clears it.
                    IsEthernetModulePresentOrConfigured = FeatureMatrixHelper.IsEthernetFeatureSupported
                       && args.Module != null && ModuleUtil.IsEthernetModule(args.Module);
                }
            }
        }
        private void SetHelpTopic(Guid guid)
        {
            // A category with no mapped keyword leaves the current help keyword unchanged.
            if (ConfigPageKeywordsMapping.GuidKeywordsMappingDict.ContainsKey(guid))
            {
                GSRContextHelper.SetHelpKeyword(ConfigPageKeywordsMapping.GuidKeywordsMappingDict[guid]);
            }
        }

        private void SetPluginHelpTopic(int slotIndex)
        {
            // An Ethernet module in slot 0 takes priority over the module-ID lookup below.
            if (slotIndex == 0 && IsEthernetModulePresentOrConfigured)
            {
                GSRContextHelper.SetHelpKeyword(HelpKeywords.Plugin440C_ENET);
                return;
            }

            IModule mod = ModuleMgr.ActiveConfig.GetModule(slotIndex);

            // An empty slot or an unmapped module ID falls back to the generic SafetyRelayPlugin
            // keyword.
            if (mod != null && PluginKeywordsMapping.PluginKeywordsMappingDict.ContainsKey(mod.Identity.ModuleID))
            {
                GSRContextHelper.SetHelpKeyword(PluginKeywordsMapping.PluginKeywordsMappingDict[mod.Identity.ModuleID]);
            }
            else
            {
                GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyRelayPlugin);
            }
        }

        /// <summary>
        /// Configs the group box_ mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs" /> instance containing the event data.</param>
        private void ConfigGroupBox_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over the page re-derives the help keyword from the current selection, using
            // the same rules as the selection handler.
            TreeItemViewModel vm = this.configTreeView.SelectedItem as TreeItemViewModel;
            if (vm != null)
            {
                if (IsPluginSelected(vm))
                {                    
                    int index = GetSlotIndex(vm);
                    SetPluginHelpTopic(index);
                    return;
                }                

                Guid guid = new Guid(vm.Catagory);
                this.SetHelpTopic(guid);
            }
        }
    }
}
