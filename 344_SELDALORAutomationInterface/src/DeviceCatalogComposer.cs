using System.Collections;
using System.Linq;
using System.Reflection;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.AutomationInterface.Logger;
using System;
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface
{
    using SELDALOR.AutomationInterface.Types.DeviceInfo;

    /// <summary>
    /// Wrapper interface to load device types from device catalog provider
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    internal class DeviceCatalogComposer : IDeviceCatalogProvider
    {
        /// <summary>
        /// Built once at construction, so catalogs added to providers later are not seen.
        /// </summary>
        private readonly IEnumerable<IDeviceData> _allComponentsCatalog;
        private static IAILogger _logger;
        #region Implementation of IDeviceCatalogProvider

        /// <summary>
        /// retrieve catalog of various types of available device
        /// </summary>
        /// <typeparam name="T">filter catalog of this type only</typeparam>
        /// <returns>list of available devices</returns>
        public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
        {
            // OfType filters by runtime type. An IDeviceData that does not implement T is left out
            // rather than causing an error.
            return _allComponentsCatalog.OfType<T>();
        }
        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="DeviceCatalogComposer"/> class from being created.
        /// </summary>
        private DeviceCatalogComposer()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceCatalogComposer"/> class.
        /// </summary>
        /// <param name="deviceCatalogProviders">The device catalog providers.</param>
        internal DeviceCatalogComposer(IEnumerable<IDeviceCatalogProvider> deviceCatalogProviders)
            : this()
        {
            var allComponentsCatalog = new List<IDeviceData>();
            // A failing provider is logged and skipped, so the composed catalog holds whatever the
            // other providers returned. A null provider collection throws here.
            foreach (var catalogProvider in deviceCatalogProviders)
            {
                try
                {
                    allComponentsCatalog.AddRange(
                        catalogProvider.GetDeviceDetailsOfType<IDeviceData>());
                }
                catch (Exception exception)
                {
                    Logger.Error(exception.Message +
                                              Environment.NewLine + "Stack Trace:" + exception.StackTrace);
                }
            }
            _allComponentsCatalog = allComponentsCatalog;
        }

        private static IAILogger Logger
        {
            get { return _logger ?? (_logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
    }
}
