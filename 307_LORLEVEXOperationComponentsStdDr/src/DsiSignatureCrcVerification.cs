/*
 * Decides whether an offline module and an online module hold the same configuration, by comparing
 * values read from each side's DSI device info. Match prefers the ADC configuration signature when
 * both modules support it, and falls back to the NVS CRC otherwise. Both paths read the offline
 * value first, report progress 0.5, then read the online value and report 1.0. A false result
 * means the modules could not be shown to match: the value is unsupported, differs, is marked
 * invalid on the offline side, or is an empty signature.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiSignatureCrcVerification : ISignatureCrcVerification
    {
        public InitResult InitializeResult
        {
            get;
            private set;
        } = InitResult.GetUnstartedResult();

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            // The workflow configuration is not used, so initialization always ends in success.
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public bool Match(TaskToken token, IModule offlineModule, IModule onlineModule)
        {
            // Signature comparison needs support on both modules; if either one lacks it, the CRC
            // path decides.
            if (SignatureSupported(offlineModule, onlineModule))
            {
                return VerifySignatureMatch(token, offlineModule, onlineModule);
            }

            return VerifyCrcMatch(token, offlineModule, onlineModule);
        }

        private static bool VerifyCrcMatch(TaskToken token, IModule offlineModule, IModule onlineModule)
        {
            var offlineDeviceInfo = GetDsiDeviceInfo(offlineModule);
            var onlineDeviceInfo = GetDsiDeviceInfo(onlineModule);

            return DsiVerifyNvsCrcMatch(token, offlineDeviceInfo, onlineDeviceInfo);
        }

        private static bool DsiVerifyNvsCrcMatch(
            TaskToken token,
            IDsiDeviceInfoClass offlineDeviceInfo,
            IDsiDeviceInfoClass onlineDeviceInfo)
        {
            // If either side lacks NVS CRC support, nothing is read, progress jumps straight to
            // 1.0 and the modules count as not matching.
            if (!offlineDeviceInfo.NVSCRC.IsSupported || !onlineDeviceInfo.NVSCRC.IsSupported)
            {
                token.Progress.Report(1.0);
                return false;
            }

            // Both reads pass the same token, so progress moves from 0.5 to 1.0 across the two
            // reads.
            offlineDeviceInfo.NVSCRC.ReadRetry(token, false);
            token.Progress.Report(0.5);
            onlineDeviceInfo.NVSCRC.ReadRetry(token, false);
            token.Progress.Report(1.0);

            // Verify that the offline (editor device) CRC match or that the NVS CRC is invalid
            if (offlineDeviceInfo.NVSCRC.Data.Value.Value != onlineDeviceInfo.NVSCRC.Data.Value.Value ||
                !offlineDeviceInfo.NVSCRC.Data.Value.IsValid)
            {
                // Equal CRC values still fail when the offline value is flagged invalid; the
                // online validity flag is not checked.
                return false;
            }

            return true;
        }

        private static bool VerifySignatureMatch(TaskToken token, IModule offlineModule, IModule onlineModule)
        {
            var offlineDeviceInfo = GetDsiDeviceInfo(offlineModule);
            var onlineDeviceInfo = GetDsiDeviceInfo(onlineModule);

            return DsiVerifySignatureMatch(token, offlineDeviceInfo, onlineDeviceInfo);
        }

        private static bool DsiVerifySignatureMatch(
            TaskToken token,
            IDsiDeviceInfoClass offlineDeviceInfo,
            IDsiDeviceInfoClass onlineDeviceInfo)
        {
            // There is no support check here because Match only takes this path after
            // SignatureSupported has returned true.
            offlineDeviceInfo.AdcConfigSignature.ReadRetry(token, false);
            token.Progress.Report(0.5);
            onlineDeviceInfo.AdcConfigSignature.ReadRetry(token, false);
            token.Progress.Report(1.0);

            // Verify that the offline (editor device) configuration signatures match or check for indicator of an invalid signature
            if (offlineDeviceInfo.AdcConfigSignature.Data.Value.Value != onlineDeviceInfo.AdcConfigSignature.Data.Value.Value
                || !offlineDeviceInfo.AdcConfigSignature.Data.Value.IsValid
                || offlineDeviceInfo.AdcConfigSignature.Data.Value.Value.Equals(System.Guid.Empty)
                || onlineDeviceInfo.AdcConfigSignature.Data.Value.Value.Equals(System.Guid.Empty))
            {
                // An empty Guid on either side counts as no signature, so two empty signatures are
                // not treated as a match.
                return false;
            }

            return true;
        }

        private static IDsiDeviceInfoClass GetDsiDeviceInfo(IModule module)
        {
            // The DSI device info is reached through the DPI extensions class held in the module's
            // data.
            return module.Data.GetValue<Model.DSI.DpiExtensions.IDsiDpiExtensionsClass>().DeviceInfo;
        }

        private static bool SignatureSupported(IModule offlineModule, IModule onlineModule)
        {
            // Device info is fetched again for each module, because this check runs before the
            // verify methods fetch it themselves.
            return GetDsiDeviceInfo(offlineModule).AdcConfigSignature.IsSupported && GetDsiDeviceInfo(onlineModule).AdcConfigSignature.IsSupported;
        }
    }
}
