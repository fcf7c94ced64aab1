namespace SELDALOR.Micro800.Globalization {
    public partial class PresentationAndUIRes {

        public static string PVCRestore {
            get {
                return ResourceManager.GetString("PVCRestore", resourceCulture);
            }
        }
        
        public static string PVCRevisionDescription {
            get {
                return ResourceManager.GetString("PVCRevisionDescription", resourceCulture);
            }
        }
        
        public static string PVCRevisionHistoryWindowTitle {
            get {
                return ResourceManager.GetString("PVCRevisionHistoryWindowTitle", resourceCulture);
            }
        }
        
        public static string RecipeAddButton {
            get {
                return ResourceManager.GetString("RecipeAddButton", resourceCulture);
            }
        }
        
        public static string RecipeDeleteWarningMessage {
            get {
                return ResourceManager.GetString("RecipeDeleteWarningMessage", resourceCulture);
            }
        }
        
        public static string RecipeDetailsTitle {
            get {
                return ResourceManager.GetString("RecipeDetailsTitle", resourceCulture);
            }
        }
        
        public static string RecipeExportButton {
            get {
                return ResourceManager.GetString("RecipeExportButton", resourceCulture);
            }
        }
        
        public static string RecipeImportButton {
            get {
                return ResourceManager.GetString("RecipeImportButton", resourceCulture);
            }
        }
        
        public static string RecipeList {
            get {
                return ResourceManager.GetString("RecipeList", resourceCulture);
            }
        }
        
        public static string RecipeViewModelExportRecipeFailedMessage {
            get {
                return ResourceManager.GetString("RecipeViewModelExportRecipeFailedMessage", resourceCulture);
            }
        }
        
        public static string RecipeViewModelExportRecipeReplaceSuccessMessage {
            get {
                return ResourceManager.GetString("RecipeViewModelExportRecipeReplaceSuccessMessage", resourceCulture);
            }
        }
        
        public static string RecipeViewModelExportRecipeSuccessMessage {
            get {
                return ResourceManager.GetString("RecipeViewModelExportRecipeSuccessMessage", resourceCulture);
            }
        }
        
        public static string RecipeViewModelFileFilterRule {
            get {
                return ResourceManager.GetString("RecipeViewModelFileFilterRule", resourceCulture);
            }
        }
        
        public static string RecipeViewModelImportExportCaption {
            get {
                return ResourceManager.GetString("RecipeViewModelImportExportCaption", resourceCulture);
            }
        }
        
        public static string RecipeViewModelImportRecipeFailedMessage {
            get {
                return ResourceManager.GetString("RecipeViewModelImportRecipeFailedMessage", resourceCulture);
            }
        }
        
        public static string RecipeViewModelImportRecipeSuccessMessage {
            get {
                return ResourceManager.GetString("RecipeViewModelImportRecipeSuccessMessage", resourceCulture);
            }
        }
        
        public static string RefreshCaption {
            get {
                return ResourceManager.GetString("RefreshCaption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightColor_BLUE {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightColor_BLUE", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightColor_GREEN {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightColor_GREEN", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightColor_RED {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightColor_RED", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightColor_WHITE {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightColor_WHITE", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightMode_ALWAYS_OFF {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightMode_ALWAYS_OFF", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightMode_ALWAYS_ON {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightMode_ALWAYS_ON", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BacklightMode_ON_FOR_TIME {
            get {
                return ResourceManager.GetString("RemoteLCD_BacklightMode_ON_FOR_TIME", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Boot_Message_Caption {
            get {
                return ResourceManager.GetString("RemoteLCD_Boot_Message_Caption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Boot_Message_Display_Font {
            get {
                return ResourceManager.GetString("RemoteLCD_Boot_Message_Display_Font", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Boot_Message_Font {
            get {
                return ResourceManager.GetString("RemoteLCD_Boot_Message_Font", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BootMessage_Caption {
            get {
                return ResourceManager.GetString("RemoteLCD_BootMessage_Caption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BootMessage_MaxLength {
            get {
                return ResourceManager.GetString("RemoteLCD_BootMessage_MaxLength", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BootMessageSizeError {
            get {
                return ResourceManager.GetString("RemoteLCD_BootMessageSizeError", resourceCulture);
            }
        }
        
        public static string RemoteLCD_BootMessageTimeError {
            get {
                return ResourceManager.GetString("RemoteLCD_BootMessageTimeError", resourceCulture);
            }
        }
        
        public static string RemoteLCD_CBM_FONT_Default {
            get {
                return ResourceManager.GetString("RemoteLCD_CBM_FONT_Default", resourceCulture);
            }
        }
        
        public static string RemoteLCD_CBM_FONT_ExtraLarge {
            get {
                return ResourceManager.GetString("RemoteLCD_CBM_FONT_ExtraLarge", resourceCulture);
            }
        }
        
        public static string RemoteLCD_CBM_FONT_Large {
            get {
                return ResourceManager.GetString("RemoteLCD_CBM_FONT_Large", resourceCulture);
            }
        }
        
        public static string RemoteLCD_CBM_FONT_Small {
            get {
                return ResourceManager.GetString("RemoteLCD_CBM_FONT_Small", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Connected_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_Connected_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_ConnectionStatus_CONNECTED {
            get {
                return ResourceManager.GetString("RemoteLCD_ConnectionStatus_CONNECTED", resourceCulture);
            }
        }
        
        public static string RemoteLCD_ConnectionStatus_NOT_PRESENT {
            get {
                return ResourceManager.GetString("RemoteLCD_ConnectionStatus_NOT_PRESENT", resourceCulture);
            }
        }
        
        public static string RemoteLCD_ConnectionStatus_PRESENT_NOT_CONNECTED {
            get {
                return ResourceManager.GetString("RemoteLCD_ConnectionStatus_PRESENT_NOT_CONNECTED", resourceCulture);
            }
        }
        
        public static string RemoteLCD_ContrastValidationError {
            get {
                return ResourceManager.GetString("RemoteLCD_ContrastValidationError", resourceCulture);
            }
        }
        
        public static string RemoteLCD_DisplayMode_NORMAL {
            get {
                return ResourceManager.GetString("RemoteLCD_DisplayMode_NORMAL", resourceCulture);
            }
        }
        
        public static string RemoteLCD_DisplayMode_USER {
            get {
                return ResourceManager.GetString("RemoteLCD_DisplayMode_USER", resourceCulture);
            }
        }
        
        public static string RemoteLCD_EditButton_Caption {
            get {
                return ResourceManager.GetString("RemoteLCD_EditButton_Caption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_ExceedMaxNumberOfLCDVariablesMessage {
            get {
                return ResourceManager.GetString("RemoteLCD_ExceedMaxNumberOfLCDVariablesMessage", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Font_Columns_Rows {
            get {
                return ResourceManager.GetString("RemoteLCD_Font_Columns_Rows", resourceCulture);
            }
        }
        
        public static string RemoteLCD_HardWareSettings_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_HardWareSettings_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_LCDVariablesDisplayCaption {
            get {
                return ResourceManager.GetString("RemoteLCD_LCDVariablesDisplayCaption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Load_Connected_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_Load_Connected_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_LoadSerial_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_LoadSerial_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_LoadSerial_Message_RemoteLCD {
            get {
                return ResourceManager.GetString("RemoteLCD_LoadSerial_Message_RemoteLCD", resourceCulture);
            }
        }
        
        public static string RemoteLCD_MaxSize_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_MaxSize_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_NotConnected_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_NotConnected_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_PreviewButton_Caption {
            get {
                return ResourceManager.GetString("RemoteLCD_PreviewButton_Caption", resourceCulture);
            }
        }
        
        public static string RemoteLCD_PushButton_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_PushButton_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_RemoveComplexLCDVariablesMessage {
            get {
                return ResourceManager.GetString("RemoteLCD_RemoveComplexLCDVariablesMessage", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Seconds_Text {
            get {
                return ResourceManager.GetString("RemoteLCD_Seconds_Text", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Status_Message {
            get {
                return ResourceManager.GetString("RemoteLCD_Status_Message", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Type_Type_2080_REMLCDC {
            get {
                return ResourceManager.GetString("RemoteLCD_Type_Type_2080_REMLCDC", resourceCulture);
            }
        }
        
        public static string RemoteLCD_Type_Type_NotConfigured {
            get {
                return ResourceManager.GetString("RemoteLCD_Type_Type_NotConfigured", resourceCulture);
            }
        }
        
        public static string RemoteLCDDefaultBootMessage {
            get {
                return ResourceManager.GetString("RemoteLCDDefaultBootMessage", resourceCulture);
            }
        }
        
        public static string RemoteLCDPreviewResultMessage {
            get {
                return ResourceManager.GetString("RemoteLCDPreviewResultMessage", resourceCulture);
            }
        }
        
        public static string ReplaceInfo {
            get {
                return ResourceManager.GetString("ReplaceInfo", resourceCulture);
            }
        }
        
        public static string RestartControllerLabel {
            get {
                return ResourceManager.GetString("RestartControllerLabel", resourceCulture);
            }
        }
        
        public static string RestoreOperationMessage {
            get {
                return ResourceManager.GetString("RestoreOperationMessage", resourceCulture);
            }
        }
        
        public static string RestoreToString {
            get {
                return ResourceManager.GetString("RestoreToString", resourceCulture);
            }
        }
        
        public static string RevisionCaptionWithColon {
            get {
                return ResourceManager.GetString("RevisionCaptionWithColon", resourceCulture);
            }
        }
        
        public static string RevisionCaptionWithColonAndAccessKey {
            get {
                return ResourceManager.GetString("RevisionCaptionWithColonAndAccessKey", resourceCulture);
            }
        }
        
        public static string RingCaption {
            get {
                return ResourceManager.GetString("RingCaption", resourceCulture);
            }
        }
        
        public static string RmcAcceptBackupProjectMessage {
            get {
                return ResourceManager.GetString("RmcAcceptBackupProjectMessage", resourceCulture);
            }
        }
        
        public static string RmcAcceptFailedMessage {
            get {
                return ResourceManager.GetString("RmcAcceptFailedMessage", resourceCulture);
            }
        }
        
        public static string RmcActionNameEnterRmc {
            get {
                return ResourceManager.GetString("RmcActionNameEnterRmc", resourceCulture);
            }
        }
        
        public static string RmcActionNameQuitRmc {
            get {
                return ResourceManager.GetString("RmcActionNameQuitRmc", resourceCulture);
            }
        }
        
        public static string RmcActionNameQuitTest {
            get {
                return ResourceManager.GetString("RmcActionNameQuitTest", resourceCulture);
            }
        }
        
        public static string RmcActionNameRevertChanges {
            get {
                return ResourceManager.GetString("RmcActionNameRevertChanges", resourceCulture);
            }
        }
        
        public static string RmcActionNameTestLogicChanges {
            get {
                return ResourceManager.GetString("RmcActionNameTestLogicChanges", resourceCulture);
            }
        }
        
        public static string RmcDebugFailedMessage {
            get {
                return ResourceManager.GetString("RmcDebugFailedMessage", resourceCulture);
            }
        }
        
        public static string RmcEnterPendingChangeMessage {
            get {
                return ResourceManager.GetString("RmcEnterPendingChangeMessage", resourceCulture);
            }
        }
        
        public static string RmcEnterUntestedChangeMessage {
            get {
                return ResourceManager.GetString("RmcEnterUntestedChangeMessage", resourceCulture);
            }
        }
        
        public static string RmcMissingBackUpMessage {
            get {
                return ResourceManager.GetString("RmcMissingBackUpMessage", resourceCulture);
            }
        }
        
        public static string RmcQuitRmcCancelChangesMessage {
            get {
                return ResourceManager.GetString("RmcQuitRmcCancelChangesMessage", resourceCulture);
            }
        }
        
        public static string RmcQuitRmcCommitChangesMessage {
            get {
                return ResourceManager.GetString("RmcQuitRmcCommitChangesMessage", resourceCulture);
            }
        }
        
        public static string RmcQuitRmcWithoutCommitMessage {
            get {
                return ResourceManager.GetString("RmcQuitRmcWithoutCommitMessage", resourceCulture);
            }
        }
        
        public static string RmcQuitUncommittedChangeMessage {
            get {
                return ResourceManager.GetString("RmcQuitUncommittedChangeMessage", resourceCulture);
            }
        }
        
        public static string RmcQuitUntestedChangesMessage {
            get {
                return ResourceManager.GetString("RmcQuitUntestedChangesMessage", resourceCulture);
            }
        }
        
        public static string RmcRevertBackupProjectMessage {
            get {
                return ResourceManager.GetString("RmcRevertBackupProjectMessage", resourceCulture);
            }
        }
        
        public static string RmcRevertBuildFiledMessage {
            get {
                return ResourceManager.GetString("RmcRevertBuildFiledMessage", resourceCulture);
            }
        }
        
        public static string RmcRevertDownloadFailedMessage {
            get {
                return ResourceManager.GetString("RmcRevertDownloadFailedMessage", resourceCulture);
            }
        }
        
        public static string RmcRevertFailedMessage {
            get {
                return ResourceManager.GetString("RmcRevertFailedMessage", resourceCulture);
            }
        }
        
        public static string RmcTestDownloadFailedMessage {
            get {
                return ResourceManager.GetString("RmcTestDownloadFailedMessage", resourceCulture);
            }
        }
        
        public static string RmcUncommittedChangesMessage {
            get {
                return ResourceManager.GetString("RmcUncommittedChangesMessage", resourceCulture);
            }
        }
        
        public static string RmcUncommittedChangesTransMessage {
            get {
                return ResourceManager.GetString("RmcUncommittedChangesTransMessage", resourceCulture);
            }
        }
        
        public static string RmcUncommittedDownloadWarningMsg {
            get {
                return ResourceManager.GetString("RmcUncommittedDownloadWarningMsg", resourceCulture);
            }
        }
        
        public static string RmcUnknownExceptionMessage {
            get {
                return ResourceManager.GetString("RmcUnknownExceptionMessage", resourceCulture);
            }
        }
        
        public static string RmcUntestedChangesMessage {
            get {
                return ResourceManager.GetString("RmcUntestedChangesMessage", resourceCulture);
            }
        }

        public static string RTCButtonContent {
            get {
                return ResourceManager.GetString("RTCButtonContent", resourceCulture);
            }
        }
        
        public static string RTCDateTimeCaption {
            get {
                return ResourceManager.GetString("RTCDateTimeCaption", resourceCulture);
            }
        }
        
        public static string RTCDateTimeHeaderLabel {
            get {
                return ResourceManager.GetString("RTCDateTimeHeaderLabel", resourceCulture);
            }
        }
        
        public static string RTCEnabledCheckCaption {
            get {
                return ResourceManager.GetString("RTCEnabledCheckCaption", resourceCulture);
            }
        }
        
        public static string RTCHoursValidationError {
            get {
                return ResourceManager.GetString("RTCHoursValidationError", resourceCulture);
            }
        }
        
        public static string RTCIsAutoUpdatingCaption {
            get {
                return ResourceManager.GetString("RTCIsAutoUpdatingCaption", resourceCulture);
            }
        }
        
        public static string RTCIsSummerTimeCaption {
            get {
                return ResourceManager.GetString("RTCIsSummerTimeCaption", resourceCulture);
            }
        }
        
        public static string RTCLiveToolTipMessage {
            get {
                return ResourceManager.GetString("RTCLiveToolTipMessage", resourceCulture);
            }
        }
        
        public static string RtcMemCtrlActionCaption {
            get {
                return ResourceManager.GetString("RtcMemCtrlActionCaption", resourceCulture);
            }
        }
        
        public static string RtcMemCtrlDateCaption {
            get {
                return ResourceManager.GetString("RtcMemCtrlDateCaption", resourceCulture);
            }
        }
        
        public static string RtcMemCtrlRtcCaption {
            get {
                return ResourceManager.GetString("RtcMemCtrlRtcCaption", resourceCulture);
            }
        }
        
        public static string RtcMemCtrlTimeCaption {
            get {
                return ResourceManager.GetString("RtcMemCtrlTimeCaption", resourceCulture);
            }
        }
        
        public static string RTCMinutesValidationError {
            get {
                return ResourceManager.GetString("RTCMinutesValidationError", resourceCulture);
            }
        }
        
        public static string RTCRTCBatteryCaption {
            get {
                return ResourceManager.GetString("RTCRTCBatteryCaption", resourceCulture);
            }
        }
        
        public static string RTCRTCBatteryLowCaption {
            get {
                return ResourceManager.GetString("RTCRTCBatteryLowCaption", resourceCulture);
            }
        }
        
        public static string RTCRTCDownloadCaption {
            get {
                return ResourceManager.GetString("RTCRTCDownloadCaption", resourceCulture);
            }
        }
        
        public static string RTCRTCShowCurrentCaption {
            get {
                return ResourceManager.GetString("RTCRTCShowCurrentCaption", resourceCulture);
            }
        }
        
        public static string RTCRTCSyncWithPCClockCaption {
            get {
                return ResourceManager.GetString("RTCRTCSyncWithPCClockCaption", resourceCulture);
            }
        }
        
        public static string RTCSecondsValidationError {
            get {
                return ResourceManager.GetString("RTCSecondsValidationError", resourceCulture);
            }
        }
        
        public static string RTCSetDateTimeWindowTitle {
            get {
                return ResourceManager.GetString("RTCSetDateTimeWindowTitle", resourceCulture);
            }
        }
        
        public static string RunModeClockChangeCaption {
            get {
                return ResourceManager.GetString("RunModeClockChangeCaption", resourceCulture);
            }
        }
        
        public static string SaveFileDialogOpenSaveCaption {
            get {
                return ResourceManager.GetString("SaveFileDialogOpenSaveCaption", resourceCulture);
            }
        }
        
        public static string SaveFileDialogSaveFileCaption {
            get {
                return ResourceManager.GetString("SaveFileDialogSaveFileCaption", resourceCulture);
            }
        }
        
        public static string ScanPriorityRate_Fast {
            get {
                return ResourceManager.GetString("ScanPriorityRate_Fast", resourceCulture);
            }
        }
        
        public static string ScanPriorityRate_Slow {
            get {
                return ResourceManager.GetString("ScanPriorityRate_Slow", resourceCulture);
            }
        }
        
        public static string SDCardAvailable {
            get {
                return ResourceManager.GetString("SDCardAvailable", resourceCulture);
            }
        }
        
        public static string SDCardAvailableFalseCaption {
            get {
                return ResourceManager.GetString("SDCardAvailableFalseCaption", resourceCulture);
            }
        }
        
        public static string SDCardAvailableTrueCaption {
            get {
                return ResourceManager.GetString("SDCardAvailableTrueCaption", resourceCulture);
            }
        }
        
        public static string SDCardCaption {
            get {
                return ResourceManager.GetString("SDCardCaption", resourceCulture);
            }
        }
        
        public static string SDCardMemBackupFaultLogConfirmationMessage {
            get {
                return ResourceManager.GetString("SDCardMemBackupFaultLogConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SDCardMemBackupWholeConfirmationMessage {
            get {
                return ResourceManager.GetString("SDCardMemBackupWholeConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SDCardMemRestoreFaultLogConfirmationMessage {
            get {
                return ResourceManager.GetString("SDCardMemRestoreFaultLogConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SDCardMemRestorePartialConfirmationMessage {
            get {
                return ResourceManager.GetString("SDCardMemRestorePartialConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SDCardMemRestoreWholeConfirmationMessage {
            get {
                return ResourceManager.GetString("SDCardMemRestoreWholeConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SDCardMemRestoreWholeDisconnectionMessage {
            get {
                return ResourceManager.GetString("SDCardMemRestoreWholeDisconnectionMessage", resourceCulture);
            }
        }
        
        public static string SdRtcPluginCaption {
            get {
                return ResourceManager.GetString("SdRtcPluginCaption", resourceCulture);
            }
        }
        
        public static string SecondCubeCaption {
            get {
                return ResourceManager.GetString("SecondCubeCaption", resourceCulture);
            }
        }
        
        public static string SecondSquareCaption {
            get {
                return ResourceManager.GetString("SecondSquareCaption", resourceCulture);
            }
        }
        
        public static string SecureMenu_ChangePasswordCaption {
            get {
                return ResourceManager.GetString("SecureMenu_ChangePasswordCaption", resourceCulture);
            }
        }
        
        public static string SecureMenu_ChangePasswordTipText {
            get {
                return ResourceManager.GetString("SecureMenu_ChangePasswordTipText", resourceCulture);
            }
        }
        
        public static string SecureMenu_ClearPasswordCaption {
            get {
                return ResourceManager.GetString("SecureMenu_ClearPasswordCaption", resourceCulture);
            }
        }
        
        public static string SecureMenu_ClearPasswordTipText {
            get {
                return ResourceManager.GetString("SecureMenu_ClearPasswordTipText", resourceCulture);
            }
        }
        
        public static string SecureMenu_CommunicationAccessCaption {
            get {
                return ResourceManager.GetString("SecureMenu_CommunicationAccessCaption", resourceCulture);
            }
        }
        
        public static string SecureMenu_SetPasswordCaption {
            get {
                return ResourceManager.GetString("SecureMenu_SetPasswordCaption", resourceCulture);
            }
        }
        
        public static string SecureMenu_SetPasswordTipText {
            get {
                return ResourceManager.GetString("SecureMenu_SetPasswordTipText", resourceCulture);
            }
        }
        
        public static string SerialDiagnoseCommonSettingsCaption {
            get {
                return ResourceManager.GetString("SerialDiagnoseCommonSettingsCaption", resourceCulture);
            }
        }
        
        public static string SerialDiagnoseCountersCaption {
            get {
                return ResourceManager.GetString("SerialDiagnoseCountersCaption", resourceCulture);
            }
        }
        
        public static string SerialDiagnoseDriverLblCaption {
            get {
                return ResourceManager.GetString("SerialDiagnoseDriverLblCaption", resourceCulture);
            }
        }
        
        public static string SerialDiagnoseLinkCountersCaption {
            get {
                return ResourceManager.GetString("SerialDiagnoseLinkCountersCaption", resourceCulture);
            }
        }
        
        public static string SerialDiagnosePortTypeCaption {
            get {
                return ResourceManager.GetString("SerialDiagnosePortTypeCaption", resourceCulture);
            }
        }
        
        public static string SerialDiagnoseResetCounterCaption {
            get {
                return ResourceManager.GetString("SerialDiagnoseResetCounterCaption", resourceCulture);
            }
        }
        
        public static string SerialPort_RemoteLCD_Message {
            get {
                return ResourceManager.GetString("SerialPort_RemoteLCD_Message", resourceCulture);
            }
        }
        
        public static string SerialPortBaudRateCaption {
            get {
                return ResourceManager.GetString("SerialPortBaudRateCaption", resourceCulture);
            }
        }
        
        public static string SerialPortCommonSettingsCaption {
            get {
                return ResourceManager.GetString("SerialPortCommonSettingsCaption", resourceCulture);
            }
        }
        
        public static string SerialPortControlLineCaption {
            get {
                return ResourceManager.GetString("SerialPortControlLineCaption", resourceCulture);
            }
        }
        
        public static string SerialPortControlLineNoAccessKeyCaption {
            get {
                return ResourceManager.GetString("SerialPortControlLineNoAccessKeyCaption", resourceCulture);
            }
        }
        
        public static string SerialPortDataBitsCaption {
            get {
                return ResourceManager.GetString("SerialPortDataBitsCaption", resourceCulture);
            }
        }

        public static string SerialPortDataBitsNoAccessKeyCaption {
            get {
                return ResourceManager.GetString("SerialPortDataBitsNoAccessKeyCaption", resourceCulture);
            }
        }

        public static string SerialPortDiagnoseButtonTooltip {
            get {
                return ResourceManager.GetString("SerialPortDiagnoseButtonTooltip", resourceCulture);
            }
        }

        public static string SerialPortDiagnoseCaption {
            get {
                return ResourceManager.GetString("SerialPortDiagnoseCaption", resourceCulture);
            }
        }

        public static string SerialPortDriverCaption {
            get {
                return ResourceManager.GetString("SerialPortDriverCaption", resourceCulture);
            }
        }

        public static string SerialPortEComDriverASCIIRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEComDriverASCIIRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEComDriverDF1RangeValue {
            get {
                return ResourceManager.GetString("SerialPortEComDriverDF1RangeValue", resourceCulture);
            }
        }

        public static string SerialPortEComDriverModbusRtuRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEComDriverModbusRtuRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEComDriverShutdownRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEComDriverShutdownRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEControlLineFullDuplexRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEControlLineFullDuplexRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEControlLineHalfDuplexContinuousCarrierRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEControlLineHalfDuplexContinuousCarrierRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEControlLineHalfDuplexRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEControlLineHalfDuplexRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEControlLineNoHandshakeRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEControlLineNoHandshakeRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEControlLineRS485 {
            get {
                return ResourceManager.GetString("SerialPortEControlLineRS485", resourceCulture);
            }
        }

        public static string SerialPortEDataBits8BitRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEDataBits8BitRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEDataBitsAsciiRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEDataBitsAsciiRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEParityEvenRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEParityEvenRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEParityNoneRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEParityNoneRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEParityOddRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEParityOddRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEStopBits1StopBitRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEStopBits1StopBitRangeValue", resourceCulture);
            }
        }

        public static string SerialPortEStopBitsAsciiRangeValue {
            get {
                return ResourceManager.GetString("SerialPortEStopBitsAsciiRangeValue", resourceCulture);
            }
        }

        public static string SerialPortParityCaption {
            get {
                return ResourceManager.GetString("SerialPortParityCaption", resourceCulture);
            }
        }

        public static string SerialPortRtsOffDelayCaption {
            get {
                return ResourceManager.GetString("SerialPortRtsOffDelayCaption", resourceCulture);
            }
        }

        public static string SerialPortRtsSendDelayCaption {
            get {
                return ResourceManager.GetString("SerialPortRtsSendDelayCaption", resourceCulture);
            }
        }

        public static string SerialPortStopBitsCaption {
            get {
                return ResourceManager.GetString("SerialPortStopBitsCaption", resourceCulture);
            }
        }

        public static string SerialRTSDelayUnitCaption {
            get {
                return ResourceManager.GetString("SerialRTSDelayUnitCaption", resourceCulture);
            }
        }
        
        public static string SetDateTimeCheckBoxCaption {
            get {
                return ResourceManager.GetString("SetDateTimeCheckBoxCaption", resourceCulture);
            }
        }
        
        public static string SetDateTimeInformationLabel {
            get {
                return ResourceManager.GetString("SetDateTimeInformationLabel", resourceCulture);
            }
        }
        
        public static string SetPointLabel {
            get {
                return ResourceManager.GetString("SetPointLabel", resourceCulture);
            }
        }
        
        public static string SettingsLabel {
            get {
                return ResourceManager.GetString("SettingsLabel", resourceCulture);
            }
        }
        
        public static string SetupConnectionWindowListViewDescLabel {
            get {
                return ResourceManager.GetString("SetupConnectionWindowListViewDescLabel", resourceCulture);
            }
        }
        
        public static string SetupConnectionWindowRecentPathLabel {
            get {
                return ResourceManager.GetString("SetupConnectionWindowRecentPathLabel", resourceCulture);
            }
        }
        
        public static string SetupConnectionWindowSelectedPathLabel {
            get {
                return ResourceManager.GetString("SetupConnectionWindowSelectedPathLabel", resourceCulture);
            }
        }
        
        public static string SetupConnectionWindowTitle {
            get {
                return ResourceManager.GetString("SetupConnectionWindowTitle", resourceCulture);
            }
        }
        
        public static string ShowDeviceGraphicToolTipText {
            get {
                return ResourceManager.GetString("ShowDeviceGraphicToolTipText", resourceCulture);
            }
        }
        
        public static string SimilarCaption {
            get {
                return ResourceManager.GetString("SimilarCaption", resourceCulture);
            }
        }
        
        public static string SixtyHertz {
            get {
                return ResourceManager.GetString("SixtyHertz", resourceCulture);
            }
        }
        
        public static string SlotCaption {
            get {
                return ResourceManager.GetString("SlotCaption", resourceCulture);
            }
        }
    }
}
