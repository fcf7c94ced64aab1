namespace SELDALOR.MSP.Globalization {
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MSPPackageInstall {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MSPPackageInstall() {
        }
        
        /// <summary>
        ///    返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SELDALOR.MSP.Globalization.MSPPackageInstall", typeof(MSPPackageInstall).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    使用此强类型资源类，为所有资源查找
        ///    重写当前线程的 CurrentUICulture 属性。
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
        
        public static string INFO_CLEAN_ALL {
            get {
                return ResourceManager.GetString("INFO_CLEAN_ALL", resourceCulture);
            }
        }
        
        public static string INFO_CONTINUE {
            get {
                return ResourceManager.GetString("INFO_CONTINUE", resourceCulture);
            }
        }
        
        public static string INFO_ENUMPACKAGES {
            get {
                return ResourceManager.GetString("INFO_ENUMPACKAGES", resourceCulture);
            }
        }
        
        public static string INFO_ENUMPACKAGES_TITLE {
            get {
                return ResourceManager.GetString("INFO_ENUMPACKAGES_TITLE", resourceCulture);
            }
        }
        
        public static string INFO_ERRORS {
            get {
                return ResourceManager.GetString("INFO_ERRORS", resourceCulture);
            }
        }
        
        public static string INFO_EXIT_INSTALL_PROCESS {
            get {
                return ResourceManager.GetString("INFO_EXIT_INSTALL_PROCESS", resourceCulture);
            }
        }
        
        public static string INFO_FAILED {
            get {
                return ResourceManager.GetString("INFO_FAILED", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_CLEAN_ALL {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_CLEAN_ALL", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_ENUM {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_ENUM", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_EXAMPLE {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_EXAMPLE", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_FORMAT {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_FORMAT", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_HELP {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_HELP", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_INSTALL {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_INSTALL", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_RESTORE_ALL {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_RESTORE_ALL", resourceCulture);
            }
        }
        
        public static string INFO_HELP_CMD_UNINSTALL {
            get {
                return ResourceManager.GetString("INFO_HELP_CMD_UNINSTALL", resourceCulture);
            }
        }
        
        public static string INFO_HELP_TITLE {
            get {
                return ResourceManager.GetString("INFO_HELP_TITLE", resourceCulture);
            }
        }
        
        public static string INFO_INSTALL {
            get {
                return ResourceManager.GetString("INFO_INSTALL", resourceCulture);
            }
        }
        
        public static string INFO_INSTALL_PROCESS {
            get {
                return ResourceManager.GetString("INFO_INSTALL_PROCESS", resourceCulture);
            }
        }
        
        public static string INFO_LOGFILE {
            get {
                return ResourceManager.GetString("INFO_LOGFILE", resourceCulture);
            }
        }
        
        public static string INFO_NONEMSP_PACKAGE {
            get {
                return ResourceManager.GetString("INFO_NONEMSP_PACKAGE", resourceCulture);
            }
        }
        
        public static string INFO_RESTORE_ALL {
            get {
                return ResourceManager.GetString("INFO_RESTORE_ALL", resourceCulture);
            }
        }
        
        public static string INFO_RESULT {
            get {
                return ResourceManager.GetString("INFO_RESULT", resourceCulture);
            }
        }
        
        public static string INFO_SELECT_PACKAGE_INDEX {
            get {
                return ResourceManager.GetString("INFO_SELECT_PACKAGE_INDEX", resourceCulture);
            }
        }
        
        public static string INFO_SUCCESS {
            get {
                return ResourceManager.GetString("INFO_SUCCESS", resourceCulture);
            }
        }
        
        public static string INFO_UNINSTALL {
            get {
                return ResourceManager.GetString("INFO_UNINSTALL", resourceCulture);
            }
        }
        
        public static string INFO_UNINSTALL_PROCESS {
            get {
                return ResourceManager.GetString("INFO_UNINSTALL_PROCESS", resourceCulture);
            }
        }
        
        public static string INFO_USER_EXIT {
            get {
                return ResourceManager.GetString("INFO_USER_EXIT", resourceCulture);
            }
        }
        
        public static string INFO_VALIDATION_PROCESS {
            get {
                return ResourceManager.GetString("INFO_VALIDATION_PROCESS", resourceCulture);
            }
        }
    }
}
