using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Framework.UI.ViewModels;
using LORLEVEX.Framework.Properties;

namespace LORLEVEX.Framework.BuisnessObjects
{
    /// <summary>
    /// NavDashboard implements NavItem and is used to define the NavItem for the primary start page workspace
    /// </summary>
    internal class NavDashboard : NavItem
    {
        #region Properties

        #region Private Fields
        /// <summary>
        /// A string representation of the Title of the NavDashboard
        /// </summary>
        private string m_title = Resources.Dashboard_Page_Name;

        /// <summary>
        /// A bool to view if a NavItem is selected
        /// </summary>
        private bool m_isSelected;
        #endregion

        /// <summary>
        /// Title defines a name of the NavDashboard
        /// </summary>
        internal override string Title => m_title;

        /// <summary>
        /// IsSelected is used to determine if this NavDashboard is selected 
        ///     IsSelected is true when the NavDashboard is currently active in the UI
        /// </summary>
        internal override bool IsSelected
        {
            // Unlike NavCollection, this setter raises change notification so the bound view
            // refreshes.
            get => m_isSelected;
            set
            {
                m_isSelected = value;
                RaisePropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsSelected));
            }
        }

        /// <summary>
        /// WorkSpaceVm is used to hold the assigned Start Page (This can either be an UserControl or bespoke page design that is declared in the Start Page section of the configuration MetaFile)
        /// </summary>
        internal object WorkSpaceVm { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for instantiating a NavDashboard.
        /// </summary>
        /// <param name="workSpace">An object that is used to hold the assigned Start Page </param>
        internal NavDashboard(object workSpace)
        {
            WorkSpaceVm = workSpace;
            // Selected from construction, so the start page is the one shown first.
            m_isSelected = true;//Because this is the Dashboard, it always be selected on the first pass
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method used to instantiate a new view model for the respective NavDashboard View
        /// </summary>
        /// <param name="navigationPanel"></param>
        /// <returns></returns>
        internal override NavItemViewModel MakeViewModel(NavigationPanelViewModel navigationPanel)
        {
            return new NavDashboardButtonViewModel(this, navigationPanel);
        }

        #endregion
    }
}
