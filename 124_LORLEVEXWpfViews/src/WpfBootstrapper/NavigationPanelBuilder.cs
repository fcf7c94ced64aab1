using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.WpfViews.PageLayouts.ControlBar;
using LORLEVEX.WpfViews.Properties;


namespace LORLEVEX.WpfViews.WpfBootstrapper
{
    /// <summary>
    ///     Builds navigation panel items
    /// </summary>
    public class NavigationPanelBuilder
    {
        #region Fields
        /// <summary>
        ///     Final navigation collection
        /// </summary>
        private NavigationCollection m_finalNavigationCollection;

        /// <summary>
        ///     Holds the navigation collection
        /// </summary>
        private List<object> m_navigationList;

        /// <summary>
        /// Passed on to the dashboard page when AddDefaultDashboardPage builds it; the
        /// parameterless constructor leaves it false.
        /// </summary>
        private bool m_displayDefinitionModal;
        #endregion Fields

        #region Properties
        /// <summary>
        ///     Gets or sets the starter buttons.
        /// </summary>
        /// <value>
        ///     The starter buttons.
        /// </value>
        public object StarterButtons
        {
            get; set;
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        ///     The navigation panel builder
        /// </summary>
        /// <param name="repository"> Model repository </param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        internal NavigationPanelBuilder(ModelRepository repository, Guid frameworkModalEventScope, bool displayDefinitionModal)
        {
            // The pending list holds dashboards, collections and workspaces as objects; Build
            // sorts them into the final collection.
            m_navigationList = new List<object>();
            // Adds all default navigational items.
            foreach (var navigationPage in PageLayoutBuilder.BuildDefaultList(repository, frameworkModalEventScope))
                m_navigationList.Add(navigationPage);
            // The final collection is separate from the pending list, so items added directly
            // (dashboards) appear before those from the list when Build runs.
            m_finalNavigationCollection = new NavigationCollection("Default Collection", true);
            m_displayDefinitionModal = displayDefinitionModal;

            // Footer buttons are created only when the repository holds a control bar model.
            AddStarterButtons(repository);
        }

        /// <summary>
        ///     Navigation Panel Builder
        /// </summary>
        internal NavigationPanelBuilder()
        {
            m_navigationList = new List<object>();
            m_finalNavigationCollection = new NavigationCollection("Default Collection", true);
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        ///     Builds the navigation pane to create a fully functional drive navigation panel. This
        ///     navigation panel it then passed back to the client
        /// </summary>
        /// <returns> NavigationPanelRegion </returns>
        internal NavigationPanelRegion Build()
        {
            // Builds the navigation collection from list
            foreach (var navigationList in m_navigationList)
            {
                // Checks to see if it is a Navigation Dashboard
                if (navigationList is NavigationDashboard)
                {
                    // Add to the Collection
                    m_finalNavigationCollection.Add(navigationList as NavigationDashboard);

                    // Each item is added once; the checks are ordered so a match skips the
                    // remaining type tests.
                    continue;
                }

                // Checks to see if it is a Navigation Collection
                if (navigationList is NavigationCollection)
                {
                    // Add to the Collection
                    m_finalNavigationCollection.Add(navigationList as NavigationCollection);

                    continue;
                }

                // Items of any other type are silently dropped.
                if (navigationList is NavigationWorkSpace)
                {
                    // Add to the Collection
                    m_finalNavigationCollection.Add(navigationList as NavigationWorkSpace);
                }
            }

            // Build appends to the final collection without clearing it, so calling it twice adds
            // the list items again.
            NavigationPanelRegion navigationPanelRegion = new NavigationPanelRegion();

            navigationPanelRegion.Navigation = m_finalNavigationCollection;
            // With no starter buttons the region keeps its default footer.
            if (StarterButtons != null)
            {
                navigationPanelRegion.Footer = StarterButtons;
            }

            return navigationPanelRegion;
        }

        /// <summary>
        ///     Adds the default Dashboard Page
        /// </summary>
        /// <param name="repository">Model repository </param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        public void AddDefaultDashboardPage(ModelRepository repository, Guid frameworkModalEventScope)
        {
            // checks to see if repository has default page types
            if (repository.ContainsTypes(WpfViews.PageLayoutViews.DashboardPageLayoutView.HasPresentationModelTypes()))
                m_finalNavigationCollection.Add(
                    PageLayoutBuilder.DashboardPageNavigationWorkSpace(repository, frameworkModalEventScope, m_displayDefinitionModal));
        }

        /// <summary>
        ///     Adds a custom Dashboard Page
        /// </summary>
        /// <param name="dashboardPage">This should be Custom UserControl. Needs to be cast as an object for framework passing reason. This must be of object type </param>
        public void AddCustomDashboardPage(object dashboardPage)
        {
            // Added straight to the final collection, so it is shown even if the pending list is
            // later cleared by RemoveNavigationItem.
            m_finalNavigationCollection.Add(new NavigationDashboard(dashboardPage));
        }

        /// <summary>
        ///     Removes Navigational View
        /// </summary>
        /// <param name="index"> Index to remove</param>
        public void RemoveNavigationItem(int index)
        {
            // Index refers to the pending list only; items already in the final collection cannot
            // be removed here.
            m_navigationList.RemoveAt(index);
        }

        /// <summary>
        ///     Add a work space item at a certain index to the navigation collection
        /// </summary>
        /// <param name="index"> Integer value of index at which page needs to be added</param>
        /// <param name="navigationItemName"> String value of page name </param>
        /// <param name="workSpace"> User control or View of the page </param>
        public void AddWorkSpaceItemAtIndex(int index, string navigationItemName, object workSpace)
        {
            var workSpaceItem = new NavigationWorkSpace(navigationItemName, workSpace);
            // Insert throws if index is below zero or greater than the list count.
            m_navigationList.Insert(index, workSpaceItem);
        }

        /// <summary>
        ///     Adds a work space item to the navigation collection.
        /// </summary>
        /// <param name="navigationItemName"> Navigation item name is the name the control will have to navigate from</param>
        /// <param name="workSpace"> The user control view that will be associated with the work space</param>
        public void AddWorkSpaceItem(string navigationItemName, object workSpace)
        {
            var workSpaceItem = new NavigationWorkSpace(navigationItemName, workSpace);

            m_navigationList.Add(workSpaceItem);
        }

        /// <summary>
        ///     Add Navigation Workspace Collection.
        /// </summary>
        /// <param name="headTitle">navigation group title</param>
        /// <param name="headViewModel">the head viewmodel</param>
        /// <param name="childItems">the child work space items, each a tuple of the navigation item name and its view</param>
        public void AddWorkSpaceCollection(string headTitle, object headViewModel, List<Tuple<string, object>> childItems)
        {
            var navigationWorkSpaceCollection = new NavigationCollection(headTitle, headViewModel);
            // Children keep the order of childItems; a null list throws here.
            foreach (var childItem in childItems)
            {
                navigationWorkSpaceCollection.Add(new NavigationWorkSpace(childItem.Item1, childItem.Item2));
            }

            m_navigationList.Add(navigationWorkSpaceCollection);
        }
        /// <summary>
        ///     Adds additional work space items to the navigational collection.
        /// </summary>
        /// <param name="navigationItemName"> Navigation item name is the name the control will have to navigate from</param>
        /// <param name="workSpace"> The user control view that will be associated with the work space</param>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        public void AddWorkSpaceItem(string navigationItemName, object workSpace, bool isDefault)
        {
            var workSpaceItem = new NavigationWorkSpace(navigationItemName, workSpace, isDefault);
            m_navigationList.Add(workSpaceItem);
        }

        /// <summary>
        ///     Determines whether this instance is empty.
        /// </summary>
        /// <returns>true if this instance is empty; otherwise, false.</returns>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        public bool IsEmpty()
        {
            // Only the pending list is counted; dashboards added directly to the final collection
            // do not make this false.
            return m_navigationList.Count() == 0;
        }

        /// <summary>
        ///     Adds the start button.
        /// </summary>
        /// <param name="modelRepository"> The model repository. </param>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        private void AddStarterButtons(ModelRepository modelRepository)
        {
            // A missing control bar model leaves StarterButtons unchanged rather than clearing it.
            if (modelRepository.Get<IControlBarModel>().IsNotNull())
            {
                StarterButtons = new ControlBarLaunch(modelRepository);
            }
        }

        /// <summary>
        /// Resets both lists but keeps StarterButtons and the definition modal flag.
        /// </summary>
        public void Clear()
        {
            // New instances are created so a previously built region keeps its old collection.
            m_navigationList = new List<object>();
            m_finalNavigationCollection = new NavigationCollection("Default Collection", true);
        }

        #endregion Methods
    }
}
