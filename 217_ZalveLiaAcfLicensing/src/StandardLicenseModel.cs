/*
 * Backs the license registration window with bindable text and a set of virtual license queries
 * whose base versions report no valid license. InitLicenseField fills the user codes from
 * GetLicenseInitValue only when IsLicenseValid also succeeds. SetInfoAndExpiration then combines
 * the client name, the expiry and the license-kind queries into the company, license and
 * expiration texts. With the base versions, InitLicenseField fills nothing and Validate rejects
 * every entry.
 */
namespace ZalveLia.Acf.Licensing
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Media.Imaging;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Setup;


    public class StandardLicenseModel : INotifyPropertyChanged
    {
        protected const int MaxInvalidTryBeforeReset = 5;
        protected const string LicenseVersion = "AB";
        /// <summary>
        /// Attempt count for the current session code, copied from the stored license state by
        /// InitLicenseField.
        /// </summary>
        protected int CurrentNbOfTryForThisSessionCode;

        /// <summary>
        /// Backing field for UserCode1, the only user code that raises change notification.
        /// </summary>
        protected string userCode1;

        /// <summary>
        /// Defaults for the side image path and the web site, replaceable through SetCamImagePath
        /// and SetWebSite.
        /// </summary>
        protected string _camImagePath = "PackagesToLoad\\Images\\DefaultCam.png";
        protected string _webSite = "www.plcvendor.example";

        #region Binding properties  

        public virtual string CamImagePath
        {
            get
            {
                return _camImagePath;
            }
        }

        /// <summary>
        /// Raises no notification; the dialog reads the path only in its Loaded handler, so it must
        /// be set before the window loads.
        /// </summary>
        public void SetCamImagePath(string path)
        {
            _camImagePath = path;
        }

        public virtual string CompanyInfo
        {
            get;
            set;
        }

        public virtual string LicenseInfo
        {
            get;
            set;
        }

        public virtual string LicenseExpiration
        {
            get;
            set;
        }

        public virtual string WebSite
        {
            get
            {
                return _webSite;
            }
        }

        /// <summary>
        /// The dialog reads this value when the web button is clicked, so a change takes effect on
        /// the next click.
        /// </summary>
        public void SetWebSite(string webSite)
        {
            _webSite = webSite;
        }

        public virtual string MainImagePath
        {
            get
            {
                return "PackagesToLoad\\Images\\DefaultBanner.png";
            }
        }

        /// <summary>
        /// Any value other than Rotate0 makes the dialog load the banner through a rotatable
        /// BitmapImage.
        /// </summary>
        public virtual System.Windows.Media.Imaging.Rotation ImageRotation
        {
            get
            {
                return System.Windows.Media.Imaging.Rotation.Rotate0;
            }
        }

        public virtual string LabelLicense
        {
            get
            {
                return Globalization.Licensing.LabelLicense;
            }
        }

        public virtual string LabelExpiration
        {
            get
            {
                return Globalization.Licensing.LabelExpiration;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual string LabelRegisterTo
        {
            get
            {               
                // A failure of any kind while reading the config is swallowed, and the default
                // label is used.
                IDictionary config = null;
                try
                {
                    config = Persistence.ReadConfig();
                }
                catch (Exception)
                {
                }

                // A LabelRegister entry names a resource key in the Licensing resources, so its
                // value selects another localized label. A key with no matching resource yields
                // null rather than the default.
                if (config!=null && config.Contains("LabelRegister"))
                    return Globalization.Licensing.ResourceManager.GetString(config["LabelRegister"].ToString());

                return Globalization.Licensing.LabelRegisterTo;

            }
        }

        public virtual string LabelRegistration
        {
            get
            {
                return Globalization.Licensing.LabelRegistration;
            }
        }

        public virtual string LabelUserCode1
        {
            get
            {
                return Globalization.Licensing.UserCode1;
            }
        }

        public virtual string LabelUserCode2
        {
            get
            {
                return Globalization.Licensing.UserCode2;
            }
        }

        public virtual string LabelUserCode3
        {
            get
            {
                return Globalization.Licensing.UserCode3;
            }
        }

        public virtual string LabelRegKey1
        {
            get
            {
                return Globalization.Licensing.RegKey1;
            }
        }

        public virtual string LabelRegKey2
        {
            get
            {
                return Globalization.Licensing.RegKey2;
            }
        }

        public virtual string UserCode1
        {
            get
            {
                return userCode1;
            }
            set
            {
                // Assigning an equal string raises nothing; a different value raises
                // PropertyChanged for UserCode1.
                if (value != userCode1)
                {
                    userCode1 = value;
                    NotifyPropertyChanged("UserCode1");
                }
            }
        }

        public virtual string UserCode2
        {
            get;
            set;
        }

        public virtual string UserCode3
        {
            get;
            set;
        }

        public virtual string RegKey1
        {
            get;
            set;
        }

        public virtual string RegKey2
        {
            get;
            set;
        }

        #endregion


        // Used by CAM server.
        protected virtual void ActivateBitField(int bitNumberEncrypted, AcfFeaturePermissionAccess access)
        {
        }

        // Used by CAM server.
        public virtual void SaveUserCode1()
        {
        }

        public virtual bool Validate()
        {
            // The base rejects every entry, so the dialog's Validate button never closes the
            // window with this version.
            return false;
        }

        /// <summary>
        /// Used by CAM server.
        /// </summary>
        public virtual bool GetLicenseInitValue(out long licenseStoredCode, out int licenseCurrentNbOfTryForThisSessionCode, out string licenseClientIdEncrypted, out int licenseComputerNo)
        {
            // Every out value is zeroed or emptied and false is returned, which makes
            // InitLicenseField leave the form unfilled.
            licenseStoredCode = 0;
            licenseCurrentNbOfTryForThisSessionCode = 0;
            licenseClientIdEncrypted = string.Empty;
            licenseComputerNo = 0;
            return false;
        }
       

        public virtual string GetLicenseSessionCode()
        {
            // Used by CAM server.
            return string.Empty;
        }

        public virtual bool IsLicenseExpired()
        {
            // Together with IsFreeVersionDemo returning true, these base defaults make
            // SetInfoAndExpiration choose the free-version texts.
            return true;
        }

        public virtual bool IsFreeVersionDemo()
        {
            return true;
        }

        /// <summary>
        /// Used by CAM server.
        /// </summary>
        public virtual void GetClientLicensed(out string clientName)
        {
            clientName = "";
        }

        /// <summary>
        /// Used by CAM server.
        /// </summary>
        public virtual bool IsIntegretedLicensing()
        {
            return false;
        }

        /// <summary>
        /// Used by CAM server.
        /// </summary>
        public virtual bool IsTargetLimitedLicensing()
        {
            return false;
        }

        public virtual string GetExpirationDate()
        {
            return string.Empty;
        }

        public virtual int GetDemoYear()
        {
            // Threshold year: SetInfoAndExpiration treats an expiration in this year or later as
            // no expiration.
            return 2050;
        }

        public virtual bool IsLicenseValid()
        {
            // Used by CAM server
            return false;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
     
        /// <summary>
        /// Initialize license components.
        /// </summary>                                                                                                                   
        public virtual void InitLicenseField()
        {
            long licenseStoredCode = 0;
            int licenseCurrentNbOfTryForThisSessionCode = 0;
            string licenseClientIdEncrypted = string.Empty;
            int licenseComputerNo = 0;

            // The && short-circuits, so GetLicenseInitValue is called only for a valid license,
            // and the fields change only when both calls return true.
            if (IsLicenseValid() && GetLicenseInitValue(out licenseStoredCode, out licenseCurrentNbOfTryForThisSessionCode, out licenseClientIdEncrypted, out licenseComputerNo))
            {
                // Fill form.
                if (licenseStoredCode != 0)
                {
                    // A stored code of 0 means none is saved, so a fresh session code is shown
                    // instead; a stored 123456 fills UserCode1 with the text 123456.
                    UserCode1 = licenseStoredCode.ToString();
                }
                else
                {
                    UserCode1 = GetLicenseSessionCode();
                }

                CurrentNbOfTryForThisSessionCode = licenseCurrentNbOfTryForThisSessionCode;

                // UserCode2 and UserCode3 raise no change notification, unlike UserCode1.
                UserCode2 = licenseComputerNo.ToString();
                UserCode3 = licenseClientIdEncrypted;

                SetInfoAndExpiration();
            }
        }

        protected virtual void SetInfoAndExpiration()
        {

            string licenseClient;
            GetClientLicensed(out licenseClient);

            // The free-version texts are chosen when the license is both expired and a free demo,
            // or when the client name equals the localized free-version text ignoring case. An
            // expired license that is not a free demo falls to the other branch and is reported as
            // already expired.
            if ((IsLicenseExpired() && IsFreeVersionDemo()) || String.Equals(licenseClient, Globalization.Licensing.FreeVersion, StringComparison.InvariantCultureIgnoreCase))
            {
                LicenseInfo = Globalization.Licensing.FreeVersion;
                LicenseExpiration = Globalization.Licensing.LicenseNoExpiration;
                CompanyInfo = Globalization.Licensing.NotRegistrated;
            }
            else
            {
                if (!String.IsNullOrEmpty(licenseClient))
                {
                    CompanyInfo = licenseClient;
                }
                else
                {
                    CompanyInfo = Globalization.Licensing.NewCustomer;
                }

                // Target-limited takes precedence over integrated, so a license reporting both is
                // shown as limited.
                if (IsTargetLimitedLicensing())
                {
                    LicenseInfo = Globalization.Licensing.LimitedLicense;
                }
                else if (IsIntegretedLicensing())
                {
                    LicenseInfo = Globalization.Licensing.IntegratedVersion;
                }
                else
                {
                    LicenseInfo = Globalization.Licensing.FullVersion; ;
                }

                DateTime expirationDate;
                // The expiration string is parsed with the current culture, and an empty or
                // unparsable string counts as no expiration.
                bool presentExpiration = DateTime.TryParse(GetExpirationDate(), out expirationDate);

                // With the base threshold, a parsed year of 2060 shows the no-expiration text. An
                // earlier, unexpired date is shown as the abbreviated month, two-digit day and
                // year in the current culture, followed by a period.
                if (!presentExpiration || expirationDate.Year >= GetDemoYear())
                {
                    LicenseExpiration = Globalization.Licensing.LicenseNoExpiration;
                }
                else if (!IsLicenseExpired())
                {
                    // If w/e do not expire in this timezone.
                    LicenseExpiration = Globalization.Licensing.LicenseExpiration + expirationDate.ToString("MMM dd, yyyy") + ".";
                }
                else
                {
                    LicenseExpiration = Globalization.Licensing.LicenseAlreadyExpired;
                }
            }
        }

        /// <summary>
        /// For Help context (F1 key).
        /// </summary>
        public virtual string HelpLink
        {
            get
            {
                // An empty link makes the dialog's F1 handler do nothing.
                return string.Empty;
            }
        }

        /// <summary>
        /// Moves a Saturday forward two days and a Sunday one day, so both land on the following
        /// Monday with the time of day kept; weekdays are returned unchanged.
        /// </summary>
        public static DateTime AddFreeWeekend(DateTime originalDate)
        {
            if (originalDate.DayOfWeek == DayOfWeek.Saturday)
                originalDate = originalDate.AddDays(2);
            else if (originalDate.DayOfWeek == DayOfWeek.Sunday)
                originalDate = originalDate.AddDays(1);

            return originalDate;                                                                           
        }
    }
}
