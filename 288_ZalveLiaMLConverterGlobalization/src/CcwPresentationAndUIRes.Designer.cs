namespace ZalveLia.MLConverter.Globalization {
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使って自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを変更して、ResGen を
    // /str オプションと共に実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CcwPresentationAndUIRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CcwPresentationAndUIRes() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.MLConverter.Globalization.CcwPresentationAndUIRes", typeof(CcwPresentationAndUIRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        
        public static string ControllerChangeCommunicationFeatureLessCommWarning {
            get {
                return ResourceManager.GetString("ControllerChangeCommunicationFeatureLessCommWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeCommunicationFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeCommunicationFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeEthernetCaption {
            get {
                return ResourceManager.GetString("ControllerChangeEthernetCaption", resourceCulture);
            }
        }
        
        public static string ControllerChangeExpansionIOFeatureLessModuleWarning {
            get {
                return ResourceManager.GetString("ControllerChangeExpansionIOFeatureLessModuleWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeExpansionIOFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeExpansionIOFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureCommunication {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureCommunication", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureExpansionIO {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureExpansionIO", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureFamily {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureFamily", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureHSC {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureHSC", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureInput {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureInput", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureMemory {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureMemory", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureMotion {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureMotion", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeatureOutput {
            get {
                return ResourceManager.GetString("ControllerChangeFeatureOutput", resourceCulture);
            }
        }
        
        public static string ControllerChangeFeaturePlugInModule {
            get {
                return ResourceManager.GetString("ControllerChangeFeaturePlugInModule", resourceCulture);
            }
        }
        
        public static string ControllerChangeHSCFeatureLessNumberWarning {
            get {
                return ResourceManager.GetString("ControllerChangeHSCFeatureLessNumberWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeHSCFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeHSCFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeInputFeatureLessInputWarning {
            get {
                return ResourceManager.GetString("ControllerChangeInputFeatureLessInputWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeInputFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeInputFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeMemoryFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeMemoryFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeMotionFeatureLessAxisWarning {
            get {
                return ResourceManager.GetString("ControllerChangeMotionFeatureLessAxisWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeMotionFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeMotionFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeOutputFeatureLessOutputWarning {
            get {
                return ResourceManager.GetString("ControllerChangeOutputFeatureLessOutputWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangeOutputFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangeOutputFeatureWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangePlugInModuleFeatureLessModulesWarning {
            get {
                return ResourceManager.GetString("ControllerChangePlugInModuleFeatureLessModulesWarning", resourceCulture);
            }
        }
        
        public static string ControllerChangePlugInModuleFeatureWarning {
            get {
                return ResourceManager.GetString("ControllerChangePlugInModuleFeatureWarning", resourceCulture);
            }
        }
        
        public static string DeviceInfoTreeSerialPortCaption {
            get {
                return ResourceManager.GetString("DeviceInfoTreeSerialPortCaption", resourceCulture);
            }
        }
        
        public static string DeviceInfoTreeUSBPortCaption {
            get {
                return ResourceManager.GetString("DeviceInfoTreeUSBPortCaption", resourceCulture);
            }
        }
        
        public static string MemoryCtrlKiloBytesCaption {
            get {
                return ResourceManager.GetString("MemoryCtrlKiloBytesCaption", resourceCulture);
            }
        }
        
        public static string MemoryCtrlStepCaption {
            get {
                return ResourceManager.GetString("MemoryCtrlStepCaption", resourceCulture);
            }
        }
        
        public static string NotApplicable {
            get {
                return ResourceManager.GetString("NotApplicable", resourceCulture);
            }
        }
    }
}
