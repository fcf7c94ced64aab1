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
    public class DeviceConfigRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeviceConfigRes() {
        }
        
        /// <summary>
        ///   傳回此類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORSAREX.Globalization.DeviceConfigRes", typeof(DeviceConfigRes).Assembly);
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
        
        public static string MillisecondSuffix {
            get {
                return ResourceManager.GetString("MillisecondSuffix", resourceCulture);
            }
        }
        
        public static string ResetButtonCaption {
            get {
                return ResourceManager.GetString("ResetButtonCaption", resourceCulture);
            }
        }
        
        public static string SelectionWindowTitle {
            get {
                return ResourceManager.GetString("SelectionWindowTitle", resourceCulture);
            }
        }
        
        public static string StartupResetComment {
            get {
                return ResourceManager.GetString("StartupResetComment", resourceCulture);
            }
        }
        
        public static string StartupWellcomeComment {
            get {
                return ResourceManager.GetString("StartupWellcomeComment", resourceCulture);
            }
        }
        
        public static string StartupWellcomeTip {
            get {
                return ResourceManager.GetString("StartupWellcomeTip", resourceCulture);
            }
        }
        
        public static string StartupWellcomeTipContent {
            get {
                return ResourceManager.GetString("StartupWellcomeTipContent", resourceCulture);
            }
        }
        
        public static string UsbConnectionBusSpeedLable {
            get {
                return ResourceManager.GetString("UsbConnectionBusSpeedLable", resourceCulture);
            }
        }
        
        public static string UsbConnectionModeLable {
            get {
                return ResourceManager.GetString("UsbConnectionModeLable", resourceCulture);
            }
        }
        
        public static string UsbConnectionStateLable {
            get {
                return ResourceManager.GetString("UsbConnectionStateLable", resourceCulture);
            }
        }
        
        public static string UsbConnectionStatusLable {
            get {
                return ResourceManager.GetString("UsbConnectionStatusLable", resourceCulture);
            }
        }
        
        public static string UsbConnectionSuspendStateLable {
            get {
                return ResourceManager.GetString("UsbConnectionSuspendStateLable", resourceCulture);
            }
        }
        
        public static string WellcomeLable {
            get {
                return ResourceManager.GetString("WellcomeLable", resourceCulture);
            }
        }
    }
}
