/*
 * Builds the navigation panel view model from a NavigationPanelRegion. A new NavigationPanelModel
 * and NavigationPanelViewModel are created, the region's Footer object becomes the starter
 * buttons, and its Navigation collection is turned into the panel's NavItem. Each call replaces
 * the panel held in the field, so the returned object is always the one just built.
 */
using System;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;
using LORLEVEX.Framework.UI.Models;
using LORLEVEX.Framework.UI.ViewModels;

namespace LORLEVEX.Framework.API.Objects
{
    public class NavigationPanel
    {
        #region Fields

        private NavigationPanelViewModel m_navigationPanel;
        #endregion

        #region Internal Functions

        internal NavigationPanelViewModel CreateNavigationPanel(NavigationPanelRegion navigationPanel)
        {
            if(navigationPanel == null)
            {
                throw new ArgumentNullException("navigationPanelRegion");
            }

            // This has to come first because both helpers below write into the field it sets.
            CreateNavigationPanelViewModel();

            AddStarterButtons(navigationPanel.Footer);
            PopulateNavigation(navigationPanel.Navigation);
            
            return m_navigationPanel;
        }

        #endregion

        private void CreateNavigationPanelViewModel()
        {
            INavigationPanelModel navigationPanelModel = new NavigationPanelModel();
            m_navigationPanel = new NavigationPanelViewModel(navigationPanelModel);
        }
        
        private void PopulateNavigation(NavigationCollection navCollection)
        {
            if(navCollection == null)
            {
                return;
            }
            // This goes through the NavCollection getter, so the collection's
            // ModalEventScopeIdentifier is stamped before the view model is made. A null
            // Navigation leaves NavItem unset, just as a null Footer leaves StarterButtons unset.
            m_navigationPanel.NavItem = navCollection.NavCollection.MakeViewModel(m_navigationPanel);
        }

        /// <summary>
        /// <para>This function set up the navigation starter buttons which will be rendered in the navigation panel bottom.</para>
        /// </summary>
        /// <param name="starterButtonsViewModel"></param>
        private void AddStarterButtons(object starterButtonsViewModel)
        {
            if(starterButtonsViewModel == null)
            {
                return;
            }
            m_navigationPanel.StarterButtons = starterButtonsViewModel;
        }


    }
}
