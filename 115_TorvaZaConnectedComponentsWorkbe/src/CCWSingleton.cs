using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWSingletons
{
    /// <summary>
    /// CCW Singleton.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Singleton class, cannot dispose")]
    public class CCWSingleton
    {
        #region Constructor / singleton / Provide bridging services
        /// <summary>
        /// Keys are the Provider_ constants below. Values are stored untyped and cast by the Get
        /// helpers.
        /// </summary>
        private Dictionary<string, Object> providers_ = new Dictionary<string, object>();

        /// <summary>
        /// The default lock policy is no recursion.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim lock_ = new System.Threading.ReaderWriterLockSlim();

        static CCWSingleton()
        {
            // Runs once per AppDomain, before the first access to Instance or any static field.
            Instance = new CCWSingleton();
        }

        private CCWSingleton()
        {
            this.IsCrcExportMode = false;
        }

        /// <summary>
        /// Get service provider for key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Object.</returns>
        public object GetServiceProvider(string key)
        {
            object ret = null;
            this.lock_.EnterReadLock();
            // An unknown key gives null, which the typed getters below pass on as null.
            if (this.providers_.ContainsKey(key))
            {
                ret = this.providers_[key];
            }
            this.lock_.ExitReadLock();
            return ret;
        }

        /// <summary>
        /// Add provider for key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="provider">Provider.</param>
        public void AddServiceProvider(string key, object provider)
        {
            this.lock_.EnterWriteLock();
            // Re-adding a key replaces the previous provider, and the last registration wins.
            if (this.providers_.ContainsKey(key))
            {
                this.providers_.Remove(key);
            }

            this.providers_[key] = provider;
            this.lock_.ExitWriteLock();
        }


        #region Singleton
        /// <summary>
        /// Gets the singleton instance of CCWSingleton.
        /// </summary>
        /// <value>The singleton instance of CCWSingleton.</value>
        public static CCWSingleton Instance { get; private set; }

        #endregion
        #endregion

        /// <summary>
        /// ModuleKeeper key.
        /// </summary>
        public static readonly string Provider_IOModuleKeeper = "IOModuleKeeper";

        /// <summary>
        /// DeviceInfo key.
        /// </summary>
        public static readonly string Provider_DeviceInfo = "DeviceInfo";

        /// <summary>
        /// CCWBridgeManager key.
        /// </summary>
        public static readonly string Provider_CCWBridgeManager = "CCWBridgeManager";

        /// <summary>
        /// CCWBridgeManagerServer key.
        /// </summary>
        public static readonly string Provider_CCWBridgeManagerServer = "CCWBridgeManagerServer";

        /// <summary>
        /// Utilities key.
        /// </summary>
        public static readonly string Provider_CCWShellUtilities = "CCWShellUtilities";

        /// <summary>
        /// M800ConnectedController key
        /// </summary>
        public static readonly string Provider_Micro800ConnectedController = "Micro800ConnectedController";

        /// <summary>
        /// Gets device info provider.
        /// </summary>
        /// <returns>TorvaZa IDeviceInfo.</returns>
        public IDeviceInfo GetDeviceInfo()
        {
            // The cast throws InvalidCastException if the registered object does not implement
            // IDeviceInfo.
            return (IDeviceInfo)GetServiceProvider(CCWSingleton.Provider_DeviceInfo);
        }

        /// <summary>
        /// Gets CCW Bridge Manager.
        /// </summary>
        /// <returns>TorvaZa ICCWBridgeManager.</returns>
        public ICCWBridgeManager GetCCWBridgeManager()
        {
            // This returns null until the bridge manager has been constructed with a DTE
            // available.
            return (ICCWBridgeManager)GetServiceProvider(CCWSingleton.Provider_CCWBridgeManager);
        }

        /// <summary>
        /// Gets CCW Bridge Manager Server.
        /// </summary>
        /// <returns>TorvaZa ICCWBridgeManagerServer.</returns>
        public ICCWBridgeManagerServer GetCCWBridgeManagerServer()
        {
            return (ICCWBridgeManagerServer)GetServiceProvider(CCWSingleton.Provider_CCWBridgeManagerServer);
        }

        /// <summary>
        /// Is crc export mode.
        /// </summary>
        public bool IsCrcExportMode { get; set; }
    }
}
