using TORLELIX.Logger;
using TORLELIX.DeviceDetailsView;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.ScannerTask;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView {
    /// <summary>
    /// Factory which provides the views and view models of a device, and the plugin context menu items.
    /// </summary>
    public class ConfigViewsFactory : IDeviceViewFactory, IDisposable {
        /// <summary>
        /// Backing field of Logger property.
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// Backending field of HotSpotSelection property.
        /// </summary>
        private HotSpotCategory hotSpotSelection_;

        /// <summary>
        /// Backend storage of MointorTaskManager property.
        /// </summary>
        private IMonitorTaskManager monitorTaskManager_;

        /// <summary>
        /// Adapter to create specific controls.
        /// </summary>
        private Dictionary<Guid, IViewCreator> viewCreators_ = new Dictionary<Guid, IViewCreator>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigViewsFactory() {
            // Registers every category up front, so lookups never add entries later and the set of
            // categories is fixed for the life of the factory.
            InitViewCreators();
        }

        #region Private Properties

        /// <summary>
        /// Gets the Logger for this class.
        /// </summary>
        private static GSRLogger Logger {
            get {
                // Created on first use and shared by every instance, since the field is static.
                return logger_ ?? (logger_ = GSRLogger.GetLogger(
                            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        #endregion

        #region Private Methods.
        /// <summary>
        /// Initialize view creators.
        /// </summary>
        private void InitViewCreators() {
            // Each category may be added only once; Dictionary.Add throws on a duplicate key,
            // which would make the constructor fail.
            viewCreators_.Add(Guids.CAT_DetailWinHeader, new GSRDeviceHeaderViewCreator());
            viewCreators_.Add(Guids.CAT_DetailWinOverview, new DeviceGraphicViewCreator());
            viewCreators_.Add(Guids.CAT_DetailWinPane, new DetailWinPaneViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_General, new GeneralConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_SerialPort, new SerialPortConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_LED, new LEDConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_USB, new USBConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_FaultLog, new FaultLogConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_Modbus, new ModBusMappingConfigViewCreator());
            viewCreators_.Add(Guids.CAT_ConfigPage_BackupRestore, new BackupRestoreConfigViewCreator());
            viewCreators_.Add(Guids.Diagnostic_Ethernet, new EthernetDignoseViewCreator());
        }

        #endregion

        #region IDeviceViewFactory Members

        /// <summary>
        /// Get specific User Control by controller category used by DeviceContainer control.
        /// </summary>
        /// <param name="category">The parameter category indicates the user control type. </param>
        /// <returns></returns>
        public object GetUserControl(Guid category) {
            // An unknown category yields a null creator, and that path logs twice: once in
            // GetViewCreator and once below.
            IViewCreator creator = GetViewCreator(category);
            UserControl ctrl = null;
            if (creator != null)
                ctrl = creator.GetControl();

            // Null is returned both for an unknown category and for a creator that gives no
            // control, so callers cannot tell the two apart.
            if (ctrl == null) {
                Logger.ErrorFormat("Failure while getting user control: {0}",category.ToString());
                return null;
            }
                
            return ctrl;
        }

        /// <summary>
        /// Get the specific view model fit for a controller category used by DeviceContainer control.
        /// </summary>
        /// <param name="category">Couple with controller type</param>
        /// <returns></returns>
        public IViewModel GetViewModel(Guid category) {
            IViewCreator creator = GetViewCreator(category);
            IViewModel vm = null;
            if (creator != null)
                vm = creator.GetViewModel();
            
            if (vm == null) {
                Logger.ErrorFormat("Failure while getting view model: {0}",category.ToString());
                return null;
            }
                
            return vm;
        }

        /// <summary>
        /// Set the SelectedHotSpot property used by DeviceGraphic control.
        /// </summary>
        public HotSpotCategory HotSpotSelection {
            get { 
                return hotSpotSelection_;
            }
            set {
                // Raises the event only on a real change, so setting the same category again
                // notifies nobody.
                if (hotSpotSelection_ != value) {
                    hotSpotSelection_ = value;
                    if (SelectedHotSpotChanged != null)
                        SelectedHotSpotChanged(this, EventArgs.Empty);                    
                }
            }
        }

        /// <summary>
        /// Get the property of MonitorTaskManager
        /// </summary>
        public IMonitorTaskManager MonitorTaskManager {
            get {
                // Created on first access; Cleanup reads this property, so disposing a factory
                // that never used it still creates a manager just to clean it up.
                if (monitorTaskManager_ == null)
                    monitorTaskManager_ = new MonitorTaskManager();
                return monitorTaskManager_;
            }
        }

        /// <summary>
        /// Notified that the selected hotspot is changed.
        /// </summary>
        public event EventHandler SelectedHotSpotChanged;
        #endregion

        #region Private Methods.
        /// <summary>
        /// Get Specific view creator instance.
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        private IViewCreator GetViewCreator(Guid category) {
            // Logs and returns null for an unregistered category rather than throwing, which
            // leaves the null check to each caller.
            if (viewCreators_.ContainsKey(category))
                return viewCreators_[category];
            
            Logger.ErrorFormat("Unknown Feature Page Category: {0}", category.ToString());
            return null;
        }
        #endregion

        /// <summary>
        /// Get Devicemanager instance
        /// </summary>
        private IDeviceDataManager DataMgr { get { return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager); } }

        /// <summary>
        /// Get Modulemanager instance
        /// </summary>
        private IModuleExtensionManager ModuleMgr { get { return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager); } }

        /// <summary>
        /// Get the list of avaliable plugin menu items.
        /// </summary>
        /// <returns></returns>
        public List<Control> GetPluginContextMenuList(int slotIndex) {
            // With no online session the device counts as offline, so the menu is offered.
            bool isOnline = false;

            // preparing the data
            if (DataMgr.ActiveDeviceConfiguration.OnlineSession != null)
            {
                isOnline = DataMgr.ActiveDeviceConfiguration.OnlineSession.IsOnline;
            }
                
            // Slot contents can only be changed offline; while online the caller gets null, not an
            // empty list.
            if (!isOnline) {
                var activeConfig = ModuleMgr.ActiveConfig;
                if (activeConfig == null)
                    return null;

                var listResult = new List<Control>();
                // The add entries always come first; the separator and delete entry follow only
                // when the slot already holds a module.
                listResult.AddRange(GetPluginMenuItems(slotIndex));
                if (activeConfig.GetModule(slotIndex) != null)
                    listResult.AddRange(GetDeleteMenuItem(slotIndex));
                return listResult;
            }
            return null;
        }

        /// <summary>
        /// Composite the plugins to context menu item format.
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> GetPluginMenuItems(int slotIndex) {
            var listResult = new List<MenuItem>();

            var rootModules = ModuleMgr.ActiveConfig.GetSupportedModules(slotIndex);
            // The catalog-number sort decides the order in which categories first appear, and
            // Distinct keeps that first-seen order, so the submenus follow catalog order.
            var categoryList = (from module in from module in rootModules orderby module.Identity.CatalogNumber select module
                               select module.Identity.Category).Distinct().ToList<PluginCategory>();
            
            foreach (PluginCategory cat in categoryList) {
                var ltItem = new ListItem<PluginCategory>(cat, DeviceDetailsViewRes.ResourceManager, System.Globalization.CultureInfo.CurrentUICulture);
                var menuCategory = new MenuItem { Header = ltItem };

                // refind the module items with the same category root and add them into MenuItem properly.
                var moduleMenus = GetModuleMenusByCategory(rootModules, cat, slotIndex);
                foreach (MenuItem item in moduleMenus)
                    menuCategory.Items.Add(item);

                listResult.Add(menuCategory);
            }

            return listResult;
        }

        private List<MenuItem> GetModuleMenusByCategory(List<IModule> modules, PluginCategory catagory, int slotIndex) {
            // Ordering by the module itself needs IModule to be comparable, otherwise the sort
            // throws when the list is enumerated.
            var supportedModules = (from module in modules where module.Identity.Category.Equals(catagory) orderby module select module).ToList<IModule>();
            if (supportedModules == null || supportedModules.Count == 0)
                return null;

            var listResult = new List<MenuItem>();
            foreach (IModule module in supportedModules) {
                MenuItem item = GetSupportedModuleItem(module, slotIndex);
                if (item != null)
                    listResult.Add(item);
            }
            return listResult;
        }

        /// <summary>
        /// get the available items in context menu
        /// </summary>
        /// <param name="module"></param>
        /// <returns>A MenuItem is the context menu item</returns>
        private MenuItem GetSupportedModuleItem(IModule module, int slotIndex) {
            // Modules that have reached their maximum count in the active configuration get no
            // entry, so a category submenu can end up empty.
            if (!ModuleMgr.ActiveConfig.CheckMaxNumOfModule(module))
                return null;

            var addCMD = new PluginAddCommand(DeviceDetailsViewRes.ContextMenuSelectPlugin);
            var itemResult = new MenuItem {
                Header = module,
                Command = addCMD,
                CommandParameter = new PluginEventArgs(){SlotIndex = slotIndex, Module = module}
            };

            return itemResult;
        }

        private List<Control> GetDeleteMenuItem(int slotIndex) {
            var deleteCMD = new PluginDeleteCommand(DeviceDetailsViewRes.ContextMenuDelete);
            var listResult = new List<Control>();
            // The separator sets the delete entry apart from the add entries listed above it.
            listResult.Add(new Separator());
            listResult.Add(new MenuItem {
                                Header = DeviceDetailsViewRes.ContextMenuDelete,
                                Command = deleteCMD,
                                CommandParameter = slotIndex });
            return listResult;
        }

        #region IDisposable Members

        /// <summary>
        /// Whether the resources are disposed
        /// </summary>
        protected bool IsDisposed {
            get {
                // Locks on the instance so a read does not overlap with Dispose setting the flag.
                lock (this) {
                    return disposed_;
                }
            }
        }

        /// <summary>
        /// Dispose the associated resources
        /// </summary>
        public void Dispose() {
            lock (this) {
                // Only the first call cleans up; later calls do nothing.
                if (!disposed_) {
                    Cleanup();
                    disposed_ = true;

                    // Once cleanup has run, the finalizer must not run Cleanup a second time.
                    GC.SuppressFinalize(this);
                }
            }
        }


        #endregion

        public virtual void Cleanup() {
            try {
                // Distinct guards against one creator being registered under several categories,
                // so each is cleared only once.
                foreach (IViewCreator creator in viewCreators_.Values.Distinct()) {
                    creator.Clear();
                }

                viewCreators_.Clear();

                // Any exception is logged and swallowed, so Dispose still marks the object as
                // disposed.
                MonitorTaskManager.CleanUp();                
            } catch (Exception ex) {
                Logger.ErrorFormat("Disposing of {0}, exception {1}.", GetType().Name, ex.Message);
            }
        }

        /// <summary>
        /// The resources are disposed
        /// </summary>
        private bool disposed_ = false;

        ~ConfigViewsFactory() {
            // Runs only when Dispose was never called; it touches view creators and WPF controls
            // from the finalizer thread.
            Cleanup();
        }
    }
}
