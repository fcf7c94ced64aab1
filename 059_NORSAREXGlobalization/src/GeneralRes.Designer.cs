namespace NORSAREX.Globalization {
    /// <summary>
    ///   一個強型別資源類別，用以尋找當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動產生的，透過 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具來建立。
    // 請移除成員或重建檔案以加入或移除您的 .ResX 檔。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeneralRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneralRes() {
        }
        
        /// <summary>
        ///   傳回此類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORSAREX.Globalization.GeneralRes", typeof(GeneralRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此強型別資源類別，為所有資源查閱
        ///   覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AlwaysLatestRevisionCaption {
            get {
                return ResourceManager.GetString("AlwaysLatestRevisionCaption", resourceCulture);
            }
        }
        
        public static string CanNotOpenToolWindow {
            get {
                return ResourceManager.GetString("CanNotOpenToolWindow", resourceCulture);
            }
        }
        
        public static string CatalogCaption {
            get {
                return ResourceManager.GetString("CatalogCaption", resourceCulture);
            }
        }
        
        public static string CatalogDeviceName {
            get {
                return ResourceManager.GetString("CatalogDeviceName", resourceCulture);
            }
        }
        
        public static string CmdPackageOpenSolutionErrorMessage {
            get {
                return ResourceManager.GetString("CmdPackageOpenSolutionErrorMessage", resourceCulture);
            }
        }
        
        public static string ConflictDeviceNameMessage {
            get {
                return ResourceManager.GetString("ConflictDeviceNameMessage", resourceCulture);
            }
        }
        
        public static string DefaultCopiedNodeName {
            get {
                return ResourceManager.GetString("DefaultCopiedNodeName", resourceCulture);
            }
        }
        
        public static string DefaultNodeName {
            get {
                return ResourceManager.GetString("DefaultNodeName", resourceCulture);
            }
        }
        
        public static string DeviceLcSWIncompatibleMsg {
            get {
                return ResourceManager.GetString("DeviceLcSWIncompatibleMsg", resourceCulture);
            }
        }
        
        public static string DeviceNotReadyForFirmwareUpdate_UnknownError {
            get {
                return ResourceManager.GetString("DeviceNotReadyForFirmwareUpdate_UnknownError", resourceCulture);
            }
        }
        
        public static string DeviceTypeName {
            get {
                return ResourceManager.GetString("DeviceTypeName", resourceCulture);
            }
        }
        
        public static string DiagnoseWndCloseHitMsg {
            get {
                return ResourceManager.GetString("DiagnoseWndCloseHitMsg", resourceCulture);
            }
        }
        
        public static string ExportDeviceDialogTitle {
            get {
                return ResourceManager.GetString("ExportDeviceDialogTitle", resourceCulture);
            }
        }
        
        public static string FailedConfigItem {
            get {
                return ResourceManager.GetString("FailedConfigItem", resourceCulture);
            }
        }
        
        public static string FailRestoredConfigs {
            get {
                return ResourceManager.GetString("FailRestoredConfigs", resourceCulture);
            }
        }
        
        public static string FileAccessDenyFormatMsg {
            get {
                return ResourceManager.GetString("FileAccessDenyFormatMsg", resourceCulture);
            }
        }
        
        public static string FileNotFoundErrorFormatMsg {
            get {
                return ResourceManager.GetString("FileNotFoundErrorFormatMsg", resourceCulture);
            }
        }
        
        public static string Graphic {
            get {
                return ResourceManager.GetString("Graphic", resourceCulture);
            }
        }
        
        public static string HelpAboutCopyright {
            get {
                return ResourceManager.GetString("HelpAboutCopyright", resourceCulture);
            }
        }
        
        public static string HelpAboutName {
            get {
                return ResourceManager.GetString("HelpAboutName", resourceCulture);
            }
        }
        
        public static string ImportDeviceDialogTitle {
            get {
                return ResourceManager.GetString("ImportDeviceDialogTitle", resourceCulture);
            }
        }
        
        public static string ImportFailed {
            get {
                return ResourceManager.GetString("ImportFailed", resourceCulture);
            }
        }
        
        public static string InvalidDeviceNameMessage {
            get {
                return ResourceManager.GetString("InvalidDeviceNameMessage", resourceCulture);
            }
        }
        
        public static string LC450LDefaultUserManualName {
            get {
                return ResourceManager.GetString("LC450LDefaultUserManualName", resourceCulture);
            }
        }
        
        public static string LC450LUserManualName {
            get {
                return ResourceManager.GetString("LC450LUserManualName", resourceCulture);
            }
        }
        
        public static string LcAppRenameMessage {
            get {
                return ResourceManager.GetString("LcAppRenameMessage", resourceCulture);
            }
        }
        
        public static string LcNotSupportedMessage {
            get {
                return ResourceManager.GetString("LcNotSupportedMessage", resourceCulture);
            }
        }
        
        public static string LightCurtainCatalogName {
            get {
                return ResourceManager.GetString("LightCurtainCatalogName", resourceCulture);
            }
        }
        
        public static string LiteratureLibrary {
            get {
                return ResourceManager.GetString("LiteratureLibrary", resourceCulture);
            }
        }
        
        public static string LiteratureLibraryTooltipLine1 {
            get {
                return ResourceManager.GetString("LiteratureLibraryTooltipLine1", resourceCulture);
            }
        }
        
        public static string LiteratureLibraryTooltipLine2 {
            get {
                return ResourceManager.GetString("LiteratureLibraryTooltipLine2", resourceCulture);
            }
        }
        
        public static string MajorRevisionCaption {
            get {
                return ResourceManager.GetString("MajorRevisionCaption", resourceCulture);
            }
        }
        
        public static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }
        
        public static string ParameterWndCloseHitMsg {
            get {
                return ResourceManager.GetString("ParameterWndCloseHitMsg", resourceCulture);
            }
        }
        
        public static string ProjectAndCCWIncompatibleMsg {
            get {
                return ResourceManager.GetString("ProjectAndCCWIncompatibleMsg", resourceCulture);
            }
        }
        
        public static string RevisionSelectionWindowCaption {
            get {
                return ResourceManager.GetString("RevisionSelectionWindowCaption", resourceCulture);
            }
        }
        
        public static string RevisionWindowCancelCaption {
            get {
                return ResourceManager.GetString("RevisionWindowCancelCaption", resourceCulture);
            }
        }
        
        public static string RevisionWindowHelpCaption {
            get {
                return ResourceManager.GetString("RevisionWindowHelpCaption", resourceCulture);
            }
        }
        
        public static string RevisionWindowOKCaption {
            get {
                return ResourceManager.GetString("RevisionWindowOKCaption", resourceCulture);
            }
        }
        
        public static string SelectedDeviceTorvodexMatch {
            get {
                return ResourceManager.GetString("SelectedDeviceTorvodexMatch", resourceCulture);
            }
        }
        
        public static string UnavailabeLcNodeName {
            get {
                return ResourceManager.GetString("UnavailabeLcNodeName", resourceCulture);
            }
        }
        
        public static string Update450LFW {
            get {
                return ResourceManager.GetString("Update450LFW", resourceCulture);
            }
        }
        
        public static string UpdateOIDFW {
            get {
                return ResourceManager.GetString("UpdateOIDFW", resourceCulture);
            }
        }
        
        public static string UserManual450LBOnline {
            get {
                return ResourceManager.GetString("UserManual450LBOnline", resourceCulture);
            }
        }
        
        public static string UserManualOnlineMessageCloseButton {
            get {
                return ResourceManager.GetString("UserManualOnlineMessageCloseButton", resourceCulture);
            }
        }
        
        public static string UserManualOnlineMessageLine1 {
            get {
                return ResourceManager.GetString("UserManualOnlineMessageLine1", resourceCulture);
            }
        }
        
        public static string UserManualOnlineMessageLine3 {
            get {
                return ResourceManager.GetString("UserManualOnlineMessageLine3", resourceCulture);
            }
        }
        
        public static string UserManualOnlineMessageLine4 {
            get {
                return ResourceManager.GetString("UserManualOnlineMessageLine4", resourceCulture);
            }
        }
        
        public static string UserManualOnlineMessageRA {
            get {
                return ResourceManager.GetString("UserManualOnlineMessageRA", resourceCulture);
            }
        }
        
        public static string WarningDeviceName {
            get {
                return ResourceManager.GetString("WarningDeviceName", resourceCulture);
            }
        }
    }
}
