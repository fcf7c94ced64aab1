/*
 * Reads and writes the download source code setting as a get and setup pair that share one
 * settings interface.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    public interface IGeneralConfigurationManager
    {
        IDownloadSourceCodeSettings GetDownloadSourceCodeSetting();

        void SetupDownloadSourceCodeSetting(IDownloadSourceCodeSettings settings);
    } // interface IGeneralConfigurationManager
}
