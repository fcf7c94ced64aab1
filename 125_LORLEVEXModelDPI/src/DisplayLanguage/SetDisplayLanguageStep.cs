/*
 * Singleton initialization step that, when the module's data already holds the display-language
 * object, sets that object's current language to the best one it reports.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DisplayLanguage
{
    public class SetDisplayLanguageStep : IInitializeModule
    {
        public static SetDisplayLanguageStep Instance => s_Instance;

        private static readonly SetDisplayLanguageStep s_Instance = new SetDisplayLanguageStep();
        private SetDisplayLanguageStep()
        { }

        public void Initialize(IModule module, TaskToken token)
        {
             if (module.Data.TryGetValue_NoInitialize(out IDpiDisplayLanguageClass displayLanguageClass))
            {
                // Passing NextAvailable_Invalid skips the desired-language check, so the choice
                // falls to UI culture, device language, English or the first available language.
                displayLanguageClass.CurrentLanguage = displayLanguageClass.GetBestLanguage(StdDrive.StdDriveLanguage.NextAvailable_Invalid);
            }
        }
    }
}
