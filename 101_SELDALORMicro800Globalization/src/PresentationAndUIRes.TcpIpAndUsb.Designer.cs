namespace SELDALOR.Micro800.Globalization {
    public partial class PresentationAndUIRes {
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterAvaliableInstanceCaption {
            get {
                return ResourceManager.GetString("SocketCounterAvaliableInstanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterBytesReceivedCaption {
            get {
                return ResourceManager.GetString("SocketCounterBytesReceivedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterBytesSentCaption {
            get {
                return ResourceManager.GetString("SocketCounterBytesSentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterChecksumErrorsCaption {
            get {
                return ResourceManager.GetString("SocketCounterChecksumErrorsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterCreatedCaption {
            get {
                return ResourceManager.GetString("SocketCounterCreatedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterInstancesCaption {
            get {
                return ResourceManager.GetString("SocketCounterInstancesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterInstanceUsedCaption {
            get {
                return ResourceManager.GetString("SocketCounterInstanceUsedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterLableCaption {
            get {
                return ResourceManager.GetString("SocketCounterLableCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterPacketsCaption {
            get {
                return ResourceManager.GetString("SocketCounterPacketsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterPacketsRevCaption {
            get {
                return ResourceManager.GetString("SocketCounterPacketsRevCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterPacketsSentCaption {
            get {
                return ResourceManager.GetString("SocketCounterPacketsSentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterReadCaption {
            get {
                return ResourceManager.GetString("SocketCounterReadCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterSessionOpenedCaption {
            get {
                return ResourceManager.GetString("SocketCounterSessionOpenedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPClientConnectionCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPClientConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPClientOpenedCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPClientOpenedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPConnectionCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPDroppedCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPDroppedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPNotConfiguredCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPNotConfiguredCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPPacketReceivedCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPPacketReceivedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPPacketSentCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPPacketSentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPServerAcceptedCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPServerAcceptedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPServerConnectionCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPServerConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTCPSuccessCaption {
            get {
                return ResourceManager.GetString("SocketCounterTCPSuccessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterTotalAvailableCaption {
            get {
                return ResourceManager.GetString("SocketCounterTotalAvailableCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPConnectionCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPDatagramCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPDatagramCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPDroppedCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPDroppedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPPacketReceivedCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPPacketReceivedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPPacketSentCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPPacketSentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterUDPSuccessCaption {
            get {
                return ResourceManager.GetString("SocketCounterUDPSuccessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SocketCounterWriteCaption {
            get {
                return ResourceManager.GetString("SocketCounterWriteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SourceCodeNotDownloadWarningMessage {
            get {
                return ResourceManager.GetString("SourceCodeNotDownloadWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SpectrumControlCaption {
            get {
                return ResourceManager.GetString("SpectrumControlCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartClearFaultLabel {
            get {
                return ResourceManager.GetString("StartClearFaultLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartDoNotClearClearFaultLabel {
            get {
                return ResourceManager.GetString("StartDoNotClearClearFaultLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupClearFault {
            get {
                return ResourceManager.GetString("StartupClearFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupDoNotClearFault {
            get {
                return ResourceManager.GetString("StartupDoNotClearFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultFaultsGpBxCaption {
            get {
                return ResourceManager.GetString("StartupFaultFaultsGpBxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultLCDGpBxCaption {
            get {
                return ResourceManager.GetString("StartupFaultLCDGpBxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultLCDPButtonCheckBoxLabel {
            get {
                return ResourceManager.GetString("StartupFaultLCDPButtonCheckBoxLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultLoadFromMMGpBxCaption {
            get {
                return ResourceManager.GetString("StartupFaultLoadFromMMGpBxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultOverrideLabel {
            get {
                return ResourceManager.GetString("StartupFaultOverrideLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultStartupGpBxCaption {
            get {
                return ResourceManager.GetString("StartupFaultStartupGpBxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupFaultStartupOptionsCaption {
            get {
                return ResourceManager.GetString("StartupFaultStartupOptionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupLastPowerDownMode {
            get {
                return ResourceManager.GetString("StartupLastPowerDownMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupMemoryModuleCaption {
            get {
                return ResourceManager.GetString("StartupMemoryModuleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupMemoryModuleNotPresentCaption {
            get {
                return ResourceManager.GetString("StartupMemoryModuleNotPresentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupModeBehaviorLabel {
            get {
                return ResourceManager.GetString("StartupModeBehaviorLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupPowerDownModeLabel {
            get {
                return ResourceManager.GetString("StartupPowerDownModeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupRemoteRunMode {
            get {
                return ResourceManager.GetString("StartupRemoteRunMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StartupRemoteRunModeLabel {
            get {
                return ResourceManager.GetString("StartupRemoteRunModeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StepByteNumberTooltip {
            get {
                return ResourceManager.GetString("StepByteNumberTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string StopControllerLabel {
            get {
                return ResourceManager.GetString("StopControllerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SwitchToProgramModeMessage {
            get {
                return ResourceManager.GetString("SwitchToProgramModeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPApplySettingsCaption {
            get {
                return ResourceManager.GetString("TCPIPApplySettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPChangedItemsCaption {
            get {
                return ResourceManager.GetString("TCPIPChangedItemsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigChangeIPCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigChangeIPCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigCtrlEthernetIPCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigCtrlEthernetIPCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigCtrlEthernetSettingsCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigCtrlEthernetSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigCtrlIPSettingsCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigCtrlIPSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigCtrlModbusTcpCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigCtrlModbusTcpCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigCtrlPortSettingsCaption {
            get {
                return ResourceManager.GetString("TCPIPConfigCtrlPortSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigGatewayInvalid {
            get {
                return ResourceManager.GetString("TCPIPConfigGatewayInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigIPInvalid {
            get {
                return ResourceManager.GetString("TCPIPConfigIPInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConfigSubnetInvalid {
            get {
                return ResourceManager.GetString("TCPIPConfigSubnetInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPConigVerifyHeader {
            get {
                return ResourceManager.GetString("TCPIPConigVerifyHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPEnableModbusTcpServerCaption {
            get {
                return ResourceManager.GetString("TCPIPEnableModbusTcpServerCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPGatewayInvalidTooltipMessage {
            get {
                return ResourceManager.GetString("TCPIPGatewayInvalidTooltipMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPInactivityTimeoutCaption {
            get {
                return ResourceManager.GetString("TCPIPInactivityTimeoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPInactivityTimeoutInvalidRangeMessage {
            get {
                return ResourceManager.GetString("TCPIPInactivityTimeoutInvalidRangeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPInactivityTimeoutUnitSecCaption {
            get {
                return ResourceManager.GetString("TCPIPInactivityTimeoutUnitSecCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPIPInvalidTooltipMessage {
            get {
                return ResourceManager.GetString("TCPIPIPInvalidTooltipMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterApplyActionFailed {
            get {
                return ResourceManager.GetString("TCPIPPresenterApplyActionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterDHCP {
            get {
                return ResourceManager.GetString("TCPIPPresenterDHCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterGateway {
            get {
                return ResourceManager.GetString("TCPIPPresenterGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterIPAddress {
            get {
                return ResourceManager.GetString("TCPIPPresenterIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterSelectACD {
            get {
                return ResourceManager.GetString("TCPIPPresenterSelectACD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterStore {
            get {
                return ResourceManager.GetString("TCPIPPresenterStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPPresenterSubnetMask {
            get {
                return ResourceManager.GetString("TCPIPPresenterSubnetMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TCPIPsubnetInvalidTooltipMessage {
            get {
                return ResourceManager.GetString("TCPIPsubnetInvalidTooltipMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TrimPotsLowerLimitCaption {
            get {
                return ResourceManager.GetString("TrimPotsLowerLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TrimPotsTrimPotIDCaption {
            get {
                return ResourceManager.GetString("TrimPotsTrimPotIDCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TrimPotsTrimPotValueCaption {
            get {
                return ResourceManager.GetString("TrimPotsTrimPotValueCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TrimPotsUpperLimitCaption {
            get {
                return ResourceManager.GetString("TrimPotsUpperLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string TwoHundredFiftyHertz {
            get {
                return ResourceManager.GetString("TwoHundredFiftyHertz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UnableToFindRsLinxBrowser {
            get {
                return ResourceManager.GetString("UnableToFindRsLinxBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UnderflowMaskLabel {
            get {
                return ResourceManager.GetString("UnderflowMaskLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UnexpectedErrorInHscModule {
            get {
                return ResourceManager.GetString("UnexpectedErrorInHscModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UnknownBuildError {
            get {
                return ResourceManager.GetString("UnknownBuildError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpButtonTooltip {
            get {
                return ResourceManager.GetString("UpButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPConfigNumSlotsCaption {
            get {
                return ResourceManager.GetString("UPConfigNumSlotsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPConfigPluginPhysicalIDCaption {
            get {
                return ResourceManager.GetString("UPConfigPluginPhysicalIDCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPConfigPluginRevisionCaption {
            get {
                return ResourceManager.GetString("UPConfigPluginRevisionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPConfigPluginVenderIDCaption {
            get {
                return ResourceManager.GetString("UPConfigPluginVenderIDCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpConfiguration {
            get {
                return ResourceManager.GetString("UpConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpdateFirmwareAndDownloadText {
            get {
                return ResourceManager.GetString("UpdateFirmwareAndDownloadText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpGeneral {
            get {
                return ResourceManager.GetString("UpGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpgradeDowngradeFirmwareCaption {
            get {
                return ResourceManager.GetString("UpgradeDowngradeFirmwareCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UpgradeWillNotChangeSignMessage {
            get {
                return ResourceManager.GetString("UpgradeWillNotChangeSignMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Upload {
            get {
                object obj = ResourceManager.GetObject("Upload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadAction {
            get {
                return ResourceManager.GetString("UploadAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadCanceledMessage {
            get {
                return ResourceManager.GetString("UploadCanceledMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadCaption {
            get {
                return ResourceManager.GetString("UploadCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadConfirmationMessage {
            get {
                return ResourceManager.GetString("UploadConfirmationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadProjectOverwrite {
            get {
                return ResourceManager.GetString("UploadProjectOverwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadResultInfoFooter {
            get {
                return ResourceManager.GetString("UploadResultInfoFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadResultInfoHeader {
            get {
                return ResourceManager.GetString("UploadResultInfoHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UploadWithLogicalValueOption {
            get {
                return ResourceManager.GetString("UploadWithLogicalValueOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080IFxInputFreqCaption {
            get {
                return ResourceManager.GetString("UPM2080IFxInputFreqCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080IFxInputStateCaption {
            get {
                return ResourceManager.GetString("UPM2080IFxInputStateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080IFxInputTypeCaption {
            get {
                return ResourceManager.GetString("UPM2080IFxInputTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080OF2OutputStateCaption {
            get {
                return ResourceManager.GetString("UPM2080OF2OutputStateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080OF2OutputTypeCaption {
            get {
                return ResourceManager.GetString("UPM2080OF2OutputTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080RTD2RTDTypeCaption {
            get {
                return ResourceManager.GetString("UPM2080RTD2RTDTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeCaption {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeBRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeBRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeERangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeERangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeJRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeJRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeKRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeKRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeNRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeNRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeRRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeRRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeSRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeSRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080TC2ThermocoupleTypeTypeTRangeValue {
            get {
                return ResourceManager.GetString("UPM2080TC2ThermocoupleTypeTypeTRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPM2080Unknown {
            get {
                return ResourceManager.GetString("UPM2080Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPMCheckMaximumMessage {
            get {
                return ResourceManager.GetString("UPMCheckMaximumMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleRevisionCaption {
            get {
                return ResourceManager.GetString("UPModuleRevisionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleSlot {
            get {
                return ResourceManager.GetString("UPModuleSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleStepsToFixCaption {
            get {
                return ResourceManager.GetString("UPModuleStepsToFixCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleStepsToFixP1 {
            get {
                return ResourceManager.GetString("UPModuleStepsToFixP1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleStepsToFixP2 {
            get {
                return ResourceManager.GetString("UPModuleStepsToFixP2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleStepsToFixP3 {
            get {
                return ResourceManager.GetString("UPModuleStepsToFixP3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPModuleWithChannelsGroupCaption {
            get {
                return ResourceManager.GetString("UPModuleWithChannelsGroupCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UPMUnsupportedModuleMessage {
            get {
                return ResourceManager.GetString("UPMUnsupportedModuleMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBBusSpeedCaption {
            get {
                return ResourceManager.GetString("USBBusSpeedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBBusSpeedFullSpeedRangeValue {
            get {
                return ResourceManager.GetString("USBBusSpeedFullSpeedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBBusSpeedHighSpeedRangeValue {
            get {
                return ResourceManager.GetString("USBBusSpeedHighSpeedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBBusSpeedLowSpeedRangeValue {
            get {
                return ResourceManager.GetString("USBBusSpeedLowSpeedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBModeCaption {
            get {
                return ResourceManager.GetString("USBModeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBModeHostModeRangeValue {
            get {
                return ResourceManager.GetString("USBModeHostModeRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBModeSlaveModeRangeValue {
            get {
                return ResourceManager.GetString("USBModeSlaveModeRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBPortCaption {
            get {
                return ResourceManager.GetString("USBPortCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateCaption {
            get {
                return ResourceManager.GetString("USBStateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateConfiguredRangeValue {
            get {
                return ResourceManager.GetString("USBStateConfiguredRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateFaultRangeValue {
            get {
                return ResourceManager.GetString("USBStateFaultRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateInitializedRangeValue {
            get {
                return ResourceManager.GetString("USBStateInitializedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateInitializingRangeValue {
            get {
                return ResourceManager.GetString("USBStateInitializingRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBStateReadyRangeValue {
            get {
                return ResourceManager.GetString("USBStateReadyRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBSuspendNotSuspendedRangeValue {
            get {
                return ResourceManager.GetString("USBSuspendNotSuspendedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBSuspendStateCaption {
            get {
                return ResourceManager.GetString("USBSuspendStateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string USBSuspendSuspendedRangeValue {
            get {
                return ResourceManager.GetString("USBSuspendSuspendedRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UsedRetentiveMemoryBlocksExceedMaximum {
            get {
                return ResourceManager.GetString("UsedRetentiveMemoryBlocksExceedMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UsedRetentiveMemoryBytesExceedMaximum {
            get {
                return ResourceManager.GetString("UsedRetentiveMemoryBytesExceedMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UserCodeMemorySizeExceedErrorMessage {
            get {
                return ResourceManager.GetString("UserCodeMemorySizeExceedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UserDataMemorySizeExceedErrorMessage {
            get {
                return ResourceManager.GetString("UserDataMemorySizeExceedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string UserMemorySizeExceedErrorMessage {
            get {
                return ResourceManager.GetString("UserMemorySizeExceedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ValidatorInvalidRangeMessage {
            get {
                return ResourceManager.GetString("ValidatorInvalidRangeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap variables {
            get {
                object obj = ResourceManager.GetObject("variables", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string VendorNameCaptionWithColon {
            get {
                return ResourceManager.GetString("VendorNameCaptionWithColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WarningDisabledIcon {
            get {
                object obj = ResourceManager.GetObject("WarningDisabledIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WarningIcon {
            get {
                object obj = ResourceManager.GetObject("WarningIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string WhenModuleNotPresentCaption {
            get {
                return ResourceManager.GetString("WhenModuleNotPresentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string YesCaption {
            get {
                return ResourceManager.GetString("YesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZInputConfigurationCaptionAndValue {
            get {
                return ResourceManager.GetString("ZInputConfigurationCaptionAndValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZInputConfigurationCaptionHoldValue {
            get {
                return ResourceManager.GetString("ZInputConfigurationCaptionHoldValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZInputConfigurationCaptionResetValue {
            get {
                return ResourceManager.GetString("ZInputConfigurationCaptionResetValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZInputConfigurationCaptionTouchProbeValue {
            get {
                return ResourceManager.GetString("ZInputConfigurationCaptionTouchProbeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZInputConfigurationCaptionUnassignedValue {
            get {
                return ResourceManager.GetString("ZInputConfigurationCaptionUnassignedValue", resourceCulture);
            }
        }
    }
}
