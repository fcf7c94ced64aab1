/*
 * Provides a single shared init step that pre-initializes a module's DSI device info, but only
 * when the module already holds one.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class PreInitDeviceInfoStep : IInitializeModule
    {
        #region Static Variables

        /// <summary>
        /// The instance has no fields, so one shared object serves every module.
        /// </summary>
        private static readonly PreInitDeviceInfoStep s_Instance = new PreInitDeviceInfoStep();

        #endregion

        #region Public Static Properties

        public static PreInitDeviceInfoStep Instance
        {
            get { return s_Instance; }
        }

        #endregion

        // ctor() is private to prevent multiple instances
        private PreInitDeviceInfoStep()
        {
        }

        #region IInitializeModule Members

        public void Initialize(IModule module, TaskToken token)
        {
            // only initialize if one exists
            IDsiDeviceInfoClass devInfo;
            // The _NoInitialize lookup is used so that a module without device info is skipped.
            // Any device info found is cast to DsiDeviceInfoClass before PreInitialize is called.
            if (module.Data.TryGetValue_NoInitialize<IDsiDeviceInfoClass>(out devInfo))
            {
                ((DsiDeviceInfoClass)devInfo).PreInitialize(token);
            }
        }

        #endregion

    }
}
