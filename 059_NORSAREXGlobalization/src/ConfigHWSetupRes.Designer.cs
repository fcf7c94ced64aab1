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
    public class ConfigHWSetupRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConfigHWSetupRes() {
        }
        
        /// <summary>
        ///   傳回此類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORSAREX.Globalization.ConfigHWSetupRes", typeof(ConfigHWSetupRes).Assembly);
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
        
        public static string BottomPlugInBrand {
            get {
                return ResourceManager.GetString("BottomPlugInBrand", resourceCulture);
            }
        }
        
        public static string BottomPlugInBrandDes {
            get {
                return ResourceManager.GetString("BottomPlugInBrandDes", resourceCulture);
            }
        }
        
        public static string BottomPlugInHwVersion {
            get {
                return ResourceManager.GetString("BottomPlugInHwVersion", resourceCulture);
            }
        }
        
        public static string BottomPlugInHwVersionDes {
            get {
                return ResourceManager.GetString("BottomPlugInHwVersionDes", resourceCulture);
            }
        }
        
        public static string BottomPluginRemark {
            get {
                return ResourceManager.GetString("BottomPluginRemark", resourceCulture);
            }
        }
        
        public static string BottomPlugInSeries {
            get {
                return ResourceManager.GetString("BottomPlugInSeries", resourceCulture);
            }
        }
        
        public static string BottomPlugInSeriesDes {
            get {
                return ResourceManager.GetString("BottomPlugInSeriesDes", resourceCulture);
            }
        }
        
        public static string BottomPlugInSwVersion {
            get {
                return ResourceManager.GetString("BottomPlugInSwVersion", resourceCulture);
            }
        }
        
        public static string BottomPlugInSwVersionDes {
            get {
                return ResourceManager.GetString("BottomPlugInSwVersionDes", resourceCulture);
            }
        }
        
        public static string BottomPlugInType {
            get {
                return ResourceManager.GetString("BottomPlugInType", resourceCulture);
            }
        }
        
        public static string BottomPlugInTypeDes {
            get {
                return ResourceManager.GetString("BottomPlugInTypeDes", resourceCulture);
            }
        }
        
        public static string BottomPlugInTypeRemark {
            get {
                return ResourceManager.GetString("BottomPlugInTypeRemark", resourceCulture);
            }
        }
        
        public static string BuiltInLaser {
            get {
                return ResourceManager.GetString("BuiltInLaser", resourceCulture);
            }
        }
        
        public static string BuiltInLaserDes {
            get {
                return ResourceManager.GetString("BuiltInLaserDes", resourceCulture);
            }
        }
        
        public static string BuiltInLaserRemark {
            get {
                return ResourceManager.GetString("BuiltInLaserRemark", resourceCulture);
            }
        }
        
        public static string BusSpeed {
            get {
                return ResourceManager.GetString("BusSpeed", resourceCulture);
            }
        }
        
        public static string CascadingPlugin {
            get {
                return ResourceManager.GetString("CascadingPlugin", resourceCulture);
            }
        }
        
        public static string CascadingPluginTx {
            get {
                return ResourceManager.GetString("CascadingPluginTx", resourceCulture);
            }
        }
        
        public static string Catalog {
            get {
                return ResourceManager.GetString("Catalog", resourceCulture);
            }
        }
        
        public static string ConfirmedBottomPlugInTypeDes {
            get {
                return ResourceManager.GetString("ConfirmedBottomPlugInTypeDes", resourceCulture);
            }
        }
        
        public static string ConfirmedBottomPlugInTypeName {
            get {
                return ResourceManager.GetString("ConfirmedBottomPlugInTypeName", resourceCulture);
            }
        }
        
        public static string ConnectionPluginRx {
            get {
                return ResourceManager.GetString("ConnectionPluginRx", resourceCulture);
            }
        }
        
        public static string ConnectionPluginTx {
            get {
                return ResourceManager.GetString("ConnectionPluginTx", resourceCulture);
            }
        }
        
        public static string DIPSwitchFunctionHeader {
            get {
                return ResourceManager.GetString("DIPSwitchFunctionHeader", resourceCulture);
            }
        }
        
        public static string DIPSwitchNoHeader {
            get {
                return ResourceManager.GetString("DIPSwitchNoHeader", resourceCulture);
            }
        }
        
        public static string DIPSwitchOffSettingOFF {
            get {
                return ResourceManager.GetString("DIPSwitchOffSettingOFF", resourceCulture);
            }
        }
        
        public static string DIPSwitchOffSettingON {
            get {
                return ResourceManager.GetString("DIPSwitchOffSettingON", resourceCulture);
            }
        }
        
        public static string DIPSwitchOffSettingsTxDes {
            get {
                return ResourceManager.GetString("DIPSwitchOffSettingsTxDes", resourceCulture);
            }
        }
        
        public static string DIPSwitchSettingHeader {
            get {
                return ResourceManager.GetString("DIPSwitchSettingHeader", resourceCulture);
            }
        }
        
        public static string DIPSwitchSettingsFunction {
            get {
                return ResourceManager.GetString("DIPSwitchSettingsFunction", resourceCulture);
            }
        }
        
        public static string DIPSwitchSettingsMustOffFunction {
            get {
                return ResourceManager.GetString("DIPSwitchSettingsMustOffFunction", resourceCulture);
            }
        }
        
        public static string DIPSwitchSettingsMustOFFTooltip {
            get {
                return ResourceManager.GetString("DIPSwitchSettingsMustOFFTooltip", resourceCulture);
            }
        }
        
        public static string DIPSwitchSettingsTooltip {
            get {
                return ResourceManager.GetString("DIPSwitchSettingsTooltip", resourceCulture);
            }
        }
        
        public static string Laser {
            get {
                return ResourceManager.GetString("Laser", resourceCulture);
            }
        }
        
        public static string LaserDes {
            get {
                return ResourceManager.GetString("LaserDes", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string LengthDes {
            get {
                return ResourceManager.GetString("LengthDes", resourceCulture);
            }
        }
        
        public static string LightCurtainHwType {
            get {
                return ResourceManager.GetString("LightCurtainHwType", resourceCulture);
            }
        }
        
        public static string LightCurtainHwTypeDes {
            get {
                return ResourceManager.GetString("LightCurtainHwTypeDes", resourceCulture);
            }
        }
        
        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }
        
        public static string NoIOPluginTooltip {
            get {
                return ResourceManager.GetString("NoIOPluginTooltip", resourceCulture);
            }
        }
        
        public static string PairInfo {
            get {
                return ResourceManager.GetString("PairInfo", resourceCulture);
            }
        }
        
        public static string ParameterResolutionDes {
            get {
                return ResourceManager.GetString("ParameterResolutionDes", resourceCulture);
            }
        }
        
        public static string resetmessage {
            get {
                return ResourceManager.GetString("resetmessage", resourceCulture);
            }
        }
        
        public static string Resolution {
            get {
                return ResourceManager.GetString("Resolution", resourceCulture);
            }
        }
        
        public static string ResolutionDes {
            get {
                return ResourceManager.GetString("ResolutionDes", resourceCulture);
            }
        }
        
        public static string ResultingResolution {
            get {
                return ResourceManager.GetString("ResultingResolution", resourceCulture);
            }
        }
        
        public static string ResultingResolutionDisplayText {
            get {
                return ResourceManager.GetString("ResultingResolutionDisplayText", resourceCulture);
            }
        }
        
        public static string Series {
            get {
                return ResourceManager.GetString("Series", resourceCulture);
            }
        }
        
        public static string SetAllDIPSwitchConfigDefault {
            get {
                return ResourceManager.GetString("SetAllDIPSwitchConfigDefault", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StickActiveLensesNumber {
            get {
                return ResourceManager.GetString("StickActiveLensesNumber", resourceCulture);
            }
        }
        
        public static string StickActiveLensesNumberDes {
            get {
                return ResourceManager.GetString("StickActiveLensesNumberDes", resourceCulture);
            }
        }
        
        public static string StickBottomPlugin {
            get {
                return ResourceManager.GetString("StickBottomPlugin", resourceCulture);
            }
        }
        
        public static string StickBottomPluginRemark {
            get {
                return ResourceManager.GetString("StickBottomPluginRemark", resourceCulture);
            }
        }
        
        public static string StickBottomPlugInTypeDes {
            get {
                return ResourceManager.GetString("StickBottomPlugInTypeDes", resourceCulture);
            }
        }
        
        public static string StickBrand {
            get {
                return ResourceManager.GetString("StickBrand", resourceCulture);
            }
        }
        
        public static string StickBrandDes {
            get {
                return ResourceManager.GetString("StickBrandDes", resourceCulture);
            }
        }
        
        public static string StickBrandRemark {
            get {
                return ResourceManager.GetString("StickBrandRemark", resourceCulture);
            }
        }
        
        public static string StickHwVersion {
            get {
                return ResourceManager.GetString("StickHwVersion", resourceCulture);
            }
        }
        
        public static string StickHwVersionDes {
            get {
                return ResourceManager.GetString("StickHwVersionDes", resourceCulture);
            }
        }
        
        public static string StickIdNumber {
            get {
                return ResourceManager.GetString("StickIdNumber", resourceCulture);
            }
        }
        
        public static string StickIdNumberDes {
            get {
                return ResourceManager.GetString("StickIdNumberDes", resourceCulture);
            }
        }
        
        public static string StickLength {
            get {
                return ResourceManager.GetString("StickLength", resourceCulture);
            }
        }
        
        public static string StickLengthUnit {
            get {
                return ResourceManager.GetString("StickLengthUnit", resourceCulture);
            }
        }
        
        public static string StickProductionDate {
            get {
                return ResourceManager.GetString("StickProductionDate", resourceCulture);
            }
        }
        
        public static string StickProductionDateDes {
            get {
                return ResourceManager.GetString("StickProductionDateDes", resourceCulture);
            }
        }
        
        public static string StickResolution {
            get {
                return ResourceManager.GetString("StickResolution", resourceCulture);
            }
        }
        
        public static string StickResolutionUnit {
            get {
                return ResourceManager.GetString("StickResolutionUnit", resourceCulture);
            }
        }
        
        public static string StickRevisionNumber {
            get {
                return ResourceManager.GetString("StickRevisionNumber", resourceCulture);
            }
        }
        
        public static string StickRevisionNumberDes {
            get {
                return ResourceManager.GetString("StickRevisionNumberDes", resourceCulture);
            }
        }
        
        public static string StickSerialNumber {
            get {
                return ResourceManager.GetString("StickSerialNumber", resourceCulture);
            }
        }
        
        public static string StickSerialNumberDes {
            get {
                return ResourceManager.GetString("StickSerialNumberDes", resourceCulture);
            }
        }
        
        public static string StickSeriesNumber {
            get {
                return ResourceManager.GetString("StickSeriesNumber", resourceCulture);
            }
        }
        
        public static string StickSeriesNumberDes {
            get {
                return ResourceManager.GetString("StickSeriesNumberDes", resourceCulture);
            }
        }
        
        public static string StickSWAppVersion {
            get {
                return ResourceManager.GetString("StickSWAppVersion", resourceCulture);
            }
        }
        
        public static string StickSWMajorVersion {
            get {
                return ResourceManager.GetString("StickSWMajorVersion", resourceCulture);
            }
        }
        
        public static string StickSWMajorVersionDes {
            get {
                return ResourceManager.GetString("StickSWMajorVersionDes", resourceCulture);
            }
        }
        
        public static string StickSWMinorVersion {
            get {
                return ResourceManager.GetString("StickSWMinorVersion", resourceCulture);
            }
        }
        
        public static string StickSWMinorVersionDes {
            get {
                return ResourceManager.GetString("StickSWMinorVersionDes", resourceCulture);
            }
        }
        
        public static string StickType {
            get {
                return ResourceManager.GetString("StickType", resourceCulture);
            }
        }
        
        public static string StickTypeDes {
            get {
                return ResourceManager.GetString("StickTypeDes", resourceCulture);
            }
        }
        
        public static string StickTypeRemark {
            get {
                return ResourceManager.GetString("StickTypeRemark", resourceCulture);
            }
        }
        
        public static string SuspendState {
            get {
                return ResourceManager.GetString("SuspendState", resourceCulture);
            }
        }
        
        public static string TestActivated {
            get {
                return ResourceManager.GetString("TestActivated", resourceCulture);
            }
        }
        
        public static string TopPluginDes {
            get {
                return ResourceManager.GetString("TopPluginDes", resourceCulture);
            }
        }
        
        public static string TopPluginFWDes {
            get {
                return ResourceManager.GetString("TopPluginFWDes", resourceCulture);
            }
        }
        
        public static string TopPluginFWName {
            get {
                return ResourceManager.GetString("TopPluginFWName", resourceCulture);
            }
        }
        
        public static string TopPluginFWRemark {
            get {
                return ResourceManager.GetString("TopPluginFWRemark", resourceCulture);
            }
        }
        
        public static string TopPluginHWDes {
            get {
                return ResourceManager.GetString("TopPluginHWDes", resourceCulture);
            }
        }
        
        public static string TopPluginHWName {
            get {
                return ResourceManager.GetString("TopPluginHWName", resourceCulture);
            }
        }
        
        public static string TopPluginHWRemark {
            get {
                return ResourceManager.GetString("TopPluginHWRemark", resourceCulture);
            }
        }
        
        public static string TopPluginName {
            get {
                return ResourceManager.GetString("TopPluginName", resourceCulture);
            }
        }
        
        public static string TopPluginRemark {
            get {
                return ResourceManager.GetString("TopPluginRemark", resourceCulture);
            }
        }
        
        public static string TopPluginSERDes {
            get {
                return ResourceManager.GetString("TopPluginSERDes", resourceCulture);
            }
        }
        
        public static string TopPluginSERName {
            get {
                return ResourceManager.GetString("TopPluginSERName", resourceCulture);
            }
        }
        
        public static string TopPluginSERRemark {
            get {
                return ResourceManager.GetString("TopPluginSERRemark", resourceCulture);
            }
        }
    }
}
