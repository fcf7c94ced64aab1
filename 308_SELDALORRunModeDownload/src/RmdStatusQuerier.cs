/*
 * Answers questions about RMC state by combining the shared RmdModeManager mode, the
 * RmdOperationMonitor flags, the edition and device checks from RmdUtilities, and the activity of
 * the connected Micro800 controller. The availability checks build on one another: IsRmcSupported
 * feeds IsRmcUiEnabled, which in turn gates test logic, accept and cancel.
 */
using SELDALOR.CCWCommsExceptions;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    /// <summary>
    /// Represents component to encapsulate status querying capablities for RmdMode
    /// </summary>
    internal class RmdStatusQuerier : IRmdStatusQuerier
    {

        /// <summary>
        /// The two singletons are shared, but _deviceInfo is fetched once per instance. A querier
        /// kept across a device change still reads the old device.
        /// </summary>
        IRmdModeManager _rmdModeMgr = RmdModeManager.Instance;
        IRmdOperationMonitor _rmdOperationMonitor = RmdOperationMonitor.Instance;
        IDeviceInfo _deviceInfo = RmdUtilities.GetDeviceInfo();

        public RmdMode GetCurrentMode()
        {
            return _rmdModeMgr.GetMode();
        }

        public bool IsDeveloperEdition()
        {
            return RmdUtilities.IsDeveloperEdition;
        }

        public bool IsInRmd()
        {
            // InTestEdit also counts as being in RMD, so this returns true in both modes.
            return GetCurrentMode() == RmdMode.InRmd || GetCurrentMode() == RmdMode.InTestEdit;
        }

        public bool IsRmcSupported()
        {
            if (!RmdUtilities.IsDeveloperEdition)
            {
                return false;
            }
            if (!RmdUtilities.IsRmdFeatureExistingInDevice(_deviceInfo))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order and stop at the first false one: support, Micro800 context, device
        /// data ready, then no build, download or upload in progress, online, and not changing
        /// online.
        /// </summary>
        public bool IsRmcUiEnabled()
        {
            if (!IsRmcSupported())
            {
                return false;
            }

            if (!Micro800Controller.ConnectedController.Instance.IsMicro800Context())
            {
                return false;
            }

            if (_deviceInfo.CurrentDeviceInfoState != DeviceInfoState.DataReady)
            {
                return false;
            }

            if (Micro800Controller.ConnectedController.Instance.Building)
            {
                return false;
            }

            if (Micro800Controller.ConnectedController.Instance.Downloading)
            {
                return false;
            }

            if (Micro800Controller.ConnectedController.Instance.Uploading)
            {
                return false;
            }

            if (!Micro800Controller.ConnectedController.Instance.IsOnline)
            {
                return false;
            }

            if (Micro800Controller.ConnectedController.Instance.OnlineChanging)
            {
                return false;
            }

            return true;
        }

        public bool IsOnline()
        {
            return RmdUtilities.IsOnline();
        }

        public bool IsRmcAvailable()
        {
            return RmdUtilities.IsRmcAvailable();
        }

        public bool IsTestLogicAvailable()
        {
            // True only in RMC with the UI enabled and something to test: out-of-date compilation
            // or either cached change flag. For example, InRmd with the UI enabled, compilation up
            // to date and both flags false gives false.
            return ((IsInRmd() && IsRmcUiEnabled() && (!RmdUtilities.IsCompilationUpToDate() || RmdOperationMonitor.Instance.HasUntestChangesInRmc || RmdOperationMonitor.Instance.HasUncommittedChangesInRmc)));
        }

        public bool IsAcceptAvailable()
        {
            return IsInTestLogic() && IsRmcUiEnabled();
        }

        public bool IsCancelAvailable()
        {
            // Because && binds tighter than ||, this reads as: UI enabled and (in RMD with test
            // logic available, or in test logic).
            return IsRmcUiEnabled() && (IsInRmd() && IsTestLogicAvailable() || IsInTestLogic());
        }

        public bool IsInTestLogic()
        {
            return GetCurrentMode() == RmdMode.InTestEdit;
        }

        public bool IsExecuteUploadDownloadByEnterRmc()
        {
            return _rmdOperationMonitor.IsExecuteUploadDownlodByEnterRmc;
        }

        public bool IsExecutingZalveliaAcceptCancel()
        {
            return _rmdOperationMonitor.IsExecutingZalveliaAcceptCancel;
        }
    }
}
