namespace TorvaZa.EasyActivate.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EAResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EAResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaZa.EasyActivate.Properties.EAResources", typeof(EAResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ActivationCompleteText {
            get {
                return ResourceManager.GetString("ActivationCompleteText", resourceCulture);
            }
        }
        
        internal static string ActivationUnsuccessful {
            get {
                return ResourceManager.GetString("ActivationUnsuccessful", resourceCulture);
            }
        }

        internal static string DongleDriveWaitPrompt {
            get {
                return ResourceManager.GetString("DongleDriveWaitPrompt", resourceCulture);
            }
        }
        
        internal static string DongleWaitPrompt {
            get {
                return ResourceManager.GetString("DongleWaitPrompt", resourceCulture);
            }
        }
        
        internal static string DongleWaitPromptCmOnly {
            get {
                return ResourceManager.GetString("DongleWaitPromptCmOnly", resourceCulture);
            }
        }
        
        internal static string DongleWaitPromptFnpOnly {
            get {
                return ResourceManager.GetString("DongleWaitPromptFnpOnly", resourceCulture);
            }
        }
        
        internal static string DongleWithoutStoragePrompt {
            get {
                return ResourceManager.GetString("DongleWithoutStoragePrompt", resourceCulture);
            }
        }

        internal static string ErrorFTAMNotFound {
            get {
                return ResourceManager.GetString("ErrorFTAMNotFound", resourceCulture);
            }
        }
        
        internal static string ErrorProductKeyBadLength {
            get {
                return ResourceManager.GetString("ErrorProductKeyBadLength", resourceCulture);
            }
        }
        
        internal static string ErrorProductKeyInvalid {
            get {
                return ResourceManager.GetString("ErrorProductKeyInvalid", resourceCulture);
            }
        }
        
        internal static string ErrorProductKeyMissing {
            get {
                return ResourceManager.GetString("ErrorProductKeyMissing", resourceCulture);
            }
        }
        
        internal static string ErrorSerialNumberBadLength {
            get {
                return ResourceManager.GetString("ErrorSerialNumberBadLength", resourceCulture);
            }
        }
        
        internal static string ErrorSerialNumberInvalid {
            get {
                return ResourceManager.GetString("ErrorSerialNumberInvalid", resourceCulture);
            }
        }
        
        internal static string ErrorSerialNumberMissing {
            get {
                return ResourceManager.GetString("ErrorSerialNumberMissing", resourceCulture);
            }
        }
        
        internal static string ErrorVersionNotSpecified {
            get {
                return ResourceManager.GetString("ErrorVersionNotSpecified", resourceCulture);
            }
        }

        internal static string FailureLaunchingFTAM {
            get {
                return ResourceManager.GetString("FailureLaunchingFTAM", resourceCulture);
            }
        }
        
        internal static string FetchHostIdMissing {
            get {
                return ResourceManager.GetString("FetchHostIdMissing", resourceCulture);
            }
        }
        
        internal static string FetchNoDongleDrive {
            get {
                return ResourceManager.GetString("FetchNoDongleDrive", resourceCulture);
            }
        }
        
        internal static string FetchTooManyDongleDrives {
            get {
                return ResourceManager.GetString("FetchTooManyDongleDrives", resourceCulture);
            }
        }
        
        internal static string GeneralQueryFailure {
            get {
                return ResourceManager.GetString("GeneralQueryFailure", resourceCulture);
            }
        }

        internal static string MultDonglesCancelDescr {
            get {
                return ResourceManager.GetString("MultDonglesCancelDescr", resourceCulture);
            }
        }
        
        internal static string MultDonglesCancelText {
            get {
                return ResourceManager.GetString("MultDonglesCancelText", resourceCulture);
            }
        }
        
        internal static string MultDonglesIssueTitle {
            get {
                return ResourceManager.GetString("MultDonglesIssueTitle", resourceCulture);
            }
        }
        
        internal static string MultDonglesRetryDescr {
            get {
                return ResourceManager.GetString("MultDonglesRetryDescr", resourceCulture);
            }
        }
        
        internal static string MultDonglesRetryText {
            get {
                return ResourceManager.GetString("MultDonglesRetryText", resourceCulture);
            }
        }
        
        internal static string MultiDonglesIssueSubtitle {
            get {
                return ResourceManager.GetString("MultiDonglesIssueSubtitle", resourceCulture);
            }
        }

        internal static string NoDongleActivateAnywayDescr {
            get {
                return ResourceManager.GetString("NoDongleActivateAnywayDescr", resourceCulture);
            }
        }
        
        internal static string NoDongleActivateAnywayText {
            get {
                return ResourceManager.GetString("NoDongleActivateAnywayText", resourceCulture);
            }
        }
        
        internal static string NoDongleCancelDescr {
            get {
                return ResourceManager.GetString("NoDongleCancelDescr", resourceCulture);
            }
        }
        
        internal static string NoDongleCancelText {
            get {
                return ResourceManager.GetString("NoDongleCancelText", resourceCulture);
            }
        }
        
        internal static string NoDongleIssueTitle {
            get {
                return ResourceManager.GetString("NoDongleIssueTitle", resourceCulture);
            }
        }
        
        internal static string NoDongleRetryDescr {
            get {
                return ResourceManager.GetString("NoDongleRetryDescr", resourceCulture);
            }
        }
        
        internal static string NoDongleRetryText {
            get {
                return ResourceManager.GetString("NoDongleRetryText", resourceCulture);
            }
        }

        internal static string NoInternetExploreDescr {
            get {
                return ResourceManager.GetString("NoInternetExploreDescr", resourceCulture);
            }
        }
        
        internal static string NoInternetExploreText {
            get {
                return ResourceManager.GetString("NoInternetExploreText", resourceCulture);
            }
        }
        
        internal static string NoInternetIssueTitle {
            get {
                return ResourceManager.GetString("NoInternetIssueTitle", resourceCulture);
            }
        }
        
        internal static string NoInternetRetryDescr {
            get {
                return ResourceManager.GetString("NoInternetRetryDescr", resourceCulture);
            }
        }
        
        internal static string NoInternetRetryText {
            get {
                return ResourceManager.GetString("NoInternetRetryText", resourceCulture);
            }
        }

        internal static string QueryUnsuccessful {
            get {
                return ResourceManager.GetString("QueryUnsuccessful", resourceCulture);
            }
        }

        internal static string UnexpectedErrorCaption {
            get {
                return ResourceManager.GetString("UnexpectedErrorCaption", resourceCulture);
            }
        }
        
        internal static string UnexpectedErrorText {
            get {
                return ResourceManager.GetString("UnexpectedErrorText", resourceCulture);
            }
        }

        internal static string WaitMessageActivating {
            get {
                return ResourceManager.GetString("WaitMessageActivating", resourceCulture);
            }
        }
        
        internal static string WaitMessageInit {
            get {
                return ResourceManager.GetString("WaitMessageInit", resourceCulture);
            }
        }
        
        internal static string WaitMessageQuery {
            get {
                return ResourceManager.GetString("WaitMessageQuery", resourceCulture);
            }
        }

        internal static string WrongTechCancelDescr {
            get {
                return ResourceManager.GetString("WrongTechCancelDescr", resourceCulture);
            }
        }
        
        internal static string WrongTechCancelText {
            get {
                return ResourceManager.GetString("WrongTechCancelText", resourceCulture);
            }
        }
        
        internal static string WrongTechIssueSubtitleCMNeeded {
            get {
                return ResourceManager.GetString("WrongTechIssueSubtitleCMNeeded", resourceCulture);
            }
        }
        
        internal static string WrongTechIssueSubtitleFNPNeeded {
            get {
                return ResourceManager.GetString("WrongTechIssueSubtitleFNPNeeded", resourceCulture);
            }
        }
        
        internal static string WrongTechIssueTitle {
            get {
                return ResourceManager.GetString("WrongTechIssueTitle", resourceCulture);
            }
        }
        
        internal static string WrongTechRetryDescr {
            get {
                return ResourceManager.GetString("WrongTechRetryDescr", resourceCulture);
            }
        }
        
        internal static string WrongTechRetryText {
            get {
                return ResourceManager.GetString("WrongTechRetryText", resourceCulture);
            }
        }
    }
}
