namespace TORLELIX.DeviceConfiguration
{
    /// <summary>
    /// Codes returned by GSRDeviceConfiguration.CheckCompatibility, as the state manager's identity
    /// check reads them: 0 compatible, 2 unknown (new) device, 3 catalog mismatch, 4 revision mismatch.
    /// </summary>
    public enum DeviceNotCompatible
    {
        Compatible = 0,
        OfflineDeviceNotCompatible = 2,
        DeviceNotCompatible = 3,
        WorkingConfigNeedsConversion = 4,
    }
}
