namespace ZalveLia.Acf.Globalization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Licensing
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Licensing()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Licensing", typeof(Licensing).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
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
        
        public static string ButtonActivate
        {
            get
            {
                return ResourceManager.GetString("ButtonActivate", resourceCulture);
            }
        }
        
        public static string ButtonCancel
        {
            get
            {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        public static string ButtonValidate
        {
            get
            {
                return ResourceManager.GetString("ButtonValidate", resourceCulture);
            }
        }
        
        public static string Close
        {
            get
            {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Copyright
        {
            get
            {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        public static string CurrentLicense
        {
            get
            {
                return ResourceManager.GetString("CurrentLicense", resourceCulture);
            }
        }
        
        public static string Demo
        {
            get
            {
                return ResourceManager.GetString("Demo", resourceCulture);
            }
        }
        
        public static string DemoVersion
        {
            get
            {
                return ResourceManager.GetString("DemoVersion", resourceCulture);
            }
        }
        
        public static string EncryptionError
        {
            get
            {
                return ResourceManager.GetString("EncryptionError", resourceCulture);
            }
        }
        
        public static string ErrorOccurCode
        {
            get
            {
                return ResourceManager.GetString("ErrorOccurCode", resourceCulture);
            }
        }
        
        public static string FreeVersion
        {
            get
            {
                return ResourceManager.GetString("FreeVersion", resourceCulture);
            }
        }
        
        public static string FullVersion
        {
            get
            {
                return ResourceManager.GetString("FullVersion", resourceCulture);
            }
        }
        
        public static string FullVersionWithCompany
        {
            get
            {
                return ResourceManager.GetString("FullVersionWithCompany", resourceCulture);
            }
        }
        
        public static string IntegratedVersion
        {
            get
            {
                return ResourceManager.GetString("IntegratedVersion", resourceCulture);
            }
        }
        
        public static string IntegratedVersionWithCompany
        {
            get
            {
                return ResourceManager.GetString("IntegratedVersionWithCompany", resourceCulture);
            }
        }
        
        public static string InvalidCode
        {
            get
            {
                return ResourceManager.GetString("InvalidCode", resourceCulture);
            }
        }
        
        public static string LabelExpiration
        {
            get
            {
                return ResourceManager.GetString("LabelExpiration", resourceCulture);
            }
        }
        
        public static string LabelLicense
        {
            get
            {
                return ResourceManager.GetString("LabelLicense", resourceCulture);
            }
        }
        
        public static string LabelLicenseIssuedBy
        {
            get
            {
                return ResourceManager.GetString("LabelLicenseIssuedBy", resourceCulture);
            }
        }
        
        public static string LabelRegisterTo
        {
            get
            {
                return ResourceManager.GetString("LabelRegisterTo", resourceCulture);
            }
        }
        
        public static string LabelRegistration
        {
            get
            {
                return ResourceManager.GetString("LabelRegistration", resourceCulture);
            }
        }
        
        public static string LicenseAlreadyExpired
        {
            get
            {
                return ResourceManager.GetString("LicenseAlreadyExpired", resourceCulture);
            }
        }
        
        public static string LicenseErrorHeader
        {
            get
            {
                return ResourceManager.GetString("LicenseErrorHeader", resourceCulture);
            }
        }
        
        public static string LicenseExpiration
        {
            get
            {
                return ResourceManager.GetString("LicenseExpiration", resourceCulture);
            }
        }
        
        public static string LicenseExpirationPrefix
        {
            get
            {
                return ResourceManager.GetString("LicenseExpirationPrefix", resourceCulture);
            }
        }
        
        public static string LicenseExpired
        {
            get
            {
                return ResourceManager.GetString("LicenseExpired", resourceCulture);
            }
        }
        
        public static string LicenseExpiredError
        {
            get
            {
                return ResourceManager.GetString("LicenseExpiredError", resourceCulture);
            }
        }
        
        public static string LicenseFreeExpiration
        {
            get
            {
                return ResourceManager.GetString("LicenseFreeExpiration", resourceCulture);
            }
        }
        
        public static string LicenseInfo
        {
            get
            {
                return ResourceManager.GetString("LicenseInfo", resourceCulture);
            }
        }
        
        public static string LicenseNoExpiration
        {
            get
            {
                return ResourceManager.GetString("LicenseNoExpiration", resourceCulture);
            }
        }
        
        public static string LimitedLicense
        {
            get
            {
                return ResourceManager.GetString("LimitedLicense", resourceCulture);
            }
        }
        
        public static string NewCustomer
        {
            get
            {
                return ResourceManager.GetString("NewCustomer", resourceCulture);
            }
        }
        
        public static string NotRegistrated
        {
            get
            {
                return ResourceManager.GetString("NotRegistrated", resourceCulture);
            }
        }
        
        public static string NumberOfDays
        {
            get
            {
                return ResourceManager.GetString("NumberOfDays", resourceCulture);
            }
        }
        
        public static string RegKey1
        {
            get
            {
                return ResourceManager.GetString("RegKey1", resourceCulture);
            }
        }
        
        public static string RegKey2
        {
            get
            {
                return ResourceManager.GetString("RegKey2", resourceCulture);
            }
        }
        
        public static string SuccessCode
        {
            get
            {
                return ResourceManager.GetString("SuccessCode", resourceCulture);
            }
        }
        
        public static string UseDemo
        {
            get
            {
                return ResourceManager.GetString("UseDemo", resourceCulture);
            }
        }
        
        public static string UserCode1
        {
            get
            {
                return ResourceManager.GetString("UserCode1", resourceCulture);
            }
        }
        
        public static string UserCode2
        {
            get
            {
                return ResourceManager.GetString("UserCode2", resourceCulture);
            }
        }
        
        public static string UserCode3
        {
            get
            {
                return ResourceManager.GetString("UserCode3", resourceCulture);
            }
        }
    }
}
