/*
 * Drives a page of peripheral cards. It turns the repository's current peripherals into
 * PeripheralIdentityViewModel cards sorted by port number, and creates one
 * PeripheralIdentityViewControl per card the first time the views are read. Before each rebuild it
 * saves which cards were expanded, keyed by port, so the new cards can reopen in the same state. A
 * port swap lets a card that moved from an old port to a new port keep that state. The page
 * becomes dirty when a swap changes a port, when a peripheral is added, or when a card reports
 * IsDirty, and each IsDirty assignment publishes a navigation dirty-check event. Dispose detaches
 * the Peripherals and add-view-model handlers, detaches the card handlers if card views were
 * built, and clears each card's back reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Framework.UI;
using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PeripheralViews;
using System.Windows.Threading;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    /// <summary>
    /// PeripheralsPageVM
    /// </summary>
    public class PeripheralsPageViewModel : NotifyPropertyChanged, IDisposable, ISubscriber<NameChangedArgs>
    {
        /// <summary>
        /// This string equals the property name raised by the FocusedPeripheral setter, so callers
        /// can match change notifications against it.
        /// </summary>
        public static readonly String s_FocusedPeripheralName = "FocusedPeripheral";

        private ModelRepository m_repository;
        private IEventScopes m_eventScopes;
        /// <summary>
        /// Scope passed in by the creator. It is given to every card view model, the
        /// needs-more-options dialog and the dirty-check navigation event.
        /// </summary>
        private Guid m_frameworkModalEventScope;
        private bool m_isDirty;
        /// <summary>
        /// Created with the object, so AddPeripheralVM is never null when the constructor attaches
        /// its handler.
        /// </summary>
        private PeripheralAddViewModel m_addPeriphVM = new PeripheralAddViewModel();
        private Visibility m_isVisibleAddPeripheral;
        private ICollection<PeripheralIdentityViewModel> m_peripheralCards;
        /// <summary>
        /// Controls cached from m_peripheralCards. Null means the next read of PeripheralCardsView
        /// rebuilds them, and every assignment to PeripheralCards resets it to null.
        /// </summary>
        private ICollection<System.Windows.Controls.UserControl> m_peripheralCardViews;
        private double m_verticalOffset;
        private UDCFramework m_udcFramework;

        private String m_oldFocusedPeripheralName = String.Empty;

        /// <summary>
        /// Expanded state by port number, taken from the previous cards at the start of every
        /// reload. It is null only before the first capture, and IsPeripheralExpanded then returns
        /// false.
        /// </summary>
        private Dictionary<int, bool> m_peripheralCardConfigurations;
        /// <summary>
        /// Keyed by port number. CapturePeripheralCardState replaces it with an empty dictionary on
        /// every reload.
        /// </summary>
        private Dictionary<int, string> m_peripheralCardUserText;

        private PeripheralIdentityViewModel m_focusedViewModel;
        private bool m_isAddPeripheralEnabled = true;
        public Boolean IsAddPeripheralEnabled
        {
            get { return m_isAddPeripheralEnabled; }
            internal set
            {
                m_isAddPeripheralEnabled = value;
                // The value is copied to the add view model so its enabled state follows this
                // page's state.
                m_addPeriphVM.IsAddPeripheralEnabled = value;
                RaisePropertyChanged("IsAddPeripheralEnabled");
            }
        }
        public String CurrentIdentityPageName { get; set; }

        public Boolean IsDirty
        {
            get { return m_isDirty; }
            // Every assignment, false included, calls SetSplatEnabled and publishes a dirty-check
            // event, even when the value is unchanged.
            set
            {
                m_isDirty = value;
                SetSplatEnabled();
            }
        }

        /// <summary>
        /// NavigationWorkSpace
        /// </summary>
        public NavigationWorkSpace NavigationWorkSpace { get; set; }

        /// <summary>
        /// Returns a list of items ready to create peripheral cards with.
        /// </summary>
        /// <value>The peripherals.</value>
        public IPeripherals Peripherals { get; set; }

        /// <summary>
        /// ShowNeedsMoreOptions command
        /// </summary>
        public System.Windows.Input.ICommand ShowNeedsMoreOptions { get; private set; }


        /// <summary>
        /// Property returning all peripheral cards
        /// </summary>
        public ICollection<PeripheralIdentityViewModel> PeripheralCards
        {
            get { return m_peripheralCards; }
            private set
            {
                m_peripheralCards = value;
                // Clearing the cache makes the controls rebuild for the new cards. Both names are
                // raised so bindings read the cards and their views again.
                m_peripheralCardViews = null;
                RaisePropertyChanged("PeripheralCards");
                RaisePropertyChanged("PeripheralCardsView");
            }
        }

        /// <summary>
        /// Returns all of the peripheral identity views for display.
        /// </summary>
        public ICollection<System.Windows.Controls.UserControl> PeripheralCardsView
        {
            get { return GetPeripheralCardUserControlItems(); }
        }



        /// <summary>
        /// Builds controls only when the cache is null: one control per card in the current sorted
        /// order, with each card's PropertyChanged hooked to dirty tracking. The result is stored,
        /// so later calls return the same collection until PeripheralCards is assigned again.
        /// </summary>
        public ICollection<System.Windows.Controls.UserControl> GetPeripheralCardUserControlItems()
        {
            ICollection<System.Windows.Controls.UserControl> peripheralCardViews = m_peripheralCardViews;
            if (peripheralCardViews.IsNull())
            {
                peripheralCardViews = new ObservableCollection<System.Windows.Controls.UserControl>();
                foreach (PeripheralIdentityViewModel peripheralViewModel in m_peripheralCards)
                {
                    peripheralViewModel.PropertyChanged += PeripheralIdentityViewModel_PropertyChanged;
                    peripheralCardViews.Add(new PeripheralIdentityViewControl(peripheralViewModel));
                }
                m_peripheralCardViews = peripheralCardViews;
            }
            return peripheralCardViews;
        }

        /// <summary>
        /// Property that returns available peripherals
        /// </summary>
        public ICollection<IPeripheralToAdd> AvailablePeripherals
        {
            get
            {
                // Reading this property also refreshes IsVisibleAddPeripheral, so a binding read
                // can raise a change notification. It returns null when Peripherals is null.
                SetIsVisibleAddPeripheral();
                return Peripherals?.AvailablePeripherals;
            }
        }

        /// <summary>
        /// Property allowing visibility of add peripherals to be bound
        /// </summary>
        public Visibility IsVisibleAddPeripheral
        {
            get
            {
                return m_isVisibleAddPeripheral;
            }
            set
            {
                m_isVisibleAddPeripheral = value;
                RaisePropertyChanged("IsVisibleAddPeripheral");
            }
        }

        public double VerticalOffset
        {
            get { return m_verticalOffset; }
            // The setter raises no change notification, so only the view writes and reads this
            // value.
            set { m_verticalOffset = value; }
        }

        public PeripheralAddViewModel AddPeripheralVM
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_addPeriphVM; }
        }

        public PeripheralIdentityViewModel FocusedPeripheral
        {
            get { return m_focusedViewModel; }
            internal set
            {
                m_focusedViewModel = value;
                RaisePropertyChanged("FocusedPeripheral");
            }
        }

        /// <summary>
        /// PeripheralPageViewModel ctor
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="frameworkModalEventScope"></param>
        /// <param name="framework"></param>
        public PeripheralsPageViewModel(ModelRepository repository, Guid frameworkModalEventScope, UDCFramework framework)
        {
            m_repository = repository;
            // Event scopes come from the repository, not from the constructor arguments. OnEvent
            // compares against their device definition modal scope.
            m_eventScopes = repository.Get<IEventScopes>();
            m_udcFramework = framework;
            m_frameworkModalEventScope = frameworkModalEventScope;

            Peripherals = repository.Get<IPeripherals>();

            var identity = repository.Get<IDeviceIdentity>();
            // The identity's name is set as the Parent of each peripheral when the cards are
            // built.
            CurrentIdentityPageName = identity.NameText;

            ShowNeedsMoreOptions = new RelayCommand(NeedsMoreOptions);
            // An empty list is assigned before the first load so CapturePeripheralCardState finds
            // a non-null collection and saves nothing.
            PeripheralCards = new List<PeripheralIdentityViewModel>();
            LoadPeripheralCards();

            // Set the visibility of the Add Peripheral grid
            SetIsVisibleAddPeripheral();

            if (Peripherals != null)
            {
                Peripherals.PropertyChanged += Peripherals_PropertyChanged;
            }

            // Reading AvailablePeripherals here also sets the add grid's visibility a second time.
            AddPeripheralVM.AvailablePeripherals = AvailablePeripherals;
            AddPeripheralVM.PropertyChanged += AddPeripheralVM_PropertyChanged;

            // Resets IsDirty after the load, which may have set it to true from port swaps. The
            // reset also publishes a dirty-check event.
            IsDirty = false;
            IsAddPeripheralEnabled = Peripherals.IsAddPeripheralEnabled;

            // Registers this instance for NameChangedArgs, which OnEvent handles.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        private void AddPeripheralVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Selecting a peripheral in the add view model commits the add right away.
                case "SelectedPeripheral":
                    AddPeripheral(m_addPeriphVM.SelectedPeripheral);
                    break;
            }
        }

        private void Peripherals_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The enabled state is refreshed on any Peripherals change, before the property name
            // is checked.
            IsAddPeripheralEnabled = Peripherals.IsAddPeripheralEnabled;
            switch (e.PropertyName)
            {
                case "AvailablePeripherals":
                    RaisePropertyChanged("AvailablePeripherals");
                    // The refreshed list is passed to the add view model after the change is
                    // raised for this page's own binding.
                    m_addPeriphVM.AvailablePeripherals = AvailablePeripherals;
                    break;
                case "CurrentPeripherals":
                    // LoadPeripheralCards already raises PeripheralCards through its setter, so
                    // this raise repeats that notification.
                    LoadPeripheralCards();
                    RaisePropertyChanged("PeripheralCards");
                    break;
                default:
                    break;
            }
        }

        private void Device_InputNeeded(object sender, EventArgs<LORLEVEX.Utilities.BasicMessage> e)
        {
            BasicMessageHelper.ShowMessageBox(e.Value);
        }

        /// <summary>
        /// Order matters: state is saved from the outgoing cards before new ones are built. Sorting
        /// then assigns PeripheralCards, which drops the cached controls. If Peripherals is null,
        /// the page ends up with an empty card list.
        /// </summary>
        private void LoadPeripheralCards()
        {
            CapturePeripheralCardState();

            ICollection<PeripheralIdentityViewModel> peripheralCards = new ObservableCollection<PeripheralIdentityViewModel>();
            if (Peripherals != null)
            {
                PopulatePeripheralViewModels(peripheralCards);
            }

            SortPeripheralCards(peripheralCards);
        }

        private void PopulatePeripheralViewModels(ICollection<PeripheralIdentityViewModel> collection)
        {
            // Any swap whose new port differs from its old port marks the page dirty. For example,
            // old 3 to new 5 counts, and so does old -1 to new 4, which is a new peripheral.
            if (Peripherals.PortSwaps != null && Peripherals.PortSwaps.Count > 0)
            {
                foreach (var portSwap in Peripherals.PortSwaps)
                {
                    if (portSwap.NewPort != portSwap.OldPort)
                    {
                        IsDirty = true;
                    }
                }
            }

            var currentPeripheralPorts = RetrievePeripheralPorts();

            if (Peripherals.CurrentPeripherals.IsNotNull())
            {
                foreach (var item in Peripherals.CurrentPeripherals)
                {
                    // Each peripheral's Parent is set to the current identity page name before its
                    // card is built.
                    item.PeripheralData.Parent = CurrentIdentityPageName;
                    collection.Add(CreatePeripheralIdentity(item, currentPeripheralPorts));
                }
            }
        }

        /// <summary>
        /// Steps run in order: build the card, apply user text, then focus it if it has focus. When
        /// several new cards have focus, the last one built becomes FocusedPeripheral.
        /// </summary>
        private PeripheralIdentityViewModel CreatePeripheralIdentity(IPeripheralObject item, IDictionary<int, string> peripheralPorts)
        {
            var peripheralViewModel = BuildPeripheralIdentityViewModel(item);
            FindPeripheralUserText(peripheralViewModel, item);
            SetFocusedPeripheral(peripheralViewModel);
            return peripheralViewModel;
        }

        private PeripheralIdentityViewModel BuildPeripheralIdentityViewModel(IPeripheralObject peripheralObject)
        {
            var itemToAdd = peripheralObject;
            if (itemToAdd.IsPrimaryModule)
            {
                // A primary module is wrapped with repository access before the card is built, so
                // the card sees the wrapper instead of the raw object.
                itemToAdd = new PeripheralViews.PrimaryModulePeripheralObject(m_repository, peripheralObject);
            }

            // The expanded state is restored from the saved state, new peripherals start with
            // focus, and the card gets a back reference to this page.
            return new PeripheralIdentityViewModel(itemToAdd, false, m_frameworkModalEventScope)
            {
                IsExpanded = IsPeripheralExpanded(itemToAdd),
                HasFocus = IsNewPeripheral(itemToAdd),
                PeripheralPageViewModel = this
            };
        }

        /// <summary>
        /// User text is looked up by the peripheral's port, or by a swap's old port when a swap
        /// targets that port. The user text view model is created either way.
        /// </summary>
        private void FindPeripheralUserText(PeripheralIdentityViewModel addingPeripheral, IPeripheralObject item)
        {
            IPortSwap portSwap = null;
            if (Peripherals.PortSwaps != null)
            {
                // Takes the first swap whose new port is this peripheral's port. Any later
                // matching swaps are ignored.
                portSwap = Peripherals.PortSwaps.Where(port => port.NewPort == item.PeripheralData.PortNumber).FirstOrDefault();
            }

            String peripheralUserText;
            if (portSwap == null)
            {
                if (m_peripheralCardUserText.ContainsKey(item.PeripheralData.PortNumber))
                {
                    m_peripheralCardUserText.TryGetValue(item.PeripheralData.PortNumber, out peripheralUserText);
                    item.PeripheralData.UserText = peripheralUserText;
                }
            }
            else
            {
                if (m_peripheralCardUserText.ContainsKey(portSwap.OldPort))
                {
                    m_peripheralCardUserText.TryGetValue(portSwap.OldPort, out peripheralUserText);
                    item.PeripheralData.UserText = peripheralUserText;
                }
            }
            addingPeripheral.CreateUserTextViewModel(item);
        }

        internal void SetFocusedPeripheral(PeripheralIdentityViewModel peripheralViewModel)
        {
            if (peripheralViewModel.HasFocus)
            {
                FocusedPeripheral = peripheralViewModel;
            }
        }

        /// <summary>
        /// Maps each current port to "port - type". For example, port 2 of type X gives "2 - X".
        /// ToDictionary throws if two current peripherals share a port, and the result is empty
        /// when there are no current peripherals.
        /// </summary>
        private IDictionary<int, string> RetrievePeripheralPorts()
        {
            if (Peripherals.CurrentPeripherals.IsNotNull())
            {
                return Peripherals.CurrentPeripherals.Select(peripheral => new { PortNumber = peripheral.PeripheralData.PortNumber, Type = peripheral.PeripheralData.Type }).ToDictionary(peripheral => peripheral.PortNumber, peripheral => peripheral.PortNumber + " - " + peripheral.Type);
            }
            return new Dictionary<int, string>();
        }

        /// <summary>
        /// A peripheral is new only when exactly one swap moves it from -1 to its port. Two such
        /// swaps give a count of 2, which returns false.
        /// </summary>
        private bool IsNewPeripheral(IPeripheralObject item)
        {
            if (Peripherals.PortSwaps == null)
            {
                return false;
            }
            else
            {
                return Peripherals.PortSwaps.Where(port => (port.NewPort == item.PeripheralData.PortNumber) &&
                                     (port.OldPort == -1)).Count() == 1;
            }
        }

        /// <summary>
        /// The checks run in order. With no saved state it returns false. A new peripheral is
        /// expanded. Otherwise the saved state is read by the current port, or by the swap's old
        /// port when the card moved.
        /// </summary>
        private bool IsPeripheralExpanded(IPeripheralObject item)
        {
            if (m_peripheralCardConfigurations == null)
            {
                return false;
            }

            if (IsNewPeripheral(item))
            {
                return true;
            }

            Boolean peripheralCardState;
            IPortSwap portSwap = null;
            if (Peripherals.PortSwaps != null)
            {
                portSwap = Peripherals.PortSwaps.Where(port => port.NewPort == item.PeripheralData.PortNumber).FirstOrDefault();
            }

            if (portSwap == null)
            {
                // TryGetValue leaves the state false when the port was not saved, so unknown cards
                // start collapsed.
                m_peripheralCardConfigurations.TryGetValue(item.PeripheralData.PortNumber, out peripheralCardState);
            }
            else
            {
                m_peripheralCardConfigurations.TryGetValue(portSwap.OldPort, out peripheralCardState);
            }

            return peripheralCardState;
        }

        private bool IsPeripheralDeleted(out int deletedPortNumber)
        {

            LORLEVEX.DrivePresentationModels.Models.IPortSwap portSwap = null;
            portSwap = Peripherals.PortSwaps.Where(port => port.NewPort == -1).FirstOrDefault();

            if (portSwap.IsNotNull())
            {
                deletedPortNumber = portSwap.OldPort;
                return true;
            }

            deletedPortNumber = -1;
            return false;
        }

        /// <summary>
        /// Hosts the needs-more-options view in a separate framework instance inside a borderless
        /// modal dialog. It is blocked on this page's framework at width 400 in
        /// fitted-with-position mode, with vertical position 0.4.
        /// </summary>
        private void NeedsMoreOptions(object obj)
        {
            var content = new UDCFramework();
            var dialog = new UDCModalDialog(new DefaultNeedsMoreOptionsView(m_repository, m_frameworkModalEventScope, content), m_frameworkModalEventScope)
            {
                IsDialogBorderOn = false
            };
            var blockingItem = new BlockingItem
            {
                BlockingContent = content.CreateUDCCoreView(dialog),
                Width = 400,
                Mode = BlockingMode.FittedWithPosition,
                VerticalScreenPosition = 0.4
            };
            m_udcFramework.BlockModal(blockingItem);
        }

        private void AddPeripheral(IPeripheralToAdd selectedPeripheral)
        {
            // The commit is called even for null, but only a non-null selection marks the page
            // dirty.
            Peripherals.CommitPeripheralAdd(selectedPeripheral);
            if (selectedPeripheral != null)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Saves each card's expanded state by its port number. Add throws if two cards share a
        /// port. Both dictionaries are replaced here, never reused.
        /// </summary>
        private void CapturePeripheralCardState()
        {
            m_peripheralCardConfigurations = new Dictionary<int, bool>();
            m_peripheralCardUserText = new Dictionary<int, string>();
            if (PeripheralCards.IsNotNull())
            {
                foreach (var peripheralCard in PeripheralCards)
                {
                    m_peripheralCardConfigurations.Add(peripheralCard.Model.PeripheralData.PortNumber, peripheralCard.IsExpanded);
                }
            }
        }

        /// <summary>
        /// A null collection leaves the cards unchanged. Otherwise they are ordered by ascending
        /// port, so ports 5, 1, 3 become 1, 3, 5.
        /// </summary>
        private void SortPeripheralCards(ICollection<PeripheralIdentityViewModel> collection)
        {
            if (collection == null)
            {
                return;
            }
            PeripheralCards = new ObservableCollection<PeripheralIdentityViewModel>(collection.OrderBy(viewModel => viewModel.Model.PeripheralData.PortNumber));

        }

        private void SetIsVisibleAddPeripheral()
        {
            // Visible only when at least one peripheral is available to add. A null Peripherals or
            // a null or empty list collapses it.
            if (Peripherals != null && Peripherals.AvailablePeripherals != null &&
                Peripherals.AvailablePeripherals.Count() > 0)
            {
                IsVisibleAddPeripheral = Visibility.Visible;
            }
            else
            {
                IsVisibleAddPeripheral = Visibility.Collapsed;
            }
        }

        private void SetSplatEnabled()
        {
            NavigationCollectionUpdateEventArgs tabEvts = new NavigationCollectionUpdateEventArgs(m_frameworkModalEventScope);
            // The event uses the modal scope and goes through Publish, not the SynchronousPublish
            // used elsewhere.
            tabEvts.IsDirtyCheck = 1;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(tabEvts);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true it removes handlers and back references to this page, which
        /// otherwise stay reachable from Peripherals and the cards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Peripherals != null)
                {
                    Peripherals.PropertyChanged -= Peripherals_PropertyChanged;
                }
                
                AddPeripheralVM.PropertyChanged -= AddPeripheralVM_PropertyChanged;
                RemovePeripheralCardsEvents();
                RemoveParentReference();
            }
        }

        /// <summary>
        /// Clears each card's reference to this page so the cards no longer point back to a
        /// disposed page.
        /// </summary>
        private void RemoveParentReference()
        {
            foreach (var pc in PeripheralCards)
            {
                pc.PeripheralPageViewModel = null;
            }
        }

        public bool IsValid
        {
            get { return ArePeripheralsValid(); }
        }

        /// <summary>
        /// Reads PeripheralCardsView, so checking validity builds the controls and attaches card
        /// handlers if they are not cached yet.
        /// </summary>
        private bool ArePeripheralsValid()
        {
            foreach (var item in PeripheralCardsView)
            {
                if ((item as PeripheralIdentityViewControl).HasValidationErrors())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the first control with validation errors and focuses it, then stops. A collapsed
        /// card is expanded first, and the dispatcher is pumped at Background priority so the
        /// expanded content exists before focus moves.
        /// </summary>
        public void SetFocus()
        {
            foreach (PeripheralIdentityViewControl item in PeripheralCardsView)
            {
                if (item.HasValidationErrors())
                {
                    if (!item.PeripheralIdentityViewModel.IsExpanded)
                    {
                        item.PeripheralIdentityViewModel.IsExpanded = true;
                        WpfExtensions.DoEvents(DispatcherPriority.Background);
                    }                    
                    
                    item.SetFocus();
                    return;
                }
            }
        }

        private void RemovePeripheralCardsEvents()
        {
            // Handlers are attached only while building controls, so they are removed only when
            // the control cache is non-empty.
            if (!m_peripheralCardViews.IsNullOrEmpty())
            {
                foreach (var peripheralIdentityViewModel in m_peripheralCards)
                {
                    peripheralIdentityViewModel.PropertyChanged -= PeripheralIdentityViewModel_PropertyChanged;
                }
            }
        }

        private void PeripheralIdentityViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is cast to a card, since this handler is attached only to
            // PeripheralIdentityViewModel instances.
            UpdateIsDirtyFromPropertChangedEvent(e.PropertyName, (sender as PeripheralIdentityViewModel).IsDirty);
        }

        private void UpdateIsDirtyFromPropertChangedEvent(String propertyName, Boolean isDirtyValue)
        {
            switch (propertyName)
            {
                case "IsDirty":
                    // Only a card turning dirty is passed on. A card becoming clean never clears
                    // the page's IsDirty.
                    if (isDirtyValue == true)
                    {
                        IsDirty = true;
                    }
                    break;

                default:
                    break;
            }
        }

        internal void RemoveFocus()
        {
            foreach (var item in PeripheralCards)
            {
                // Clears IsFocused on every card, for example before another card takes focus.
                item.IsFocused = false;
            }
        }

        internal void UpdateIsExpanderValid()
        {
            foreach (var item in PeripheralCards)
            {
                // Each card raises its expander validity again so bindings re-read it.
                item.RaiseIsExpanderValid();
            }
        }

        public void OnEvent(NameChangedArgs e)
        {
            // Only name changes on the device definition modal scope are used. The new name
            // applies to cards built later, and existing cards keep their old Parent.
            if (e.ScopeIdentifier == m_eventScopes.DeviceDefinitionModalScope)
            {
                CurrentIdentityPageName = e.CurrentNameValue;
            }
        }
    }
}
