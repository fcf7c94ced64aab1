namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The state of a download session.
    /// </summary>
    public enum AcfDownloadStatus
    {
        Standby,
        Downloading,
        Completed,
        Cancelled,
        Failed,
    }
}
