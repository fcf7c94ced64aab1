/*
 * Holds one read-write flag telling whether source code is downloaded.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General
{
    public interface IDownloadSourceCodeSettings
    {
        bool IsDownloadSourceCode { get; set; }
    }
}
