/*
 * Wraps a NavDashboard built from a view model, and NavigationCollection.Add reads it through the
 * internal property to place it in a navigation tree.
 */
using LORLEVEX.Framework.BuisnessObjects;

namespace LORLEVEX.Framework.API.Objects
{
    public class NavigationDashboard
    {
        #region Fields

        private NavDashboard m_theWorkspace;

        #endregion

        #region Public Properties

        internal NavDashboard NavDashboard
        {
            get { return m_theWorkspace; }
        }

        #endregion

        #region Constructors

        public NavigationDashboard(object viewModel)
        {
            m_theWorkspace = new NavDashboard(viewModel);
        }

        #endregion
    }
}
