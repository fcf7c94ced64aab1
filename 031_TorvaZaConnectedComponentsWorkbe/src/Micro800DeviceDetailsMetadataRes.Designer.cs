namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    public class Micro800DeviceDetailsMetadataRes
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Micro800DeviceDetailsMetadataRes()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.Micro800DeviceDetailsMetadataRes", typeof(Micro800DeviceDetailsMetadataRes).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string 
            CCWVersionConfig
        {
            get
            {
                return ResourceManager.GetString("CCWVersionConfig", resourceCulture);
            }
        }

        public static string 
            DeviceImages
        {
            get
            {
                return ResourceManager.GetString("DeviceImages", resourceCulture);
            }
        }

        public static string 
            PluginModuleInfoExtension
        {
            get
            {
                return ResourceManager.GetString("PluginModuleInfoExtension", resourceCulture);
            }
        }

        public static string 
            SuperTDB
        {
            get
            {
                return ResourceManager.GetString("SuperTDB", resourceCulture);
            }
        }

        public static string 
            Up2080DNET20Description
        {
            get
            {
                return ResourceManager.GetString("Up2080DNET20Description", resourceCulture);
            }
        }

        public static string 
            Up2080IF2Description
        {
            get
            {
                return ResourceManager.GetString("Up2080IF2Description", resourceCulture);
            }
        }

        public static string 
            Up2080IF4Decription
        {
            get
            {
                return ResourceManager.GetString("Up2080IF4Decription", resourceCulture);
            }
        }

        public static string 
            Up2080IQ4Decription
        {
            get
            {
                return ResourceManager.GetString("Up2080IQ4Decription", resourceCulture);
            }
        }

        public static string 
            Up2080IQ4OB4Description
        {
            get
            {
                return ResourceManager.GetString("Up2080IQ4OB4Description", resourceCulture);
            }
        }

        public static string 
            Up2080IQ4OV4Description
        {
            get
            {
                return ResourceManager.GetString("Up2080IQ4OV4Description", resourceCulture);
            }
        }

        public static string 
            Up2080MEMBAKRTC2Description
        {
            get
            {
                return ResourceManager.GetString("Up2080MEMBAKRTC2Description", resourceCulture);
            }
        }

        public static string 
            Up2080MEMBAKRTCDescription
        {
            get
            {
                return ResourceManager.GetString("Up2080MEMBAKRTCDescription", resourceCulture);
            }
        }

        public static string 
            Up2080MOTHSCDescription
        {
            get
            {
                return ResourceManager.GetString("Up2080MOTHSCDescription", resourceCulture);
            }
        }

        public static string 
            Up2080OB4Description
        {
            get
            {
                return ResourceManager.GetString("Up2080OB4Description", resourceCulture);
            }
        }

        public static string 
            Up2080OF2Description
        {
            get
            {
                return ResourceManager.GetString("Up2080OF2Description", resourceCulture);
            }
        }

        public static string 
            Up2080OV4Description
        {
            get
            {
                return ResourceManager.GetString("Up2080OV4Description", resourceCulture);
            }
        }

        public static string 
            Up2080OW4IDescription
        {
            get
            {
                return ResourceManager.GetString("Up2080OW4IDescription", resourceCulture);
            }
        }

        public static string 
            Up2080RTD2Description
        {
            get
            {
                return ResourceManager.GetString("Up2080RTD2Description", resourceCulture);
            }
        }

        public static string 
            Up2080SDRTCDescription
        {
            get
            {
                return ResourceManager.GetString("Up2080SDRTCDescription", resourceCulture);
            }
        }

        public static string 
            Up2080SERIALISOLDescription
        {
            get
            {
                return ResourceManager.GetString("Up2080SERIALISOLDescription", resourceCulture);
            }
        }

        public static string 
            Up2080TC2Description
        {
            get
            {
                return ResourceManager.GetString("Up2080TC2Description", resourceCulture);
            }
        }

        public static string 
            Up2080TRIMPOT6Description
        {
            get
            {
                return ResourceManager.GetString("Up2080TRIMPOT6Description", resourceCulture);
            }
        }
    }
}
