namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// SettingsService Private Interface.
    /// </summary>
    public interface ISettingsServicePrivate
    {
        /// <summary>
        /// Fire Comm Protocol changed Event.
        /// </summary>
        void FireCommProtocolChangedEvent();
    }
}
