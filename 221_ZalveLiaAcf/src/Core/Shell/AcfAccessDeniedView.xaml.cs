using System.Windows;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Interaction logic for AcfAccessDeniedView.xaml
    /// </summary>
    public partial class AcfAccessDeniedView : Window
    {
        /// <summary>
        /// Wpf AccessDeniedView is only used when ZalveLia will start.
        /// </summary>
        /// <param name="details"></param>
        public AcfAccessDeniedView(string details)
        {
            // Set before InitializeComponent so the Details binding resolves against this window.
            this.DataContext = this;
            // Null or empty details fall back to the localized generic access-denied text.
            if (!string.IsNullOrEmpty(details))
            {
                this.Details = details;
            }
            else
            {
                this.Details = ZalveLia.Acf.Globalization.Authoring.AccessDenied;
            }
            this.InitializeComponent();
        }
        /// <summary>
        /// Details
        /// </summary>
        public string Details
        {
            get;
            private set;
        }        
    }
}
