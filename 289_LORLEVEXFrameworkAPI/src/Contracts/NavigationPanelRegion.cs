using System.Collections.Generic;

using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;

namespace LORLEVEX.Framework.API.Contracts
{
    /// <summary>
    ///     This class represents the object structure that contains the navigation panel region information.
    /// </summary>
    public class NavigationPanelRegion
    {
        /// <summary>
        ///     The footer 'object' that is displayed in the navigation panel.
        /// </summary>
        public object Footer { get; set; }

        /// <summary>
        ///     The navigation information that is displayed in the navigation panel.
        /// </summary>
        public NavigationCollection Navigation { get; set; }

        /// <summary>
        /// Given the workspace determine the NavItem.
        /// </summary>
        /// <param name="workspace">the workspace associated with the nav item</param>
        /// <returns>A NavItem</returns>
        internal NavItem RetrieveNavItem(object workspace)
        {
            // This delegates to Navigation, which must be set before the region is used.
            return Navigation.FindNavItemBasedOnWorkspace(workspace);
        }

        /// <summary>
        /// Callers such as the dirty check rely on this returning a collection they can enumerate.
        /// </summary>
        internal ICollection<T1> FindNavItemsForGivenType<T1>()
        {
            return Navigation.FindNavItemsForGivenType<T1>();
        }
    }
}
