using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Framework.UI.ViewModels;
using LORLEVEX.Framework.Interfaces;
using System;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Framework.Properties;
using LORLEVEX.Utilities;
using System.Globalization;
using LORLEVEX.Utilities.EventAggregator;
using System.Windows.Threading;

namespace LORLEVEX.Framework.BuisnessObjects
{
    /// <summary>
    /// NavCollection implements NavItem and can self-describe as a collection of either NavWorkspaces or other NavCollections
    /// </summary>
    internal class NavCollection : NavItem,
        ISubscriber<NavigationCollectionUpdateEventArgs>, // This ISubscriber is to check to see if a subscriber is "Dirty"
        ISubscriber<ValidateEventArgs>, // This ISubscriber is for validating Workspaces to see if all data has been entered before an action happens i.e. Submit
        ISubscriber<SaveToPresentationModelArgs>
    {
        #region Properties

        #region Private Fields
        /// <summary>
        /// A string representation of the Title of the NavItem
        /// </summary>
        private string m_title;

        /// <summary>
        /// A bool to view if a NavItem is selected
        /// </summary>
        private bool m_isSelected;

        /// <summary>
        /// Field for persisting IsOnApply state.
        /// </summary>
        private bool m_isOnApply;
        #endregion

        /// <summary>
        /// IsOnApply tells if the NavCollection is on the last page of a wizard
        /// </summary>
        internal bool IsOnApply
        {
            get => m_isOnApply;
            set
            {
                if (value == m_isOnApply)
                {
                    return;
                }
                m_isOnApply = value;
                RaisePropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsOnApply));
            }
        }

        /// <summary>
        /// Title defines a name of the NavCollection
        /// </summary>
        internal override string Title => m_title;

        /// <summary>
        /// IsSelected is used to determine if this NavCollection is selected 
        ///     IsSelected is true when the NavCollection is is currently active in the UI
        /// </summary>
        internal override bool IsSelected
        {
            get => m_isSelected;
            set => m_isSelected = value;
        }

        /// <summary>
        /// NavItemCollection holds the NavItems in order (NavWorkspaces or NavCollections)
        /// </summary>
        internal ObservableCollection<NavItem> NavItemCollection { get; set; }
        /// <summary>
        /// ViewModelVm is used for UI display (This can either be an associated UserControl or something bespoke)
        /// </summary>
        internal object ViewModelVm { get; private set; }
        /// <summary>
        /// A Guid associated with this NavCollection to be used as a part of the EventAggregator communication scheme.
        /// </summary>
        internal Guid ModalEventScopeIdentifier { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for instantiating a NavCollection.
        /// </summary>
        /// <param name="title">A string (the Title) that defines the NavCollection</param>
        /// <param name="navItemCollection">An ObservableCollection of NavItems that are to belong to this NavCollection</param>
        /// <param name="viewModel">The view model associated with this NavCollection - used for display purposes</param>
        /// <param name="isSelected"></param>
        internal NavCollection(string title, ObservableCollection<NavItem> navItemCollection, object viewModel, bool isSelected)
        {
            m_title = title;
            NavItemCollection = navItemCollection;
            m_isSelected = isSelected;
            ViewModelVm = viewModel;

            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        #endregion

        #region Methods

        #region Public Methods

        public void OnEvent(NavigationCollectionUpdateEventArgs e)
        {
            // Only dirty-check requests for this collection's scope are handled; IsDirtyCheck must
            // equal exactly 1.
            if (e.ScopeIdentifier == ModalEventScopeIdentifier && e.IsDirtyCheck == 1)
            {
                NavItemCollectionDirtyStateUpdate();
            }
        }

        private void NavItemCollectionDirtyStateUpdate()
        {
            // The refresh runs before the reply is published, so listeners that react to
            // WasCollectionDirtyStateUpdated read current splat states.
            UpdateDirtyState();

            var navigationCollectionUpdateEventArgs = new NavigationCollectionUpdateEventArgs(ModalEventScopeIdentifier)
            {
                WasCollectionDirtyStateUpdated = true
            };

            EventAggregatorSingleton.Instance.EventAggregator.Publish(navigationCollectionUpdateEventArgs);
        }

        public bool IsNavCollectionDirty()
        {
            // Depth-first and stops at the first dirty page; an empty collection is never dirty.
            foreach (var item in NavItemCollection)
            {
                var childNavWorkspace = item as NavWorkspace;
                var childNavCollection = item as NavCollection;

                if (childNavCollection is not null && childNavCollection.IsNavCollectionDirty()) return true;
                if (childNavWorkspace is not null && childNavWorkspace.SplatEnabled) return true;

            }
            return false;
        }

        private void WorkSpaceIsDirtyCheck(NavWorkspace workSpace)
        {
            if (workSpace.WorkSpaceVm is not IDirtyState isDirtyWorkSpaceVm)
            {
                return;
            }
            // On apply the splat is recalculated, so it can be cleared; otherwise it is only ever
            // set, so a page that was marked dirty stays marked until an apply.
            if (IsOnApply)
            {
                workSpace.SplatEnabled = isDirtyWorkSpaceVm.IsDirty();
            }
            else
            {
                workSpace.SplatEnabled |= isDirtyWorkSpaceVm.IsDirty();
            }
        }
        public void OnEvent(ValidateEventArgs e)
        {
            if (e.ScopeIdentifier == ModalEventScopeIdentifier)
            {
                e.ValidationResult = WorkSpaceValidation();
            }
        }

        /// <summary>
        /// Returns the first failure found, depth first in tree order; a failing child collection
        /// stops the walk before any later sibling is checked.
        /// </summary>
        private Result WorkSpaceValidation()
        {
            Result currentResult = Result.GetSuccessResult();

            foreach (var item in NavItemCollection)
            {
                var childNavWorkspace = item as NavWorkspace;
                var childNavCollection = item as NavCollection;

                if (childNavCollection is not null)
                {
                    currentResult = childNavCollection.WorkSpaceValidation();
                    if (!currentResult.IsSuccess())
                    {
                        return currentResult;//child was invalid so return that result
                    }
                }

                if (childNavWorkspace is not null && childNavWorkspace.WorkSpaceVm is IValidationState validationState)
                {
                    bool wasValidationStateVmLoaded = default;
                    // A page that has never been shown is navigated to and the dispatcher is
                    // pumped at background priority so its view can load before it is checked.
                    if (!validationState.HasBeenLoaded)
                    {
                        GoToNavItem(item);
                        WpfExtensions.DoEvents(DispatcherPriority.Background);
                        wasValidationStateVmLoaded = true;
                    }

                    if (validationState.HasValidationErrors())
                    {
                        // Avoids navigating twice when the page was just loaded above.
                        if (!wasValidationStateVmLoaded)
                        {
                            GoToNavItem(item);
                            WpfExtensions.DoEvents(DispatcherPriority.Background);
                        }

                        validationState.SetFocus();
                        // The reported page title has the dirty asterisk removed.
                        return new Result("An edit control has an invalid value"
                        , Resources.ValidationError_Header
                        , string.Format(CultureInfo.CurrentCulture, Resources.ValidationError_Message, RemoveDirtySplatFromWorkSpaceTitle(childNavWorkspace.Title)));
                    }
                }
            }
            return currentResult;
        }

        public string RemoveDirtySplatFromWorkSpaceTitle(string titleToFix)
        {
            // Removes every asterisk, including any that are part of the real title.
            if (titleToFix.Contains("*"))
            {
                return titleToFix.Replace("*", string.Empty);
            }
            return titleToFix;
        }

        public void GoToNavItem(object navItem)
        {
            var udcFrameworkEventArgs = new UdcFrameworkEventArgs(ModalEventScopeIdentifier)
            {
                NavItem = navItem
            };

            // Synchronous so the navigation has finished before validation goes on with the page.
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(udcFrameworkEventArgs);
        }

        public void OnEvent(SaveToPresentationModelArgs e)
        {
            // Saves the view models first, then publishes a second event in the same scope that
            // asks for the repository data to be written to the source objects.
            if (e.DoSaveViewModelsToRepositoryObjects && e.ScopeIdentifier == ModalEventScopeIdentifier)
            {
                SaveAllViewModels();

                var evntArgs = new SaveToPresentationModelArgs(ModalEventScopeIdentifier)
                {
                    DoSaveRepositoryToSourceObjects = true
                };

                EventAggregatorSingleton.Instance.EventAggregator.Publish(evntArgs);
            }
        }

        private void SaveAllViewModels()
        {
            foreach (var item in NavItemCollection)
            {
                var childNavWorkspace = item as NavWorkspace;
                var childNavCollection = item as NavCollection;

                if (childNavCollection is not null)
                {
                    childNavCollection.SaveAllViewModels();
                }
                if (childNavWorkspace is not null && childNavWorkspace.WorkSpaceVm is IPageLayoutView pageLayout)
                {
                    pageLayout.SaveViewModelData();
                }
            }
        }

        internal Result ValidateAndSaveWorkSpaces(bool isOnApply = false)
        {
            // Validation runs before IsOnApply is set, and saving happens only if every page
            // passed.
            var validationResult = WorkSpaceValidation();
            IsOnApply = isOnApply;
            if (validationResult.IsSuccess())
            {
                SaveAllViewModels();
            }
            return validationResult;
        }

        internal void UpdateDirtyState(bool isParentOnApply = false)
        {
            // An apply on a parent carries down to every child collection; the flag is reset to
            // false at the end, so it lasts only for this one pass.
            IsOnApply |= isParentOnApply;
            foreach (var navItem in NavItemCollection)
            {
                var childNavWorkspace = navItem as NavWorkspace;
                var childNavCollection = navItem as NavCollection;

                if (childNavCollection is not null)
                {
                    childNavCollection.UpdateDirtyState(IsOnApply);//recursively update all the child collections
                }
                if (childNavWorkspace is not null)
                {
                    WorkSpaceIsDirtyCheck(childNavWorkspace);//end of recursion -- do dirty check on each of the workspaces
                }
            }
            IsOnApply = false;
        }

        /// <summary>
        /// With no view model given, ViewModelVm is null.
        /// </summary>
        internal NavCollection(string title, ObservableCollection<NavItem> navItemCollection, bool isSelected) : this(title, navItemCollection, null, isSelected)
        { }

        internal NavCollection(string title, ObservableCollection<NavItem> navItemCollection) : this(title, navItemCollection, null, false)
        { }

        /// <summary>
        /// Method used to instantiate a new view model for the respective NavItem View
        /// </summary>
        /// <param name="navigationPanel"></param>
        /// <returns></returns>
        internal override NavItemViewModel MakeViewModel(NavigationPanelViewModel navigationPanel)
        {
            return new NavCollectionTreeViewModel(this, navigationPanel);
        }

        #endregion

        #endregion
    }
}
