namespace SELDALOR.Micro800.Globalization {
    public partial class PresentationAndUIRes {
        
        public static string DownloadProjectWithLogicalValue {
            get {
                return ResourceManager.GetString("DownloadProjectWithLogicalValue", resourceCulture);
            }
        }
        
        public static string DownloadUploadConfirmation {
            get {
                return ResourceManager.GetString("DownloadUploadConfirmation", resourceCulture);
            }
        }
        
        public static string DownloadUploadFailed {
            get {
                return ResourceManager.GetString("DownloadUploadFailed", resourceCulture);
            }
        }
        
        public static string DownloadUploadSucceeded {
            get {
                return ResourceManager.GetString("DownloadUploadSucceeded", resourceCulture);
            }
        }
        
        public static string DuplicateButtonText {
            get {
                return ResourceManager.GetString("DuplicateButtonText", resourceCulture);
            }
        }
        
        public static string EdgeTriggerOnLabelText {
            get {
                return ResourceManager.GetString("EdgeTriggerOnLabelText", resourceCulture);
            }
        }
        
        public static string EdgeTriggerTypeLabel {
            get {
                return ResourceManager.GetString("EdgeTriggerTypeLabel", resourceCulture);
            }
        }
        
        public static string EmbeddedFileInfoCaption {
            get {
                return ResourceManager.GetString("EmbeddedFileInfoCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedFileWarningTooltip {
            get {
                return ResourceManager.GetString("EmbeddedFileWarningTooltip", resourceCulture);
            }
        }
        
        public static string EmbeddedIO810AnalogInputLabelText {
            get {
                return ResourceManager.GetString("EmbeddedIO810AnalogInputLabelText", resourceCulture);
            }
        }
        
        public static string EmbeddedIO810DigitalInputLabelText {
            get {
                return ResourceManager.GetString("EmbeddedIO810DigitalInputLabelText", resourceCulture);
            }
        }
        
        public static string EmbeddedIOAnalogCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOAnalogCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOControlCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOControlCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIODigitalCaption {
            get {
                return ResourceManager.GetString("EmbeddedIODigitalCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOEiiEdgeCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOEiiEdgeCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOEnableLatchHeader {
            get {
                return ResourceManager.GetString("EmbeddedIOEnableLatchHeader", resourceCulture);
            }
        }
        
        public static string EmbeddedIOFallingRangeValue {
            get {
                return ResourceManager.GetString("EmbeddedIOFallingRangeValue", resourceCulture);
            }
        }
        
        public static string EmbeddedIOFilterCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOFilterCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOFilterGroupCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOFilterGroupCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOGainCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOGainCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOGainLabelText {
            get {
                return ResourceManager.GetString("EmbeddedIOGainLabelText", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputCalibrationGainError {
            get {
                return ResourceManager.GetString("EmbeddedIOInputCalibrationGainError", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputCalibrationOffsetError {
            get {
                return ResourceManager.GetString("EmbeddedIOInputCalibrationOffsetError", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterACCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterACCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterDCCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterDCCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterDefaultRangeValue {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterDefaultRangeValue", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterError {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterError", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFiltersCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFiltersCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputFilterValueCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputFilterValueCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputLabelText {
            get {
                return ResourceManager.GetString("EmbeddedIOInputLabelText", resourceCulture);
            }
        }
        
        public static string EmbeddedIOInputLatchEdgeCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOInputLatchEdgeCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOLatchCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOLatchCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOLatchIsEnabledCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOLatchIsEnabledCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOOffsetCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOOffsetCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOOutputCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOOutputCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIORisingRangeValue {
            get {
                return ResourceManager.GetString("EmbeddedIORisingRangeValue", resourceCulture);
            }
        }
        
        public static string EmbeddedIOStatusCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOStatusCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedIOTypeCaption {
            get {
                return ResourceManager.GetString("EmbeddedIOTypeCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedProjectCaption {
            get {
                return ResourceManager.GetString("EmbeddedProjectCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedProjectDisableButtonCaption {
            get {
                return ResourceManager.GetString("EmbeddedProjectDisableButtonCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedProjectEnableButtonCaption {
            get {
                return ResourceManager.GetString("EmbeddedProjectEnableButtonCaption", resourceCulture);
            }
        }
        
        public static string EmbeddedProjectSizeExceedErrorMessage {
            get {
                return ResourceManager.GetString("EmbeddedProjectSizeExceedErrorMessage", resourceCulture);
            }
        }
        
        public static string EmbeddedProjectVarNeedBuildTooltip {
            get {
                return ResourceManager.GetString("EmbeddedProjectVarNeedBuildTooltip", resourceCulture);
            }
        }
        
        public static string EmergencyStopType_Decelaration {
            get {
                return ResourceManager.GetString("EmergencyStopType_Decelaration", resourceCulture);
            }
        }
        
        public static string EmergencyStopType_Immediate {
            get {
                return ResourceManager.GetString("EmergencyStopType_Immediate", resourceCulture);
            }
        }
        
        public static string EnableFreeRunningRtcCaption {
            get {
                return ResourceManager.GetString("EnableFreeRunningRtcCaption", resourceCulture);
            }
        }
        
        public static string ErrorOutputMessageFormat {
            get {
                return ResourceManager.GetString("ErrorOutputMessageFormat", resourceCulture);
            }
        }
        
        public static string ErrorPresenterMajorErrorCodeCaption {
            get {
                return ResourceManager.GetString("ErrorPresenterMajorErrorCodeCaption", resourceCulture);
            }
        }
        
        public static string EthernetCancleBtnCaption {
            get {
                return ResourceManager.GetString("EthernetCancleBtnCaption", resourceCulture);
            }
        }
        
        public static string EthernetConfigDiagnoseCaption {
            get {
                return ResourceManager.GetString("EthernetConfigDiagnoseCaption", resourceCulture);
            }
        }
        
        public static string EthernetDiagnoseButtonTooltip {
            get {
                return ResourceManager.GetString("EthernetDiagnoseButtonTooltip", resourceCulture);
            }
        }
        
        public static string EthernetDiagnoseProtocolCaption {
            get {
                return ResourceManager.GetString("EthernetDiagnoseProtocolCaption", resourceCulture);
            }
        }
        
        public static string EthernetDiagnosticsInfCountersTitleCaption {
            get {
                return ResourceManager.GetString("EthernetDiagnosticsInfCountersTitleCaption", resourceCulture);
            }
        }
        
        public static string EthernetDiagnosticsMediaCountersTitleCaption {
            get {
                return ResourceManager.GetString("EthernetDiagnosticsMediaCountersTitleCaption", resourceCulture);
            }
        }
        
        public static string EthernetDisableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetDisableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetDisconnectFooterMessage {
            get {
                return ResourceManager.GetString("EthernetDisconnectFooterMessage", resourceCulture);
            }
        }
        
        public static string EthernetDisconnectionMessage {
            get {
                return ResourceManager.GetString("EthernetDisconnectionMessage", resourceCulture);
            }
        }
        
        public static string EthernetEnableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetEnableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetInterfaceOctetsCaption {
            get {
                return ResourceManager.GetString("EthernetInterfaceOctetsCaption", resourceCulture);
            }
        }
        
        public static string EthernetIPPortStatusCaption {
            get {
                return ResourceManager.GetString("EthernetIPPortStatusCaption", resourceCulture);
            }
        }
        
        public static string EthernetIPTcpDisableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetIPTcpDisableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetIPTcpServerEnableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetIPTcpServerEnableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetLinkDupFullRangeValue {
            get {
                return ResourceManager.GetString("EthernetLinkDupFullRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetLinkDupHalfRangeValue {
            get {
                return ResourceManager.GetString("EthernetLinkDupHalfRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetLinkStateDisableRangeValue {
            get {
                return ResourceManager.GetString("EthernetLinkStateDisableRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetLinkStateEnableRangeValue {
            get {
                return ResourceManager.GetString("EthernetLinkStateEnableRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetLinkStatusCaption {
            get {
                return ResourceManager.GetString("EthernetLinkStatusCaption", resourceCulture);
            }
        }
        
        public static string EthernetModbusTcpServerDisableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetModbusTcpServerDisableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetModbusTcpServerEnableButtonCaption {
            get {
                return ResourceManager.GetString("EthernetModbusTcpServerEnableButtonCaption", resourceCulture);
            }
        }
        
        public static string EthernetOfflineAutoNegoCaption {
            get {
                return ResourceManager.GetString("EthernetOfflineAutoNegoCaption", resourceCulture);
            }
        }

        public static string EthernetOfflineSetDupCaption {
            get {
                return ResourceManager.GetString("EthernetOfflineSetDupCaption", resourceCulture);
            }
        }
        
        public static string EthernetOfflineSetSpeedCaption {
            get {
                return ResourceManager.GetString("EthernetOfflineSetSpeedCaption", resourceCulture);
            }
        }
        
        public static string EthernetOfflineSetStateCaption {
            get {
                return ResourceManager.GetString("EthernetOfflineSetStateCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineAlignDiscardsCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineAlignDiscardsCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineCarrierErrCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineCarrierErrCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineCurrDupCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineCurrDupCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineCurrSpeedCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineCurrSpeedCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineCurrStateCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineCurrStateCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineDefTransCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineDefTransCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineDiscardsCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineDiscardsCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineErrorsCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineErrorsCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineExceColliCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineExceColliCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineFCSErrorsCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineFCSErrorsCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineFrameCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineFrameCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInfTypeCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineInfTypeCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInfTypeInternalRangeValue {
            get {
                return ResourceManager.GetString("EthernetOnlineInfTypeInternalRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInfTypeOpticalFiberRangeValue {
            get {
                return ResourceManager.GetString("EthernetOnlineInfTypeOpticalFiberRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInfTypeTwiPairRangeValue {
            get {
                return ResourceManager.GetString("EthernetOnlineInfTypeTwiPairRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInfTypeUnknownRangeValue {
            get {
                return ResourceManager.GetString("EthernetOnlineInfTypeUnknownRangeValue", resourceCulture);
            }
        }
        
        public static string EthernetOnlineInOctCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineInOctCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineLateColliCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineLateColliCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineMACRecErrCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineMACRecErrCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineMACTranErrCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineMACTranErrCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineMultiColliCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineMultiColliCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineNUcastCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineNUcastCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineOutOctCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineOutOctCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineSingleColliCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineSingleColliCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineSQECaption {
            get {
                return ResourceManager.GetString("EthernetOnlineSQECaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineUcastCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineUcastCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineUnknownCaption {
            get {
                return ResourceManager.GetString("EthernetOnlineUnknownCaption", resourceCulture);
            }
        }
        
        public static string EthernetOnlineUnknownValue {
            get {
                return ResourceManager.GetString("EthernetOnlineUnknownValue", resourceCulture);
            }
        }
        
        public static string EthernetPortApplySettingCaption {
            get {
                return ResourceManager.GetString("EthernetPortApplySettingCaption", resourceCulture);
            }
        }
        
        public static string EthernetPortChangedItemsCaption {
            get {
                return ResourceManager.GetString("EthernetPortChangedItemsCaption", resourceCulture);
            }
        }
        
        public static string EthernetPortDiagnosticsResetCaption {
            get {
                return ResourceManager.GetString("EthernetPortDiagnosticsResetCaption", resourceCulture);
            }
        }
        
        public static string EthernetPortDownloadFailMessage {
            get {
                return ResourceManager.GetString("EthernetPortDownloadFailMessage", resourceCulture);
            }
        }
        
        public static string EthernetPortMacAddressCaption {
            get {
                return ResourceManager.GetString("EthernetPortMacAddressCaption", resourceCulture);
            }
        }
        
        public static string EthernetPortSpeedUnitCaption {
            get {
                return ResourceManager.GetString("EthernetPortSpeedUnitCaption", resourceCulture);
            }
        }
        
        public static string EthernetPortSyncSettingCaption {
            get {
                return ResourceManager.GetString("EthernetPortSyncSettingCaption", resourceCulture);
            }
        }
        
        public static string EthernetProtocolGeneralValue {
            get {
                return ResourceManager.GetString("EthernetProtocolGeneralValue", resourceCulture);
            }
        }
        
        public static string EthernetProtocolSocketValue {
            get {
                return ResourceManager.GetString("EthernetProtocolSocketValue", resourceCulture);
            }
        }
        
        public static string EthernetSaveToControllerBtnCaption {
            get {
                return ResourceManager.GetString("EthernetSaveToControllerBtnCaption", resourceCulture);
            }
        }
        
        public static string EthernetSettingNoSyncMessage {
            get {
                return ResourceManager.GetString("EthernetSettingNoSyncMessage", resourceCulture);
            }
        }
        
        public static string EthernetType_full {
            get {
                return ResourceManager.GetString("EthernetType_full", resourceCulture);
            }
        }
        
        public static string EthernetType_half {
            get {
                return ResourceManager.GetString("EthernetType_half", resourceCulture);
            }
        }
        
        public static string EthernetType_Speed_0 {
            get {
                return ResourceManager.GetString("EthernetType_Speed_0", resourceCulture);
            }
        }
        
        public static string EthernetType_Speed_10 {
            get {
                return ResourceManager.GetString("EthernetType_Speed_10", resourceCulture);
            }
        }
        
        public static string EthernetType_Speed_100 {
            get {
                return ResourceManager.GetString("EthernetType_Speed_100", resourceCulture);
            }
        }
        
        public static string ExpansionConfigDataCannotExceed255WordsMsessage {
            get {
                return ResourceManager.GetString("ExpansionConfigDataCannotExceed255WordsMsessage", resourceCulture);
            }
        }
        
        public static string ExpansionInvalidOptionalModuleTooltip {
            get {
                return ResourceManager.GetString("ExpansionInvalidOptionalModuleTooltip", resourceCulture);
            }
        }
        
        public static string ExpansionInvalidRequiredModuleTooltip {
            get {
                return ResourceManager.GetString("ExpansionInvalidRequiredModuleTooltip", resourceCulture);
            }
        }
        
        public static string ExpansionIOCatalogIDCaption {
            get {
                return ResourceManager.GetString("ExpansionIOCatalogIDCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOChartScanIntervalTitle {
            get {
                return ResourceManager.GetString("ExpansionIOChartScanIntervalTitle", resourceCulture);
            }
        }
        
        public static string ExpansionIOConfigNotContiguousMessage {
            get {
                return ResourceManager.GetString("ExpansionIOConfigNotContiguousMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOConfirmReplaceModuleMessage {
            get {
                return ResourceManager.GetString("ExpansionIOConfirmReplaceModuleMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOConfirmSlideMessage {
            get {
                return ResourceManager.GetString("ExpansionIOConfirmSlideMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOCustomScanIntervalCaption {
            get {
                return ResourceManager.GetString("ExpansionIOCustomScanIntervalCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOInitialSyncOFFValue {
            get {
                return ResourceManager.GetString("ExpansionIOInitialSyncOFFValue", resourceCulture);
            }
        }
        
        public static string ExpansionIOInitialSyncONValue {
            get {
                return ResourceManager.GetString("ExpansionIOInitialSyncONValue", resourceCulture);
            }
        }
        
        public static string ExpansionIOMessageCaption {
            get {
                return ResourceManager.GetString("ExpansionIOMessageCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOMutipleScanIntervalCaption {
            get {
                return ResourceManager.GetString("ExpansionIOMutipleScanIntervalCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOMutipleScanIntervalColumnCaption {
            get {
                return ResourceManager.GetString("ExpansionIOMutipleScanIntervalColumnCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIONoScanIntervalCaption {
            get {
                return ResourceManager.GetString("ExpansionIONoScanIntervalCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIONotSupportInSlotMessage {
            get {
                return ResourceManager.GetString("ExpansionIONotSupportInSlotMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIONumberofExpansionIOCaption {
            get {
                return ResourceManager.GetString("ExpansionIONumberofExpansionIOCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIONumExceedMessage {
            get {
                return ResourceManager.GetString("ExpansionIONumExceedMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOOptionalModuleConfigError {
            get {
                return ResourceManager.GetString("ExpansionIOOptionalModuleConfigError", resourceCulture);
            }
        }
        
        public static string ExpansionIOPresenterNeedPowerSupplyToolTip {
            get {
                return ResourceManager.GetString("ExpansionIOPresenterNeedPowerSupplyToolTip", resourceCulture);
            }
        }
        
        public static string ExpansionIOPresenterValidateExpansionInputValueMessage {
            get {
                return ResourceManager.GetString("ExpansionIOPresenterValidateExpansionInputValueMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOPresenterValidateExpansionOutputValueMessage {
            get {
                return ResourceManager.GetString("ExpansionIOPresenterValidateExpansionOutputValueMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIOPresenterValidateExpansionTotalValueMessage {
            get {
                return ResourceManager.GetString("ExpansionIOPresenterValidateExpansionTotalValueMessage", resourceCulture);
            }
        }
        
        public static string ExpansionIORequiredModuleConfigError {
            get {
                return ResourceManager.GetString("ExpansionIORequiredModuleConfigError", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanConfigNAValue {
            get {
                return ResourceManager.GetString("ExpansionIOScanConfigNAValue", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanCycleChartCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanCycleChartCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanCycleChartWindowCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanCycleChartWindowCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanCycleChartXAxisUnitCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanCycleChartXAxisUnitCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanCycleChartYAxisCaptionFormat {
            get {
                return ResourceManager.GetString("ExpansionIOScanCycleChartYAxisCaptionFormat", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanInitialCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanInitialCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanIntervalCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanIntervalCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanIntervalColumnHeaderCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanIntervalColumnHeaderCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanRateCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanRateCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanSettings {
            get {
                return ResourceManager.GetString("ExpansionIOScanSettings", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanSettingsPriorityFastCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanSettingsPriorityFastCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOScanSettingsPrioritySlowCaption {
            get {
                return ResourceManager.GetString("ExpansionIOScanSettingsPrioritySlowCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOSingleScanIntervalCaption {
            get {
                return ResourceManager.GetString("ExpansionIOSingleScanIntervalCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOSkipCounterTestWindowCaption {
            get {
                return ResourceManager.GetString("ExpansionIOSkipCounterTestWindowCaption", resourceCulture);
            }
        }
        
        public static string ExpansionIOSyncScanInitialCaption {
            get {
                return ResourceManager.GetString("ExpansionIOSyncScanInitialCaption", resourceCulture);
            }
        }
        
        public static string ExpansionModuleCannotAddOnFirstSlotTooltip {
            get {
                return ResourceManager.GetString("ExpansionModuleCannotAddOnFirstSlotTooltip", resourceCulture);
            }
        }
        
        public static string ExpansionModuleOnlySupplyOnePowerSupplyMessage {
            get {
                return ResourceManager.GetString("ExpansionModuleOnlySupplyOnePowerSupplyMessage", resourceCulture);
            }
        }
        
        public static string ExportButtonText {
            get {
                return ResourceManager.GetString("ExportButtonText", resourceCulture);
            }
        }
        
        public static string ExportOutPutPathInfo {
            get {
                return ResourceManager.GetString("ExportOutPutPathInfo", resourceCulture);
            }
        }
        
        public static string FaultClearMajorErrorCaption {
            get {
                return ResourceManager.GetString("FaultClearMajorErrorCaption", resourceCulture);
            }
        }
        
        public static string FaultCodeCaption {
            get {
                return ResourceManager.GetString("FaultCodeCaption", resourceCulture);
            }
        }
        
        public static string FaultControllerLogFailToSaveWithNoPermission {
            get {
                return ResourceManager.GetString("FaultControllerLogFailToSaveWithNoPermission", resourceCulture);
            }
        }
        
        public static string FaultLocationCaption {
            get {
                return ResourceManager.GetString("FaultLocationCaption", resourceCulture);
            }
        }
        
        public static string FaultLogBootFWVersionCaption {
            get {
                return ResourceManager.GetString("FaultLogBootFWVersionCaption", resourceCulture);
            }
        }
        
        public static string FaultLogBootResetReasonCaption {
            get {
                return ResourceManager.GetString("FaultLogBootResetReasonCaption", resourceCulture);
            }
        }
        
        public static string FaultLogBootWatchDogResetReasonCaption {
            get {
                return ResourceManager.GetString("FaultLogBootWatchDogResetReasonCaption", resourceCulture);
            }
        }
        
        public static string FaultLogCatalogNumberCaption {
            get {
                return ResourceManager.GetString("FaultLogCatalogNumberCaption", resourceCulture);
            }
        }
        
        public static string FaultLogCrcCaption {
            get {
                return ResourceManager.GetString("FaultLogCrcCaption", resourceCulture);
            }
        }
        
        public static string FaultLogCurrFaultLogItemCaption {
            get {
                return ResourceManager.GetString("FaultLogCurrFaultLogItemCaption", resourceCulture);
            }
        }
        
        public static string FaultLogFaultAddressCaption {
            get {
                return ResourceManager.GetString("FaultLogFaultAddressCaption", resourceCulture);
            }
        }
        
        public static string FaultLogFaultCodeCaption {
            get {
                return ResourceManager.GetString("FaultLogFaultCodeCaption", resourceCulture);
            }
        }
        
        public static string FaultLogFaultSourceCaption {
            get {
                return ResourceManager.GetString("FaultLogFaultSourceCaption", resourceCulture);
            }
        }
        
        public static string FaultLogFreeFormAreaCaption {
            get {
                return ResourceManager.GetString("FaultLogFreeFormAreaCaption", resourceCulture);
            }
        }
        
        public static string FaultLogGetFaultLogMessage {
            get {
                return ResourceManager.GetString("FaultLogGetFaultLogMessage", resourceCulture);
            }
        }
        
        public static string FaultLogHardFaultLogMessage {
            get {
                return ResourceManager.GetString("FaultLogHardFaultLogMessage", resourceCulture);
            }
        }
        
        public static string FaultLogHardFaultNewErrFlagCaption {
            get {
                return ResourceManager.GetString("FaultLogHardFaultNewErrFlagCaption", resourceCulture);
            }
        }
        
        public static string FaultLogIndexCaption {
            get {
                return ResourceManager.GetString("FaultLogIndexCaption", resourceCulture);
            }
        }
        
        public static string FaultLogNonHardFaultLogMessage {
            get {
                return ResourceManager.GetString("FaultLogNonHardFaultLogMessage", resourceCulture);
            }
        }
        
        public static string FaultLogNumbOfHardFaultCaption {
            get {
                return ResourceManager.GetString("FaultLogNumbOfHardFaultCaption", resourceCulture);
            }
        }
        
        public static string FaultLogOSFWVersionCaption {
            get {
                return ResourceManager.GetString("FaultLogOSFWVersionCaption", resourceCulture);
            }
        }
        
        public static string FaultLogStartIndexForHardFaultCaption {
            get {
                return ResourceManager.GetString("FaultLogStartIndexForHardFaultCaption", resourceCulture);
            }
        }
    }
}
