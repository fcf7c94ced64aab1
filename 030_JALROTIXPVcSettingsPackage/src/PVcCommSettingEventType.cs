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
        CommProtocolChangedEvent = 0,

        /// <summary>
        /// The same event under the name the settings view models and the alarm editor use.
        /// </summary>
        ProtocolChanged = CommProtocolChangedEvent
    }
}
