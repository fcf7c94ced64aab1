namespace TORLELIX.DeviceMetaData {
    /// <summary>
    ///A strongly-typed resource class for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]    
    public class GSRDefinitionRes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal GSRDefinitionRes() {
        }

        /// <summary>
        ///Returns the cached ResourceManager instance used by this class.
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TORLELIX.DeviceMetaData.GSRDefinitionRes", typeof(GSRDefinitionRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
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

        public static string _000100010100 {
            get {
                return ResourceManager.GetString("_000100010100", resourceCulture);
            }
        }

        public static string _000100010101 {
            get {
                return ResourceManager.GetString("_000100010101", resourceCulture);
            }
        }

        public static string _000100010800 {
            get {
                return ResourceManager.GetString("_000100010800", resourceCulture);
            }
        }

        public static string _000100010900 {
            get {
                return ResourceManager.GetString("_000100010900", resourceCulture);
            }
        }

        public static string _000100010A00 {
            get {
                return ResourceManager.GetString("_000100010A00", resourceCulture);
            }
        }

        public static string _000400650100 {
            get {
                return ResourceManager.GetString("_000400650100", resourceCulture);
            }
        }

        public static string _003700010100 {
            get {
                return ResourceManager.GetString("_003700010100", resourceCulture);
            }
        }

        public static string _003700020100 {
            get {
                return ResourceManager.GetString("_003700020100", resourceCulture);
            }
        }

        public static string _003700030100 {
            get {
                return ResourceManager.GetString("_003700030100", resourceCulture);
            }
        }

        public static string _003700040100 {
            get {
                return ResourceManager.GetString("_003700040100", resourceCulture);
            }
        }

        public static string _003700050100 {
            get {
                return ResourceManager.GetString("_003700050100", resourceCulture);
            }
        }

        public static string _003700060100 {
            get {
                return ResourceManager.GetString("_003700060100", resourceCulture);
            }
        }

        public static string _003700070100 {
            get {
                return ResourceManager.GetString("_003700070100", resourceCulture);
            }
        }

        public static string _003700080100 {
            get {
                return ResourceManager.GetString("_003700080100", resourceCulture);
            }
        }

        public static string _003700090100 {
            get {
                return ResourceManager.GetString("_003700090100", resourceCulture);
            }
        }

        public static string _0037000A0100 {
            get {
                return ResourceManager.GetString("_0037000A0100", resourceCulture);
            }
        }

        public static string _0037000B0100 {
            get {
                return ResourceManager.GetString("_0037000B0100", resourceCulture);
            }
        }

        public static string _0037000C0100 {
            get {
                return ResourceManager.GetString("_0037000C0100", resourceCulture);
            }
        }

        public static string _003701010100 {
            get {
                return ResourceManager.GetString("_003701010100", resourceCulture);
            }
        }

        public static string _003701020100 {
            get {
                return ResourceManager.GetString("_003701020100", resourceCulture);
            }
        }

        public static string _003701030100 {
            get {
                return ResourceManager.GetString("_003701030100", resourceCulture);
            }
        }

        public static string _003701040100 {
            get {
                return ResourceManager.GetString("_003701040100", resourceCulture);
            }
        }

        public static string _003701050100 {
            get {
                return ResourceManager.GetString("_003701050100", resourceCulture);
            }
        }

        public static string _003701060100 {
            get {
                return ResourceManager.GetString("_003701060100", resourceCulture);
            }
        }

        public static string _003701070100 {
            get {
                return ResourceManager.GetString("_003701070100", resourceCulture);
            }
        }

        public static string _003701080100 {
            get {
                return ResourceManager.GetString("_003701080100", resourceCulture);
            }
        }

        public static string _003701090100 {
            get {
                return ResourceManager.GetString("_003701090100", resourceCulture);
            }
        }

        public static string _0037010A0100 {
            get {
                return ResourceManager.GetString("_0037010A0100", resourceCulture);
            }
        }

        public static string _0037010B0100 {
            get {
                return ResourceManager.GetString("_0037010B0100", resourceCulture);
            }
        }

        public static string _0037010C0100 {
            get {
                return ResourceManager.GetString("_0037010C0100", resourceCulture);
            }
        }

        public static string _003701240100 {
            get {
                return ResourceManager.GetString("_003701240100", resourceCulture);
            }
        }

        public static string _003701360100 {
            get {
                return ResourceManager.GetString("_003701360100", resourceCulture);
            }
        }

        public static string _003702010100 {
            get {
                return ResourceManager.GetString("_003702010100", resourceCulture);
            }
        }
        
        public static string _003702020100 {
            get {
                return ResourceManager.GetString("_003702020100", resourceCulture);
            }
        }
        
        public static string _003702030100 {
            get {
                return ResourceManager.GetString("_003702030100", resourceCulture);
            }
        }
        
        public static string _003702040100 {
            get {
                return ResourceManager.GetString("_003702040100", resourceCulture);
            }
        }
        
        public static string _003702070100 {
            get {
                return ResourceManager.GetString("_003702070100", resourceCulture);
            }
        }
        
        public static string _003702080100 {
            get {
                return ResourceManager.GetString("_003702080100", resourceCulture);
            }
        }

        public static string _004600010100 {
            get {
                return ResourceManager.GetString("_004600010100", resourceCulture);
            }
        }

        public static string _006F00010100 {
            get {
                return ResourceManager.GetString("_006F00010100", resourceCulture);
            }
        }

        public static string _008900010100 {
            get {
                return ResourceManager.GetString("_008900010100", resourceCulture);
            }
        }

        public static string _00F500010100 {
            get {
                return ResourceManager.GetString("_00F500010100", resourceCulture);
            }
        }

        public static string _00F600010100 {
            get {
                return ResourceManager.GetString("_00F600010100", resourceCulture);
            }
        }

        public static string _033A00010100 {
            get {
                return ResourceManager.GetString("_033A00010100", resourceCulture);
            }
        }
    }
}
