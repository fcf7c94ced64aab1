using System.Diagnostics;

namespace ZalveLia.GaltaBex.Globalization
{
    /// <summary>
    ///   Licensing
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Licensing
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   Licensing
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Licensing()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    var temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.Licensing", typeof(Licensing).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture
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

        /// <summary>
        ///   At least one of the high-order bits in field "Alarm_Disable" is enabled in the alarm configuration file for one (or more) channel in the Acknowledgment Request mode. It probably need to be turned off.
        /// </summary>
        public static string BitFieldMessage
        {
            get
            {
                return ResourceManager.GetString("BitFieldMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is invalid. Please request a new license code and registration key. &#13;&#13;Product ID:&#9;{0}&#13;Registration Key:&#9;{1} &#13;Customer ID:&#9;&#9;{2} &#13;.
        /// </summary>
        public static string ErrorLicenseInvalidCode
        {
            get
            {
                return ResourceManager.GetString("ErrorLicenseInvalidCode", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is invalidated because RegistrationKey is null or invalid.
        /// </summary>
        public static string ErrorLicenseInvalidRegKey2
        {
            get
            {
                return ResourceManager.GetString("ErrorLicenseInvalidRegKey2", resourceCulture);
            }
        }

        /// <summary>
        ///   Error Code 
        /// </summary>
        public static string IntegratedException
        {
            get
            {
                return ResourceManager.GetString("IntegratedException", resourceCulture);
            }
        }

        /// <summary>
        ///   Licensing Error -
        /// </summary>
        public static string LicenseErrorHeader1
        {
            get
            {
                return ResourceManager.GetString("LicenseErrorHeader1", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is invalidated because it is expired .
        /// </summary>
        public static string LicenseExpired
        {
            get
            {
                return ResourceManager.GetString("LicenseExpired", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is invalid. Please request a new license code and registration key.
        /// </summary>
        public static string LicenseFail
        {
            get
            {
                return ResourceManager.GetString("LicenseFail", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is invalidated because RegistrationKey is null or invalid .
        /// </summary>
        public static string LicenseFail1
        {
            get
            {
                return ResourceManager.GetString("LicenseFail1", resourceCulture);
            }
        }

        /// <summary>
        ///   License is not found for this task. For information on installing a
        ///valid license, consult the ZalveLia Application Builder user documentation.
        /// </summary>
        public static string NoLicense
        {
            get
            {
                return ResourceManager.GetString("NoLicense", resourceCulture);
            }
        }

        /// <summary>
        ///   License is not found for this task. To install a license using the SCADA Pack PowerLicenseInstaller, you must first build the PLCProject.
        /// </summary>
        public static string NoLicenseError
        {
            get
            {
                return ResourceManager.GetString("NoLicenseError", resourceCulture);
            }
        }

        /// <summary>
        ///   Install license...
        /// </summary>
        public static string RegisterMessage
        {
            get
            {
                return ResourceManager.GetString("RegisterMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   License Removed
        /// </summary>
        public static string UnlicensingSuccess
        {
            get
            {
                return ResourceManager.GetString("UnlicensingSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   SCADA Pack PowerLicense is successfully uninstalled.
        /// </summary>
        public static string UnlicensingSuccessMessage
        {
            get
            {
                return ResourceManager.GetString("UnlicensingSuccessMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Uninstall license...
        /// </summary>
        public static string UnregisterMessage
        {
            get
            {
                return ResourceManager.GetString("UnregisterMessage", resourceCulture);
            }
        }
    }
}
