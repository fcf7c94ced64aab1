namespace SdCardUtility {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SdCardUtilityRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SdCardUtilityRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SdCardUtility.SdCardUtilityRes", typeof(SdCardUtilityRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string CancelBnContent {
            get {
                return ResourceManager.GetString("CancelBnContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string CancellInfo {
            get {
                return ResourceManager.GetString("CancellInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalog number.
        /// </summary>
        public static string Catalog {
            get {
                return ResourceManager.GetString("Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controllers.
        /// </summary>
        public static string ControllersTitle {
            get {
                return ResourceManager.GetString("ControllersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} CopyItems has already been interrupted, firmware of FLASH Card with {0} cannot be upgraded. FLASH Card can be used as a general-purpose SD Card..
        /// </summary>
        public static string CopyItems {
            get {
                return ResourceManager.GetString("CopyItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FLASH card with controller update has not been upgraded. Please re-operate this utility..
        /// </summary>
        public static string Err_FailToTransferException {
            get {
                return ResourceManager.GetString("Err_FailToTransferException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware file must  be smaller than 32M.
        /// </summary>
        public static string Err_FwSize {
            get {
                return ResourceManager.GetString("Err_FwSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is not enough space on the SD Card. Select another SD Card or delete some useless files to get enough space..
        /// </summary>
        public static string Err_NotEnoughSpace {
            get {
                return ResourceManager.GetString("Err_NotEnoughSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No FLASH card was available on your PC.
        ///ACTION: Insert FLASH card in the card slot on your PC, or connect FLASH card reader to your PC and then insert FLASH card in FLASH card reader..
        /// </summary>
        public static string Err_SdCardMissing {
            get {
                return ResourceManager.GetString("Err_SdCardMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you click No, you may end up the program but controller&apos;s firmware can not to be updated..
        /// </summary>
        public static string ExitInfo {
            get {
                return ResourceManager.GetString("ExitInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {1} already exist in folder {0} of {2}. Do you want to overwrite?.
        /// </summary>
        public static string FileExistInSpecificDirectoryMessage {
            get {
                return ResourceManager.GetString("FileExistInSpecificDirectoryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Firmware File:.
        /// </summary>
        public static string FirmwareSelector {
            get {
                return ResourceManager.GetString("FirmwareSelector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string HelpBnContent {
            get {
                return ResourceManager.GetString("HelpBnContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller Firmware File Download to FLASH card.
        /// </summary>
        public static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revision.
        /// </summary>
        public static string Revision {
            get {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FLASH Cards were not available in PC..
        /// </summary>
        public static string SdCardMissing {
            get {
                return ResourceManager.GetString("SdCardMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a FLASH Card:.
        /// </summary>
        public static string SelectSdCard {
            get {
                return ResourceManager.GetString("SelectSdCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size (MB).
        /// </summary>
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer.
        /// </summary>
        public static string TransferBnContent {
            get {
                return ResourceManager.GetString("TransferBnContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ACTION: Insert FLASH card in controller or reinsert it..
        /// </summary>
        public static string TransferToSuccess {
            get {
                return ResourceManager.GetString("TransferToSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not complete transfer because this operation was cancelled..
        /// </summary>
        public static string UserCancelTransferErrorMessage {
            get {
                return ResourceManager.GetString("UserCancelTransferErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FLASH Card Firmware Utility.
        /// </summary>
        public static string UtilityTitle {
            get {
                return ResourceManager.GetString("UtilityTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get Controller Firmware file  information..
        /// </summary>
        public static string WinExceptionToFwInfo {
            get {
                return ResourceManager.GetString("WinExceptionToFwInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get Controller Firmware file  size information..
        /// </summary>
        public static string WinExceptionToFwSize {
            get {
                return ResourceManager.GetString("WinExceptionToFwSize", resourceCulture);
            }
        }
    }
}
