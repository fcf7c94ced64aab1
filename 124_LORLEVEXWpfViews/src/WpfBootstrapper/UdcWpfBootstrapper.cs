using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.DeviceDefinitionModal;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.WpfBootstrapper
{
    /// <summary>
    ///     Initializes all presentation pieces for the UDCFramework
    /// </summary>
    public class UdcWpfBootstrapper
    {
        /// <summary>
        ///     Gets the model repository.
        /// </summary>
        /// <value>
        ///     The model repository.
        /// </value>
        public ModelRepository ModelRepository { get; private set; }
        /// <summary>
        ///     Gets the modal event scope guid.
        /// </summary>
        /// <value>
        ///     The Guid to open the modal with.
        /// </value>
        public Guid ModalEventScope { get; set; }

        /// <summary>
        ///     Gets the User Defined Dashboard Framework (UDCFramework).
        /// </summary>
        /// <value>
        ///     The UDC framework.
        /// </value>
        public UDCFramework UdcFramework { get; private set; }

        /// <summary>
        ///     Gets the event scopes.
        /// </summary>
        /// <value>
        ///     The event scopes.
        /// </value>
        public EventScopes EventScopes => (EventScopes)ModelRepository?.Get<IEventScopes>();

        /// <summary>
        ///     Gets the navigation panel.
        /// </summary>
        /// <value>
        ///     The navigation panel region.
        /// </value>
        public NavigationPanelBuilder NavigationPanelBuilder { get; private set; }

        /// <summary>
        /// Gets or sets the banner.
        /// </summary>
        /// <value>
        /// The banner.
        /// </value>
        public object Banner { get; set; }

        /// <summary>
        /// Gets or sets the footer.
        /// </summary>
        /// <value>
        /// The footer.
        /// </value>
        public object Footer { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UdcWpfBootstrapper" /> class.
        /// </summary>
        /// <param name="modelBuilders">Collection to add UDCPages and Hosting Plus objects to build a model repository from</param>
        /// <param name="displayDefinitionModal">Should the definition modal be shown? (Displays drive logix dropdown if drive logix is online)</param>
        public UdcWpfBootstrapper(ICollection<KeyValuePair<IRepositoryItemBuilder, object>> modelBuilders, bool displayDefinitionModal)
        {
            // The event scopes builder is added to the caller's collection before building, so the
            // repository can serve IEventScopes; the caller sees this extra entry.
            modelBuilders.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new EventScopesBuilder(), new object()));
            ModelRepository = new ModelRepository(modelBuilders);
            // Reads the scope through EventScopes, which needs the repository built on the line
            // before.
            ModalEventScope = EventScopes.MainModalScope;
            UdcFramework = new UDCFramework();
            // The framework must share the repository's aggregator so its events reach the views.
            UdcFramework.SetEventAggregator(ModelRepository.EventAggregator);
            // The builder takes ModalEventScope, so it must be set first.
            NavigationPanelBuilder = new NavigationPanelBuilder(ModelRepository, ModalEventScope, displayDefinitionModal);
            NavigationPanelBuilder.AddDefaultDashboardPage(ModelRepository, ModalEventScope);
            Banner = new DefaultBannerView(ModelRepository, ModalEventScope);
            Footer = new DefaultFooterView();
            // Registered after the banner and footer exist and before the tools are wired.
            AddDeviceDefinitionModal();
            SetFrameworkForTools();
        }

        /// <summary>
        ///  Adds device definition modal to ModelRepository
        /// </summary>
        private void AddDeviceDefinitionModal()
        {
            // The modal shares this framework and the main modal scope.
            DeviceDefinitionModal.DeviceDefinitionModal deviceDefinitionModal = new DeviceDefinitionModal.DeviceDefinitionModal(ModelRepository, ModalEventScope, UdcFramework);
            ModelRepository.AddItemToRepository<IDeviceDefinitionModal>(deviceDefinitionModal);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UdcWpfBootstrapper" /> class.
        /// </summary>
        /// <param name="modelRepository">Custom Model Repository</param>
        /// <remarks>
        ///     Custom Model Repository(Please keep in mind that a repository can only have one page per top level type See
        ///     present model type hosting plus object in core  and Presentation Layout Views This is
        ///     designed for the default page layout to pass it's repository to the wpf page layout.
        /// </remarks>
        public UdcWpfBootstrapper(ModelRepository modelRepository)
        {
            // No event scopes builder is added here; ModalEventScope stays empty unless set by the
            // caller.
            ModelRepository = modelRepository;
            NavigationPanelBuilder = new NavigationPanelBuilder();
            Banner = new BlankView();
            Footer = new BlankView();
            UdcFramework = new UDCFramework();
            UdcFramework.SetEventAggregator(ModelRepository.EventAggregator);
            SetFrameworkForTools();
        }

        /// <summary>
        ///     Sets the presentation framework instance on all tools so the framework can disable tools.
        /// </summary>
        private void SetFrameworkForTools()
        {
            // Tools are optional; without a toolbar model nothing is wired.
            var toolbar = this.ModelRepository.Get<IToolBar>();
            if (toolbar.IsNotNull())
            {
                // Universal and host tools are joined; only operation tools receive the framework
                // so it can disable them.
                toolbar.UniversalTools.Concat(toolbar.HostTools).OfType<IOperationTool>().ForEach(x => x.SetPresentationFramework(UdcFramework));
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UdcWpfBootstrapper" /> class.
        /// </summary>
        public UdcWpfBootstrapper()
        {
            // No repository is set; SetModelRepository must be called before anything reads
            // ModelRepository.
            NavigationPanelBuilder = new NavigationPanelBuilder();
            Banner = new BlankView();
            Footer = new BlankView();
            UdcFramework = new UDCFramework();
            // The core is built here from an empty navigation panel and blank header and footer.
            UdcFramework.CreateUDCCore(InitializeUDCUIRegion());
        }

        /// <summary>
        ///     Sets the model repository.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public void SetModelRepository(ModelRepository repository)
        {
            ModelRepository = repository;
            // A null repository throws here.
            UdcFramework.SetEventAggregator(ModelRepository.EventAggregator);
            SetFrameworkForTools();
        }

        /// <summary>
        ///     Makes the UDC device view UI.
        /// </summary>
        /// <returns>Instance of the UDC Framework IDeviceView View</returns>
        public object MakeUdcDeviceViewUi()
        {
            // The scope is copied on every call so changes to ModalEventScope after construction
            // take effect.
            this.UdcFramework.EventScopeIdentifier = this.ModalEventScope;
            return UdcFramework.CreateUDCCore(InitializeUDCUIRegion());
        }

        /// <summary>
        /// Reloads the UDC device view UI.
        /// </summary>
        public void ReloadUdcDeviceViewUi()
        {
            this.UdcFramework.EventScopeIdentifier = this.ModalEventScope;
            // Build runs again, which re-adds the pending navigation items to the final
            // collection.
            UdcFramework.RefreshCorePresentation(InitializeUDCUIRegion());
        }

        #region Methods
        /// <summary>
        ///     Initializes the UDC ui region.
        /// </summary>
        /// <returns> UDCUIRegion </returns>
        private UDCUIRegion InitializeUDCUIRegion()
        {
            // Each call builds a new region, and calls Build on the navigation builder.
            return new UDCUIRegion
            {
                Header = Banner,
                NavigationPanel = NavigationPanelBuilder.Build(),
                Footer = Footer
            };
        }
        #endregion Methods
    }
}
