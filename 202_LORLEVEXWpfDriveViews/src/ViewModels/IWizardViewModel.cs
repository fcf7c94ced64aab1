using System.Collections.Generic;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// Despite the name this is a class with no members in use.
    /// </summary>
    public class IWizardViewModel
    {
        private List<IWizardItemViewModel> WizardsList { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IWizardViewModel"/> class.
        /// </summary>
        public IWizardViewModel()
        {
            
        }
    }
}
