/*
 * Drives the editing panel for one peripheral. The constructor builds child view models only where
 * the model supplies the matching data: name, description, revision, drive rating, electronic
 * keying, mode select, optional port and user text. It wires each child's change events into one
 * IsDirty flag, which stays set once set. User actions go to the model: a replacement picked in
 * ReplacePeripheralVM, a port move through PeripheralMove, and removal through RemovePeripheral.
 * When the model reports a change, the enablement properties are announced again, and
 * NameChangedArgs events matching this view's modal scope update the model's parent name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.DrivePresentationModels.ViewModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    /// <summary>
    /// IDataErrorInfo reports an error only for IsExpanderValid, and
    /// ISubscriber&lt;NameChangedArgs&gt; lets the event aggregator call OnEvent.
    /// </summary>
    public class PeripheralIdentityViewModel : NotifyPropertyChanged,
        IDataErrorInfo, ISubscriber<NameChangedArgs>
    {
        #region Member Variables

        /// <summary>
        /// Created along with this view model and never replaced; the constructor fills its list
        /// and listens for its SelectedPeripheral changes.
        /// </summary>
        private PeripheralAddViewModel m_replacePeriphVM = new PeripheralAddViewModel();
        /// <summary>
        /// Copied from the model before SetNameViewModel runs, because that method reads it.
        /// </summary>
        private bool m_multiDrive;
        /// <summary>
        /// Holds the validity state used while collapsed; IsExpanderValid combines it with
        /// m_isExpanded.
        /// </summary>
        private bool m_isExpanderValid;

        #endregion

        // -----------------------------------------------------------------------------------

        #region Constructor

        public PeripheralIdentityViewModel(IPeripheralObject model, bool isExpanded, Guid frameworkModalEventScope)
            : base()
        {
            // Model must be set first, because the RemovePeripheral predicate and every child view
            // model builder below read it.
            Model = model;
            // Goes through the property, so the IsExpanded and IsExpanderValid notifications
            // already fire during construction.
            IsExpanded = isExpanded;

            // CanExecute defers to Model.CanRemovePeripheral each time the command is queried.
            RemovePeripheral = new RelayCommand(RemovePeripheralCommand,
                                                o => { return Model.CanRemovePeripheral; });

            // Must be set before InitializeOptionalPeripheralViewModel, which passes it to the
            // optional port view model.
            FrameworkModalEventScope = frameworkModalEventScope;

            // Single also throws when no port has ToLocation equal to PortNumber; this guard only
            // covers a null or empty port list.
            if (model.PeripheralData.Ports != null && model.PeripheralData.Ports.Count() > 0)
            {
                // get the peripheral move that represents this peripheral
                // currently assumes ToLocation is always unique, which is true as of this writing
                m_periphMove = model.PeripheralData.Ports.Single(m => (m.ToLocation == model.PeripheralData.PortNumber));
            }

            // Assigned before the PropertyChanged handler is attached, so the SelectedPeripheral
            // reset that this assignment triggers does not reach ReplacePeripheral or the model.
            ReplacePeripheralVM.AvailablePeripherals = model.PeripheralData.ReplaceablePeripherals;
            ReplacePeripheralVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ReplacePeripheralVM_PropertyChanged);

            // Runs before m_isExpanderValid is computed because IsInvalid checks the user text
            // view model; m_nameViewModel is still null at this point, so the empty-name check
            // does not apply yet.
            CreateUserTextViewModel(model);
            m_multiDrive = model.PeripheralData.IsMultiDrive;
            // Example: collapsed with invalid user text gives false, so the expander reports its
            // error until it is expanded.
            m_isExpanderValid = m_isExpanded || !IsInvalid;
            // Each child built below is null when the model lacks its data, hence the null check
            // before each subscription.
            NameViewModel = SetNameViewModel();

            if (NameViewModel.IsNotNull())
            {
                NameViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            DescriptionViewModel = SetDescriptionViewModel();

            if (DescriptionViewModel.IsNotNull())
            {
                DescriptionViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            RevisionViewModel = SetRevisionViewModel();

            if (RevisionViewModel.IsNotNull())
            {
                RevisionViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            DriveRatingViewModel = SetDriveRatingViewModel();

            if (DriveRatingViewModel.IsNotNull())
            {
                DriveRatingViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            ElectronicKeyingViewModel = SetElectronicKeyingViewModel();

            if (ElectronicKeyingViewModel.IsNotNull())
            {
                ElectronicKeyingViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            ModeSelectViewModel = SetModeSelectViewModel();

            if (ModeSelectViewModel.IsNotNull())
            {
                ModeSelectViewModel.ViewModelChanged += ViewModel_ViewModelChanged;
            }

            // Builds the optional port view model and hooks its ViewModelChanged in the same way
            // as the children above.
            InitializeOptionalPeripheralViewModel();

            // Registers for NameChangedArgs; OnEvent filters them by FrameworkModalEventScope.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
            this.Model.ModelChanged += new EventHandler<EventArgs>(this.ModelChanged);
            // Written to the field, not the property, so any dirtiness raised while the children
            // were built is dropped without a notification.
            m_isDirty = false;
        }

        internal void RaiseIsExpanderValid()
        {
            // Announces IsExpanderValid without changing any state.
            RaisePropertyChanged("IsExpanderValid");
        }

        private void ReplacePeripheralVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SelectedPeripheral changes are handled; all other notifications from the picker
            // are ignored.
            switch (e.PropertyName)
            {
                case "SelectedPeripheral":
                    ReplacePeripheral(m_replacePeriphVM.SelectedPeripheral);
                    break;
            }
        }

        private void ReplacePeripheral(IPeripheralToAdd selectedPeripheral)
        {
            // The model is told about every selection change, including a cleared selection, but
            // only a real choice marks the view dirty.
            Model.CommitPeripheralReplace(selectedPeripheral);

            if (selectedPeripheral != null)
            {
                IsDirty = true;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region Public Methods and Functions
        /// <summary>
        /// Takes the model and constructs the UserViewModel
        /// </summary>
        public void CreateUserTextViewModel(IPeripheralObject owner)
        {
            // Visibility starts false and turns true only when the model carries user text; either
            // way the notification is raised once at the end.
            UserTextViewModelVisible = false;
            if (owner.PeripheralData.UserText != null)
            {
                // Written to the backing field, so no UserTextViewModel notification is raised;
                // when UserText is null the previous field value is kept.
                m_userTextViewModel = new UserTextViewModel(owner);
                // Any property change in the user text view model marks this view dirty through
                // InnerViewModel_PropertyChanged.
                m_userTextViewModel.PropertyChanged += InnerViewModel_PropertyChanged;
                UserTextViewModelVisible = true;
            }
            RaisePropertyChanged("UserTextViewModelVisible");
        }

        // -----------------------------------------------------------------------------------
        #endregion

        // -----------------------------------------------------------------------------------
        #region Protected /Private Methods and Functions

        private void ViewModel_ViewModelChanged(object sender, EventArgs e)
        {
            // Once set, dirtiness is never cleared here, so later events skip all the checks.
            if (IsDirty)
            {
                return;
            }

            // Children are asked in a fixed order and the scan stops at the first dirty one; with
            // the name clean and the description dirty, revision and the rest are not queried.
            bool isDirty = false;

            if (NameViewModel.IsNotNull() && !isDirty)
            {
                isDirty = NameViewModel.IsDirty();
            }

            if (DescriptionViewModel.IsNotNull() && !isDirty)
            {
                isDirty = DescriptionViewModel.IsDirty();
            }

            if (RevisionViewModel.IsNotNull() && !isDirty)
            {
                isDirty = RevisionViewModel.IsDirty();
            }

            if (DriveRatingViewModel.IsNotNull() && !isDirty)
            {
                isDirty = DriveRatingViewModel.IsDirty();
            }

            if (ElectronicKeyingViewModel.IsNotNull() && !isDirty)
            {
                isDirty = ElectronicKeyingViewModel.IsDirty();
            }

            if (ModeSelectViewModel.IsNotNull() && !isDirty)
            {
                isDirty = ModeSelectViewModel.IsDirty();
            }

            if (this.OptionalPeripheralVM.IsNotNull() && !isDirty)
            {
                isDirty = this.OptionalPeripheralVM.IsDirty();
            }

            // Only ever sets the flag to true; a clean result leaves IsDirty as it was.
            if (isDirty)
            {
                IsDirty = isDirty;
            }
        }

        #region IsDirty Implementation

        private bool m_isDirty;

        /// <summary>
        /// Gets or Sets the IsDirty value
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
            set
            {
                // There is no equality check, so every assignment raises IsDirty.
                m_isDirty = value;

                RaisePropertyChanged("IsDirty");
            }
        }


        /// <summary>
        /// The setter is public; replacing Model after construction neither moves the ModelChanged
        /// subscription nor rebuilds the children.
        /// </summary>
        public IPeripheralObject Model
        {
            get;
            set;
        }

        /// <summary>
        /// Only notifies; the properties named here are computed on each read from the model, so
        /// bindings pick up the new values when they reread them.
        /// </summary>
        public void ModelChanged(object sender, EventArgs e)
        {
            // Because model.IsGeneralInputEnabled controls whether
            // the remove button, port, description, and name is enabled, 
            // we need to raise property changed on all of those.

            RaisePropertyChanged("IsPortSwapEnabled");
            RaisePropertyChanged("IsRemoveButtonEnabled");
            RaisePropertyChanged("IsDescriptionEnabled");
            RaisePropertyChanged("IsNameEnabled");
            RaisePropertyChanged("IsUserTextEnabled");
            RaisePropertyChanged("IsElectronicKeyingEnabled");
            RaisePropertyChanged("IsSelectedMajorEnabled");
            RaisePropertyChanged("IsSelectedMinorEnabled");
            RaisePropertyChanged("IsPeripheralEnabled");
            RaisePropertyChanged("ShowSeriesNumber");
        }
        #endregion

        #region IsExpanded

        /// <summary>
        /// Backing field for the <see cref="IsExpanded"/> property.
        /// </summary>
        private bool m_isExpanded;

        /// <summary>
        /// Gets the value of whether or not the UI is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                // IsExpanderValid is raised as well because its getter returns true whenever the
                // view is expanded.
                m_isExpanded = value;
                RaisePropertyChanged("IsExpanded");
                RaisePropertyChanged("IsExpanderValid");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region HasFocus Property
        /// <summary>
        /// Gets the value of whether or not the UI is focused.
        /// </summary>
        private bool m_hasFocus;

        public bool HasFocus
        {
            get
            {
                return m_hasFocus;
            }
            set
            {
                m_hasFocus = value;
                RaisePropertyChanged("HasFocus");
            }
        }
        #endregion

        #region IsFocused
        private bool m_focused;

        public bool IsFocused
        {
            get
            {
                return m_focused;
            }
            set
            {
                if (value)
                {
                    // Gaining focus first calls RemoveFocus on the page view model, so
                    // PeripheralPageViewModel must be set by then; losing focus skips that call.
                    PeripheralPageViewModel.RemoveFocus();
                }
                m_focused = value;
                RaisePropertyChanged("IsFocused");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region IsExpanderValid
        /// <summary>
        /// Gets whether the expand/collapse button should highlight error states.
        /// </summary>
        public bool IsExpanderValid
        {
            get
            {
                // Expanded always counts as valid; when collapsed, the stored state decides.
                return m_isExpanded || m_isExpanderValid;
            }
            set
            {
                // The stored state can be true only while IsInvalid is false; for example, setting
                // true while collapsed and invalid stores false, and the indexer then returns the
                // expander error, while setting any value while expanded stores true.
                m_isExpanderValid = m_isExpanded || (!IsInvalid & value);
                RaisePropertyChanged("IsExpanderValid");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region IsMultiDrive

        public bool IsMultiDrive
        {
            get
            {
                // Unlike most members here, this one guards against missing PeripheralData and
                // answers false.
                if (Model.PeripheralData == null)
                {
                    return false;
                }

                return Model.PeripheralData.IsMultiDrive;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region PeripheralDataPorts Property

        public IEnumerable<IPeripheralMove> PeripheralDataPorts
        {
            get
            {
                // Can return null, since the constructor allows a model with no port list.
                return Model.PeripheralData.Ports;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region UserTextViewModel
        /// <summary>
        /// A backing Field for the UserTextViewModel property, this one should be backed by a concrete type though.
        /// </summary>
        private UserTextViewModel m_userTextViewModel;

        /// <summary>
        /// Gets the value of UserTextViewModel
        /// </summary>
        public UserTextViewModel UserTextViewModel
        {
            get
            {
                return m_userTextViewModel;
            }
            set
            {
                m_userTextViewModel = value;
                RaisePropertyChanged("UserTextViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region UserTextViewModelVisible
        /// <summary>
        /// Gets or sets a value indicating whether to display the user text. <br />
        /// Default: False
        /// </summary>
        public bool UserTextViewModelVisible { get; private set; }
        #endregion

        // -----------------------------------------------------------------------------------
        #region NameViewModel
        /// <summary>
        /// A backing Field for the NameViewModel property
        /// </summary>
        private DefaultNameViewModel m_nameViewModel;

        /// <summary>
        /// Gets the NameViewModel property.
        /// </summary>
        public DefaultNameViewModel NameViewModel
        {
            get
            {
                return m_nameViewModel;
            }
            set
            {
                m_nameViewModel = value;
                RaisePropertyChanged("NameViewModel");
            }
        }
        #endregion

        // ----------------------------------------------------------------------------------
        #region DescriptionVM Property
        /// <summary>
        /// Backing field for the <see cref="DescriptionViewModel"/> property.
        /// </summary>
        private DefaultDeviceDescriptionViewModel m_descriptionViewModel;

        /// <summary>
        /// Gets the value of DescriptionViewModel
        /// </summary>
        public DefaultDeviceDescriptionViewModel DescriptionViewModel
        {
            get
            {
                return m_descriptionViewModel;
            }
            set
            {
                m_descriptionViewModel = value;
                RaisePropertyChanged("DescriptionViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region PeripheralPageVM
        internal PeripheralsPageViewModel PeripheralPageViewModel
        {
            // Not set by the constructor; IsFocused calls into it when focus is gained.
            get;
            set;
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region PeripheralMove Property
        private IPeripheralMove m_periphMove;
        /// <summary>
        /// Reads return the port move the constructor matched to this peripheral's port, or
        /// whatever the deferred delegate below puts back.
        /// </summary>
        public IPeripheralMove PeripheralMove
        {
            [DebuggerStepThrough]
            get
            {
                return m_periphMove;
            }
            set
            {
                // The new value is visible at once and marks the view dirty; the delegate handed
                // to BeginThreadInvoke then restores the old move into the field, commits the new
                // move to the model, and raises PeripheralMove again.
                var oldValue = m_periphMove;
                m_periphMove = value;

                IsDirty = true;

                RaisePropertyChanged("PeripheralMove");

                ThreadInvoker.Current.BeginThreadInvoke((newV, oldV)=>
                    {
                        // After this the getter returns the previous move until the field is
                        // assigned again, while the new move goes to the model.
                        m_periphMove = oldV;
                        this.Model.CommitPeripheralMove(newV);
                        RaisePropertyChanged("PeripheralMove");
                    },
                    value,
                    oldValue);
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region ElectronicKeyingViewModel Property
        /// <summary>
        /// Backing field for the <see cref="ElectronicKeyingViewModel"/> property.
        /// </summary>
        private DefaultElectronicKeyingViewModel m_electronicKeyingViewModel;

        /// <summary>
        /// Gets the value of ElectronicKeyingViewModel
        /// </summary>
        public DefaultElectronicKeyingViewModel ElectronicKeyingViewModel
        {
            get
            {
                return m_electronicKeyingViewModel;
            }
            set
            {
                m_electronicKeyingViewModel = value;
                RaisePropertyChanged("ElectronicKeyingViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region DriveRatingViewModel
        /// <summary>
        /// Backing field for the <see cref="DriveRatingViewModel"/> property.
        /// </summary>
        private DefaultDriveRatingViewModel m_driveRatingViewModel;

        /// <summary>
        /// Gets the value of DriveRatingViewModel
        /// </summary>
        public DefaultDriveRatingViewModel DriveRatingViewModel
        {
            get
            {
                return m_driveRatingViewModel;
            }
            set
            {
                m_driveRatingViewModel = value;
                RaisePropertyChanged("DriveRatingViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region RevisionViewModel
        /// <summary>
        /// Backing field for the <see cref="RevisionViewModel"/> property.
        /// </summary>
        private DefaultRevisionViewModel m_revisionViewModel;

        /// <summary>
        /// Gets the value of RevisionViewModel
        /// </summary>
        public DefaultRevisionViewModel RevisionViewModel
        {
            get
            {
                return m_revisionViewModel;
            }
            set
            {
                m_revisionViewModel = value;
                RaisePropertyChanged("RevisionViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region Replace Peripheral Stuff
        public PeripheralAddViewModel ReplacePeripheralVM
        {
            [DebuggerStepThrough]
            get
            {
                // The same instance for the whole lifetime of this view model; there is no setter.
                return m_replacePeriphVM;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region OptionalPeripheralVM Property

        private OptionalPeripheralViewModel m_optionalPeripheralViewModel;
        public OptionalPeripheralViewModel OptionalPeripheralVM
        {
            get { return m_optionalPeripheralViewModel; }
            set
            {
                m_optionalPeripheralViewModel = value;
                RaisePropertyChanged("OptionalPeripheralVM");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region RemovePeripheral Command
        /// <summary>
        /// Gets the value of the <see cref="RelayCommand"/> that executes the RemovePeripheralCommand method
        /// </summary>
        /// <remarks>
        /// Documentation for this property is provided by <see cref="RemovePeripheralCommand"/>
        /// </remarks>
        public ICommand RemovePeripheral { get; private set; }

        // -----------------------------------------------------------------------------------

        private void RemovePeripheralCommand(object obj)
        {
            // Marks the view dirty before asking the model to remove the peripheral; CanExecute
            // decides whether this runs at all.
            IsDirty = true;
            Model.RemovePeripheral();
        }
        #endregion

        #region Framework Modal functionality

        /// <summary>
        /// OnEvent compares incoming events against this scope, and the optional port view model
        /// receives it when created.
        /// </summary>
        public Guid FrameworkModalEventScope { get; set; }


        #endregion

        // -----------------------------------------------------------------------------------
        #region Rules / IsXXXEnabled Section
        /// <summary>
        /// Gets a value indicating whether the General Input should be enabled.
        /// </summary>
        public bool IsGeneralInputEnabled
        {
            get
            {
                // Example: a model that disables general input still enables it for the primary
                // module of a multi-drive peripheral.
                return this.Model.IsGeneralInputEnabled ||
                    (this.Model.PeripheralData.IsMultiDrive && this.Model.IsPrimaryModule);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Location Group input should be enabled.
        /// </summary>
        public bool IsPeripheralEnabled
        {
            get
            {
                // Excludes the primary module of a multi-drive peripheral, even though
                // IsGeneralInputEnabled is true for it.
                return IsGeneralInputEnabled &&
                    (!this.Model.PeripheralData.IsMultiDrive || !this.Model.IsPrimaryModule);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Port swap and Port Text group input should be enabled.
        /// </summary>
        public bool IsPortSwapEnabled
        {
            get
            {
                // Applies the same rule as IsPeripheralEnabled.
                return IsGeneralInputEnabled && (!this.Model.PeripheralData.IsMultiDrive || !this.Model.IsPrimaryModule);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Remove Button group input should be enabled.
        /// </summary>
        public bool IsRemoveButtonEnabled
        {
            get
            {
                // The second term is already part of IsGeneralInputEnabled, so this always equals
                // that value.
                return IsGeneralInputEnabled ||
                    (this.Model.PeripheralData.IsMultiDrive && this.Model.IsPrimaryModule);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Description group input should be enabled.
        /// </summary>
        public bool IsDescriptionEnabled
        {
            get
            {
                // Uses the model's own description flag instead of IsGeneralInputEnabled, with the
                // same exclusion for the primary module of a multi-drive peripheral.
                return this.Model.IsDescriptionEnabled &&
                    (!this.Model.PeripheralData.IsMultiDrive || !this.Model.IsPrimaryModule);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Name group input should be enabled.
        /// </summary>
        public bool IsNameEnabled
        {
            get
            {
                // With a name view model its flag also counts; without one only the multi-drive
                // primary test applies, so a single-drive peripheral with no name view model
                // returns true.
                if (NameViewModel.IsNotNull())
                {
                    return NameViewModel.IsNameEnabled &&
                        (!this.Model.PeripheralData.IsMultiDrive || !this.Model.IsPrimaryModule);
                }

                return !this.Model.PeripheralData.IsMultiDrive || !this.Model.IsPrimaryModule;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the UserText group input should be enabled.
        /// </summary>
        public bool IsUserTextEnabled
        {
            get
            {
                return this.Model.IsUserTextEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether to show series numbers.
        /// </summary>
        public bool ShowSeriesNumber
        {
            get
            {
                // Series numbers are never shown.
                return false;
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region M/P/PE Count Property
        public bool IsModeSelectVisible
        {
            // Needs both a multi-drive peripheral and mode select data; a single-drive peripheral
            // with ModeSelect data still gets a ModeSelectViewModel, but it stays hidden.
            get { return this.Model.PeripheralData.IsMultiDrive && this.Model.PeripheralData.ModeSelect != null; }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region ModeSelectDropdown Property
        /// <summary>
        /// Gets the value of ModeSelectDropdown
        /// </summary>
        public DefaultModeSelectComboBoxViewModel ModeSelectViewModel
        {
            get
            {
                return m_modeSelectViewModel;
            }
            set
            {
                m_modeSelectViewModel = value;
                RaisePropertyChanged("ModeSelectViewModel");
            }
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region IDataErrorInfo Members

        public string Error
        {
            get
            {
                // The object-level error is always empty; errors are reported only per property.
                return string.Empty;
            }
        }

        public string this[string propertyName]
        {
            get
            {
                // Only IsExpanderValid can produce an error; any other name returns an empty
                // string, which IDataErrorInfo treats as no error.
                switch (propertyName)
                {
                    case "IsExpanderValid":
                        if (!IsExpanderValid)
                        {
                            // The header and the message are joined with a NUL character between
                            // them.
                            return Resources.Validation_PeripheralPage_InvalidSwapExpander_Header + "\0" +
                                Resources.Validation_PeripheralPage_InvalidSwapExpander_Message;
                        }
                        break;
                }

                return string.Empty;
            }
        }

        public bool IsInvalid
        {
            get
            {
                // A null NameViewModel or null NameText compares unequal to the empty string, so
                // only text that is exactly empty counts as invalid.
                if (m_nameViewModel?.NameText == string.Empty)
                {
                    return true;
                }

                // When user text is present its validity decides; without it the peripheral counts
                // as valid.
                if (m_userTextViewModel != null)
                {
                    return !m_userTextViewModel.IsValid;
                }

                return false;
            }
        }

        #endregion

        internal void SetFocus()
        {
            // Moves focus to the user text only when it is invalid; it reads m_userTextViewModel
            // directly, so it relies on CreateUserTextViewModel having built one.
            if (m_userTextViewModel.IsValid == false)
            {
                m_userTextViewModel.SetFocus();
                return;
            }
        }

        #endregion

        #region Member Variables
        private DefaultModeSelectComboBoxViewModel m_modeSelectViewModel;

        /// <summary>
        /// Bubbles property changed from inner view models
        /// </summary>
        private void InnerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, marks the view dirty; only the "UserText"
            // name is passed on.
            IsDirty = true; 
            RaisePropertyChanged("UserText");
        }
        #endregion

        // -----------------------------------------------------------------------------------
        #region Private Methods

        private DefaultNameViewModel SetNameViewModel()
        {
            // Name editing exists only for multi-drive peripherals with a port device identity;
            // otherwise NameViewModel stays null, which IsNameEnabled and IsInvalid both allow
            // for.
            if (Model.PortDeviceIdentity != null && m_multiDrive)
            {
                var nameVM = new DefaultNameViewModel(Model.PortDeviceIdentity);
                // The constructor also subscribes to its ViewModelChanged, so a name edit can
                // reach IsDirty by either route.
                nameVM.PropertyChanged += InnerViewModel_PropertyChanged;

                return nameVM;
            }

            return null;
        }

        private void InitializeOptionalPeripheralViewModel()
        {
            // Set through the property, which raises OptionalPeripheralVM.
            OptionalPeripheralVM = SetOptionalPeripheralViewModel();

            if (OptionalPeripheralVM.IsNotNull())
            {
                OptionalPeripheralVM.ViewModelChanged += ViewModel_ViewModelChanged;
            }
        }

        private DefaultDeviceDescriptionViewModel SetDescriptionViewModel()
        {
            // Each builder below returns null when the model lacks the matching data.
            if (Model.PortDeviceIdentity != null)
            {
                return new DefaultDeviceDescriptionViewModel(Model.PortDeviceIdentity);
            }

            return null;
        }

        private DefaultRevisionViewModel SetRevisionViewModel()
        {
            if (Model.PeripheralData.Revision != null)
            {
                // Passes Guid.Empty as the scope, not FrameworkModalEventScope.
                return new DefaultRevisionViewModel(Model.PeripheralData.Revision, Guid.Empty);
            }

            return null;
        }

        private DefaultDriveRatingViewModel SetDriveRatingViewModel()
        {
            if (Model.PeripheralData.DriveRating != null)
            {
                return new DefaultDriveRatingViewModel(Model.PeripheralData.DriveRating);
            }

            return null;
        }

        private DefaultElectronicKeyingViewModel SetElectronicKeyingViewModel()
        {
            if (Model.PeripheralData.ElectronicKeying != null)
            {
                return new DefaultElectronicKeyingViewModel(Model.PeripheralData.ElectronicKeying);
            }

            return null;
        }

        private DefaultModeSelectComboBoxViewModel SetModeSelectViewModel()
        {
            if (Model.PeripheralData.ModeSelect != null)
            {
                return new DefaultModeSelectComboBoxViewModel(Model.PeripheralData.ModeSelect);
            }

            return null;
        }

        private OptionalPeripheralViewModel SetOptionalPeripheralViewModel()
        {
            // The as cast yields null for data that does not implement IOptionalPeripheralData, so
            // only such data gets an optional port view model.
            var data = Model.PeripheralData as IOptionalPeripheralData;
            if (data.IsNotNull())
            {
                var optionalPort = data.OptionalPort;
                // Refreshes the optional port from its source before the view model is built over
                // it.
                data.OptionalPort.RetrieveFromSourceObject();
                return new OptionalPeripheralViewModel(optionalPort, this.FrameworkModalEventScope);
            }

            return null;
        }

        #endregion

        #region OnEvent and helper methods

        /// <summary>
        /// Handles NameChangedArgs events for this modal scope.
        /// </summary>
        public void OnEvent(NameChangedArgs e)
        {
            // Events from other modal scopes are ignored; matching ones copy the current name
            // value into the model's Parent.
            if (e.ScopeIdentifier == this.FrameworkModalEventScope)
            {
                this.Model.PeripheralData.Parent = e.CurrentNameValue;
            }
        }

        #endregion
    }
}
