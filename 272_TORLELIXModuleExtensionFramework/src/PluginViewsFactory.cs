/*
 * Keeps one view creator per device slot and tells listeners whenever a slot's view changes. The
 * constructor subscribes to configuration, online-state and module add/remove events, then seeds a
 * dictionary with an empty entry per slot. The handlers pick a creator by module kind and store it
 * through UpdatePluginView, which clears the old creator, replaces it and raises PluginViewChanged
 * on the UI dispatcher. Going online with the read-only Ethernet page shown swaps slot 0 for a
 * read-only Ethernet creator and saves the previous one; going offline restores the saved entries.
 * GetPluginControl hands out a slot's control, and Cleanup unsubscribes and clears everything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Threading;
using TORLELIX.ExtensionModules;
using TORLELIX.ExtensionModules.Modules;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// The slot dictionary is the shared state: GetPluginControl reads it, UpdatePluginView writes
    /// it after construction, and Cleanup finally sets it to null.
    /// </summary>
    public class PluginViewsFactory : IPluginViewFactory, IDisposable
    {
        #region Logger
        private static GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Created on first use; GetCurrentMethod inside this getter has this class as its
                // declaring type, so the logger is named after the factory.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Keyed by slot index from 0 to SlotCount - 1; a null value means the slot has no view.
        /// The constructor replaces this instance.
        /// </summary>
        private Dictionary<int, PluginViewCreatorBase> pluginViewCreators_ = new Dictionary<int, PluginViewCreatorBase>();

        //Back up previously loaded view creators in case of disconnection from the device.
        //When reconnected to device, the need of recalling of the IModuleExtensionManager.AddModule() could be avoided
        //and less slot updating events have to be raised, which could reduce the switching time when module is switched to NCO.
        private readonly List<PluginViewInfo> backupViewCreatorDetails_ = new List<PluginViewInfo>();
        #endregion

        /// <summary>
        /// Needs the data manager and module manager services to be registered; a missing module
        /// configuration is logged and thrown.
        /// </summary>
        public PluginViewsFactory()
        {
            if (DataMgr.ActiveDeviceConfiguration != null) { DataMgr.ActiveDeviceConfiguration.ConfigurationChanged += OnConfigurationChanged; }
            if (OnlineSession != null) { OnlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged; }
            if (ModuleMgr.ActiveConfig != null)
            {
                ModuleMgr.ActiveConfig.ModuleAddedEvent += OnAddPluginView;
                ModuleMgr.ActiveConfig.ModuleRemovedEvent += OnRemovePluginView;
            }
            else
            {
                var msg = "The module active configuration is null";
                Logger.Error(msg);
                throw new Exception(msg);
            }
            //Initialize one empty entry per slot of the active device; the entries are filled when modules are added.
            pluginViewCreators_ = new Dictionary<int, PluginViewCreatorBase>();
            // For example, SlotCount 3 gives keys 0, 1 and 2, all null; any other index is later
            // rejected by UpdatePluginView and GetPluginControl.
            for (var i = 0; i < DataMgr.ActiveDeviceMetaData.SlotCount; i++)
            {
                pluginViewCreators_.Add(i, null);
            }
        }

        #region Properties and Services
        /// <summary>
        /// Services are looked up on every access, so each call sees whatever the provider
        /// currently holds.
        /// </summary>
        private IDeviceDataManager DataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        private IOnlineSession OnlineSession
        {
            // Null when either the data manager or its active device configuration is missing.
            get { return (DataMgr != null && DataMgr.ActiveDeviceConfiguration != null? DataMgr.ActiveDeviceConfiguration.OnlineSession: null);}
        }

        private IModuleExtensionManager ModuleMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager; }
        }

        private Dispatcher UIDispatcher
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher; }
        }
        #endregion

        #region Event Handlers
        private void OnAddPluginView(object sender, PluginEventArgs e)
        {
            // A null argument is logged and the event is ignored.
            if (e == null)
            {
                Logger.Debug("Plugin adding event parameter is null.");
                return;
            }

            // when user switched the ETH module to the NCO mode, change serial port setting to shut down.
            if (ModuleUtil.IsEthernetModule(e.Module)) { ChangeSerialPortSettingToShutDown(); }

            AddPluginView(e.SlotIndex, e.Module);
        }

        private void OnRemovePluginView(object sender, PluginEventArgs e)
        {
            RemovePluginView(e.SlotIndex);
        }

        private void AddPluginView(int slotIndex, IModule module)
        {
            // GetViewCreator throws for unsupported module kinds, so nothing is stored for them.
            var iMouleViewCreator = GetViewCreator(module, slotIndex);
            UpdatePluginView(slotIndex, module, iMouleViewCreator);
        }

        private void RemovePluginView(int slotIndex)
        {
            // The old creator is deleted here and then also cleared by UpdatePluginView before the
            // slot is set to null. An index missing from the dictionary throws
            // KeyNotFoundException at this indexer.
            if (pluginViewCreators_[slotIndex] != null)
            {
                pluginViewCreators_[slotIndex].Delete();
            }
            UpdatePluginView(slotIndex, null, null);
        }
        #endregion

        /// <summary>
        /// Re-syncs every slot with the module configuration. For example, with two slots and a
        /// module only in slot 0, slot 0 gets a fresh creator and slot 1 is deleted and emptied.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            if (ModuleMgr.ActiveConfig != null && DataMgr.ActiveDeviceConfiguration != null)
            {
                for (var i = 0; i < DataMgr.ActiveDeviceConfiguration.MetaData.SlotCount; i++)
                {
                    var module = ModuleMgr.ActiveConfig.GetModule(i);
                    if (module != null)
                    {
                        AddPluginView(i, module);
                    }
                    else
                    {
                        RemovePluginView(i);
                    }
                }

                return;
            }

            var msg = "Device configuration and Module configuration can't be null";
            Logger.Error(msg);
            throw new Exception(msg);
        }

        private void OnlineSession_IsOnlineChanged(object sender, EventArgs e)
        {
            // When online, only slot 0 changes, and only if the Ethernet feature is supported and
            // the read-only page is shown.
            if (OnlineSession.IsOnline)
            {
                if (FeatureMatrixHelper.IsEthernetFeatureSupported && ModuleOnlineHelper.IsEthernetModuleReadonlyPageShown())
                {
                    AddReadOnlyEthernetModuleViewCreator();
                }
                return;
            }

            // When offline, each backed-up entry is restored in the order it was saved: the
            // current creator is deleted first, then the saved module and creator are put back,
            // and the list is emptied.
            foreach (var viewCreatorDetail in backupViewCreatorDetails_)
            {
                if (pluginViewCreators_[viewCreatorDetail.SlotIndex] != null)
                {
                    pluginViewCreators_[viewCreatorDetail.SlotIndex].Delete();
                }

                UpdatePluginView(viewCreatorDetail.SlotIndex, viewCreatorDetail.Module, viewCreatorDetail.ViewCreator);
            }
            backupViewCreatorDetails_.Clear();
        }

        private void AddReadOnlyEthernetModuleViewCreator()
        {
            // The configured module may be null; it is saved together with the slot's current
            // creator so that going offline can put both back.
            var configuredEthModule = ModuleMgr.ActiveConfig.GetModule(0);
            BackupLastConfiguredViewCreator(0, configuredEthModule);

            var viewCreator = new EthernetConfigViewCreator(0, true);
            // The slot is announced with the supported Ethernet module rather than the configured
            // one, so listeners see an Ethernet view whatever slot 0 held.
            var ethernetModule = ModuleMgr.ActiveConfig.GetSupportedModule(ModuleConstants.EthernetModuleID);
            UpdatePluginView(0, ethernetModule, viewCreator);
        }

        private void BackupLastConfiguredViewCreator(int slotIndex, IModule module)
        {
            var viewCreatorDetail = new PluginViewInfo(slotIndex)
            {
                Module = module,
                ViewCreator = pluginViewCreators_[slotIndex]
            };
            backupViewCreatorDetails_.Add(viewCreatorDetail);
        }

        #region Private Methods
        /// <summary>
        /// Every change to a slot goes through here, so listeners are notified once per change.
        /// </summary>
        private void UpdatePluginView(int slotIndex, IModule module, PluginViewCreatorBase creator)
        {
            PluginEventArgs eventArgs;
            // The event carries the module only when both module and creator are given; otherwise
            // it has only the slot index, which listeners can read as an empty slot.
            if (module != null && creator != null)
            {
                eventArgs = new PluginEventArgs { SlotIndex = slotIndex, Module = module };
            }
            else
            {
                eventArgs = new PluginEventArgs { SlotIndex = slotIndex };
            }

            if (pluginViewCreators_.ContainsKey(slotIndex))
            {
                if (pluginViewCreators_[slotIndex] != null)
                {
                    // The previous creator is cleared before it is replaced, so it releases its
                    // view before the new one is published.
                    pluginViewCreators_[slotIndex].Clear();
                }

                pluginViewCreators_[slotIndex] = creator;

                // BeginInvoke queues the handlers on the UI thread and returns at once, so they
                // run after this method has finished.
                if (PluginViewChanged != null)
                    UIDispatcher.BeginInvoke(PluginViewChanged, this, eventArgs);
            }
            else
            {
                ThrowExceptionOfSlotIndexOverflow(slotIndex);
            }
        }

        private PluginViewCreatorBase GetViewCreator(IModule module, int slotIndex)
        {
            PluginViewCreatorBase result = null;
            // Digital is checked before Ethernet; any other module kind leaves the result null and
            // throws below.
            if (ModuleUtil.IsDigitalModule(module))
            {
                result = new DigitalConfigViewCreator(slotIndex);
            }
            else if (ModuleUtil.IsEthernetModule(module))
            {
                result = new EthernetConfigViewCreator(slotIndex, false);
            }

            if (result == null)
            {
                var msg = string.Format("Fail to create view creator {0}", module.ToString());
                Logger.Error(msg);
                throw new Exception(msg);
            }

            return result;
        }

        private void ChangeSerialPortSettingToShutDown()
        {
            // If the configuration has no serial port object, nothing is changed; otherwise
            // ComDriverId is set to 0.
            var serialPortObj = DataMgr.ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_SerialPortObj) as ICIPObject;
            if (serialPortObj != null)
            {
                CIPUtil.SetCIPObjectValue(serialPortObj, SerialPortFullNames.ComDriverId, 0);
            }
        }

        /// <summary>
        /// Always throws. For example, slotIndex 5 with four slots reports "The slotIndex 5 is over
        /// the count 4 of slots".
        /// </summary>
        private void ThrowExceptionOfSlotIndexOverflow(int slotIndex)
        {
            var msg = string.Format("The slotIndex {0} is over the count {1} of slots", slotIndex, pluginViewCreators_.Count);
            Logger.Error(msg);
            throw new Exception(msg);
        }
        #endregion

        /// <summary>
        /// An unknown index throws, and an empty slot returns null instead of a control.
        /// </summary>
        public object GetPluginControl(int slotIndex)
        {
            if (!pluginViewCreators_.ContainsKey(slotIndex))
            {
                ThrowExceptionOfSlotIndexOverflow(slotIndex);
            }
            if (pluginViewCreators_[slotIndex] == null)
            {
                return null;
            }
            return pluginViewCreators_[slotIndex].GetControl();
        }

        public event EventHandler<PluginEventArgs> PluginViewChanged;

        /// <summary>
        /// Any exception is logged and swallowed, so Cleanup never throws to its caller. Setting
        /// the dictionary to null makes a later call skip the creator loop.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                if (DataMgr.ActiveDeviceConfiguration != null)
                {
                    DataMgr.ActiveDeviceConfiguration.ConfigurationChanged -= OnConfigurationChanged;
                }

                if (ModuleMgr.ActiveConfig != null)
                {
                    ModuleMgr.ActiveConfig.ModuleAddedEvent -= OnAddPluginView;
                    ModuleMgr.ActiveConfig.ModuleRemovedEvent -= OnRemovePluginView;
                }

                if (OnlineSession != null)
                {
                    OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                }
                
                if (pluginViewCreators_ != null)
                {
                    foreach (var p in pluginViewCreators_)
                    {
                        if (p.Value != null)
                        {
                            p.Value.Clear();
                        }
                    }

                    pluginViewCreators_.Clear();
                    pluginViewCreators_ = null;
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Disposing of {0}, exception {1}.", GetType().Name, e.Message);
            }
        }

        public void Dispose()
        {
            // The flag stops a second Dispose from running Cleanup again, and SuppressFinalize
            // keeps the finalizer from repeating it.
            if (!disposed)
            {
                Cleanup();
            }

            disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs Cleanup only when Dispose was never called, because Dispose suppresses
        /// finalization.
        /// </summary>
        ~PluginViewsFactory()
        {
            Cleanup();
        }
        private bool disposed = false;
    }
}
