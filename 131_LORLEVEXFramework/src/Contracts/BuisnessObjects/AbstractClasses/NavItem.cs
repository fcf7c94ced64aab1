using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Framework.UI.ViewModels;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses
{
    /// <summary>
    /// Base for every node of the navigation tree; each subclass builds its own view model type
    /// through MakeViewModel.
    /// </summary>
    internal abstract class NavItem : NotifyPropertyChanged
    {
        /// <summary>
        /// Title of the NavItem
        /// </summary>
        internal abstract string Title { get; }
        /// <summary>
        /// Bool to determine if the NavItem is selected
        /// </summary>
        internal abstract bool IsSelected { get; set; }
        /// <summary>
        /// Method to make the view model for visual representation
        /// </summary>
        /// <param name="navigationPanel"></param>
        /// <returns>NavItemViewModel is the view model to display; view is derived off of NavItemViewModel</returns>
        internal abstract NavItemViewModel MakeViewModel(NavigationPanelViewModel navigationPanel);
    }
}
