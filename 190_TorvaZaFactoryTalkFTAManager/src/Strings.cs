namespace TorvaZa.FactoryTalk.FTAManager
{
    /// <summary>
    /// The texts that the Activation Manager shows.
    /// </summary>
    internal static class Strings
    {
        internal static string AllInvalidRefresh { get { return "None of the activations on this computer can be renewed."; } }
        internal static string BindingFileErrorCaption { get { return "Binding file error"; } }
        internal static string BorrowProgress { get { return "Borrowing activations"; } }
        internal static string BorrowProgressCancelled { get { return "Borrowing {0}: cancelled"; } }
        internal static string BorrowProgressCompletedSuccessfully { get { return "Borrowing {0}: done"; } }
        internal static string BorrowProgressCompletedWithError { get { return "Borrowing {0}: failed"; } }
        internal static string BorrowProgressDetail { get { return "Borrowing {0}..."; } }
        internal static string CantFindDiagnosticsViewer { get { return "The diagnostics viewer {0} was not found."; } }
        internal static string CantFindFolder { get { return "The folder was not found."; } }
        internal static string CaptionCantBrowse { get { return "Cannot open"; } }
        internal static string CaptionCantFindDiagnosticsViewer { get { return "Diagnostics viewer not found"; } }
        internal static string CaptionCantLaunchDiagnosticsViewer { get { return "Diagnostics viewer not started"; } }
        internal static string CaptionTransportFileError { get { return "Transport file error"; } }
        internal static string ConfigCMServerApplyPrompt { get { return "Apply the changed CodeMeter server settings?"; } }
        internal static string ConfigCMServersApplyTitle { get { return "CodeMeter server"; } }
        internal static string Confirm { get { return "Confirm"; } }
        internal static string CopyCanceledByUser { get { return "Copying was cancelled."; } }
        internal static string Copying { get { return "Copying {0}..."; } }
        internal static string CopyingActivationFiles { get { return "Copying activation files"; } }
        internal static string DataFileLocationText { get { return "The binding data file is {0}. Take it to a computer with internet access to get the activations."; } }
        internal static string DataFilePathInvalid { get { return "The folder or file name is not valid."; } }
        internal static string DataFolderBrowserPrompt { get { return "Choose the folder of the binding data file."; } }
        internal static string DefaultTransportFileName { get { return "FTATransport.xml"; } }
        internal static string DeletePathElementWarning { get { return "Remove {0} from the search path?"; } }
        internal static string DeletePathElementWarningCaption { get { return "Remove search path entry"; } }
        internal static string ErrorNoUpdatesInTransportFile { get { return "The transport file {0} holds no activations for this computer."; } }
        internal static string ImportLicenseScanningCaption { get { return "Looking for activation files"; } }
        internal static string ImportLicenseScanningText { get { return "Looking for activation files on removable drives and the desktop..."; } }
        internal static string MergeToDefaultPrompt { get { return "Activation files in other local folders can be copied to {0}, and those folders removed from the search path."; } }
        internal static string Moving { get { return "Moving {0}..."; } }
        internal static string MovingActivationFiles { get { return "Moving activation files"; } }
        internal static string NavTitleConfigCMServer { get { return "CodeMeter Server"; } }
        internal static string NavTitleCreateDataFile { get { return "Binding Data File Created"; } }
        internal static string NavTitleFileAccess { get { return "Activation Files"; } }
        internal static string NavTitleGetBindings { get { return "Choose Bindings"; } }
        internal static string NavTitleGetDataFile { get { return "Binding Data File"; } }
        internal static string NavTitleGetDownloadedFilesLocation { get { return "Downloaded Activation Files"; } }
        internal static string NavTitleGetNewActivations { get { return "Get New Activations"; } }
        internal static string NavTitleManualRehost { get { return "Manual Rehost"; } }
        internal static string NavTitleRefresh { get { return "Renew Activations"; } }
        internal static string NavTitleRefreshEndSuccess { get { return "Renewal Results"; } }
        internal static string NavTitleRefreshMoreActivations { get { return "Renew More Activations"; } }
        internal static string NavTitleRefreshSelect { get { return "Choose Activations to Renew"; } }
        internal static string NavTitleRehostEndInternetFail { get { return "Failure"; } }
        internal static string NavTitleRehostEndNoInternet { get { return "Rehost Results"; } }
        internal static string NavTitleRehostSelect { get { return "Choose Activations to Rehost"; } }
        internal static string NavTitleManageServer { get { return "Licence Servers"; } }
        internal static string NotApplicableAbbr { get { return "n/a"; } }
        internal static string PathValidationErrorNone { get { return "No error."; } }
        internal static string PathValidationErrorNull { get { return "The path is empty."; } }
        internal static string PathValidationIllegalCharacters { get { return "The path holds characters that a path may not hold."; } }
        internal static string PathValidationIllegalPortNumber { get { return "The port number is out of range."; } }
        internal static string PathValidationNotRooted { get { return "The path must start at a drive or a server."; } }
        internal static string PathValidationOverallPathTooLong { get { return "The search path is too long."; } }
        internal static string PathValidationOverallPathTooShort { get { return "The search path is too short."; } }
        internal static string PathValidationPathElementTooLong { get { return "The entry is too long."; } }
        internal static string PathValidationPathElementTooShort { get { return "The entry is too short."; } }
        internal static string PathValidationUnknown { get { return "The entry is not valid."; } }
        internal static string Permanent { get { return "Permanent"; } }
        internal static string ProgressOperationCompleting { get { return "Completing..."; } }
        internal static string PromptDiscardPathChanges { get { return "Discard the changes to the search path?"; } }
        internal static string QueryComplete { get { return "The query is complete."; } }
        internal static string QueryErrorFormatString { get { return "{0} / {1}: {2}"; } }
        internal static string QueryLotsOfRenewals { get { return "and more"; } }
        internal static string QueryRenewal { get { return "Renewing {0} serial number(s): {1}"; } }
        internal static string QueryRenewalCheck { get { return "Checking {0} activation(s) for renewal..."; } }
        internal static string QueryRenewalCheckInProgress { get { return "Checking for activations to renew..."; } }
        internal static string RefreshEndNotTotalSuccess { get { return "Some activations were not renewed."; } }
        internal static string RefreshEndTotalSuccess { get { return "All chosen activations were renewed."; } }
        internal static string RehostDeletionProgress { get { return "Removing activations from this computer"; } }
        internal static string RehostFailurePrompt { get { return "Go back to {0} to try again, or on to {1}."; } }
        internal static string RehostGenericLabel { get { return "These activations will be installed:"; } }
        internal static string RehostSuccess { get { return "Done"; } }
        internal static string RehostSummary { get { return "{0} ({1}) on {2}"; } }
        internal static string RehostWrittingToTransportFilePhase2 { get { return "A receipt is written to the transport file."; } }
        internal static string RenewNewVersion { get { return "New version"; } }
        internal static string RenewNoteDay { get { return "Expires in {0} day"; } }
        internal static string RenewNoteDays { get { return "Expires in {0} days"; } }
        internal static string RenewNoteExpired { get { return "Expired"; } }
        internal static string RenewNoteExpiresToday { get { return "Expires today"; } }
        internal static string ReturnProgress { get { return "Returning activations"; } }
        internal static string ReturnProgressCancelled { get { return "Returning {0}: cancelled"; } }
        internal static string ReturnProgressCompletedSuccessfully { get { return "Returning {0}: done"; } }
        internal static string ReturnProgressCompletedWithError { get { return "Returning {0}: failed"; } }
        internal static string ReturnProgressDetail { get { return "Returning {0}..."; } }
        internal static string SourceFolderBrowserPrompt { get { return "Choose the folder of the downloaded activation files."; } }
        internal static string StandardRefresh { get { return "Choose the activations to renew, then {0}."; } }
        internal static string UpdateServerPathCaption { get { return "Search path"; } }
        internal static string UpdateServerPathConfirm { get { return "Copy the activation files of the other local folders to {0} and remove those folders from the search path?"; } }
        internal static string UpdateServerPathSuccess { get { return "The search path was updated."; } }
        internal static string WSQueryProgress { get { return "Activation service"; } }
        internal static string WebServiceFetchStatus { get { return "Getting the activations..."; } }
        internal static string WebServiceQueryStatus { get { return "Checking the serial numbers and product keys..."; } }
        internal static string WebServiceRefreshStatus { get { return "Renewing the activations..."; } }
        internal static string WebServiceRehostStatus { get { return "Rehosting the activations..."; } }
    }
}
