/*
 * Opens a help document from a language-specific folder under the application's startup directory,
 * with the language number taken from the registry. It returns true if the process started, and
 * false after logging the path if anything threw.
 */
using Ccw.Simulator.Interface;
using System.Diagnostics;
using System.Windows.Forms;

namespace Ccw.Simulator
{
    public class HelpManager : IHelpManager
    {
        private static readonly SimulatorLogger Logger = SimulatorLogger.GetLogger(typeof(HelpManager));
        public bool ShowHelpDoc(string fileName)
        {
            string path = Application.StartupPath;
            RegistryManager registryManager = new RegistryManager();
            int language = registryManager.GetLanguage();
            // For example, startup path C:\App, language 1033 and file a.chm give
            // C:\App\Help\1033\a.chm.
            fileName = string.Format("{0}\\{1}\\{2}\\{3}", path, "Help", language, fileName);
            try
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = fileName;
                    process.Start();
                }
                return true;
            }
            catch
            {
                Logger.Error("Fail to show help: " + fileName);
            }
            return false;
        }
    }
}
