namespace GenericDefinition.TargetCAM5.Globalization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class POUComment {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal POUComment() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("GenericDefinition.TargetCAM5.Globalization.POUComment", typeof(POUComment).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ABL {
            get {
                return ResourceManager.GetString("ABL", resourceCulture);
            }
        }
        
        public static string ABS {
            get {
                return ResourceManager.GetString("ABS", resourceCulture);
            }
        }
        
        public static string ACB {
            get {
                return ResourceManager.GetString("ACB", resourceCulture);
            }
        }
        
        public static string ACL {
            get {
                return ResourceManager.GetString("ACL", resourceCulture);
            }
        }
        
        public static string ACOS {
            get {
                return ResourceManager.GetString("ACOS", resourceCulture);
            }
        }
        
        public static string ACOS_LREAL {
            get {
                return ResourceManager.GetString("ACOS_LREAL", resourceCulture);
            }
        }
        
        public static string AFI {
            get {
                return ResourceManager.GetString("AFI", resourceCulture);
            }
        }
        
        public static string AHL {
            get {
                return ResourceManager.GetString("AHL", resourceCulture);
            }
        }
        
        public static string AND_MASK {
            get {
                return ResourceManager.GetString("AND_MASK", resourceCulture);
            }
        }
        
        public static string ARD {
            get {
                return ResourceManager.GetString("ARD", resourceCulture);
            }
        }
        
        public static string ARL {
            get {
                return ResourceManager.GetString("ARL", resourceCulture);
            }
        }
        
        public static string ASCII {
            get {
                return ResourceManager.GetString("ASCII", resourceCulture);
            }
        }
        
        public static string ASIN {
            get {
                return ResourceManager.GetString("ASIN", resourceCulture);
            }
        }
        
        public static string ASIN_LREAL {
            get {
                return ResourceManager.GetString("ASIN_LREAL", resourceCulture);
            }
        }
        
        public static string ATAN {
            get {
                return ResourceManager.GetString("ATAN", resourceCulture);
            }
        }
        
        public static string ATAN_LREAL {
            get {
                return ResourceManager.GetString("ATAN_LREAL", resourceCulture);
            }
        }
        
        public static string AVERAGE {
            get {
                return ResourceManager.GetString("AVERAGE", resourceCulture);
            }
        }
        
        public static string AWA {
            get {
                return ResourceManager.GetString("AWA", resourceCulture);
            }
        }
        
        public static string AWT {
            get {
                return ResourceManager.GetString("AWT", resourceCulture);
            }
        }
        
        public static string BLINK {
            get {
                return ResourceManager.GetString("BLINK", resourceCulture);
            }
        }
        
        public static string BSL {
            get {
                return ResourceManager.GetString("BSL", resourceCulture);
            }
        }
        
        public static string BSR {
            get {
                return ResourceManager.GetString("BSR", resourceCulture);
            }
        }
        
        public static string CHAR {
            get {
                return ResourceManager.GetString("CHAR", resourceCulture);
            }
        }
        
        public static string CMP {
            get {
                return ResourceManager.GetString("CMP", resourceCulture);
            }
        }
        
        public static string COM_IO_WDOG {
            get {
                return ResourceManager.GetString("COM_IO_WDOG", resourceCulture);
            }
        }
        
        public static string CONNECT {
            get {
                return ResourceManager.GetString("CONNECT", resourceCulture);
            }
        }
        
        public static string COP {
            get {
                return ResourceManager.GetString("COP", resourceCulture);
            }
        }
        
        public static string COS {
            get {
                return ResourceManager.GetString("COS", resourceCulture);
            }
        }
        
        public static string COS_LREAL {
            get {
                return ResourceManager.GetString("COS_LREAL", resourceCulture);
            }
        }
        
        public static string CTD {
            get {
                return ResourceManager.GetString("CTD", resourceCulture);
            }
        }
        
        public static string CTU {
            get {
                return ResourceManager.GetString("CTU", resourceCulture);
            }
        }
        
        public static string CTUD {
            get {
                return ResourceManager.GetString("CTUD", resourceCulture);
            }
        }
        
        public static string CURRENT_ISA_DATE {
            get {
                return ResourceManager.GetString("CURRENT_ISA_DATE", resourceCulture);
            }
        }
        
        public static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        public static string DERIVATE {
            get {
                return ResourceManager.GetString("DERIVATE", resourceCulture);
            }
        }
        
        public static string DLG {
            get {
                return ResourceManager.GetString("DLG", resourceCulture);
            }
        }
        
        public static string DOY {
            get {
                return ResourceManager.GetString("DOY", resourceCulture);
            }
        }
        
        public static string EXPT {
            get {
                return ResourceManager.GetString("EXPT", resourceCulture);
            }
        }
        
        public static string F_TRIG {
            get {
                return ResourceManager.GetString("F_TRIG", resourceCulture);
            }
        }
        
        public static string FFL {
            get {
                return ResourceManager.GetString("FFL", resourceCulture);
            }
        }
        
        public static string FFU {
            get {
                return ResourceManager.GetString("FFU", resourceCulture);
            }
        }
        
        public static string FIND {
            get {
                return ResourceManager.GetString("FIND", resourceCulture);
            }
        }
        
        public static string HSC {
            get {
                return ResourceManager.GetString("HSC", resourceCulture);
            }
        }
        
        public static string HSC_SET_STS {
            get {
                return ResourceManager.GetString("HSC_SET_STS", resourceCulture);
            }
        }
        
        public static string HSCE {
            get {
                return ResourceManager.GetString("HSCE", resourceCulture);
            }
        }
        
        public static string HSCE_CFG {
            get {
                return ResourceManager.GetString("HSCE_CFG", resourceCulture);
            }
        }
        
        public static string HSCE_CFG_PLS {
            get {
                return ResourceManager.GetString("HSCE_CFG_PLS", resourceCulture);
            }
        }
        
        public static string HSCE_READ_STS {
            get {
                return ResourceManager.GetString("HSCE_READ_STS", resourceCulture);
            }
        }
        
        public static string HSCE_SET_STS {
            get {
                return ResourceManager.GetString("HSCE_SET_STS", resourceCulture);
            }
        }
        
        public static string HYSTER {
            get {
                return ResourceManager.GetString("HYSTER", resourceCulture);
            }
        }
        
        public static string IIM {
            get {
                return ResourceManager.GetString("IIM", resourceCulture);
            }
        }
        
        public static string INSERT {
            get {
                return ResourceManager.GetString("INSERT", resourceCulture);
            }
        }
        
        public static string INTEGRAL {
            get {
                return ResourceManager.GetString("INTEGRAL", resourceCulture);
            }
        }
        
        public static string IOM {
            get {
                return ResourceManager.GetString("IOM", resourceCulture);
            }
        }
        
        public static string IPIDCONTROLLER {
            get {
                return ResourceManager.GetString("IPIDCONTROLLER", resourceCulture);
            }
        }
        
        public static string KEY_READ {
            get {
                return ResourceManager.GetString("KEY_READ", resourceCulture);
            }
        }
        
        public static string KEY_READ_REM {
            get {
                return ResourceManager.GetString("KEY_READ_REM", resourceCulture);
            }
        }
        
        public static string LCD {
            get {
                return ResourceManager.GetString("LCD", resourceCulture);
            }
        }
        
        public static string LCD_BKLT_REM {
            get {
                return ResourceManager.GetString("LCD_BKLT_REM", resourceCulture);
            }
        }
        
        public static string LCD_REM {
            get {
                return ResourceManager.GetString("LCD_REM", resourceCulture);
            }
        }
        
        public static string LEFT {
            get {
                return ResourceManager.GetString("LEFT", resourceCulture);
            }
        }
        
        public static string LFL {
            get {
                return ResourceManager.GetString("LFL", resourceCulture);
            }
        }
        
        public static string LFU {
            get {
                return ResourceManager.GetString("LFU", resourceCulture);
            }
        }
        
        public static string LIM_ALRM {
            get {
                return ResourceManager.GetString("LIM_ALRM", resourceCulture);
            }
        }
        
        public static string LIMIT {
            get {
                return ResourceManager.GetString("LIMIT", resourceCulture);
            }
        }
        
        public static string LOCK_CPU {
            get {
                return ResourceManager.GetString("LOCK_CPU", resourceCulture);
            }
        }
        
        public static string LOG {
            get {
                return ResourceManager.GetString("LOG", resourceCulture);
            }
        }
        
        public static string MAX {
            get {
                return ResourceManager.GetString("MAX", resourceCulture);
            }
        }
        
        public static string MC_AbortTrigger {
            get {
                return ResourceManager.GetString("MC_AbortTrigger", resourceCulture);
            }
        }
        
        public static string MC_Halt {
            get {
                return ResourceManager.GetString("MC_Halt", resourceCulture);
            }
        }
        
        public static string MC_Home {
            get {
                return ResourceManager.GetString("MC_Home", resourceCulture);
            }
        }
        
        public static string MC_MoveAbsolute {
            get {
                return ResourceManager.GetString("MC_MoveAbsolute", resourceCulture);
            }
        }
        
        public static string MC_MoveRelative {
            get {
                return ResourceManager.GetString("MC_MoveRelative", resourceCulture);
            }
        }
        
        public static string MC_MoveVelocity {
            get {
                return ResourceManager.GetString("MC_MoveVelocity", resourceCulture);
            }
        }
        
        public static string MC_Power {
            get {
                return ResourceManager.GetString("MC_Power", resourceCulture);
            }
        }
        
        public static string MC_ReadActualPosition {
            get {
                return ResourceManager.GetString("MC_ReadActualPosition", resourceCulture);
            }
        }
        
        public static string MC_ReadActualVelocity {
            get {
                return ResourceManager.GetString("MC_ReadActualVelocity", resourceCulture);
            }
        }
        
        public static string MC_ReadAxisError {
            get {
                return ResourceManager.GetString("MC_ReadAxisError", resourceCulture);
            }
        }
        
        public static string MC_ReadBoolParameter {
            get {
                return ResourceManager.GetString("MC_ReadBoolParameter", resourceCulture);
            }
        }
        
        public static string MC_ReadParameter {
            get {
                return ResourceManager.GetString("MC_ReadParameter", resourceCulture);
            }
        }
        
        public static string MC_ReadStatus {
            get {
                return ResourceManager.GetString("MC_ReadStatus", resourceCulture);
            }
        }
        
        public static string MC_Reset {
            get {
                return ResourceManager.GetString("MC_Reset", resourceCulture);
            }
        }
        
        public static string MC_SetPosition {
            get {
                return ResourceManager.GetString("MC_SetPosition", resourceCulture);
            }
        }
        
        public static string MC_Stop {
            get {
                return ResourceManager.GetString("MC_Stop", resourceCulture);
            }
        }
        
        public static string MC_TouchProbe {
            get {
                return ResourceManager.GetString("MC_TouchProbe", resourceCulture);
            }
        }
        
        public static string MC_WriteBoolParameter {
            get {
                return ResourceManager.GetString("MC_WriteBoolParameter", resourceCulture);
            }
        }
        
        public static string MC_WriteParameter {
            get {
                return ResourceManager.GetString("MC_WriteParameter", resourceCulture);
            }
        }
        
        public static string MID {
            get {
                return ResourceManager.GetString("MID", resourceCulture);
            }
        }
        
        public static string MIN {
            get {
                return ResourceManager.GetString("MIN", resourceCulture);
            }
        }
        
        public static string MLEN {
            get {
                return ResourceManager.GetString("MLEN", resourceCulture);
            }
        }
        
        public static string MM_INFO {
            get {
                return ResourceManager.GetString("MM_INFO", resourceCulture);
            }
        }
        
        public static string MOD {
            get {
                return ResourceManager.GetString("MOD", resourceCulture);
            }
        }
        
        public static string MODULE_INFO {
            get {
                return ResourceManager.GetString("MODULE_INFO", resourceCulture);
            }
        }
        
        public static string MSG_CIPGENERIC {
            get {
                return ResourceManager.GetString("MSG_CIPGENERIC", resourceCulture);
            }
        }
        
        public static string MSG_CIPSYMBOLIC {
            get {
                return ResourceManager.GetString("MSG_CIPSYMBOLIC", resourceCulture);
            }
        }
        
        public static string MSG_MODBUS {
            get {
                return ResourceManager.GetString("MSG_MODBUS", resourceCulture);
            }
        }
        
        public static string MSG_MODBUS2 {
            get {
                return ResourceManager.GetString("MSG_MODBUS2", resourceCulture);
            }
        }
        
        public static string MUX4 {
            get {
                return ResourceManager.GetString("MUX4", resourceCulture);
            }
        }
        
        public static string MUX4B {
            get {
                return ResourceManager.GetString("MUX4B", resourceCulture);
            }
        }
        
        public static string MUX8 {
            get {
                return ResourceManager.GetString("MUX8", resourceCulture);
            }
        }
        
        public static string MUX8B {
            get {
                return ResourceManager.GetString("MUX8B", resourceCulture);
            }
        }
        
        public static string NOP {
            get {
                return ResourceManager.GetString("NOP", resourceCulture);
            }
        }
        
        public static string NOT_MASK {
            get {
                return ResourceManager.GetString("NOT_MASK", resourceCulture);
            }
        }
        
        public static string ODD {
            get {
                return ResourceManager.GetString("ODD", resourceCulture);
            }
        }
        
        public static string OR_MASK {
            get {
                return ResourceManager.GetString("OR_MASK", resourceCulture);
            }
        }
        
        public static string PID {
            get {
                return ResourceManager.GetString("PID", resourceCulture);
            }
        }
        
        public static string PLUGIN_INFO {
            get {
                return ResourceManager.GetString("PLUGIN_INFO", resourceCulture);
            }
        }
        
        public static string PLUGIN_READ {
            get {
                return ResourceManager.GetString("PLUGIN_READ", resourceCulture);
            }
        }
        
        public static string PLUGIN_RESET {
            get {
                return ResourceManager.GetString("PLUGIN_RESET", resourceCulture);
            }
        }
        
        public static string PLUGIN_WRITE {
            get {
                return ResourceManager.GetString("PLUGIN_WRITE", resourceCulture);
            }
        }
        
        public static string POW {
            get {
                return ResourceManager.GetString("POW", resourceCulture);
            }
        }
        
        public static string PWM {
            get {
                return ResourceManager.GetString("PWM", resourceCulture);
            }
        }
        
        public static string R_TRIG {
            get {
                return ResourceManager.GetString("R_TRIG", resourceCulture);
            }
        }
        
        public static string RAND {
            get {
                return ResourceManager.GetString("RAND", resourceCulture);
            }
        }
        
        public static string RCP {
            get {
                return ResourceManager.GetString("RCP", resourceCulture);
            }
        }
        
        public static string REPLACE {
            get {
                return ResourceManager.GetString("REPLACE", resourceCulture);
            }
        }
        
        public static string RHC {
            get {
                return ResourceManager.GetString("RHC", resourceCulture);
            }
        }
        
        public static string RIGHT {
            get {
                return ResourceManager.GetString("RIGHT", resourceCulture);
            }
        }
        
        public static string ROL {
            get {
                return ResourceManager.GetString("ROL", resourceCulture);
            }
        }
        
        public static string ROR {
            get {
                return ResourceManager.GetString("ROR", resourceCulture);
            }
        }
        
        public static string RPC {
            get {
                return ResourceManager.GetString("RPC", resourceCulture);
            }
        }
        
        public static string RS {
            get {
                return ResourceManager.GetString("RS", resourceCulture);
            }
        }
        
        public static string RTC_READ {
            get {
                return ResourceManager.GetString("RTC_READ", resourceCulture);
            }
        }
        
        public static string RTC_READ2 {
            get {
                return ResourceManager.GetString("RTC_READ2", resourceCulture);
            }
        }
        
        public static string RTC_SET {
            get {
                return ResourceManager.GetString("RTC_SET", resourceCulture);
            }
        }
        
        public static string RTO {
            get {
                return ResourceManager.GetString("RTO", resourceCulture);
            }
        }
        
        public static string SCALER {
            get {
                return ResourceManager.GetString("SCALER", resourceCulture);
            }
        }
        
        public static string SCL {
            get {
                return ResourceManager.GetString("SCL", resourceCulture);
            }
        }
        
        public static string SEL {
            get {
                return ResourceManager.GetString("SEL", resourceCulture);
            }
        }
        
        public static string SHL {
            get {
                return ResourceManager.GetString("SHL", resourceCulture);
            }
        }
        
        public static string SHR {
            get {
                return ResourceManager.GetString("SHR", resourceCulture);
            }
        }
        
        public static string SIG_GEN {
            get {
                return ResourceManager.GetString("SIG_GEN", resourceCulture);
            }
        }
        
        public static string SIN {
            get {
                return ResourceManager.GetString("SIN", resourceCulture);
            }
        }
        
        public static string SIN_LREAL {
            get {
                return ResourceManager.GetString("SIN_LREAL", resourceCulture);
            }
        }
        
        public static string SOCKET_ACCEPT {
            get {
                return ResourceManager.GetString("SOCKET_ACCEPT", resourceCulture);
            }
        }
        
        public static string SOCKET_CREATE {
            get {
                return ResourceManager.GetString("SOCKET_CREATE", resourceCulture);
            }
        }
        
        public static string SOCKET_DELETE {
            get {
                return ResourceManager.GetString("SOCKET_DELETE", resourceCulture);
            }
        }
        
        public static string SOCKET_DELETEALL {
            get {
                return ResourceManager.GetString("SOCKET_DELETEALL", resourceCulture);
            }
        }
        
        public static string SOCKET_INFO {
            get {
                return ResourceManager.GetString("SOCKET_INFO", resourceCulture);
            }
        }
        
        public static string SOCKET_OPEN {
            get {
                return ResourceManager.GetString("SOCKET_OPEN", resourceCulture);
            }
        }
        
        public static string SOCKET_READ {
            get {
                return ResourceManager.GetString("SOCKET_READ", resourceCulture);
            }
        }
        
        public static string SOCKET_WRITE {
            get {
                return ResourceManager.GetString("SOCKET_WRITE", resourceCulture);
            }
        }
        
        public static string SQRT {
            get {
                return ResourceManager.GetString("SQRT", resourceCulture);
            }
        }
        
        public static string SR {
            get {
                return ResourceManager.GetString("SR", resourceCulture);
            }
        }
        
        public static string STACKINT {
            get {
                return ResourceManager.GetString("STACKINT", resourceCulture);
            }
        }
        
        public static string STIS {
            get {
                return ResourceManager.GetString("STIS", resourceCulture);
            }
        }
        
        public static string SUB_DATE_DATE {
            get {
                return ResourceManager.GetString("SUB_DATE_DATE", resourceCulture);
            }
        }
        
        public static string SUS {
            get {
                return ResourceManager.GetString("SUS", resourceCulture);
            }
        }
        
        public static string SYS_INFO {
            get {
                return ResourceManager.GetString("SYS_INFO", resourceCulture);
            }
        }
        
        public static string TAN {
            get {
                return ResourceManager.GetString("TAN", resourceCulture);
            }
        }
        
        public static string TAN_LREAL {
            get {
                return ResourceManager.GetString("TAN_LREAL", resourceCulture);
            }
        }
        
        public static string TDF {
            get {
                return ResourceManager.GetString("TDF", resourceCulture);
            }
        }
        
        public static string TND {
            get {
                return ResourceManager.GetString("TND", resourceCulture);
            }
        }
        
        public static string TOF {
            get {
                return ResourceManager.GetString("TOF", resourceCulture);
            }
        }
        
        public static string TON {
            get {
                return ResourceManager.GetString("TON", resourceCulture);
            }
        }
        
        public static string TONOFF {
            get {
                return ResourceManager.GetString("TONOFF", resourceCulture);
            }
        }
        
        public static string TOW {
            get {
                return ResourceManager.GetString("TOW", resourceCulture);
            }
        }
        
        public static string TP {
            get {
                return ResourceManager.GetString("TP", resourceCulture);
            }
        }
        
        public static string TRIMPOT_READ {
            get {
                return ResourceManager.GetString("TRIMPOT_READ", resourceCulture);
            }
        }
        
        public static string TRUNC {
            get {
                return ResourceManager.GetString("TRUNC", resourceCulture);
            }
        }
        
        public static string TTABLE {
            get {
                return ResourceManager.GetString("TTABLE", resourceCulture);
            }
        }
        
        public static string UIC {
            get {
                return ResourceManager.GetString("UIC", resourceCulture);
            }
        }
        
        public static string UID {
            get {
                return ResourceManager.GetString("UID", resourceCulture);
            }
        }
        
        public static string UIE {
            get {
                return ResourceManager.GetString("UIE", resourceCulture);
            }
        }
        
        public static string UIF {
            get {
                return ResourceManager.GetString("UIF", resourceCulture);
            }
        }
        
        public static string UNLOCK_CPU {
            get {
                return ResourceManager.GetString("UNLOCK_CPU", resourceCulture);
            }
        }
        
        public static string URCV_S {
            get {
                return ResourceManager.GetString("URCV_S", resourceCulture);
            }
        }
        
        public static string USEND_S {
            get {
                return ResourceManager.GetString("USEND_S", resourceCulture);
            }
        }
        
        public static string XOR_MASK {
            get {
                return ResourceManager.GetString("XOR_MASK", resourceCulture);
            }
        }
    }
}
