namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// defines the various PVc Communication Setting's Events.
    /// </summary>
    public enum PVcCommSettingEventType
    {
        /// <summary>
        /// this event notifies about the changes of the communication protocol,
        /// </summary>
        CommProtocolChangedEvent = 0
    }
}
