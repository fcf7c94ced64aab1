/*
 * Builds and drives the UDC core view model from a UDCUIRegion, then lets callers and
 * event-aggregator messages change the navigation selection, the blocking overlays and the set of
 * nav items. CreateUDCCore must run first, because it stores the navigation region and creates the
 * navigation panel view model that nearly every other member reads. Blocking works on three
 * layers: a modal layer (BlockingItemModel and IsBlocking), a body layer (BodyBlockingItemModel
 * and IsFullNavFooterBlocking) and a partial layer kept on the navigation panel. Incoming events
 * are acted on only when their ScopeIdentifier equals EventScopeIdentifier, except
 * partial-blocking events, which are matched by workspace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;

using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Framework.UI.Models;
using LORLEVEX.Framework.UI.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using NotifyPropertyChanged = LORLEVEX.Utilities.WPF.NotifyPropertyChanged;

namespace LORLEVEX.Framework.API.Objects
{
    public class UDCFramework : NotifyPropertyChanged,
        ISubscriber<UdcFullBlockingEventArgs>,
        ISubscriber<UdcFrameworkEventArgs>,
        ISubscriber<ConfiguredOperationEventArgs>,
        ISubscriber<UdcPartialBlockingEventArgs>,
        ISubscriber<PageChangedEventArgs>
    {
        /// <summary>
        /// Created once by CreateUDCCoreViewModel and then updated in place, so CreateUDCCore and
        /// CreateUDCCoreView keep returning the same instance across refreshes.
        /// </summary>
        private UDCCoreViewModel m_udcCoreViewModel;
        /// <summary>
        /// Set by CreateUDCCore and null until then, which the guarded public methods treat as
        /// nothing to do.
        /// </summary>
        private NavigationPanelRegion m_navigationPanelRegion;

        /// <summary>
        /// Raised from OnEvent(UdcFullBlockingEventArgs) when a device-definition modal opens; its
        /// pair below is raised when one closes.
        /// </summary>
        private WeakEvent<EventArgs> m_deviceDefinitionOpened = new WeakEvent<EventArgs>();
        private WeakEvent<EventArgs> m_deviceDefinitionClosed = new WeakEvent<EventArgs>();
        /// <summary>
        /// Fired from NavCollection_PropertyChanged whenever a subscribed nav item reports an
        /// IsSelected change.
        /// </summary>
        private WeakEvent<EventArgs> m_selectionChanged = new WeakEvent<EventArgs>();
        /// <summary>
        /// Replaced with a new instance on every CreateUDCCore call; it holds the workspace, the
        /// help topic and the partial-blocking flags.
        /// </summary>
        private NavigationPanelViewModel m_navigationPanelViewModel;

        public IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Subscribes this instance to the given aggregator as well as to the singleton aggregator
        /// subscribed in the constructor, so events may arrive from both.
        /// OnEvent(UdcPartialBlockingEventArgs) publishes through this property, so this must be
        /// called before such events arrive.
        /// </summary>
        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            EventAggregator.Subscribe(this);
        }

        /// <summary>
        ///     This property will be true if data has been changed from its default state
        /// </summary>
        public bool IsDirty
        {
            // True when at least one nav item implementing IStatefulViewModel reports IsDirty; it
            // is worked out again on each read.
            get { return AreNavigationItemsDirty(); }
        }

        public bool IsNavigationCollectionDirty()
        {
            return m_navigationPanelRegion.Navigation.NavCollection.IsNavCollectionDirty();
        }

        public void UpdateNavigationDirtyState()
        {
            m_navigationPanelRegion.Navigation.NavCollection.UpdateDirtyState();
        }

        public object CurrentWorkspace
        {
            // Reads from the navigation panel view model, so CreateUDCCore must have run;
            // GoToWorkspace and GoToNavItem change this value.
            get { return m_navigationPanelViewModel.Workspace; }
        }

        /// <summary>
        /// Filters incoming events and is copied onto Navigation.ModalEventScopeIdentifier during
        /// CreateUDCCore, so set it before that call; changing it later does not update the
        /// navigation copy.
        /// </summary>
        public Guid EventScopeIdentifier { get; set; }

        public string CurrentHelpTopic
        {
            // Kept current for bindings, because NavigationPanelViewModel_PropertyChanged
            // re-raises CurrentHelpTopic on this object.
            get { return m_navigationPanelViewModel.CurrentHelpTopic; }
        }

        public delegate void SelectionChangedEvent(object sender, EventArgs e);

        public event SelectionChangedEvent SelectionChanged
        {
            // The handler's Invoke method is passed to the WeakEvent, adapting the custom delegate
            // type to the handler type Add accepts.
            add { m_selectionChanged.Add(value.Invoke); }
            remove { m_selectionChanged.Remove(value.Invoke); }
        }

        private void NavCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes are forwarded, and the sender passed on is the nav item, not
            // this object.
            if (e.PropertyName == "IsSelected")
            {
                m_selectionChanged.Invoke(sender, e);
            }
        }

        public event EventHandler<EventArgs> DeviceDefinitionOpened
        {
            add { m_deviceDefinitionOpened.Add(value); }
            remove { m_deviceDefinitionOpened.Remove(value); }
        }

        public event EventHandler<EventArgs> DeviceDefinitionClosed
        {
            add { m_deviceDefinitionClosed.Add(value); }
            remove { m_deviceDefinitionClosed.Remove(value); }
        }

        /// <summary>
        /// A static constructor runs once, before the first instance is created or a static member
        /// is used, so the styles assembly is loaded before any core view is built.
        /// </summary>
        static UDCFramework()
        {
            //We need to make sure that the styles assembly is loaded within the context of this assembly so that the 
            //implicit style resources are found appropriately.  Currently, only one item is required from the styles assembly,
            //so while this only pertains to the filter bar content area, make sure that any new implicit style resources are
            //thought through in this context as well.
            Assembly.Load("LORLEVEX.Utilities.Styles, Version=4.0.0.0, Culture=neutral, PublicKeyToken=50ded17173ca10f1");

            ApplicationResources.EnsureApplicationResources("LORLEVEX.Utilities.Styles");
        }

        public UDCFramework()
        {
            // Subscribes to the shared aggregator at construction, so OnEvent handlers can be
            // called before CreateUDCCore has run.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        #region Creation & Update Of Framework Navigation Elements

        public object CreateUDCCore(UDCUIRegion udcUIRegion)
        {
            if (udcUIRegion == null)
            {
                throw new ArgumentNullException("udcUIRegion");
            }

            // The null-conditional chain gives null on the first call, when no region has been
            // stored yet.
            var navCollection = m_navigationPanelRegion?.Navigation?.NavCollection?.NavItemCollection;

            // Detaches the handler from the previous region's items before the region is replaced;
            // otherwise those items would keep raising SelectionChanged after they are no longer
            // shown.
            if (navCollection.IsNotNull())
            {
                foreach (var navItem in navCollection)
                {
                    navItem.PropertyChanged -= NavCollection_PropertyChanged;
                }
            }

            // A null NavigationPanel is not checked here and throws a NullReferenceException on
            // the next line.
            m_navigationPanelRegion = udcUIRegion.NavigationPanel;

            // Copies the scope onto the navigation collection before the panel view model is built
            // from the region.
            m_navigationPanelRegion.Navigation.ModalEventScopeIdentifier = EventScopeIdentifier;

            // The new navigation panel view model becomes the core's NavigationPanel, while the
            // header and footer come straight from the region.
            CreateUDCCoreViewModel(udcUIRegion.Header, udcUIRegion.Footer, CreateNavigationPanelViewModel());

            // Re-subscribes on the new region's items, pairing with the detach above so that
            // re-running CreateUDCCore does not stack handlers on the same items.
            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                navItem.PropertyChanged += NavCollection_PropertyChanged;
            }
            return m_udcCoreViewModel;
        }

        public void RefreshCorePresentation(UDCUIRegion udcUIRegion)
        {
            // Rebuilds from the given region and then sets SplatEnabled on every item; the cast
            // requires each item in NavItemCollection to be a NavWorkspace, or an
            // InvalidCastException is thrown.
            CreateUDCCore(udcUIRegion);
            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                ((NavWorkspace) navItem).SplatEnabled = true;
            }
        }

        public object CreateUDCCoreView(object content)
        {
            // Wraps any content as the core's navigation panel with no header or footer; if a core
            // already exists, its header and footer are cleared.
            CreateUDCCoreViewModel(null, null, content);
            return m_udcCoreViewModel;
        }

        /// <summary>
        /// Looks the workspace up through the region; when the lookup returns neither a
        /// NavDashboard nor a NavWorkspace, including null, both checks fail and the selection
        /// stays as it was.
        /// </summary>
        public void GoToWorkspace(object workspace)
        {
            var navItem = m_navigationPanelRegion.RetrieveNavItem(workspace);
            // Marks the item selected before switching the panel's workspace; the two type checks
            // are separate ifs, not else-if.
            if (navItem is NavDashboard)
            {
                var navDashboard = navItem as NavDashboard;
                navDashboard.IsSelected = true;
                m_navigationPanelViewModel.Workspace = navDashboard.WorkSpaceVm;
            }
            if (navItem is NavWorkspace)
            {
                var navWorkspace2 = navItem as NavWorkspace;
                navWorkspace2.IsSelected = true;
                m_navigationPanelViewModel.Workspace = navWorkspace2.WorkSpaceVm;
            }
        }

        /// <summary>
        /// Same selection logic as GoToWorkspace, but for a nav item the caller already holds; any
        /// other object is ignored.
        /// </summary>
        public void GoToNavItem(object navItem)
        {
            if (navItem is NavDashboard)
            {
                var navDashboard = navItem as NavDashboard;
                navDashboard.IsSelected = true;
                m_navigationPanelViewModel.Workspace = navDashboard.WorkSpaceVm;
            }
            if (navItem is NavWorkspace)
            {
                var navWorkspace2 = navItem as NavWorkspace;
                navWorkspace2.IsSelected = true;
                m_navigationPanelViewModel.Workspace = navWorkspace2.WorkSpaceVm;
            }
        }

        /// <summary>
        /// Covers the body and the navigation footer: the wrapper goes into BodyBlockingItemModel
        /// and IsFullNavFooterBlocking is switched on. A null item is ignored.
        /// </summary>
        public void FullBlockContent(IBlockingItem blockingItem)
        {
            if (blockingItem == null)
            {
                return;
            }

            // Fills in a default filter first, so the model built below never receives a null
            // filter.
            SetBlockingFilter(blockingItem);
            IUDCCoreBlockingItemModel blockingItemModel = new UDCCoreBlockingItemModel(
                CreateUDCModalViewModel(blockingItem), blockingItem.BlockingFilter);
            m_udcCoreViewModel.BodyBlockingItemModel = blockingItemModel;
            m_udcCoreViewModel.IsFullNavFooterBlocking = true;
        }

        /// <summary>
        /// Puts the wrapper on the navigation panel and then sets the panel flags according to
        /// PartialBlockingMode; None stores the content but changes no flags.
        /// </summary>
        public void PartialBlockContent(PartialBlockingItem blockingItem)
        {
            if (blockingItem == null)
            {
                return;
            }
            SetBlockingFilter(blockingItem);
            IUDCCoreBlockingItemModel blockingItemModel = new UDCCoreBlockingItemModel(
                CreateUDCModalViewModel(blockingItem), blockingItem.BlockingFilter);
            m_navigationPanelViewModel.BlockingContent = blockingItemModel;

            // Resulting flags: Full sets PartialBlock and PartialMixed; Mixed sets only
            // PartialMixed; MixedWithInput sets InputNeeded and PartialBlock. Each helper sets all
            // three flags, clearing the ones its mode does not use.
            if (blockingItem.PartialBlockingMode == PartialBlockingMode.Full)
            {
                ShowPartialBlockContent(true);
            }
            if (blockingItem.PartialBlockingMode == PartialBlockingMode.Mixed)
            {
                ShowMixedPartialBlockContent(true);
            }
            if (blockingItem.PartialBlockingMode == PartialBlockingMode.MixedWithInput)
            {
                ShowMixedBlockWithDisabledContent(true);
            }
        }

        /// <summary>
        /// Unlike the two helpers below, this one runs even when the panel has no BlockingContent.
        /// </summary>
        private void ShowMixedBlockWithDisabledContent(bool value)
        {
            //Also have to set umbrella Partial UI to true
            m_navigationPanelViewModel.InputNeeded = value;
            m_navigationPanelViewModel.PartialBlock = value;
            m_navigationPanelViewModel.PartialMixed = false;
        }

        /// <summary>
        /// Skipped when the panel has no blocking content, in which case the flags keep their
        /// previous values.
        /// </summary>
        private void ShowPartialBlockContent(bool value)
        {
            if (m_navigationPanelViewModel.BlockingContent != null)
            {
                //Also have to set umbrella Partial UI to true
                m_navigationPanelViewModel.InputNeeded = false;
                m_navigationPanelViewModel.PartialBlock = value;
                m_navigationPanelViewModel.PartialMixed = value;
            }
        }

        private void ShowMixedPartialBlockContent(bool value)
        {
            if (m_navigationPanelViewModel.BlockingContent != null)
            {
                m_navigationPanelViewModel.InputNeeded = false;
                m_navigationPanelViewModel.PartialBlock = false;
                m_navigationPanelViewModel.PartialMixed = value;
            }
        }

        /// <summary>
        /// Modal layer: the wrapper goes into BlockingItemModel and IsBlocking is set. UnblockModal
        /// clears only the flag, and ReleaseAllContent clears the model.
        /// </summary>
        public void BlockModal(IBlockingItem blockingItem)
        {
            if (blockingItem == null)
            {
                return;
            }

            SetBlockingFilter(blockingItem);
            var blockingItemModel = new UDCCoreBlockingItemModel(
                CreateUDCModalViewModel(blockingItem), blockingItem.BlockingFilter);
            m_udcCoreViewModel.BlockingItemModel = blockingItemModel;
            m_udcCoreViewModel.IsBlocking = true;
        }

        /// <summary>
        /// Hides the modal through the flag only; BlockingItemModel is kept until
        /// ReleaseAllContent.
        /// </summary>
        public void UnblockModal()
        {
            m_udcCoreViewModel.IsBlocking = false;
        }

        /// <summary>
        /// Clears only the flag; BodyBlockingItemModel stays until ReleaseBlockingContent.
        /// </summary>
        public void FullUnblockContent()
        {
            m_udcCoreViewModel.IsFullNavFooterBlocking = false;
        }

        /// <summary>
        /// Clears all three partial flags but leaves BlockingContent in place; does nothing if the
        /// panel view model has not been created.
        /// </summary>
        public void PartialUnblockContent()
        {
            if (m_navigationPanelViewModel.IsNotNull())
            {
                m_navigationPanelViewModel.PartialBlock = false;
                m_navigationPanelViewModel.PartialMixed = false;
                m_navigationPanelViewModel.InputNeeded = false;
            }
        }

        /// <summary>
        /// Drops the body wrapper and the partial wrapper; the modal wrapper in BlockingItemModel
        /// is left in place.
        /// </summary>
        public void ReleaseBlockingContent()
        {
            m_udcCoreViewModel.BodyBlockingItemModel = null;
            if (m_navigationPanelViewModel.IsNotNull())
            {
                m_navigationPanelViewModel.BlockingContent = null;
            }
        }

        /// <summary>
        /// Clears only the modal layer's model and leaves the body and partial content alone.
        /// </summary>
        public void ReleaseAllContent()
        {
            m_udcCoreViewModel.BlockingItemModel = null;
        }

        #endregion

        /// <summary>
        ///     Validates the model
        /// </summary>
        /// <returns>A result indicating success or failure</returns>
        public Result ValidateAndSaveWorkSpaces(bool isOnApply = false)
        {
            // With isOnApply true the flag is passed on; otherwise the parameterless overload is
            // called with whatever default it applies.
            if (isOnApply)
            {
                return m_navigationPanelRegion.Navigation.NavCollection.ValidateAndSaveWorkSpaces(isOnApply);
            }
            return m_navigationPanelRegion.Navigation.NavCollection.ValidateAndSaveWorkSpaces();
        }

        /// <summary>
        /// Changes the caller's item, so an item that is blocked again keeps the filter assigned
        /// here.
        /// </summary>
        private void SetBlockingFilter(IBlockingItem blockingItem)
        {
            if (blockingItem.BlockingFilter == null)
            {
                blockingItem.BlockingFilter = new UDCBlockingFilterViewModel();
            }
        }

        /// <summary>
        /// A null BlockingContent gives a null view model, so the blocking model is created with
        /// only a filter.
        /// </summary>
        private object CreateUDCModalViewModel(IBlockingItem blockingItem)
        {
            if (blockingItem.BlockingContent == null)
            {
                return null;
            }
            object viewModel;
            switch (blockingItem.Mode)
            {
                // Fitted passes only Height and Width; Margin and VerticalScreenPosition are not
                // passed on. BlockingItem starts with NaN sizes, so a size that was never set
                // reaches the wrapper as NaN.
                case BlockingMode.Fitted:
                    viewModel = new UDCFittedModalWrapperViewModel(blockingItem.BlockingContent)
                    {
                        
                        Height = blockingItem.Height,
                        Width = blockingItem.Width
                    };
                    break;
                // FittedWithPosition is the only mode that passes VerticalScreenPosition on, as
                // VerticalPosition.
                case BlockingMode.FittedWithPosition:
                    viewModel = new UDCFittedModalWrapperViewModel(blockingItem.BlockingContent)
                    {
                        Margin = blockingItem.Margin,
                        Height = blockingItem.Height,
                        Width = blockingItem.Width,
                        VerticalPosition = blockingItem.VerticalScreenPosition
                        
                    };
                    break;
                // Docked, and any value outside the enum such as (BlockingMode)7, use the docked
                // wrapper with only Margin.
                case BlockingMode.Docked:
                default:
                    viewModel = new UDCDockedModalWrapperViewModel(blockingItem.BlockingContent)
                    {
                        Margin = blockingItem.Margin
                    };
                    break;
            }
            return viewModel;
        }

        private void CreateUDCCoreViewModel(object headerViewModel, object footerViewModel, object navigationPanelViewModel)
        {
            // The first call builds the model; later calls overwrite Header, Footer and
            // NavigationPanel on the existing view model, so the same instance keeps being
            // returned.
            if (m_udcCoreViewModel.IsNull())
            {
                IUDCCoreModel model = new UDCCoreModel
                {
                    FooterViewModel = footerViewModel,
                    HeaderViewModel = headerViewModel,
                    NavigationPanelViewModel = navigationPanelViewModel
                };

                m_udcCoreViewModel = new UDCCoreViewModel(model);
            }
            else
            {
                m_udcCoreViewModel.Header = headerViewModel;
                m_udcCoreViewModel.Footer = footerViewModel;
                m_udcCoreViewModel.NavigationPanel = navigationPanelViewModel;
            }
        }

        private NavigationPanelViewModel CreateNavigationPanelViewModel()
        {
            // Each call builds a new panel view model from the current region and subscribes to
            // its PropertyChanged.
            var navPanel = new NavigationPanel();
            m_navigationPanelViewModel = navPanel.CreateNavigationPanel(m_navigationPanelRegion);
            m_navigationPanelViewModel.PropertyChanged += NavigationPanelViewModel_PropertyChanged;
            return m_navigationPanelViewModel;
        }

        private void NavigationPanelViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the change on this object so bindings to this object's CurrentHelpTopic
            // see it.
            if (e.PropertyName == "CurrentHelpTopic")
            {
                RaisePropertyChanged("CurrentHelpTopic");
            }
        }

        private bool AreNavigationItemsDirty()
        {
            var navItemDirty = false;
            // Example: with three stateful items of which the second is dirty, the loop stops
            // after two checks and returns true; an empty result returns false.
            var result = FindNavItemsWithInterface<IStatefulViewModel>();

            foreach (var item in result)
            {
                if (item.IsDirty)
                {
                    navItemDirty = true;
                    break;
                }
            }

            return navItemDirty;
        }

        private ICollection<T1> FindNavItemsWithInterface<T1>()
        {
            return m_navigationPanelRegion.FindNavItemsForGivenType<T1>();
        }

        #region Implementation of ISubscriber

        /// <summary>
        /// Open and close share one event. A matching close event with CloseModal set only
        /// hides the modal, raising Closed when the modal is a device definition.
        /// </summary>
        public void OnEvent(UdcFullBlockingEventArgs e)
        {
            // Open path: DeviceDefinitionOpened is raised first, then the modal is shown through
            // BlockModal. The item is built without Height, Width or VerticalScreenPosition, so
            // Fitted modes get the constructor's NaN sizes.
            if (e.ScopeIdentifier == EventScopeIdentifier && !e.CloseModal)
            {
                if (e.IsDeviceDefinitionModal)
                {
                    m_deviceDefinitionOpened.Invoke(this, EventArgs.Empty);
                }

                var item = new BlockingItem
                {
                    BlockingContent = e.BlockingContent,
                    BlockingFilter = e.BlockingFilter,
                    Margin = e.Margin,
                    Mode = ModeConverter(e.Mode)
                };

                BlockModal(item);
            }


            // Close path: DeviceDefinitionClosed is raised, the modal is hidden without releasing
            // its model, and the panel view model re-announces CurrentHelpTopic.
            if (e.ScopeIdentifier == EventScopeIdentifier && e.CloseModal)
            {
                if (e.IsDeviceDefinitionModal)
                {
                    m_deviceDefinitionClosed.Invoke(this, EventArgs.Empty);
                }
                UnblockModal();
                m_navigationPanelViewModel.RaisePropertyChanged("CurrentHelpTopic");
            }
        }

        /// <summary>
        /// Maps the integer mode carried by the event: 0 gives Docked, 1 Fitted and 2
        /// FittedWithPosition; any other value, such as 5 or -1, falls back to Docked.
        /// </summary>
        private BlockingMode ModeConverter(int modeNumber)
        {
            switch (modeNumber)
            {
                case 0:
                    return BlockingMode.Docked;
                case 1:
                    return BlockingMode.Fitted;
                case 2:
                    return BlockingMode.FittedWithPosition;
                default:
                    return BlockingMode.Docked;
            }
        }

        public void OnEvent(UdcFrameworkEventArgs e)
        {
            // Events without a NavItem, or from another scope, are ignored.
            if (e.NavItem != null && e.ScopeIdentifier == EventScopeIdentifier)
            {
                GoToNavItem(e.NavItem);
            }
        }

        public void OnEvent(UdcPartialBlockingEventArgs eventArgs)
        {
            // Matched by workspace rather than by scope identifier; the translated mode is
            // published through EventAggregator, which SetEventAggregator must have set.
            if (CurrentWorkspace == eventArgs.Workspace)
            {
                EventAggregator.Publish(GetPartialBlockingModeEnum(eventArgs));
            }
        }

        /// <summary>
        /// Later flags win: with both IsFullBlockingEnabled and IsMixedBlockingEnabled true the
        /// result is Mixed, and with no flag set it stays None.
        /// </summary>
        private PartialBlockingMode GetPartialBlockingModeEnum(UdcPartialBlockingEventArgs eventArgs)
        {
            PartialBlockingMode mode = PartialBlockingMode.None;
            if (eventArgs.IsFullBlockingEnabled)
            {
                mode = PartialBlockingMode.Full;
            }
            if (eventArgs.IsMixedBlockingEnabled)
            {
                mode = PartialBlockingMode.Mixed;
            }
            if (eventArgs.IsMixedWithInputBlockingEnabled)
            {
                mode = PartialBlockingMode.MixedWithInput;
            }
            return mode;
        }

        /// <summary>
        /// For this scope, sets SplatEnabled on every item; the event is ignored before
        /// CreateUDCCore has stored a region. The cast requires every item to be a NavWorkspace.
        /// </summary>
        public void OnEvent(ConfiguredOperationEventArgs e)
        {
            if (m_navigationPanelRegion.IsNull())
            {
                return;
            }

            if (e.ScopeIdentifier == EventScopeIdentifier)
            {
                foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
                {
                    ((NavWorkspace)navItem).SplatEnabled = true;
                }
            }
        }
        //
        // This code has a potential conflict with IndexOfNavItem.  If the user has
        // performed a "save as" to add an additional tab to the end of the filter bar names
        // collection and then performs a remove action, it will get the wrong index into the
        // filter bar names collection.  I really wonder if the index to the filter bar 
        // group collection should be retrieved instead of strings being used.
        //
        public void RemoveNavigationItem(string nameOfNavigationItem)
        {
            if (m_navigationPanelRegion.IsNull())
            {
                return;
            }

            // Both sides are passed through RemoveDirtySplatFromWorkSpaceTitle before comparing,
            // so whatever that method strips does not prevent a match.
            var cleanNameOfNavItemToRemove =
                m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(nameOfNavigationItem);

            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                if (m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(navItem.Title) ==
                    cleanNameOfNavItemToRemove)
                {
                    // Only the first match is removed; returning right away leaves the loop before
                    // it moves on over the changed collection.
                    m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection.Remove(navItem);
                    EquateNavCollections();
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the nav item view model from the collection and assigns it to the core's panel,
        /// so the shown items follow adds and removes; the cast requires the core's NavigationPanel
        /// to be a NavigationPanelViewModel, as CreateUDCCore sets it.
        /// </summary>
        private void EquateNavCollections()
        {
            NavItemViewModel navViewModel =
                m_navigationPanelRegion.Navigation.NavCollection.MakeViewModel((NavigationPanelViewModel)m_udcCoreViewModel.NavigationPanel);
            ((NavigationPanelViewModel)m_udcCoreViewModel.NavigationPanel).NavItem = navViewModel;
        }

        /// <summary>
        /// Gives the zero-based position of the first item whose cleaned title matches; for
        /// example, titles A, B and C with a lookup of B give 1. Returns -1 when there is no region
        /// or no match.
        /// </summary>
        public int GetIndexOfPage(string nameOfNavigationItem)
        {
            if (m_navigationPanelRegion.IsNull())
            {
                return -1;
            }

            var index = 0;
            var cleanNameOfNavItemToRemove =
                m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(nameOfNavigationItem);

            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                if (m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(navItem.Title) ==
                    cleanNameOfNavItemToRemove)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Skips the insert when an item with the same cleaned title already exists, so a duplicate
        /// title is refused without any signal to the caller.
        /// </summary>
        public void InsertNavItemAtIndex(NavigationWorkSpace workspace, int index)
        {
            if (m_navigationPanelRegion.IsNull())
            {
                return;
            }

            var cleanIncomingNavItemTitle =
                m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(
                    workspace.NavWorkspace.Title);

            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                if (m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(navItem.Title) ==
                    cleanIncomingNavItemTitle)
                {
                    return;
                }
            }

            // How the position is handled, including an index out of range, is left to the
            // collection's Insert; the new item is then wired into SelectionChanged and the panel
            // view model is rebuilt.
            m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection.Insert(index, workspace.NavWorkspace);
            workspace.NavWorkspace.PropertyChanged += NavCollection_PropertyChanged;
            EquateNavCollections();
        }

        /// <summary>
        /// Uses the same duplicate check as InsertNavItemAtIndex but appends the item to the end of
        /// the collection.
        /// </summary>
        public void AddNavigationItem(NavigationWorkSpace workspace)
        {
            if (m_navigationPanelRegion.IsNull())
            {
                return;
            }

            var cleanIncomingNavItemTitle =
                m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(
                    workspace.NavWorkspace.Title);

            foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
            {
                if (m_navigationPanelRegion.Navigation.NavCollection.RemoveDirtySplatFromWorkSpaceTitle(navItem.Title) ==
                    cleanIncomingNavItemTitle)
                {
                    return;
                }
            }

            m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection.Add(workspace.NavWorkspace);
            // Subscribing here lets selecting the new item raise SelectionChanged, like the items
            // present at CreateUDCCore.
            workspace.NavWorkspace.PropertyChanged += NavCollection_PropertyChanged;
            EquateNavCollections();
        }

        public void OnEvent(PageChangedEventArgs e)
        {
            // Compares the raw Title exactly, without RemoveDirtySplatFromWorkSpaceTitle, and
            // selects only the first item with that title; if nothing matches, the selection is
            // unchanged.
            if (e.ScopeIdentifier == EventScopeIdentifier)
            {
                var currentPageName = e.PageName;
                foreach (var navItem in m_navigationPanelRegion.Navigation.NavCollection.NavItemCollection)
                {
                    if (navItem.Title == currentPageName)
                    {
                        GoToNavItem(navItem);
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
