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
    public class ReportingDialogRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ReportingDialogRes() {
        }
        
        /// <summary>
        ///   傳回此類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORSAREX.Globalization.ReportingDialogRes", typeof(ReportingDialogRes).Assembly);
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
        
        public static string BrowseButton {
            get {
                return ResourceManager.GetString("BrowseButton", resourceCulture);
            }
        }
        
        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        public static string FileOpeningWarning {
            get {
                return ResourceManager.GetString("FileOpeningWarning", resourceCulture);
            }
        }
        
        public static string FooterOption {
            get {
                return ResourceManager.GetString("FooterOption", resourceCulture);
            }
        }
        
        public static string HeaderFooterOptionsGroup {
            get {
                return ResourceManager.GetString("HeaderFooterOptionsGroup", resourceCulture);
            }
        }
        
        public static string HeaderOption {
            get {
                return ResourceManager.GetString("HeaderOption", resourceCulture);
            }
        }
        
        public static string ImageOptionsGroup {
            get {
                return ResourceManager.GetString("ImageOptionsGroup", resourceCulture);
            }
        }
        
        public static string InvalidFileName {
            get {
                return ResourceManager.GetString("InvalidFileName", resourceCulture);
            }
        }
        
        public static string LandscapeOption {
            get {
                return ResourceManager.GetString("LandscapeOption", resourceCulture);
            }
        }
        
        public static string LandscapeToolTip {
            get {
                return ResourceManager.GetString("LandscapeToolTip", resourceCulture);
            }
        }
        
        public static string MicrosoftWordOption {
            get {
                return ResourceManager.GetString("MicrosoftWordOption", resourceCulture);
            }
        }
        
        public static string NoFileNameError {
            get {
                return ResourceManager.GetString("NoFileNameError", resourceCulture);
            }
        }
        
        public static string NoHeaderOrFooterOption {
            get {
                return ResourceManager.GetString("NoHeaderOrFooterOption", resourceCulture);
            }
        }
        
        public static string NoneOption {
            get {
                return ResourceManager.GetString("NoneOption", resourceCulture);
            }
        }
        
        public static string NoneToolTip {
            get {
                return ResourceManager.GetString("NoneToolTip", resourceCulture);
            }
        }
        
        public static string OKButton {
            get {
                return ResourceManager.GetString("OKButton", resourceCulture);
            }
        }
        
        public static string OrientationGroup {
            get {
                return ResourceManager.GetString("OrientationGroup", resourceCulture);
            }
        }
        
        public static string OutputFileGroup {
            get {
                return ResourceManager.GetString("OutputFileGroup", resourceCulture);
            }
        }
        
        public static string OutputTypeGroup {
            get {
                return ResourceManager.GetString("OutputTypeGroup", resourceCulture);
            }
        }
        
        public static string OutputTypeGroup1 {
            get {
                return ResourceManager.GetString("OutputTypeGroup1", resourceCulture);
            }
        }
        
        public static string PDFOption {
            get {
                return ResourceManager.GetString("PDFOption", resourceCulture);
            }
        }
        
        public static string PortraitOption {
            get {
                return ResourceManager.GetString("PortraitOption", resourceCulture);
            }
        }
        
        public static string PortraitToolTip {
            get {
                return ResourceManager.GetString("PortraitToolTip", resourceCulture);
            }
        }
        
        public static string ReadOnlyWarning {
            get {
                return ResourceManager.GetString("ReadOnlyWarning", resourceCulture);
            }
        }
        
        public static string ReplaceFileWarning {
            get {
                return ResourceManager.GetString("ReplaceFileWarning", resourceCulture);
            }
        }
        
        public static string SavingPathError {
            get {
                return ResourceManager.GetString("SavingPathError", resourceCulture);
            }
        }
        
        public static string ScaleOption {
            get {
                return ResourceManager.GetString("ScaleOption", resourceCulture);
            }
        }
        
        public static string ScaleToolTip {
            get {
                return ResourceManager.GetString("ScaleToolTip", resourceCulture);
            }
        }
        
        public static string SplitOption {
            get {
                return ResourceManager.GetString("SplitOption", resourceCulture);
            }
        }
        
        public static string SplitToolTip {
            get {
                return ResourceManager.GetString("SplitToolTip", resourceCulture);
            }
        }
    }
}
