namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    /// <summary>
    /// Implicit numbering; new members belong at the end to keep existing values.
    /// </summary>
    public enum PVcPanelDevicesEventType
    {
        PannelDeviceNameChanged,
        PannelDeviceDeleted,
        TrendFileLocationChanged  // when trend file location changed, we need to update the XBuilder of the trend device
    }
}
