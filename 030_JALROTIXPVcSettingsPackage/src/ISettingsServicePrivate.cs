namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// SettingsService Private Interface.
    /// </summary>
    public partial interface ISettingsServicePrivate
    {
        /// <summary>
        /// Fire Comm Protocol changed Event.
        /// </summary>
        void FireCommProtocolChangedEvent();
    }
}
