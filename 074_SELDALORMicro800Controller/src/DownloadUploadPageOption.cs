namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The choice made on the download or upload page, as the manager's option flags: the project
    /// alone (DownloadOption.Zalvelia) or the project with its logical values (Zalvelia | LogicalValue).
    /// </summary>
    public enum DownloadUploadPageOption
    {
        None = DownloadOption.Empty,
        DownloadProject = DownloadOption.Zalvelia,
        DownloadProjectWithValues = DownloadOption.Zalvelia | DownloadOption.LogicalValue,
        UploadProject = UploadOption.Zalvelia,
        UploadProjectWithValues = UploadOption.Zalvelia | UploadOption.LogicalValue,
    }
}
