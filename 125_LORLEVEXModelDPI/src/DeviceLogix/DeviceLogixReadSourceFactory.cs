/*
 * Supplies the DeviceLogix manager with read/write adapters for HLP data, logic enable status and
 * configuration properties.
 */
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Implements IDpiDeviceLogixReadSourceFactory to satisfy abstract method dependencies in
    /// DpiDeviceLogixClass.</summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    class DeviceLogixReadSourceFactory : IDpiDeviceLogixReadSourceFactory
    {
        /// <summary>
        /// Each call builds a new adapter bound to the given owner and plugin; nothing is cached,
        /// so every call returns a distinct instance.
        /// </summary>
        public IWritable<ReadOnlyList<byte>> GetHlpReaderWriter(IDpiDeviceLogixHlpData owner, DeviceLogixPlugin plugin)
        {
            return new HlpDataAdapter(owner, plugin);
        }

        public IWritable<LogicEnabledStatus> GetLogicEnableReaderWriter(IDpiDeviceLogixLogicEnable owner, DeviceLogixPlugin plugin)
        {
            return new LogicEnableAdapter(owner, plugin);
        }

        public IWritable<ConfigProperties> GetConfigPropertiesReaderWriter(
            IDpiDeviceLogixConfigProperties owner,
            DeviceLogixPlugin plugin)
        {
            return new ConfigPropertiesAdapter(owner, plugin);
        }
    }
}
