/*
 * Creates the reader-writers for the three writable DeviceLogix values. Each method takes its
 * owning value and a DeviceLogixPlugin, and the source is built against that plugin.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  /// <summary>
  /// Consumer interface
  /// </summary>
  public interface IDpiDeviceLogixReadSourceFactory
  {
    IWritable<ReadOnlyList<byte>> GetHlpReaderWriter(IDpiDeviceLogixHlpData owner, DeviceLogixPlugin plugin);

    IWritable<LogicEnabledStatus> GetLogicEnableReaderWriter(IDpiDeviceLogixLogicEnable owner, DeviceLogixPlugin plugin);

    IWritable<ConfigProperties> GetConfigPropertiesReaderWriter(IDpiDeviceLogixConfigProperties owner, DeviceLogixPlugin plugin);
  }
}
