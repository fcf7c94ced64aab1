#pragma warning disable 1591

namespace ZalveLia.OPC.Globalization {
    /// <summary>
    ///   Classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta, como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente,
    // ou recompile o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManagementVar {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManagementVar() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.OPC.Globalization.ManagementVar", typeof(ManagementVar).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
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
        ///   Consulta uma cadeia de caracteres localizada semelhante a Change Password.
        /// </summary>
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }

        public static string CleanStorage {
            get {
                return ResourceManager.GetString("CleanStorage", resourceCulture);
            }
        }

        public static string CommandStatus {
            get {
                return ResourceManager.GetString("CommandStatus", resourceCulture);
            }
        }

        public static string CommAverageTime {
            get {
                return ResourceManager.GetString("CommAverageTime", resourceCulture);
            }
        }

        public static string CommMaxTime {
            get {
                return ResourceManager.GetString("CommMaxTime", resourceCulture);
            }
        }

        public static string CommMinTime {
            get {
                return ResourceManager.GetString("CommMinTime", resourceCulture);
            }
        }

        public static string CommNumber {
            get {
                return ResourceManager.GetString("CommNumber", resourceCulture);
            }
        }

        public static string CommUsage {
            get {
                return ResourceManager.GetString("CommUsage", resourceCulture);
            }
        }

        public static string CompileCrc {
            get {
                return ResourceManager.GetString("CompileCrc", resourceCulture);
            }
        }

        public static string CompileDate {
            get {
                return ResourceManager.GetString("CompileDate", resourceCulture);
            }
        }

        public static string CompileVersion {
            get {
                return ResourceManager.GetString("CompileVersion", resourceCulture);
            }
        }

        public static string ConfigManagement {
            get {
                return ResourceManager.GetString("ConfigManagement", resourceCulture);
            }
        }

        public static string ConnectToSecondaryIP {
            get {
                return ResourceManager.GetString("ConnectToSecondaryIP", resourceCulture);
            }
        }

        public static string CreateResource {
            get {
                return ResourceManager.GetString("CreateResource", resourceCulture);
            }
        }

        public static string CurrentBreakFBname {
            get {
                return ResourceManager.GetString("CurrentBreakFBname", resourceCulture);
            }
        }

        public static string CustomCommand {
            get {
                return ResourceManager.GetString("CustomCommand", resourceCulture);
            }
        }

        public static string CycleTime {
            get {
                return ResourceManager.GetString("CycleTime", resourceCulture);
            }
        }

        public static string Diagnostics {
            get {
                return ResourceManager.GetString("Diagnostics", resourceCulture);
            }
        }

        public static string DownloadEmbeddedZipSource {
            get {
                return ResourceManager.GetString("DownloadEmbeddedZipSource", resourceCulture);
            }
        }

        public static string DownloadingProjectFile {
            get {
                return ResourceManager.GetString("DownloadingProjectFile", resourceCulture);
            }
        }

        public static string DownloadingProjectPercentage {
            get {
                return ResourceManager.GetString("DownloadingProjectPercentage", resourceCulture);
            }
        }

        public static string DownloadingResFile {
            get {
                return ResourceManager.GetString("DownloadingResFile", resourceCulture);
            }
        }

        public static string DownloadingResPercentage {
            get {
                return ResourceManager.GetString("DownloadingResPercentage", resourceCulture);
            }
        }

        public static string DownloadRoutingTable {
            get {
                return ResourceManager.GetString("DownloadRoutingTable", resourceCulture);
            }
        }

        public static string DownloadSymbolTable {
            get {
                return ResourceManager.GetString("DownloadSymbolTable", resourceCulture);
            }
        }

        public static string DownloadUserFiles {
            get {
                return ResourceManager.GetString("DownloadUserFiles", resourceCulture);
            }
        }

        public static string DRV {
            get {
                return ResourceManager.GetString("DRV", resourceCulture);
            }
        }

        public static string EnableRedundancy {
            get {
                return ResourceManager.GetString("EnableRedundancy", resourceCulture);
            }
        }

        public static string EnterPassword {
            get {
                return ResourceManager.GetString("EnterPassword", resourceCulture);
            }
        }

        public static string FaultReset {
            get {
                return ResourceManager.GetString("FaultReset", resourceCulture);
            }
        }

        public static string ForceReleaseResourceRestrictedAccess {
            get {
                return ResourceManager.GetString("ForceReleaseResourceRestrictedAccess", resourceCulture);
            }
        }

        public static string ForceSfcTransition {
            get {
                return ResourceManager.GetString("ForceSfcTransition", resourceCulture);
            }
        }

        public static string GetActiveResList {
            get {
                return ResourceManager.GetString("GetActiveResList", resourceCulture);
            }
        }

        public static string GetBreakpointList {
            get {
                return ResourceManager.GetString("GetBreakpointList", resourceCulture);
            }
        }

        public static string GetCallStack {
            get {
                return ResourceManager.GetString("GetCallStack", resourceCulture);
            }
        }

        public static string GetCmgRestrictedAccess {
            get {
                return ResourceManager.GetString("GetCmgRestrictedAccess", resourceCulture);
            }
        }

        public static string GetCustomCommandReturnCode {
            get {
                return ResourceManager.GetString("GetCustomCommandReturnCode", resourceCulture);
            }
        }

        public static string GetCustomCommandReturnCodeString {
            get {
                return ResourceManager.GetString("GetCustomCommandReturnCodeString", resourceCulture);
            }
        }

        public static string GetCustomCommandServerState {
            get {
                return ResourceManager.GetString("GetCustomCommandServerState", resourceCulture);
            }
        }

        public static string GetFaultList {
            get {
                return ResourceManager.GetString("GetFaultList", resourceCulture);
            }
        }

        public static string GetIxdRestrictedAccess {
            get {
                return ResourceManager.GetString("GetIxdRestrictedAccess", resourceCulture);
            }
        }

        public static string GetLastResourceIxlError {
            get {
                return ResourceManager.GetString("GetLastResourceIxlError", resourceCulture);
            }
        }

        public static string GetLockList {
            get {
                return ResourceManager.GetString("GetLockList", resourceCulture);
            }
        }

        public static string GetResourceCapabilities {
            get {
                return ResourceManager.GetString("GetResourceCapabilities", resourceCulture);
            }
        }

        public static string GetResourceRestrictedAccess {
            get {
                return ResourceManager.GetString("GetResourceRestrictedAccess", resourceCulture);
            }
        }

        public static string GetResourceRestrictedAccessInfo {
            get {
                return ResourceManager.GetString("GetResourceRestrictedAccessInfo", resourceCulture);
            }
        }

        public static string GetStoredResList {
            get {
                return ResourceManager.GetString("GetStoredResList", resourceCulture);
            }
        }

        public static string GetSystemEvents {
            get {
                return ResourceManager.GetString("GetSystemEvents", resourceCulture);
            }
        }

        public static string HotRestartFreeze {
            get {
                return ResourceManager.GetString("HotRestartFreeze", resourceCulture);
            }
        }

        public static string HotRestartRestore {
            get {
                return ResourceManager.GetString("HotRestartRestore", resourceCulture);
            }
        }

        public static string Info1 {
            get {
                return ResourceManager.GetString("Info1", resourceCulture);
            }
        }

        public static string Info2 {
            get {
                return ResourceManager.GetString("Info2", resourceCulture);
            }
        }

        public static string IsSimulator {
            get {
                return ResourceManager.GetString("IsSimulator", resourceCulture);
            }
        }

        public static string KillResource {
            get {
                return ResourceManager.GetString("KillResource", resourceCulture);
            }
        }

        public static string LoadProject {
            get {
                return ResourceManager.GetString("LoadProject", resourceCulture);
            }
        }

        public static string LoadSymbols {
            get {
                return ResourceManager.GetString("LoadSymbols", resourceCulture);
            }
        }

        public static string MaxMessagePerMinute {
            get {
                return ResourceManager.GetString("MaxMessagePerMinute", resourceCulture);
            }
        }

        public static string OffLineDownload {
            get {
                return ResourceManager.GetString("OffLineDownload", resourceCulture);
            }
        }

        public static string OffLineDownloadAndSave {
            get {
                return ResourceManager.GetString("OffLineDownloadAndSave", resourceCulture);
            }
        }

        public static string OffLineUploadFiles {
            get {
                return ResourceManager.GetString("OffLineUploadFiles", resourceCulture);
            }
        }

        public static string OnLineChangeAccept {
            get {
                return ResourceManager.GetString("OnLineChangeAccept", resourceCulture);
            }
        }

        public static string OnLineChangeAcceptAndSave {
            get {
                return ResourceManager.GetString("OnLineChangeAcceptAndSave", resourceCulture);
            }
        }

        public static string OnLineChangeConfigure {
            get {
                return ResourceManager.GetString("OnLineChangeConfigure", resourceCulture);
            }
        }

        public static string OnLineChangeConfigureAndSave {
            get {
                return ResourceManager.GetString("OnLineChangeConfigureAndSave", resourceCulture);
            }
        }

        public static string OnLineChangeDownloadForAgreement {
            get {
                return ResourceManager.GetString("OnLineChangeDownloadForAgreement", resourceCulture);
            }
        }

        public static string OnLineChangeGetAgreement {
            get {
                return ResourceManager.GetString("OnLineChangeGetAgreement", resourceCulture);
            }
        }

        public static string PouInfo {
            get {
                return ResourceManager.GetString("PouInfo", resourceCulture);
            }
        }

        public static string PouManagement {
            get {
                return ResourceManager.GetString("PouManagement", resourceCulture);
            }
        }

        public static string ProjectManagement {
            get {
                return ResourceManager.GetString("ProjectManagement", resourceCulture);
            }
        }

        public static string ReadMessagePerMinute {
            get {
                return ResourceManager.GetString("ReadMessagePerMinute", resourceCulture);
            }
        }

        public static string ReadProcCapacity {
            get {
                return ResourceManager.GetString("ReadProcCapacity", resourceCulture);
            }
        }

        public static string ReadQueueOverflow {
            get {
                return ResourceManager.GetString("ReadQueueOverflow", resourceCulture);
            }
        }

        public static string Reconnect {
            get {
                return ResourceManager.GetString("Reconnect", resourceCulture);
            }
        }

        public static string ReleaseCmgRestrictedAccess {
            get {
                return ResourceManager.GetString("ReleaseCmgRestrictedAccess", resourceCulture);
            }
        }

        public static string ReleaseIxdRestrictedAccess {
            get {
                return ResourceManager.GetString("ReleaseIxdRestrictedAccess", resourceCulture);
            }
        }

        public static string ReleaseResourceRestrictedAccess {
            get {
                return ResourceManager.GetString("ReleaseResourceRestrictedAccess", resourceCulture);
            }
        }

        public static string RemoveAllBreakpoint {
            get {
                return ResourceManager.GetString("RemoveAllBreakpoint", resourceCulture);
            }
        }

        public static string RemoveBreakpoint {
            get {
                return ResourceManager.GetString("RemoveBreakpoint", resourceCulture);
            }
        }

        public static string RemoveResource {
            get {
                return ResourceManager.GetString("RemoveResource", resourceCulture);
            }
        }

        public static string ResourceCrcMismatch {
            get {
                return ResourceManager.GetString("ResourceCrcMismatch", resourceCulture);
            }
        }

        public static string ResourceManagement {
            get {
                return ResourceManager.GetString("ResourceManagement", resourceCulture);
            }
        }

        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }

        public static string RunningCrc {
            get {
                return ResourceManager.GetString("RunningCrc", resourceCulture);
            }
        }

        public static string RunningDate {
            get {
                return ResourceManager.GetString("RunningDate", resourceCulture);
            }
        }

        public static string RunningProject {
            get {
                return ResourceManager.GetString("RunningProject", resourceCulture);
            }
        }

        public static string RunningStatus {
            get {
                return ResourceManager.GetString("RunningStatus", resourceCulture);
            }
        }

        public static string RunningVersion {
            get {
                return ResourceManager.GetString("RunningVersion", resourceCulture);
            }
        }

        public static string Safety {
            get {
                return ResourceManager.GetString("Safety", resourceCulture);
            }
        }

        public static string SaveResourceCode {
            get {
                return ResourceManager.GetString("SaveResourceCode", resourceCulture);
            }
        }

        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }

        public static string SetBreakPoint {
            get {
                return ResourceManager.GetString("SetBreakPoint", resourceCulture);
            }
        }

        public static string StoredCrc {
            get {
                return ResourceManager.GetString("StoredCrc", resourceCulture);
            }
        }

        public static string StoredDate {
            get {
                return ResourceManager.GetString("StoredDate", resourceCulture);
            }
        }

        public static string StoredVersion {
            get {
                return ResourceManager.GetString("StoredVersion", resourceCulture);
            }
        }

        public static string TargetAlive {
            get {
                return ResourceManager.GetString("TargetAlive", resourceCulture);
            }
        }

        public static string TargetPasswordProtected {
            get {
                return ResourceManager.GetString("TargetPasswordProtected", resourceCulture);
            }
        }

        public static string TargetRDCC {
            get {
                return ResourceManager.GetString("TargetRDCC", resourceCulture);
            }
        }

        public static string UploadTarget {
            get {
                return ResourceManager.GetString("UploadTarget", resourceCulture);
            }
        }

        public static string UserMsgPerMinute {
            get {
                return ResourceManager.GetString("UserMsgPerMinute", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
