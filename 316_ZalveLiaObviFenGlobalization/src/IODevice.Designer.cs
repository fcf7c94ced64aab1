namespace ZalveLia.ObviFen.Globalization {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à rechercher des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class IODevice {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IODevice() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Globalization.IODevice", typeof(IODevice).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close.
        /// </summary>
        public static string btnClose {
            get {
                return ResourceManager.GetString("btnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default.
        /// </summary>
        public static string btnDefault {
            get {
                return ResourceManager.GetString("btnDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string btnOk {
            get {
                return ResourceManager.GetString("btnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot wire some variable(s) due to that their target|hierarchy are not the same as these of the device&apos;s..
        /// </summary>
        public static string CannotWiredArrayMember {
            get {
                return ResourceManager.GetString("CannotWiredArrayMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This variable is connecot with the channel of the device yet. If you wire the variable, its connection will be removed., Would you like to wire it with the device?.
        /// </summary>
        public static string CannotWiredVariableToChannel {
            get {
                return ResourceManager.GetString("CannotWiredVariableToChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Associated variables with different directions cannot be wired all together..
        /// </summary>
        public static string ChangeVarDirection {
            get {
                return ResourceManager.GetString("ChangeVarDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Associated variables with different types cannot be wired all together..
        /// </summary>
        public static string ChangeVarType {
            get {
                return ResourceManager.GetString("ChangeVarType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Associated variables with different types and different directions cannot be wired all together..
        /// </summary>
        public static string ChangeVarTypeAndDirection {
            get {
                return ResourceManager.GetString("ChangeVarTypeAndDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &amp; .
        /// </summary>
        public static string de_ {
            get {
                return ResourceManager.GetString("de_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O.
        /// </summary>
        public static string de_IO_ {
            get {
                return ResourceManager.GetString("de_IO_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File Format (*.acf).
        /// </summary>
        public static string deACF {
            get {
                return ResourceManager.GetString("deACF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add Device....
        /// </summary>
        public static string deAddDevice {
            get {
                return ResourceManager.GetString("deAddDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias.
        /// </summary>
        public static string deAlias {
            get {
                return ResourceManager.GetString("deAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à B.
        /// </summary>
        public static string deB {
            get {
                return ResourceManager.GetString("deB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Base Address.
        /// </summary>
        public static string deBaseAddress {
            get {
                return ResourceManager.GetString("deBaseAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error(s) in editing base addresses.
        /// </summary>
        public static string deBaseAddressError {
            get {
                return ResourceManager.GetString("deBaseAddressError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Boolean.
        /// </summary>
        public static string deBoolean {
            get {
                return ResourceManager.GetString("deBoolean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string deCancel {
            get {
                return ResourceManager.GetString("deCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Character.
        /// </summary>
        public static string deCharacter {
            get {
                return ResourceManager.GetString("deCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close.
        /// </summary>
        public static string deClose {
            get {
                return ResourceManager.GetString("deClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string deComment {
            get {
                return ResourceManager.GetString("deComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Complex device.
        /// </summary>
        public static string deComplexDevice {
            get {
                return ResourceManager.GetString("deComplexDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conversion.
        /// </summary>
        public static string deConversion {
            get {
                return ResourceManager.GetString("deConversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à D.
        /// </summary>
        public static string deD {
            get {
                return ResourceManager.GetString("deD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data Type.
        /// </summary>
        public static string deDataType {
            get {
                return ResourceManager.GetString("deDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default.
        /// </summary>
        public static string deDefault {
            get {
                return ResourceManager.GetString("deDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string deDelete {
            get {
                return ResourceManager.GetString("deDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete{0}.
        /// </summary>
        public static string deDeleteDevice {
            get {
                return ResourceManager.GetString("deDeleteDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Would you like to delete the following item(s){0}.
        /// </summary>
        public static string deDeleteDeviceMessage {
            get {
                return ResourceManager.GetString("deDeleteDeviceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        public static string deDescription {
            get {
                return ResourceManager.GetString("deDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device.
        /// </summary>
        public static string deDevice {
            get {
                return ResourceManager.GetString("deDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Alias.
        /// </summary>
        public static string deDeviceAlias {
            get {
                return ResourceManager.GetString("deDeviceAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Comment.
        /// </summary>
        public static string deDeviceComment {
            get {
                return ResourceManager.GetString("deDeviceComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device index should be in the range (1-[Max device index])..
        /// </summary>
        public static string deDeviceIndex {
            get {
                return ResourceManager.GetString("deDeviceIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device index is being used yet..
        /// </summary>
        public static string deDeviceIndexUsed {
            get {
                return ResourceManager.GetString("deDeviceIndexUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Selector.
        /// </summary>
        public static string deDeviceSelector {
            get {
                return ResourceManager.GetString("deDeviceSelector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Type.
        /// </summary>
        public static string deDeviceType {
            get {
                return ResourceManager.GetString("deDeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Direct Variable.
        /// </summary>
        public static string deDirect {
            get {
                return ResourceManager.GetString("deDirect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Direction.
        /// </summary>
        public static string deDirection {
            get {
                return ResourceManager.GetString("deDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Mode.
        /// </summary>
        public static string deDisplayMode {
            get {
                return ResourceManager.GetString("deDisplayMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string deDoDelete {
            get {
                return ResourceManager.GetString("deDoDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à . .
        /// </summary>
        public static string deDot {
            get {
                return ResourceManager.GetString("deDot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unwire.
        /// </summary>
        public static string deDoUnwire {
            get {
                return ResourceManager.GetString("deDoUnwire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Driver.
        /// </summary>
        public static string deDriver {
            get {
                return ResourceManager.GetString("deDriver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enable/Disable I/O.
        /// </summary>
        public static string deEnableDisableIO {
            get {
                return ResourceManager.GetString("deEnableDisableIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error(s) on closing.
        /// </summary>
        public static string deErrorBeforeClosing {
            get {
                return ResourceManager.GetString("deErrorBeforeClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error(s) in creating device configuratio windows..
        /// </summary>
        public static string deErrorCreateWindows {
            get {
                return ResourceManager.GetString("deErrorCreateWindows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Error(s) on Disconnect.
        /// </summary>
        public static string deErrorDisconnect {
            get {
                return ResourceManager.GetString("deErrorDisconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Execution Error.
        /// </summary>
        public static string deErrorExecution {
            get {
                return ResourceManager.GetString("deErrorExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Device configuration does not work..
        /// </summary>
        public static string deErrorInitialization {
            get {
                return ResourceManager.GetString("deErrorInitialization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot connect to this target..
        /// </summary>
        public static string deErrorOnConnection {
            get {
                return ResourceManager.GetString("deErrorOnConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Device configuration does not work..
        /// </summary>
        public static string deErrorQuery {
            get {
                return ResourceManager.GetString("deErrorQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error(s) on Disconnect..
        /// </summary>
        public static string deErrorQueryClosing {
            get {
                return ResourceManager.GetString("deErrorQueryClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error(s) in closing device configuration windows..
        /// </summary>
        public static string deErrorWindowsClosing {
            get {
                return ResourceManager.GetString("deErrorWindowsClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Channel number cannot exceed the total number of channels..
        /// </summary>
        public static string deExtraChannelNumber {
            get {
                return ResourceManager.GetString("deExtraChannelNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à False.
        /// </summary>
        public static string deFalse {
            get {
                return ResourceManager.GetString("deFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter.
        /// </summary>
        public static string deFilter {
            get {
                return ResourceManager.GetString("deFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Float.
        /// </summary>
        public static string deFloat {
            get {
                return ResourceManager.GetString("deFloat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format.
        /// </summary>
        public static string deFormat {
            get {
                return ResourceManager.GetString("deFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free All.
        /// </summary>
        public static string deFreeAllChannels {
            get {
                return ResourceManager.GetString("deFreeAllChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free.
        /// </summary>
        public static string deFreeChannel {
            get {
                return ResourceManager.GetString("deFreeChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gain.
        /// </summary>
        public static string deGain {
            get {
                return ResourceManager.GetString("deGain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gain &lt;{0}&gt; is invalid..
        /// </summary>
        public static string deGainNotCorrect {
            get {
                return ResourceManager.GetString("deGainNotCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gain:.
        /// </summary>
        public static string deGainText {
            get {
                return ResourceManager.GetString("deGainText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I.
        /// </summary>
        public static string deI {
            get {
                return ResourceManager.GetString("deI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Image.
        /// </summary>
        public static string deImage {
            get {
                return ResourceManager.GetString("deImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Index.
        /// </summary>
        public static string deIndex {
            get {
                return ResourceManager.GetString("deIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Device.
        /// </summary>
        public static string deInfo {
            get {
                return ResourceManager.GetString("deInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Input.
        /// </summary>
        public static string deInput {
            get {
                return ResourceManager.GetString("deInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Channel Parameters.
        /// </summary>
        public static string deIoChannelParameters {
            get {
                return ResourceManager.GetString("deIoChannelParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O devices used in the ZalveLia project and in the referenced projects.
        /// </summary>
        public static string deIODevice {
            get {
                return ResourceManager.GetString("deIODevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Devices.
        /// </summary>
        public static string deIOFilter {
            get {
                return ResourceManager.GetString("deIOFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Parameters.
        /// </summary>
        public static string deIoParameters {
            get {
                return ResourceManager.GetString("deIoParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to ZalveLia.
        /// </summary>
        public static string deZalveLia {
            get {
                return ResourceManager.GetString("deZalveLia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Kind.
        /// </summary>
        public static string deKind {
            get {
                return ResourceManager.GetString("deKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L.
        /// </summary>
        public static string deL {
            get {
                return ResourceManager.GetString("deL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lock.
        /// </summary>
        public static string deLock {
            get {
                return ResourceManager.GetString("deLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lock Channel.
        /// </summary>
        public static string deLockChannel {
            get {
                return ResourceManager.GetString("deLockChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logic Value.
        /// </summary>
        public static string deLogicValue {
            get {
                return ResourceManager.GetString("deLogicValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Long.
        /// </summary>
        public static string deLong {
            get {
                return ResourceManager.GetString("deLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Long Hexa.
        /// </summary>
        public static string deLongHexa {
            get {
                return ResourceManager.GetString("deLongHexa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Map channels....
        /// </summary>
        public static string deMapChannels {
            get {
                return ResourceManager.GetString("deMapChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max device index: {0}.
        /// </summary>
        public static string deMaxDeviceIndex {
            get {
                return ResourceManager.GetString("deMaxDeviceIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error sending variables to device..
        /// </summary>
        public static string deMessageVarType {
            get {
                return ResourceManager.GetString("deMessageVarType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string deName {
            get {
                return ResourceManager.GetString("deName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No.
        /// </summary>
        public static string deNo {
            get {
                return ResourceManager.GetString("deNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unwire.
        /// </summary>
        public static string deNone {
            get {
                return ResourceManager.GetString("deNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Number.
        /// </summary>
        public static string deNumber {
            get {
                return ResourceManager.GetString("deNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Number of Channels.
        /// </summary>
        public static string deNumberChannels {
            get {
                return ResourceManager.GetString("deNumberChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offline.
        /// </summary>
        public static string deOffline {
            get {
                return ResourceManager.GetString("deOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offset.
        /// </summary>
        public static string deOffset {
            get {
                return ResourceManager.GetString("deOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offset &lt;{0}&gt; is invalid..
        /// </summary>
        public static string deOffsetNotCorrect {
            get {
                return ResourceManager.GetString("deOffsetNotCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offset:.
        /// </summary>
        public static string deOffsetText {
            get {
                return ResourceManager.GetString("deOffsetText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string deOK {
            get {
                return ResourceManager.GetString("deOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output.
        /// </summary>
        public static string deOutput {
            get {
                return ResourceManager.GetString("deOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Package.
        /// </summary>
        public static string dePackage {
            get {
                return ResourceManager.GetString("dePackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parameter.
        /// </summary>
        public static string deParameter {
            get {
                return ResourceManager.GetString("deParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parameters ({0}).
        /// </summary>
        public static string deParameters {
            get {
                return ResourceManager.GetString("deParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Number of parameters exceeds the limit..
        /// </summary>
        public static string deParamLimit {
            get {
                return ResourceManager.GetString("deParamLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Percent.
        /// </summary>
        public static string dePercent {
            get {
                return ResourceManager.GetString("dePercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Properties.
        /// </summary>
        public static string deProperties {
            get {
                return ResourceManager.GetString("deProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Property Name.
        /// </summary>
        public static string dePropertyName {
            get {
                return ResourceManager.GetString("dePropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Q.
        /// </summary>
        public static string deQ {
            get {
                return ResourceManager.GetString("deQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à R.
        /// </summary>
        public static string deR {
            get {
                return ResourceManager.GetString("deR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Real/Virtual.
        /// </summary>
        public static string deRealVitual {
            get {
                return ResourceManager.GetString("deRealVitual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add Device.
        /// </summary>
        public static string deRedoAdd {
            get {
                return ResourceManager.GetString("deRedoAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change Device//Direct Variable.
        /// </summary>
        public static string deRedoChange {
            get {
                return ResourceManager.GetString("deRedoChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change Device Channel Parameters.
        /// </summary>
        public static string deRedoChangeDirect {
            get {
                return ResourceManager.GetString("deRedoChangeDirect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change Device Channel Parameters.
        /// </summary>
        public static string deRedoChannelPara {
            get {
                return ResourceManager.GetString("deRedoChannelPara", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete Device//Direct Variable.
        /// </summary>
        public static string deRedoDelete {
            get {
                return ResourceManager.GetString("deRedoDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit Variable Value.
        /// </summary>
        public static string deRedoEdit {
            get {
                return ResourceManager.GetString("deRedoEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modify Device.
        /// </summary>
        public static string deRedoModify {
            get {
                return ResourceManager.GetString("deRedoModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modify I/O Device Order.
        /// </summary>
        public static string deRedoModifyOrder {
            get {
                return ResourceManager.GetString("deRedoModifyOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename.
        /// </summary>
        public static string deRedoRename {
            get {
                return ResourceManager.GetString("deRedoRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unwire .
        /// </summary>
        public static string deRedoUnwired {
            get {
                return ResourceManager.GetString("deRedoUnwired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à unwire selected devices.
        /// </summary>
        public static string deRedoUnwiredDevice {
            get {
                return ResourceManager.GetString("deRedoUnwiredDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Virtual Variable.
        /// </summary>
        public static string deRedoVirtual {
            get {
                return ResourceManager.GetString("deRedoVirtual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wire Variable.
        /// </summary>
        public static string deRedoWired {
            get {
                return ResourceManager.GetString("deRedoWired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remove Device.
        /// </summary>
        public static string deRemoveDevice {
            get {
                return ResourceManager.GetString("deRemoveDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rename....
        /// </summary>
        public static string deRename {
            get {
                return ResourceManager.GetString("deRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conversion.
        /// </summary>
        public static string deReversion {
            get {
                return ResourceManager.GetString("deReversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à S.
        /// </summary>
        public static string deS {
            get {
                return ResourceManager.GetString("deS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save.
        /// </summary>
        public static string deSave {
            get {
                return ResourceManager.GetString("deSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Simple device.
        /// </summary>
        public static string deSimpleDevice {
            get {
                return ResourceManager.GetString("deSimpleDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simulation.
        /// </summary>
        public static string deSimulation {
            get {
                return ResourceManager.GetString("deSimulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Simulation Technology is enabled by using the &quot;Simulator&quot; driver, which makes the local host act as a simulator, you can simulate the behavior of variables with the variable&apos;s editor. Simulation works only for &quot;Output&quot; channels..
        /// </summary>
        public static string deSimulationDescription {
            get {
                return ResourceManager.GetString("deSimulationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Size.
        /// </summary>
        public static string deSize {
            get {
                return ResourceManager.GetString("deSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gain &lt;{0}&gt; is invalid..
        /// </summary>
        public static string deSizeDescription {
            get {
                return ResourceManager.GetString("deSizeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à S.
        /// </summary>
        public static string deString {
            get {
                return ResourceManager.GetString("deString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maximum Characters per String.
        /// </summary>
        public static string deStringLength {
            get {
                return ResourceManager.GetString("deStringLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à T.
        /// </summary>
        public static string deT {
            get {
                return ResourceManager.GetString("deT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target: .
        /// </summary>
        public static string deTarget {
            get {
                return ResourceManager.GetString("deTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à True.
        /// </summary>
        public static string deTrue {
            get {
                return ResourceManager.GetString("deTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to U.
        /// </summary>
        public static string deU {
            get {
                return ResourceManager.GetString("deU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Unlock Channel.
        /// </summary>
        public static string deUnlockChannel {
            get {
                return ResourceManager.GetString("deUnlockChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valid.
        /// </summary>
        public static string deValid {
            get {
                return ResourceManager.GetString("deValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valid Character(s).
        /// </summary>
        public static string deValidChar {
            get {
                return ResourceManager.GetString("deValidChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value &lt;{0}&gt; is invalid..
        /// </summary>
        public static string deValueNotValidFormat {
            get {
                return ResourceManager.GetString("deValueNotValidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value:.
        /// </summary>
        public static string deValueText {
            get {
                return ResourceManager.GetString("deValueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable &lt;{0}&gt; is invalid..
        /// </summary>
        public static string deVariableNotCorrect {
            get {
                return ResourceManager.GetString("deVariableNotCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to W.
        /// </summary>
        public static string deW {
            get {
                return ResourceManager.GetString("deW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Word.
        /// </summary>
        public static string deWord {
            get {
                return ResourceManager.GetString("deWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Word Hexa.
        /// </summary>
        public static string deWordHexa {
            get {
                return ResourceManager.GetString("deWordHexa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Write Variable Error!.
        /// </summary>
        public static string deWriteVariable {
            get {
                return ResourceManager.GetString("deWriteVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à X.
        /// </summary>
        public static string deX {
            get {
                return ResourceManager.GetString("deX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Yes.
        /// </summary>
        public static string deYes {
            get {
                return ResourceManager.GetString("deYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conversion:.
        /// </summary>
        public static string labelChannelParamConv {
            get {
                return ResourceManager.GetString("labelChannelParamConv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter:.
        /// </summary>
        public static string labelChannelParamFilter {
            get {
                return ResourceManager.GetString("labelChannelParamFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gain:.
        /// </summary>
        public static string labelChannelParamGain {
            get {
                return ResourceManager.GetString("labelChannelParamGain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offset:.
        /// </summary>
        public static string labelChannelParamOffset {
            get {
                return ResourceManager.GetString("labelChannelParamOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias:.
        /// </summary>
        public static string labelDevSelectorAlias {
            get {
                return ResourceManager.GetString("labelDevSelectorAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Number of Channels:.
        /// </summary>
        public static string labelDevSelectorChannel {
            get {
                return ResourceManager.GetString("labelDevSelectorChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment:.
        /// </summary>
        public static string labelDevSelectorComment {
            get {
                return ResourceManager.GetString("labelDevSelectorComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description:.
        /// </summary>
        public static string labelDevSelectorDescription {
            get {
                return ResourceManager.GetString("labelDevSelectorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Index:.
        /// </summary>
        public static string labelDevSelectorIndex {
            get {
                return ResourceManager.GetString("labelDevSelectorIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target:.
        /// </summary>
        public static string labelDevSelectorTarget {
            get {
                return ResourceManager.GetString("labelDevSelectorTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string listViewDevSelectorColComment {
            get {
                return ResourceManager.GetString("listViewDevSelectorColComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string listViewParamColComment {
            get {
                return ResourceManager.GetString("listViewParamColComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format.
        /// </summary>
        public static string listViewParamColFormat {
            get {
                return ResourceManager.GetString("listViewParamColFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string listViewParamColName {
            get {
                return ResourceManager.GetString("listViewParamColName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logic Value.
        /// </summary>
        public static string listViewParamPhyValue {
            get {
                return ResourceManager.GetString("listViewParamPhyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The number of available channels not enough to wire all the variables..
        /// </summary>
        public static string NotEnoughChannel {
            get {
                return ResourceManager.GetString("NotEnoughChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to The target or hierarchy of these selected variables are not same..
        /// </summary>
        public static string NotTheSameTargetInfo {
            get {
                return ResourceManager.GetString("NotTheSameTargetInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OEM device does not work, parameter number is too large..
        /// </summary>
        public static string OEMparNumberError {
            get {
                return ResourceManager.GetString("OEMparNumberError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Show Alias Names.
        /// </summary>
        public static string ShowAliasNames {
            get {
                return ResourceManager.GetString("ShowAliasNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Linker version 3.4 and greater supports wiring complex variables to ports..
        /// </summary>
        public static string SupportComplexVariableWiring {
            get {
                return ResourceManager.GetString("SupportComplexVariableWiring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Channels Parameters &lt;{0}&gt;.
        /// </summary>
        public static string titleChannelParamForm {
            get {
                return ResourceManager.GetString("titleChannelParamForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Selector &lt;{0}&gt;.
        /// </summary>
        public static string titleDevSelectorForm {
            get {
                return ResourceManager.GetString("titleDevSelectorForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable to Data Type. Possible values: .
        /// </summary>
        public static string toolTipDataType {
            get {
                return ResourceManager.GetString("toolTipDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Array should be one-dimensional..
        /// </summary>
        public static string WiredOneDimArray {
            get {
                return ResourceManager.GetString("WiredOneDimArray", resourceCulture);
            }
        }
    }
}
