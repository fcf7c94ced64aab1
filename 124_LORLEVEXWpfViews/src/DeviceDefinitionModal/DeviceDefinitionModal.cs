/*
 * Runs a modal editor for a device definition on top of a parent framework and repository.
 * GetNewDeviceDefinitionModal creates a fresh event scope, a separate bootstrapper and a
 * repository, adds only the pages whose model types that repository holds, then attaches banner
 * and footer and returns the UI. The OK button runs override validation, then scope validation
 * over the singleton event aggregator, and then either saves or just closes. The save handler
 * writes source objects and commits the builders before closing. A reload event for the current
 * scope rebuilds everything under a new scope id, so anything still matching the old id stops
 * matching.
 */
using System;
using System.Windows;
using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
using LORLEVEX.DrivePresentationModels;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Framework;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.DSI;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PeripheralViewModels;
using LORLEVEX.WpfViews.PeripheralViews;
using LORLEVEX.WpfViews.WpfUtilities;
using LORLEVEX.WpfViews.WpfBootstrapper;
using LORLEVEX.WpfViews.Properties;
using System.Collections.ObjectModel;

namespace LORLEVEX.WpfViews.DeviceDefinitionModal
{
    public class DeviceDefinitionModal : IDeviceDefinitionModal, IRepositoryItem, ISubscriber<SaveToPresentationModelArgs>, ISubscriber<ReloadRepositoryEventArgs>
    {
        #region Fields
        private Guid m_parentFrameworkEventScopeId = Guid.Empty;
        /// <summary>
        /// Scope id of the current modal session, compared with each incoming event's
        /// ScopeIdentifier so only this session's events are handled. It is empty until
        /// GetNewDeviceDefinitionModal runs and is replaced on every reload.
        /// </summary>
        private Guid m_deviceDefinitionModalEventScopeId = Guid.Empty;
        private readonly UDCFramework m_parentUdcFramework;
        private readonly ModelRepository m_parentRepository;
        /// <summary>
        /// Backs every page of the modal. When PresentationBuilders is null this is the same object
        /// as m_parentRepository, so saving it saves the parent.
        /// </summary>
        private ModelRepository m_deviceDefinitionRepository;
        /// <summary>
        /// Command parameter captured by the OK button and passed to every later close, including
        /// the one after an asynchronous commit.
        /// </summary>
        private object m_relayCommandObject;
        /// <summary>
        /// While null, Footer builds a new default footer on every read.
        /// </summary>
        private object m_footer = null;
        private UdcWpfBootstrapper m_bootstrapper;
        private readonly WeakEvent<ValidateOverrideEventArgs> m_validateDeviceDefinition = new WeakEvent<ValidateOverrideEventArgs>();
        private readonly WeakEvent<WorkspaceAddedEventArgs> m_workspaceAdded = new WeakEvent<WorkspaceAddedEventArgs>();
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Subscribes at construction, so save and reload events can reach this instance before the
        /// modal is opened; the scope checks in both handlers filter them out.
        /// </summary>
        public DeviceDefinitionModal(ModelRepository parentRepository, Guid parentFrameworkEventScopeId, UDCFramework parentUdcFramework)
        {
            m_parentUdcFramework = parentUdcFramework;
            m_parentRepository = parentRepository;
            m_parentRepository.Get<IEventScopes>();
            m_parentFrameworkEventScopeId = parentFrameworkEventScopeId;

            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }
        #endregion Constructors

        #region Properties
        //Since this is being imported by the main window/universal drive code, we need to have the unique udc framework for the
        //parent vs the unique framework for the device definition class
        public UDCFramework DeviceDefinitionUdcFramework { get; set; }

        public object Banner { get; set; }

        public object Footer 
        {
            // Reads before the modal repository exists give only a Cancel button;
            // GetNewDeviceDefinitionModal and the reload handler read it after the repository is
            // set, so they get OK and Cancel.
            get { return m_footer.IsNotNull() ? m_footer : ConstructDefaultFooter(); }
            set { m_footer = value; }
        }

        public bool IsDirty 
        { 
            get 
            {
                // The framework is assigned only in GetNewDeviceDefinitionModal, so an unopened
                // modal is never dirty.
                if (DeviceDefinitionUdcFramework.IsNull())
                    return false;
                bool deviceDefDirty = DeviceDefinitionUdcFramework.IsNavigationCollectionDirty();
                return deviceDefDirty;
            }
        }

        public IGenericPresentationBuilder PresentationBuilders { get; set; }

        public ModelRepository Repository { get { return m_deviceDefinitionRepository; } }
        #endregion Properties

        #region Methods
        public object GetNewDeviceDefinitionModal()
        {
            // The parent's EventScopes object is shared rather than copied: the new modal scope
            // written here is seen through the parent repository, and the same object is added to
            // the modal repository below.
            var eventScopes = m_parentRepository.Get<IEventScopes>() as EventScopes;

            eventScopes.DeviceDefinitionModalScope = Guid.NewGuid();
            m_deviceDefinitionModalEventScopeId = eventScopes.DeviceDefinitionModalScope;

            m_bootstrapper = new UdcWpfBootstrapper();
            DeviceDefinitionUdcFramework = m_bootstrapper.UdcFramework;

            // Created after the scope id is set, because the builders receive that id.
            m_deviceDefinitionRepository = CreateModalRepository(false);
            m_bootstrapper.SetModelRepository(m_deviceDefinitionRepository);

            m_bootstrapper.ModelRepository.AddItemToRepository<IEventScopes>(eventScopes);
            m_bootstrapper.ModalEventScope = m_deviceDefinitionModalEventScopeId;
            // Pages and operations read m_deviceDefinitionRepository, so they must come after it
            // is created and set on the bootstrapper.
            AddWorkSpaces(m_bootstrapper);

            AddOperations(m_bootstrapper);

            Banner = new DeviceDefinitionBannerView(m_deviceDefinitionRepository, eventScopes, m_parentUdcFramework, m_deviceDefinitionModalEventScopeId);
            m_bootstrapper.Banner = Banner;
            m_bootstrapper.Footer = Footer;

            return m_bootstrapper.MakeUdcDeviceViewUi();
        }

        private object ConstructDefaultFooter()
        {
            if (m_deviceDefinitionRepository != null)
            {
                return ConstructFooterButtons(m_deviceDefinitionRepository.EventAggregator);
            }

            return ConstructDefaultFooterButtons();
        }

        /// <summary>
        /// On reload refreshExisting is true; on first open it is false. SetupChangesToProject runs
        /// before the item builder list is generated with the current scope id.
        /// </summary>
        private ModelRepository CreateModalRepository(bool refreshExisting)
        {
            if (PresentationBuilders is null)
            {
                return m_parentRepository;
            }

            PresentationBuilders.SetupChangesToProject();

            return new ModelRepository(
                PresentationBuilders.GenerateRepositoryItemBuilderList(refreshExisting, m_deviceDefinitionModalEventScopeId));
        }

        /// <summary>
        /// Hands the operations model the modal framework and scope id when the repository provides
        /// one; otherwise nothing happens.
        /// </summary>
        private void AddOperations(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            var operationsModel = m_deviceDefinitionRepository.Get<IDeviceDefinitionOperationsModel>();
            if (!(operationsModel is null))
            {
                operationsModel.SetPresentationFramework(deviceDefinitionBootstrapper.UdcFramework);
                operationsModel.SetScopeIdentifier(m_deviceDefinitionModalEventScopeId);
            }
        }

        /// <summary>
        /// The built-in pages go in a fixed order: identity, peripherals, connection and format,
        /// dynamic features. WorkspaceAdded subscribers receive the bootstrapper last, so their
        /// pages come after these.
        /// </summary>
        private void AddWorkSpaces(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            AddIdentityPage(deviceDefinitionBootstrapper);
            AddPeripheralsPage(deviceDefinitionBootstrapper);
            AddConnectionFormatPage(deviceDefinitionBootstrapper);
            AddDynamicPeripheralsPage(deviceDefinitionBootstrapper);

            // Any additional work spaces that are in a defer list need to be added here
            FireWorkspaceAdded(deviceDefinitionBootstrapper);
        }

        private void AddConnectionFormatPage(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            // The page is added if at least one of the four option types is present.
            if (m_deviceDefinitionRepository.ContainsType(typeof(IModeSelectOptions)) ||
                m_deviceDefinitionRepository.ContainsType(typeof(IConnectionOptions)) ||
                m_deviceDefinitionRepository.ContainsType(typeof(IDataFormatOptions)) ||
                m_deviceDefinitionRepository.ContainsType(typeof(IDatalinkEnables)))
            {
                deviceDefinitionBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.ConnectionFormat_Title,
                    new ConnectionFormatView(m_deviceDefinitionRepository, m_deviceDefinitionModalEventScopeId));
            }
        }

        private void AddPeripheralsPage(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            if (m_deviceDefinitionRepository.ContainsType(typeof(IPeripherals)))
            {
                var dibClientManager = m_parentRepository.Get<IPeripherals>();
                var peripheralsPageViewModel = new PeripheralsPageViewModel(m_deviceDefinitionRepository, m_deviceDefinitionModalEventScopeId, deviceDefinitionBootstrapper.UdcFramework);
                var peripheralsPageCtrl = new PeripheralsPageCtrl(peripheralsPageViewModel);
                deviceDefinitionBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.PeripheralsPageLabel, peripheralsPageCtrl);
            }
        }
        
        private void AddDynamicPeripheralsPage(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            // Presence is tested by a non-null Get result here, unlike the ContainsType checks on
            // the other pages.
            if (m_deviceDefinitionRepository.Get<IDynamicPeripherals>().IsNotNull())
            {
                deviceDefinitionBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.DynamicFeatures_PageTitle,
                    new DefaultDynamicFeaturesView(m_deviceDefinitionRepository, m_deviceDefinitionModalEventScopeId, deviceDefinitionBootstrapper.UdcFramework));
            }
        }

        private void AddIdentityPage(UdcWpfBootstrapper deviceDefinitionBootstrapper)
        {
            // Added only when the repository holds the types the identity view reports it needs.
            if (m_deviceDefinitionRepository.ContainsTypes(IdentityPageLayoutView.HasPresentationModelTypes()))
            {
                deviceDefinitionBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.IdentityPageLabel,
                    new IdentityPageLayoutView(m_deviceDefinitionRepository, m_deviceDefinitionModalEventScopeId, deviceDefinitionBootstrapper.UdcFramework), true);
            }
        }

        /// <summary>
        /// The OK button gets the modal repository's aggregator, which is why this footer needs
        /// that repository to exist.
        /// </summary>
        private object ConstructFooterButtons(IEventAggregator eventAggregator)
        {
            ObservableCollection<object> childrenButtonsForFooter = new ObservableCollection<object>();
            childrenButtonsForFooter.Add(ConstructOkayButton(eventAggregator));
            childrenButtonsForFooter.Add(ConstructCancelButton());
            return new DeviceDefinitionFooterView(childrenButtonsForFooter, DeviceDefinitionUdcFramework);
        }

        private object ConstructDefaultFooterButtons()
        {
            ObservableCollection<object> childrenButtonsForFooter = new ObservableCollection<object>();
            childrenButtonsForFooter.Add(ConstructCancelButton());
            return new DeviceDefinitionFooterView(childrenButtonsForFooter, DeviceDefinitionUdcFramework);
        }

        private object ConstructCancelButton()
        {
            var cancelButton = new System.Windows.Controls.Button();
            cancelButton.Content = Resources.Button_Cancel;
            cancelButton.Command = new RelayCommand(CloseDeviceDefintionWindow);
            MakeStyledButton(cancelButton);
            return cancelButton;
        }

        private object ConstructOkayButton(IEventAggregator eventAggregator)
        {   
            var okayButton = new SubmitButton(eventAggregator);
            okayButton.Content = Resources.Button_OK;
            okayButton.Command = new RelayCommand(OkayButtonCommand);
            MakeStyledButton(okayButton);
            return okayButton;
        }

        /// <summary>
        /// Keeps the parameter for the later close, then validates and continues in
        /// CheckValidationSaveAndClose.
        /// </summary>
        private void OkayButtonCommand(object obj)
        {
            m_relayCommandObject = obj;
            ValidateOverrideEventArgs args = Validate();
            CheckValidationSaveAndClose(args);
        }

        /// <summary>
        /// Thickness is a value type, so the margin is copied, only Left is changed, and the copy
        /// is assigned back; the other sides keep their values.
        /// </summary>
        private System.Windows.Controls.Button MakeStyledButton(System.Windows.Controls.Button button)
        {
            button.FontSize = 12;
            button.FontFamily = new System.Windows.Media.FontFamily("Segoe UI");
            Thickness thickness = button.Margin;
            thickness.Left = 10;
            button.Margin = thickness;
            button.MinWidth = 80;
            return button;
        }

        /// <summary>
        /// This is the path the OK button takes. Override validation skips the scope check
        /// entirely. Otherwise a cancel result stops silently, and a failure shows an OK-only error
        /// through the working node and keeps the modal open. After that, a dirty navigation
        /// collection saves, and a clean one just closes.
        /// </summary>
        public void CheckValidationSaveAndClose(ValidateOverrideEventArgs args)
        {
            if (!args.OverrideValidation)
            {
                var validateEventArgs = new ValidateEventArgs(m_deviceDefinitionModalEventScopeId);
                // The validation result is read right after this synchronous publish.
                EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(validateEventArgs);

                if (validateEventArgs.ValidationResult.IsCancel())
                    return;
                if (!validateEventArgs.ValidationResult.IsSuccess())
                {
                    var userInputRequest = new ErrorMessage(
                    validateEventArgs.ValidationResult,
                    MessageInputButtonData.GetOk());

                    this.Repository.Get<DataModelNodeModel>().WorkingNode.UserConfirmation.RequestInput(userInputRequest);
                    return;
                }
            }
            if (DeviceDefinitionUdcFramework.IsNavigationCollectionDirty())
            {
                SaveAndCloseDeviceDefinition();
            }
            else
            {
                CloseDeviceDefintionWindow(m_relayCommandObject);
            }
        }
        /// <summary>
        /// Does not close the window itself. Closing happens in the save handler once an event for
        /// this scope arrives with DoSaveRepositoryToSourceObjects set.
        /// </summary>
        public void SaveAndCloseDeviceDefinition()
        {
            var parentEventScopes = this.m_parentRepository.Get<IEventScopes>();
            SaveDeviceDefinitionViewModels(parentEventScopes);
            ParentWindowEventHelper.EnableParentWindowCloseButton(parentEventScopes.UDCGlobalEventScopeIdentifier);
        }

        private void SaveDeviceDefinitionViewModels(IEventScopes parentEventScopes)
        {
            // Scoped to the modal id so that only this session's view models save.
            var eventArgs = new SaveToPresentationModelArgs(m_deviceDefinitionModalEventScopeId);
            eventArgs.DoSaveViewModelsToRepositoryObjects = true;
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(eventArgs);
            // The parent repository is refreshed after the view models have been written.
            m_parentRepository.RetrieveFromSourceObjects();
        }

        /// <summary>
        /// Asks the main modal scope to close the device definition modal, stops the banner view
        /// model's subscription, and re-enables the parent window's close button. The close request
        /// is published asynchronously.
        /// </summary>
        private void CloseDeviceDefintionWindow(object obj)
        {
            var id = m_parentRepository.Get<IEventScopes>();
            var udcFullBlockingEventArgs = new UdcFullBlockingEventArgs(id.MainModalScope);
            udcFullBlockingEventArgs.CloseModal = true;
            udcFullBlockingEventArgs.IsDeviceDefinitionModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(udcFullBlockingEventArgs);
            EventAggregatorSingleton.Instance.EventAggregator.Unsubscribe(((DeviceDefinitionBannerView)Banner).ViewModel);
            ParentWindowEventHelper.EnableParentWindowCloseButton(id.UDCGlobalEventScopeIdentifier);
        }

        /// <summary>
        /// This is async void, so exceptions from the commit are not seen by the publisher. Source
        /// objects are saved before the project commit. The window closes only if the commit
        /// reports success, or at once when there are no builders to commit; otherwise it stays open.
        /// </summary>
        async void ISubscriber<SaveToPresentationModelArgs>.OnEvent(SaveToPresentationModelArgs e)
        {
            if (e.DoSaveRepositoryToSourceObjects && e.ScopeIdentifier == m_deviceDefinitionModalEventScopeId)
            {
                m_deviceDefinitionRepository.SaveToSourceObjects();
                if (PresentationBuilders is null)
                    CloseDeviceDefintionWindow(m_relayCommandObject);
                else if((await LongTask.AsResult(PresentationBuilders.CommitChangesToProject(), true)).IsSuccess())
                    CloseDeviceDefintionWindow(m_relayCommandObject);
            }
        }

        /// <summary>
        /// Handlers of ValidateDeviceDefinition may set OverrideValidation to skip the scope
        /// validation; with no handlers it stays false.
        /// </summary>
        public ValidateOverrideEventArgs Validate()
        {
            ValidateOverrideEventArgs args = new ValidateOverrideEventArgs();
            args.OverrideValidation = false;

            m_validateDeviceDefinition.Invoke(this, args);

            return args;
        }
        #endregion Methods

        #region IRepositoryItem

        /// <summary>
        /// Does nothing until the modal has been opened, because m_bootstrapper is set only in
        /// GetNewDeviceDefinitionModal.
        /// </summary>
        public void OnEvent(ReloadRepositoryEventArgs e)
        {
            if (m_bootstrapper.IsNotNull() && e.ScopeIdentifier == m_deviceDefinitionModalEventScopeId)
            {
                // Cleared first so that AddWorkSpaces below does not add the pages a second time.
                m_bootstrapper.NavigationPanelBuilder.Clear();

                var eventScopes = m_parentRepository.Get<IEventScopes>() as EventScopes;

                //We need to update the device definition modal scope. This will allow us to unsubscribe from the original
                //device list and then subscribe to the new one.
                m_deviceDefinitionModalEventScopeId = Guid.NewGuid();
                eventScopes.DeviceDefinitionModalScope = m_deviceDefinitionModalEventScopeId;

                // Built after the new scope id is set, so the regenerated builders and pages use
                // the new id.
                m_deviceDefinitionRepository = CreateModalRepository(true);
                m_bootstrapper.SetModelRepository(m_deviceDefinitionRepository);
                m_deviceDefinitionRepository.AddItemToRepository<IEventScopes>(eventScopes);

                m_bootstrapper.ModalEventScope = m_deviceDefinitionModalEventScopeId;
                AddWorkSpaces(m_bootstrapper);

                AddOperations(m_bootstrapper);

                // The parent's scopes are the same object that was updated above, so the banner
                // sees the new modal scope.
                Banner = new DeviceDefinitionBannerView(m_deviceDefinitionRepository, m_parentRepository.Get<IEventScopes>() as EventScopes, m_parentUdcFramework, m_deviceDefinitionModalEventScopeId);
                m_bootstrapper.Banner = Banner;
                m_bootstrapper.Footer = Footer;

                m_bootstrapper.ReloadUdcDeviceViewUi();
            }
        }
        #endregion IRepositoryItem

        /// <summary>
        /// Handlers are stored in the weak event and invoked by Validate.
        /// </summary>
        public event EventHandler<ValidateOverrideEventArgs> ValidateDeviceDefinition
        {
            add
            {
                m_validateDeviceDefinition.Add(value);
            }
            remove
            {
                m_validateDeviceDefinition.Remove(value);
            }
        }

        /// <summary>
        /// Public, so callers can also hand a bootstrapper to WorkspaceAdded subscribers outside
        /// AddWorkSpaces.
        /// </summary>
        public void FireWorkspaceAdded(UdcWpfBootstrapper bootstraper)
        {
            WorkspaceAddedEventArgs e = new WorkspaceAddedEventArgs(bootstraper);
            m_workspaceAdded.Invoke(this, e);
        }

        public event EventHandler<WorkspaceAddedEventArgs> WorkspaceAdded
        {
            add
            {
                m_workspaceAdded.Add(value);
            }
            remove
            {
                m_workspaceAdded.Remove(value);
            }
        }	
    }
}
