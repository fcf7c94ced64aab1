/*
 * Keeps one plugin configuration and one plugin view factory per device, keyed by the device ID
 * that is active when the device data manager raises its events. The constructor subscribes to
 * DeviceAdded and DeviceDeleted. Each add creates both entries for the active device, and each
 * delete tears them down for the device that is active at that moment. ActiveConfig and
 * ActiveFactory look up the entries for the current active device and return null when there is no
 * active device or no entry for it. CleanUp only drops both dictionaries, and they are recreated
 * empty on the next access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleExtensionManager.
    /// </summary>
    public class ModuleExtensionManager : IModuleExtensionManager
    {
        /// <summary>
        /// Backing field for Logger, filled on first use and then shared by all instances.
        /// </summary>
        private static GSRLogger logger_;
        
        /// <summary>
        /// Both maps are keyed by device ID and are reached through the lazy properties below.
        /// CleanUp resets them to null, so code that reads these fields directly must allow for
        /// null.
        /// </summary>
        private Dictionary<string, IPluginConfiguration> pluginConfigs_;
        private Dictionary<string, IPluginViewFactory> pluginViewFactories_;
        
        /// <summary>
        /// Looks up the logger once, using the type that declares this getter, and returns the
        /// cached instance after that.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                if (null == logger_)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleExtensionManager"/> class.
        /// </summary>
        public ModuleExtensionManager()
        {
            // Subscribing here means every manager instance reacts to device add and delete events
            // from the moment it is constructed.
            DataMgr.DeviceAdded += DataMgr_DeviceAdded;
            DataMgr.DeviceDeleted += DataMgr_DeviceRemoved;
        }

        /// <summary>
        /// Recreates an empty map on first access after construction or after CleanUp.
        /// </summary>
        private Dictionary<string, IPluginConfiguration> PluginConfigs
        {
            get
            {
                if (null == pluginConfigs_)
                {
                    pluginConfigs_ = new Dictionary<string, IPluginConfiguration>();
                }

                return pluginConfigs_;
            }
        }

        /// <summary>
        /// Resolves the device data manager from the service provider on each access, so the result
        /// is not cached.
        /// </summary>
        private IDeviceDataManager DataMgr { get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; } }

        private Dictionary<string, IPluginViewFactory> PluginViewFactories
        {
            get
            {
                if (null == pluginViewFactories_)
                {
                    pluginViewFactories_ = new Dictionary<string, IPluginViewFactory>();
                }
                return pluginViewFactories_;
            }
        }

        /// <summary>
        /// Gets the plugin configuration.
        /// </summary>
        /// <returns>IPluginConfiguration.</returns>
        public IPluginConfiguration ActiveConfig
        {
            get
            {
                // Returns null when there is no active device ID or when no configuration was
                // created for it, for example before the first DeviceAdded event.
                return DataMgr.ActiveDeviceId != null &&
                    PluginConfigs.ContainsKey(DataMgr.ActiveDeviceId) ? PluginConfigs[DataMgr.ActiveDeviceId] : null;
            }
        }

        /// <summary>
        /// Gets the active factory.
        /// </summary>
        /// <value>The active factory.</value>
        public IPluginViewFactory ActiveFactory
        {
            get
            {
                return DataMgr.ActiveDeviceId != null &&
                       PluginViewFactories.ContainsKey(DataMgr.ActiveDeviceId) ? PluginViewFactories[DataMgr.ActiveDeviceId] : null;
            }
        }

        private IPluginConfiguration CreatePluginConfig()
        {
            // A second creation for the same device ID throws, so each device gets at most one
            // configuration.
            if (PluginConfigs.ContainsKey(DataMgr.ActiveDeviceId))
            {
                throw new Exception(string.Format("Plugin config of device {0} has already been created.", DataMgr.ActiveDeviceId));
            }

            var pluginConfig = new PluginConfiguration();
            
            // The entry is stored before the handler is attached, so the configuration can already
            // be found through ActiveConfig.
            PluginConfigs.Add(DataMgr.ActiveDeviceId, pluginConfig);

            if (DataMgr != null)
            {
                // Hooks the configuration's loader to the active device configuration so that each
                // ConfigurationChanged event reloads it. CleanUpPluginConfiguration detaches this
                // handler again.
                DataMgr.ActiveDeviceConfiguration.ConfigurationChanged += pluginConfig.LoadPluginConfguration;
            }

            return pluginConfig;
        }

        private void CreatePluginViewFactory()
        {
            // As with configurations, a duplicate device ID is logged and throws instead of
            // replacing the existing factory.
            if (!PluginViewFactories.ContainsKey(DataMgr.ActiveDeviceId))
            {
                PluginViewFactories.Add(DataMgr.ActiveDeviceId, new PluginViewsFactory());
            }
            else
            {
                var message = string.Format("There already exist a plugin {0} view factory", DataMgr.ActiveDeviceId);
                Logger.Error(message);
                throw new Exception(message);
            }
        }

        private void DataMgr_DeviceAdded(object sender, EventArgs e)
        {
            // The configuration is created first. If it already exists, the exception stops the
            // handler before a view factory is created.
            CreatePluginConfig();

            CreatePluginViewFactory();
        }

        private void DataMgr_DeviceRemoved(object sender, EventArgs e)
        {
            // Uses the active device ID at the time of the event, not the event arguments. The
            // view factory is cleaned up before the configuration.
            CleanUpViewFactory(DataMgr.ActiveDeviceId);

            CleanUpPluginConfiguration(DataMgr.ActiveDeviceId);
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public void CleanUp()
        {
            // Only drops the references. Handlers attached in CreatePluginConfig stay attached,
            // and the factories' Cleanup is not called here.
            pluginConfigs_ = null;
            pluginViewFactories_ = null;
        }

        private void CleanUpPluginConfiguration(string deviceId)
        {
            // The raw-field null check avoids creating an empty map just to find it empty. The
            // handler can only be detached while an active device configuration exists.
            if (DataMgr != null && DataMgr.ActiveDeviceConfiguration != null && pluginConfigs_ != null && PluginConfigs.ContainsKey(deviceId))
            {
                if (pluginConfigs_[deviceId] != null)
                {
                    var pluginConfig = pluginConfigs_[deviceId] as PluginConfiguration;
                    if (pluginConfig != null)
                    {
                        // Detaching needs the concrete PluginConfiguration, because
                        // LoadPluginConfguration belongs to it. Other implementations are only
                        // removed from the map.
                        DataMgr.ActiveDeviceConfiguration.ConfigurationChanged -= pluginConfig.LoadPluginConfguration;
                    }
                }

                // The entry is removed even when its value is null.
                pluginConfigs_.Remove(deviceId);
            }
        }

        private void CleanUpViewFactory(string deviceId)
        {
            // Does nothing if the map was never created or was cleared by CleanUp, or if no
            // factory exists for this device.
            if (pluginViewFactories_ != null && pluginViewFactories_.ContainsKey(deviceId))
            {
                if (pluginViewFactories_[deviceId] != null)
                {
                    // Lets the factory release its views before it is removed from the map.
                    pluginViewFactories_[deviceId].Cleanup();
                }

                pluginViewFactories_.Remove(deviceId);
            }
        }

        /// <summary>
        /// Gets the modules.
        /// </summary>
        /// <returns></returns>
        public static List<IModule> GetModules()
        {
            // Delegates to ModuleParser, which reads the embedded profiles every time it is
            // called, so the result is not cached.
            return ModuleParser.GetModules();
        }
    }
}
