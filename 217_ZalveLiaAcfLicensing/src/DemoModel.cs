/*
 * Supplies the text and images for the demo dialog from a single count of days left before
 * expiration. The count fills the expiration message and picks the cancel-button caption, while
 * the image paths and other captions are fixed. ActivateLicensing and Close are empty virtual
 * hooks that the dialog's buttons call.
 */
namespace ZalveLia.Acf.Licensing 
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    using ZalveLia.Acf.Core.Shell;

    public class DemoModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Days remaining, as passed to the constructor; zero or a negative value counts as no demo
        /// time left when the cancel caption is chosen.
        /// </summary>
        protected int DayLeftBeforeExpiration;

        public DemoModel(int dayLeftBeforeExpiration)
        {
            DayLeftBeforeExpiration = dayLeftBeforeExpiration;
        }

        public virtual string CamImagePath
        {
            get
            {
                return "PackagesToLoad\\Images\\DefaultCam.png";
            }
        }

        public virtual string MainImagePath
        {
            get
            {
                return "PackagesToLoad\\Images\\DefaultBanner.png";
            }
        }

        public virtual string Copyright
        {
            get
            {
                return Globalization.Licensing.Copyright;
            }
        }

        public virtual string DemoVersion
        {
            get
            {
                return Globalization.Licensing.DemoVersion;
            }
        }

        public virtual string Instruction
        {
            get; 
            set;
        }

        public virtual string LicenseExpiration
        {
            get
            {
                // The count is substituted into the localized NumberOfDays format, so a count of 3
                // fills the format's first argument with 3.
                return string.Format(Globalization.Licensing.NumberOfDays, DayLeftBeforeExpiration);
            }
        }

        public virtual string ButtonCancel
        {
            get
            {
                // A positive count lets the user keep using the demo; 0 or a negative count turns
                // the caption into Close.
                if (DayLeftBeforeExpiration > 0)
                {
                    return Globalization.Licensing.UseDemo;
                }
                else
                {
                    return Globalization.Licensing.Close;
                }
            }
        }

        public virtual void ActivateLicensing()
        {
        }

        public virtual void Close()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
