namespace LORLEVEX.Comm.EtherNetIP.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class for looking up localized strings
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Gets the cached ResourceManager instance used by this class
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager manager = new ResourceManager("LORLEVEX.Comm.EtherNetIP.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Gets or sets the culture used for resource lookups
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string AdditionalStatus
        {
            get
            {
                return ResourceManager.GetString("AdditionalStatus", resourceCulture);
            }
        }

        internal static string ErrorConnecting
        {
            get
            {
                return ResourceManager.GetString("ErrorConnecting", resourceCulture);
            }
        }

        internal static string ErrorRegistering
        {
            get
            {
                return ResourceManager.GetString("ErrorRegistering", resourceCulture);
            }
        }

        internal static string GeneralStatus
        {
            get
            {
                return ResourceManager.GetString("GeneralStatus", resourceCulture);
            }
        }

        internal static string MenuText
        {
            get
            {
                return ResourceManager.GetString("MenuText", resourceCulture);
            }
        }

        internal static string NoPathSelected
        {
            get
            {
                return ResourceManager.GetString("NoPathSelected", resourceCulture);
            }
        }

        internal static string NotConnected
        {
            get
            {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }

        internal static string PcccExtStatus
        {
            get
            {
                return ResourceManager.GetString("PcccExtStatus", resourceCulture);
            }
        }

        internal static string PcccStatus
        {
            get
            {
                return ResourceManager.GetString("PcccStatus", resourceCulture);
            }
        }

        internal static string TcpTooShort
        {
            get
            {
                return ResourceManager.GetString("TcpTooShort", resourceCulture);
            }
        }

        internal static string UnableToConnect
        {
            get
            {
                return ResourceManager.GetString("UnableToConnect", resourceCulture);
            }
        }
    }
}
