namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Choice the user makes when the project and the device configuration do not match.
    /// </summary>
    public enum MismatchDlgResult
    {
        Download,
        Upload,
        Cancel,
        // The Ethernet settings dialog: take the relay's settings into the project, or write the
        // project's settings to the relay.
        UpdateFromRelay,
        SaveToRelay
    }
}
