using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Implements IDpiDeviceLogixReadSourceFactory to satisfy abstract method dependencies in
    /// DpiDeviceLogixClass</summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    class DeviceLogixOfflineAdapterFactory : IDpiDeviceLogixReadSourceFactory
    {
        // Return null if we can reconstitute this internally
        public IWritable<ConfigProperties> GetConfigPropertiesReaderWriter(
            IDpiDeviceLogixConfigProperties owner,
            DeviceLogixPlugin plugin)
        {
            return new ConfigPropertiesAdapter(owner, plugin);
        }

        // Return null if we don't have this data
        public IWritable<ReadOnlyList<byte>> GetHlpReaderWriter(IDpiDeviceLogixHlpData owner, DeviceLogixPlugin plugin)
        {
            return null;
        }

        public IWritable<LogicEnabledStatus> GetLogicEnableReaderWriter(IDpiDeviceLogixLogicEnable owner, DeviceLogixPlugin plugin)
        {
            return null;
        }
    }
}
