/*
 * A single shared initialization step that looks up a module's device language data and, when it
 * is found, calls its PreInitialize.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceLanguage;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class PreInitDeviceLanguageStep : IInitializeModule
    {
        private static readonly PreInitDeviceLanguageStep s_Instance
            = new PreInitDeviceLanguageStep();

        public static PreInitDeviceLanguageStep Instance
        {
            get { return s_Instance; }
        }

        private PreInitDeviceLanguageStep()
        {

        }

        #region IInitializeModule Members

        public void Initialize(IModule module, TaskToken token)
        {
            IDpiDeviceLanguageClass deviceLanguage;
            // The cast requires the found object to be a DpiDeviceLanguageClass. Any other
            // implementation throws InvalidCastException.
            if (module.Data.TryGetValue_NoInitialize(out deviceLanguage))
            {
                ((DpiDeviceLanguageClass)deviceLanguage).PreInitialize(token);
            }
        }

        #endregion
    }
}
