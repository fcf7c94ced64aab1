using System;
using System.Collections.Generic;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using LORLEVEX.WpfViews.PageLayoutViews;

namespace LORLEVEX.WpfViews.WpfBootstrapper
{
    /// <summary>
    ///     Provides a default page layout to the client when requested
    /// </summary>
    /// <remarks>
    ///     Requirement Pdf Ux
    /// </remarks>
    internal static class PageLayoutBuilder
    {
        /// <summary>
        ///     Builds the default UDC drive navigation work space list.
        /// </summary>
        /// <param name="repository"> Model repository </param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        /// <returns>
        ///     The default navigation work space list
        /// </returns>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        public static List<NavigationWorkSpace> BuildDefaultList(ModelRepository repository, Guid frameworkModalEventScope)
        {
            // Only the connection page is added by default; the list is empty when the repository
            // lacks its model types.
            List<NavigationWorkSpace> navigationWorkSpaceList = new List<NavigationWorkSpace>();

            // Adds the default connection page to the nav pane
            AddConnectionPageNavigationWorkSpaceToList(repository, navigationWorkSpaceList, frameworkModalEventScope);

            return navigationWorkSpaceList;
        }

        /// <summary>
        ///     Adds the dashboard page navigation work space.
        /// </summary>
        /// <param name="repository">Model repository </param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        /// <param name="displayDefinitionModal">Should the modal show</param>
        public static NavigationDashboard DashboardPageNavigationWorkSpace(ModelRepository repository, Guid frameworkModalEventScope, bool displayDefinitionModal)
        {
            // Without the dashboard model types a dashboard with a null view is returned, not
            // null.
            if (repository.ContainsTypes(DashboardPageLayoutView.HasPresentationModelTypes()))
            {
                // returns the default drive view
                DashboardPageLayoutView dashboardPageVlew = new DashboardPageLayoutView(repository, frameworkModalEventScope)
                {
                    DisplayDefinitionModal = displayDefinitionModal,
                    DashboardPageLayoutViewModel =
                    {
                            DashboardCollection =
                            {
                                new DefaultDashboardIdentityViewModel(repository)
                            }
                    }
                };

                // The identity view model is added through the collection initializer, so it joins
                // the view model's existing collection.
                return new NavigationDashboard(dashboardPageVlew);
            }
            // Callers that check ContainsTypes first never reach this branch.
            return new NavigationDashboard(null);
        }

        /// <summary>
        ///     Adds the connection page navigation work space to list.
        /// </summary>
        /// <param name="repository"> Model repository. </param>
        /// <param name="navigationWorkSpaceList"> The navigation work space list. </param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        private static void AddConnectionPageNavigationWorkSpaceToList(
            ModelRepository repository, List<NavigationWorkSpace> navigationWorkSpaceList, Guid frameworkModalEventScope)
        {
            // The connection page is added only when the repository holds every model type the
            // view needs.
            if (repository.ContainsTypes(DefaultConnectionPageLayoutView.HasPresentationModelTypes()))
                navigationWorkSpaceList.Add(ConnectionPageNavigationWorkSpace(repository, frameworkModalEventScope));
        }
        /// <summary>
        /// Returns the Connection Page Navigation
        /// </summary>
        /// <param name="repository">Model Repository</param>
        /// <param name="frameworkModalEventScope">The Guid to open the modal with</param>
        /// <returns>Navigation Workspace for the Connection Page</returns>
        public static NavigationWorkSpace ConnectionPageNavigationWorkSpace(ModelRepository repository, Guid frameworkModalEventScope)
        {
            // The page title comes from the resources, so it follows the UI language.
            return new NavigationWorkSpace(Properties.Resources.Connection, 
                new DefaultConnectionPageLayoutView(repository, frameworkModalEventScope));
        }
    }
}
