namespace JALROTIX.PVcSettingsPackage.Communication {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    [CompilerGeneratedAttribute()]
    internal class TextDataRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal TextDataRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALROTIX.PVcSettingsPackage.Communication.TextDataRes", typeof(TextDataRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string miledex_dh485 {
            get {
                return ResourceManager.GetString("miledex_dh485", resourceCulture);
            }
        }
        
        internal static string miledex_ethernet {
            get {
                return ResourceManager.GetString("miledex_ethernet", resourceCulture);
            }
        }
        
        internal static string miledex_micro800_ethernet {
            get {
                return ResourceManager.GetString("miledex_micro800_ethernet", resourceCulture);
            }
        }
        
        internal static string miledex_micro800_serial {
            get {
                return ResourceManager.GetString("miledex_micro800_serial", resourceCulture);
            }
        }
        
        internal static string controllogix_ethernet {
            get {
                return ResourceManager.GetString("controllogix_ethernet", resourceCulture);
            }
        }
        
        internal static string compactlogix_ethernet {
            get {
                return ResourceManager.GetString("compactlogix_ethernet", resourceCulture);
            }
        }
        
        internal static string df1 {
            get {
                return ResourceManager.GetString("df1", resourceCulture);
            }
        }
        
        internal static string modbus {
            get {
                return ResourceManager.GetString("modbus", resourceCulture);
            }
        }
        
        internal static string modbus_ascii {
            get {
                return ResourceManager.GetString("modbus_ascii", resourceCulture);
            }
        }
        
        internal static string modbus_ethernet {
            get {
                return ResourceManager.GetString("modbus_ethernet", resourceCulture);
            }
        }
        
        internal static string modbus_unsolicited {
            get {
                return ResourceManager.GetString("modbus_unsolicited", resourceCulture);
            }
        }
        
        internal static string servermain {
            get {
                return ResourceManager.GetString("servermain", resourceCulture);
            }
        }
    }
}
