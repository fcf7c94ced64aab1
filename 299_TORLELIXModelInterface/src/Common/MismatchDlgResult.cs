namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Choice the user makes when the project and the device configuration do not match.
    /// </summary>
    public enum MismatchDlgResult
    {
        Download,
        Upload,
        Cancel
    }
}
