using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Framework.Contracts.UI.Partial.Models
{
    /// <summary>
    /// Base view model for one entry in the navigation tree; child entries go in
    /// NavItemViewModelCollection and the panel is shared by all entries.
    /// </summary>
    internal class NavItemViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Constructor used to tell the VM what view to be built off of (all data to be displayed in view is in the NavigationPanelViewModel)
        /// </summary>
        /// <param name="navigationPanel"></param>
        internal NavItemViewModel(Framework.UI.ViewModels.NavigationPanelViewModel navigationPanel)
        {
            // The parameter name reported is the property name, not "navigationPanel".
            if (navigationPanel == null)
            {
                throw new ArgumentNullException(Utilities.MethodInfo<string>.PropertyName(() => NavigationPanelViewModel));
            }

            NavigationPanelViewModel = navigationPanel;
        }
        /// <summary>
        /// The NavigationPanelViewModel associated with this NavItemViewModel
        /// </summary>
        internal Framework.UI.ViewModels.NavigationPanelViewModel NavigationPanelViewModel { get; private set; }
        /// <summary>
        /// Bool bound to the view for visibility purposes, named based on local TreeViewItem convention
        /// </summary>
        public virtual bool IsSelected { get; set; }
        /// <summary>
        /// Collection of NavItemViewModels that act as TreeViewItems within the view
        /// </summary>
        public ICollection<NavItemViewModel> NavItemViewModelCollection { get; set; }
    }
}
