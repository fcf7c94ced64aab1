/*
 * Represents a single navigation page that wraps a workspace view model and marks it as changed by
 * appending an asterisk to its title. NavCollection sets SplatEnabled from the workspace's
 * IDirtyState check and reads it back to decide whether a whole collection is dirty. Its
 * validation message strips the asterisk from Title again.
 */
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Framework.UI.ViewModels;

namespace LORLEVEX.Framework.BuisnessObjects
{
    internal class NavWorkspace : NavItem
    {
        #region Properties

        private string m_title;

        /// <summary>
        /// Title is rebuilt on each read, so a workspace titled "Orders" reads as "Orders*" while
        /// SplatEnabled is true.
        /// </summary>
        internal override string Title => m_title + AddSplat();

        private bool m_isSelected;

        internal override bool IsSelected
        {
            get => m_isSelected;
            set
            {
                m_isSelected = value;
                RaisePropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsSelected));
            }
        }

        /// <summary>
        /// Held as a plain object; NavCollection tests it for IDirtyState, IValidationState and
        /// IPageLayoutView and skips any interface it does not implement.
        /// </summary>
        internal object WorkSpaceVm { get; private set; }

        #region Private Fields
        /// <summary>
        ///field for caching state of Splat
        /// </summary>
        private bool m_addSplat;

        public bool SplatEnabled
        {
            get => m_addSplat;
            set
            {
                m_addSplat = value;
                RaisePropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => SplatEnabled));
            }
        }
        #endregion

        #endregion

        #region Constructor

        internal NavWorkspace(string title, object workSpace, bool isSelected)
        {
            m_title = title;
            WorkSpaceVm = workSpace;
            m_isSelected = isSelected;
        }

        internal NavWorkspace(string title, object workSpace) : this(title, workSpace, false) { }

        #endregion

        #region Methods

        /// <summary>
        /// Method used to instantiate a new view model for the respective NavWorkspace View
        /// </summary>
        /// <param name="navigationPanel"></param>
        /// <returns></returns>
        internal override NavItemViewModel MakeViewModel(NavigationPanelViewModel navigationPanel)
        {
            return new NavWorkspaceButtonViewModel(this, navigationPanel);
        }

        /// <summary>
        /// Returns the marker that Title appends, or an empty string when SplatEnabled is false.
        /// </summary>
        private string AddSplat()
        {
            if (!m_addSplat)
            {
                return string.Empty;
            }
            return "*";
        }

        #endregion
    }
}
