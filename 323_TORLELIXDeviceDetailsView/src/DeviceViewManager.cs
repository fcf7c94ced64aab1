/*
 * Keeps one view factory per device id, creating it when the data manager raises DeviceAdded and
 * cleaning it up and removing it on DeviceDeleted. Both handlers take the id from the data
 * manager's ActiveDeviceId at the moment the event fires, not from the event arguments.
 * ActiveDeviceViewFactory looks up the factory for the current active id. Cleanup tears down every
 * factory and drops the dictionary, which the DeviceViewFactories getter recreates empty on its
 * next use.
 */
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using System;
using System.Collections.Generic;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Manager for IView instances
    /// </summary>
    public class DeviceViewManager : IDeviceViewManager
    {
        /// <summary>
        /// Backing field of Logger property.
        /// </summary>
        private static GSRLogger logger_;
        
        /// <summary>
        /// The data manager service must already be registered when this runs, since the
        /// subscriptions go through it.
        /// </summary>
        public DeviceViewManager()
        {
            DataMgr.DeviceAdded += new EventHandler<EventArgs>(OnDeviceAdded);
            DataMgr.DeviceDeleted += new EventHandler<EventArgs>(OnDeviceDeleted);
        }

        #region Public Properties

        public IDeviceViewFactory ActiveDeviceViewFactory
        {
            get
            {
                // Returns null when no factory is stored for the active id, for example before any
                // DeviceAdded or after that device was deleted.
                if (DeviceViewFactories.ContainsKey(DataMgr.ActiveDeviceId))
                {
                    return DeviceViewFactories[DataMgr.ActiveDeviceId];
                }
                return null;
            }
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the Logger for this class.
        /// </summary>
        protected static GSRLogger Logger
        {
            get
            {
                return logger_ ?? (logger_ = GSRLogger.GetLogger(
                            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion

        #region Inheriatance Methods

        public void Cleanup()
        {
            // Tests the backing field rather than the property, so an empty dictionary is not
            // created just to be torn down again.
            if (deviceViewFactories_ != null)
            {

                foreach (KeyValuePair<string, IDeviceViewFactory> kvp in DeviceViewFactories)
                {
                    if (kvp.Value != null)
                    {
                        kvp.Value.Cleanup();
                    }
                }
                // Later access through DeviceViewFactories starts again with a new, empty
                // dictionary.
                deviceViewFactories_ = null;
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// All ConfigurationViewFactories
        /// </summary>
        private Dictionary<string, IDeviceViewFactory> DeviceViewFactories
        {
            get
            {
                // Created lazily on first access.
                if (deviceViewFactories_ == null)
                {
                    deviceViewFactories_ = new Dictionary<string, IDeviceViewFactory>();
                }
                return deviceViewFactories_;
            }
        }

        private IDeviceDataManager DataMgr { get { return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager); } }
        private IModuleExtensionManager ModuleMgr { get { return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager); } }

        #endregion

        #region Private Methods

        private void CreateViewFactory(string deviceId)
        {
            // A second DeviceAdded while the same id is active logs an error and throws out of the
            // event handler instead of replacing the existing factory.
            if (!DeviceViewFactories.ContainsKey(deviceId))
            {
                DeviceViewFactories.Add(deviceId, new ConfigViewsFactory());
            }
            else
            {
                string errInfo = string.Format("There already exist a {0} view factory", deviceId);
                Logger.Error(errInfo);
                throw new Exception(errInfo);
            }
        }

        private void DestroyViewFactory(string deviceId)
        {
            // A blank or unknown id is only logged at Info level, unlike a duplicate creation,
            // which throws.
            if (!String.IsNullOrWhiteSpace(deviceId) && DeviceViewFactories.ContainsKey(deviceId))
            {
                // The factory is cleaned up before removal so its view creators and monitor task
                // manager are released.
                DeviceViewFactories[deviceId].Cleanup();
                DeviceViewFactories.Remove(deviceId);
            }
            else
            {
                string errInfo = string.Format("The device of identity {0} doesn't exist!", deviceId);
                Logger.Info(errInfo);
            }
        }

        #endregion Private Methods

        #region Member Variables

        private Dictionary<string, IDeviceViewFactory> deviceViewFactories_;

        #endregion Member Variables

        #region EVENTS

        /// <summary>
        /// Create a ConfigurationViewFactory for DeviceConfiguration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceAdded(object sender, EventArgs e) {
            // The id is whichever device is active when the event fires.
            CreateViewFactory(DataMgr.ActiveDeviceId);
        }

        /// <summary>
        /// Destory the specified ConfigurationViewFactory for DeviceConfiguration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceDeleted(object sender, EventArgs e) {
            // Deletes the factory of the device that is active when the event fires.
            DestroyViewFactory(DataMgr.ActiveDeviceId);
        }
        #endregion EVENTS
    }
}
