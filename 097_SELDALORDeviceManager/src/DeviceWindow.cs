/*
 * Hosts a device's configuration UI inside a Visual Studio tool window. SetDeviceData binds a
 * RADeviceNodeInfo, and GenerateUdcPresentationLayer then builds a UdcWpfBootstrapper from
 * presentation builders and pages and places its view in the WinForms ElementHost that the shell
 * displays. LoadNode, ShowDevice, AddDeviceToProject and a catalog update each rebuild that layer
 * from scratch. Before the window closes, a project closes or the device's tree node is deleted, a
 * ControlIoRequestEventArgs is published synchronously so that any subscriber can set Cancel and
 * stop it. Solution and debugger events are advised when the tool window is created and unadvised
 * through the stored cookies.
 */
namespace SELDALOR.DeviceManager
{
    using ZalveLia.Acf.Core.Authoring;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.VSHelp;
    using Microsoft.VisualStudio.VSHelp80;
    using LORLEVEX.WpfDriveViews.Views;
    using LORLEVEX.DefaultPresentationBuilders;
    using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.DeviceInfo;
    using LORLEVEX.Model.DPI.DynamicPeripheral;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DPI.RatingTable;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Model.StdDrive.Router;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.Message;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfViews;
    using LORLEVEX.WpfViews.WpfBootstrapper;
    using LORLEVEX.WpfViews.WpfUtilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Microsoft.Win32;
    using LORLEVEX.Comm;
    using EnvDTE;
    using System.Reflection;

    /////<summary>
    ///// This class implements the tool window exposed by this package and hosts a user control.
    /////
    ///// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    ///// usually implemented by the package implementer.
    /////
    ///// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    ///// implementation of the IVsWindowPane interface.
    /////</summary>
    [Serializable]
    [System.Runtime.InteropServices.Guid("66780A77-D546-4d49-A28C-7BDEE75C0FD4")]
    public partial class DeviceWindow : ToolWindowPane, ISerializable, IVsSolutionEvents, IVsDebuggerEvents, ILoadNode, LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParametersHelper, ISubscriber<HelpProviderEventArgs>
    {
        #region manual mode fields

        /// <summary>
        /// The control returned by the Window override, so it is what the shell hosts. Its Child is
        /// replaced by a new ContentPresenter each time the presentation layer is rebuilt.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost m_elementHost;

        /// <summary>
        /// Bound by SetDeviceData and read by nearly every other member for the root, display and
        /// online nodes, the caption, the state and the window ID. Its PropertyChanged event keeps
        /// Caption in step.
        /// </summary>
        private RADeviceNodeInfo m_deviceInfo;
        /// <summary>
        /// Created in the constructor and handed to the window frame in SetDeviceData.
        /// </summary>
        private DeviceWindowEventHandler m_deviceWindowEventHandler;
        /// <summary>
        /// Window IDs whose DeviceWindow frames CloseDeviceIDList closes. Here it is only created
        /// empty.
        /// </summary>
        private List<int> m_dialogIDList;
        private IAcfTreeNode m_treeNode;
        /// <summary>
        /// Cookie returned by AdviseSolutionEvents in OnToolWindowCreated and passed back to
        /// UnadviseSolutionEvents.
        /// </summary>
        private uint m_solutionEventCookie;
        /// <summary>
        /// Cookie returned by AdviseDebuggerEvents and passed back to UnadviseDebuggerEvents.
        /// </summary>
        private uint m_debuggerEventCookie;
        /// <summary>
        /// Recreated at the start of every presentation-layer build. It receives the new framework
        /// only after the view has been made.
        /// </summary>
        private DeviceObjects.CustomOperationManager m_operationManager;
        /// <summary>
        /// Replaced on every rebuild. Methods that read its ModelRepository (close requests, page
        /// switches, deletion checks) need at least one build to have happened first.
        /// </summary>
        private UdcWpfBootstrapper m_udcWpfBootstrapper;
        /// <summary>
        /// Window copy of DisplayDeviceDefinitionModal, read by IsNewDevice. SetDeviceData clears
        /// it after the first build.
        /// </summary>
        private bool m_displayDeviceDefinitionModal;
        /// <summary>
        /// Captured in SetDeviceData. ShowDevice uses it to run rebuilds on the main thread.
        /// </summary>
        private IThreadInvoker m_threadInvoker;
        /// <summary>
        /// Makes LoadNode report NodeCreated2 at most once for a temporary device.
        /// </summary>
        private bool m_loaded;
        /// <summary>
        /// Static, so every DeviceWindow instance shares it. The value -1 means no delete is
        /// recorded; any other value is the ItemId of the tree node whose delete command is in
        /// progress.
        /// </summary>
        private static int s_deletedID = -1;
        /// <summary>
        /// Set by the first SetDeviceData call, so later calls skip setup and only return the root
        /// node.
        /// </summary>
        private bool m_windowLoaded;
        private PresentationModels.DeviceDefinitionPresentationBuilder m_deviceDefinitionPresentationBuilder;
        private Dictionary<int, ActionViewItem> m_actionViewItems = new Dictionary<int, ActionViewItem>();
        /// <summary>
        /// An int rather than a bool so that Interlocked.Exchange can swap it atomically: 0 means
        /// idle, 1 means a reconnect is running.
        /// </summary>
        private int m_isReconnecting;
        /// <summary>
        /// Set when a delete of this window's tree node goes ahead. RemoveConnection then skips
        /// aborting the node creation.
        /// </summary>
        private bool m_isDeleted;
        private CommandEvents m_delEvents;
        private CommandEvents m_cmdEvents;

        /// <summary>
        /// The project tree node this window belongs to. Its NodeType, ItemId and Hierarchy drive
        /// closing, delete detection and project matching.
        /// </summary>
        public IAcfTreeNode TreeNode
        {
            get
            {
                return this.m_treeNode;
            }
            set
            {
                this.m_treeNode = value;
            }
        }

        #endregion manual mode fields

        /////////////////////////
        //// Constructor
        /////////////////////////
        public DeviceWindow()
            : base(null)
        {
            // Set the BitmapResourceID property to the resource ID of the 24-bitmap these are
            //  for the tab images when the window is docked with other tool windows.
            // Set the BitmapIndex property to the index in the bitmap to the image of the tool 
            //  window bitmap that you want to use for this tool window.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 2;

            // Both the ID list and the frame event handler exist before SetDeviceData runs, which
            // hands the handler to the frame.
            m_dialogIDList = new List<int>();
            m_deviceWindowEventHandler = new DeviceWindowEventHandler(this);
            // New threads in the process take these defaults, so work started later on other
            // threads formats values and loads resources in the same culture as the thread
            // creating the window.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// Serialization constructor. It reads nothing from info and only runs the default
        /// constructor.
        /// </summary>
        protected DeviceWindow(SerializationInfo info, StreamingContext context)
            : this()
        {
        }

        public INode SetDeviceData(RADeviceNodeInfo deviceInfo)
        {
            // A second call returns the existing root node and ignores the deviceInfo passed in,
            // so the window stays bound to the first device.
            if (this.m_windowLoaded)
            {
                return this.m_deviceInfo.RootNode;
            }
            this.m_windowLoaded = true;
            // Detaches from any previously bound info so its caption changes no longer reach this
            // window.
            if (this.m_deviceInfo.IsNotNull())
            {
                this.m_deviceInfo.PropertyChanged -= new PropertyChangedEventHandler(this.PropertyChanged);
            }
            this.m_deviceInfo = deviceInfo;
            this.m_deviceInfo.PropertyChanged += new PropertyChangedEventHandler(this.PropertyChanged);
            this.Caption = this.m_deviceInfo.Caption;
            this.m_displayDeviceDefinitionModal = this.m_deviceInfo.DisplayDeviceDefinitionModal;
            // Must run on the thread that owns the window, because ShowDevice later sends rebuilds
            // back to it through this invoker.
            this.m_threadInvoker = ThreadInvoker.Current;
            
            
            // The first build reads m_displayDeviceDefinitionModal through IsNewDevice, and
            // DisplayDeviceDefinitionModal in LoadDeviceDefinitionModalBuilders, so this must
            // precede the clearing below.
            this.m_elementHost.Child = new ContentPresenter()
            {
                Content = this.GenerateUdcPresentationLayer()
            };

            //It would be good to not care about the order in which some calls are being made but the following few lines of code
            //can not be moved. To avoid blocking the UI the blocking modals are not created before generating the UDC Modal. So
            //any information used in the presentaion layer has to be retreived before the call to GenerateUdcPresentationLayer.
            //These values are the IsNewDevice and the decideDevice.

            //some way to stop potential future bug
            this.m_displayDeviceDefinitionModal = false;
            // Both flags are cleared, so every later rebuild sees IsNewDevice false and sets
            // IsDeviceDefinitionOpen to false. Only the first build can open as a new device.
            this.m_deviceInfo.DisplayDeviceDefinitionModal = false;
            ((IVsWindowFrame)this.Frame).SetProperty(-3011, this.m_deviceWindowEventHandler);
            // A frame property is set to the event handler before returning. On repeat calls the
            // same root node comes from the early return above.
            return this.m_deviceInfo.RootNode;
        }

        private object GenerateUdcPresentationLayer()
        {
            // Created before the builders because LoadMainModalBuilders pairs the Operations
            // builder with this new manager.
            this.m_operationManager = this.CreateOperationManager();
            List<KeyValuePair<IRepositoryItemBuilder, object>> repositoryBuilderList = this.LoadMainModalBuilders();
            // The open and closed handlers are detached from the old framework only while no
            // device definition is open. If one is open, the old framework keeps its handlers
            // while the new one gets its own below.
            if (this.m_udcWpfBootstrapper.IsNotNull() && !this.m_deviceInfo.IsDeviceDefinitionOpen)
            {
                this.m_udcWpfBootstrapper.UdcFramework.DeviceDefinitionOpened -= this.m_deviceInfo.DeviceDefinitionOpened;
                this.m_udcWpfBootstrapper.UdcFramework.DeviceDefinitionClosed -= this.m_deviceInfo.DeviceDefinitionClosed;
            }
            // A new bootstrapper for every build. IsNewDevice is read here, which is why its flags
            // must still be set on the first build.
            this.m_udcWpfBootstrapper = new UdcWpfBootstrapper(repositoryBuilderList, this.IsNewDevice());
            // Only standard drive nodes get the footer, banner and workspace pages. Other nodes
            // get the bare view made by MakeUdcDeviceViewUi.
            if (this.m_deviceInfo.DisplayNode is IStdDriveNode)
            {
                this.m_udcWpfBootstrapper.Footer = this.AddUdcFooter(this.m_udcWpfBootstrapper.ModelRepository, this.m_udcWpfBootstrapper);
                this.m_udcWpfBootstrapper.Banner = new PresentationPages.Banner.CCWBannerView(
                    this.m_udcWpfBootstrapper.ModelRepository,
                    this.m_udcWpfBootstrapper.ModalEventScope,
                    this.m_operationManager);

                // Runs before the pages are added and throws if the repository has no device
                // definition modal, which aborts the whole build.
                this.LoadDeviceDefinitionModalBuilders(this.m_udcWpfBootstrapper.ModelRepository);
                this.AddParameterPage(this.m_udcWpfBootstrapper);
                this.AddDiagnosticItemsPage(this.m_udcWpfBootstrapper);
                this.AddDeviceStatusPage(this.m_udcWpfBootstrapper);
                this.AddDeviceInfoPage(this.m_udcWpfBootstrapper);
                this.AddWizardPage(this.m_udcWpfBootstrapper);
                this.AddDeviceLogixPage(this.m_udcWpfBootstrapper);
                this.AddDateTimePage(this.m_udcWpfBootstrapper);
                this.AddAddressPage(this.m_udcWpfBootstrapper);
                this.AddNodeTestPages(this.m_udcWpfBootstrapper);
                // Attached after all pages so the device info hears definition open and close
                // events from this framework.
                this.m_udcWpfBootstrapper.UdcFramework.DeviceDefinitionOpened += this.m_deviceInfo.DeviceDefinitionOpened;
                this.m_udcWpfBootstrapper.UdcFramework.DeviceDefinitionClosed += this.m_deviceInfo.DeviceDefinitionClosed;
            }
            object result = this.m_udcWpfBootstrapper.MakeUdcDeviceViewUi();
            // The manager gets the framework only after the view exists, so it cannot reach the
            // framework while the pages are being built.
            this.m_operationManager.SetPresentationFramework(this.m_udcWpfBootstrapper.UdcFramework);

            //After the creation, the optional commander should suscribe itself into the event to be capable to present the Help btn.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
            return result;
        }

        private DeviceObjects.CustomOperationManager CreateOperationManager()
        {
            // When the display node is the same object as the root, the overload without a
            // separate display node is used. Otherwise both are passed.
            if (this.m_deviceInfo.RootNode.RefEquals(this.m_deviceInfo.DisplayNode))
            {
                return new DeviceObjects.CustomOperationManager(this.m_deviceInfo.RootNode, this, RADeviceNodeType.GetProjectOwnedRADeviceNodes(this.TreeNode), this.m_deviceInfo);
            }
            else
            {
                return new DeviceObjects.CustomOperationManager(this.m_deviceInfo.RootNode, this.m_deviceInfo.DisplayNode, this, RADeviceNodeType.GetProjectOwnedRADeviceNodes(this.TreeNode), this.m_deviceInfo);
            }
        }

        private object AddUdcFooter(ModelRepository repository, UdcWpfBootstrapper bootstrapper)
        {
            var footerViewModel = new PresentationPages.MainModalFooterViewModel(repository);
            // The close command calls CloseDeviceWindow and drops its bool result, so a cancelled
            // close simply leaves the window open.
            footerViewModel.CloseMainModal = new RelayCommand((o) => { this.CloseDeviceWindow(o); });
            return new PresentationPages.MainModalFooter.MainModalFooterView(footerViewModel, bootstrapper.UdcFramework);
        }

        private bool CloseDeviceWindow(object obj)
        {
            ControlIoRequestEventArgs args = new ControlIoRequestEventArgs(false);
            // Published synchronously on the repository's aggregator, so Cancel reflects every
            // subscriber by the time Publish returns.
            this.m_udcWpfBootstrapper.ModelRepository.EventAggregator.SynchronousPublish(args);
            if (args.Cancel)
            {
                return false;
            }
            else
            {
                // When nothing cancels, the node type closes the tool window for this tree node
                // and true tells RemoveConnection to go on.
                RADeviceNodeType nodeType = this.TreeNode.NodeType as RADeviceNodeType;
                nodeType.CloseDeviceToolWindow(this.TreeNode);
                return true;
            }
        }

        private List<KeyValuePair<IRepositoryItemBuilder, Object>> LoadMainModalBuilders()
        {
            // Define the IRepositoryBuilder, IRepositoryModel Pairs. (which need to be added into the Core UdcWpfBootstrapper App).
            var presentationBuilderList = LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList.PresentationBuilders.NodePresentationBuilder(
                new NodeWithHostConnection(this.m_deviceInfo.DisplayNode, this.m_deviceInfo.DisplayNode.Connection));
            // Standard drive nodes add four host builders. Temporary device, identity and
            // peripherals each get their own wrapper around the same info and display node;
            // operations get the manager created just before.
            if (this.m_deviceInfo.DisplayNode is IStdDriveNode)
            {
                presentationBuilderList.Add(new KeyValuePair<LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder, object>(
                    new PresentationModels.HostPresentationBuilder_TemporaryDevice(),
                    PresentationModels.PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(this.m_deviceInfo, this.m_deviceInfo.DisplayNode, this)));
                presentationBuilderList.Add(new KeyValuePair<LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder, object>(
                    new PresentationModels.HostPresentationBuilder_DeviceIdentity(),
                    PresentationModels.PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(this.m_deviceInfo, this.m_deviceInfo.DisplayNode, this)));
                presentationBuilderList.Add(new KeyValuePair<LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder, object>(
                    new PresentationModels.HostPresentationBuilder_Operations(),
                    this.m_operationManager));
                presentationBuilderList.Add(new KeyValuePair<LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder, object>(
                    new PresentationModels.HostPresentationBuilder_Peripherals(),
                    PresentationModels.PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(this.m_deviceInfo, this.m_deviceInfo.DisplayNode, this)));
            }
            if (this.m_deviceInfo.DisplayNode is IDpiNode)
            {
                // The default builder for the IDeviceLogix item type is swapped for the host's
                // DeviceLogix builder. If none matches, FirstOrDefault yields a default pair that
                // Remove does not find, and the list stays as it was.
                presentationBuilderList.Remove(presentationBuilderList.FirstOrDefault(x => x.Key.GetInterfaceItemType == typeof(LORLEVEX.PresentationModels.Models.IDeviceLogix)));
                presentationBuilderList.Add(new KeyValuePair<LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder, object>(
                new PresentationModels.HostPresentationBuilder_DeviceLogix(),
                PresentationModels.PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(this.m_deviceInfo, this.m_deviceInfo.DisplayNode, this)));
            }
            return presentationBuilderList;
        }

        private void LoadDeviceDefinitionModalBuilders(ModelRepository mainModalRepository)
        {
            // Both values come from the main modal's repository, so this must run after the
            // bootstrapper is built.
            var mainModalEventScope = mainModalRepository.Get<LORLEVEX.Utilities.EventAggregator.IEventScopes>().UDCGlobalEventScopeIdentifier;
            var deviceDefinitionModal = mainModalRepository.Get<LORLEVEX.WpfViews.DeviceDefinitionModal.IDeviceDefinitionModal>();

            this.m_deviceDefinitionPresentationBuilder = new PresentationModels.DeviceDefinitionPresentationBuilder(this.m_deviceInfo, mainModalEventScope, deviceDefinitionModal);
            // The builder's catalog update triggers a full rebuild through
            // DeviceDefinitionPresentationBuilder_CatalogUpdated.
            this.m_deviceDefinitionPresentationBuilder.CatalogUpdated += this.DeviceDefinitionPresentationBuilder_CatalogUpdated;

            // for some reason the values in the device definition modal builders and generators get lost if the DeviceDefinitionModal gets opened and closed before
            // any other modal is opened. This flag will be set to false in the DeviceWindow and used to control when to create a new DeviceDefinition ViewModel.
            this.m_deviceInfo.IsDeviceDefinitionOpen = this.m_deviceInfo.DisplayDeviceDefinitionModal;

            // The builder is created and subscribed before this check. A missing modal ends the
            // build with the exception.
            if (deviceDefinitionModal == null)
            {
                String errorMessage = @"Error when generating the device defintion repository item builders: ";
                errorMessage += "Cannot retrieve the device definition modal repository object.";
                throw new Exception(errorMessage);
            }
            deviceDefinitionModal.PresentationBuilders = this.m_deviceDefinitionPresentationBuilder;
        }

        private void DeviceDefinitionPresentationBuilder_CatalogUpdated(object sender, EventArgs e)
        {
            // Unsubscribes first so each builder causes only one rebuild. The rebuild creates a
            // new builder and subscribes to that one.
            PresentationModels.DeviceDefinitionPresentationBuilder builder = (PresentationModels.DeviceDefinitionPresentationBuilder)sender;
            builder.CatalogUpdated -= this.DeviceDefinitionPresentationBuilder_CatalogUpdated;
            this.m_elementHost.Child = new ContentPresenter()
            {
                Content = this.GenerateUdcPresentationLayer()
            };
        }

        private void AddNodeTestPages(UdcWpfBootstrapper bootstrapper)
        {
            // Either cast may be null. The DPI and DSI groups are checked independently.
            var dsiNode = this.m_deviceInfo.DisplayNode as IDsiNode;
            var dpiNode = this.m_deviceInfo.DisplayNode as IDpiNode;

            // The registry is read only after the cast succeeds, because && stops at a null node.
            if (dpiNode.IsNotNull() && this.DisplayDevelopmentPages())
            {
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Device Info Test", new DpiDeviceInfoTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Config Test", new DpiConfigTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Router Test", new DpiRouterTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Process Display Test", new DpiProcessDisplayTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Data Link Test", new DpiDataLinkTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Classic Data Link Test", new DpiClassicCommIoTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Rating Table Test", new DpiRatingTableTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi DeviceLogix Launcher", new DpiDeviceLogixTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Diagnostic Test", new DpiDiagnosticTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Port Verif Test", new DpiPortVerificationTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Peripheral Ports Test", new DpiPeripheralPortsTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Password Test", new DpiPasswordTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Time Test", new DpiTimeTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Display Lang Test", new DpiDisplayLanguageTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Device Lang Test", new DpiDeviceLanguageTest(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Wizards", new LORLEVEX.WpfViews.DpiWizards(dpiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dpi Event Status Test", new DpiStatusEvent(dpiNode));
            }
            if (dsiNode.IsNotNull() && this.DisplayDevelopmentPages())
            {
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Device Info Test", new DsiDeviceInfoTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Fault Test", new DsiFaultTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Router Test", new DsiRouterTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Data Link Test", new DsiDataLinkTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Diagnostic Test", new DsiDiagnosticTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Modbus Test", new DsiModBusTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Other Info Test", new DsiDeviceOtherInfoTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Device Lang Test", new DsiDeviceLanguageTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Host Info Test", new DsiHostInfoTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Display Language Test", new DsiDisplayLanguageTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Peripheral Info Test", new DsiPeripheralInfoClassTest(dsiNode));
                bootstrapper.NavigationPanelBuilder.AddWorkSpaceItem("Dsi Wizards", new LORLEVEX.WpfViews.DsiWizards(dsiNode));
            }

        }

        private void AddParameterPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // DSI or DPI parameters, chosen by the display node's type in GenerateParameters.
            var deviceParameters = this.GenerateParameters();

            // The model gets this bootstrapper's framework and the field bootstrapper's modal
            // scope. Both are the same object when called from GenerateUdcPresentationLayer.
            var wpfparams = new LORLEVEX.ParameterComponents.ViewModel.ParameterListViewModel(new LORLEVEX.ParameterComponents.Model.ParameterListModel(deviceParameters, udcWpfBootstrapper.UdcFramework, m_udcWpfBootstrapper.ModalEventScope));
            udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.Parameters, wpfparams);

            // Blocking runs after the page exists and covers rating table, dynamic peripheral and
            // router parameters.
            this.BlockParameters();
        }

        private void BlockParameters()
        {
            // Each blocking step returns early when the display node is not the type it handles,
            // so at most the matching ones act.
            this.BlockRatingTableParameters();
            this.BlockDynamicPeripheralObjectParameters();
            this.BlockAddressParameters();
        }

        private void BlockAddressParameters()
        {
            var stdDriveNode = this.m_deviceInfo.DisplayNode as IStdDriveNode;
            if (stdDriveNode.IsNull())
            {
                return;
            }

            // Ports without a router are skipped. The router stays null when TryGetRouter finds
            // none, and only the null check is used.
            foreach (IStdDriveModule port in stdDriveNode.Ports.Values)
            {
                IStdDriveRouterClass router = null;
                port.TryGetRouter(out router);
                if (router.IsNotNull())
                {
                    // Should only block wizard parameters. But at this time it has not been added to the attribute mapping. 
                    // We cannot block here but in the RouterClass.RouterParameterProperties.
                    router.BlockRouterParameters = Result.GetSuccessResult();

                    // By setting CompareClassNotParameters to true, the property will call base.compare() when comparing the objects.
                    router.CompareClassNotParameters = true;
                }
            }
        }

        private void BlockRatingTableParameters()
        {
            var node = this.m_deviceInfo.DisplayNode as IDpiNode;
            if (node.IsNull())
            {
                return;
            }
            // A DPI node's rating table parameters are blocked with a result whose link opens the
            // device definition modal through SwitchToIdentityPage.
            IDpiRatingTableClass ratingTable = node.PrimaryModule.RatingTable;
            var headerText = LORLEVEX.WpfViews.Properties.Resources.ReadOnlyOnPageHeader;
            // The description and link text are resource formats filled with the identity page
            // label in the current culture.
            var descriptionText = string.Format(CultureInfo.CurrentCulture, LORLEVEX.WpfViews.Properties.Resources.EditableOnSpecificPageMessage, LORLEVEX.WpfViews.Properties.Resources.IdentityPageLabel);
            var resultLinkText = string.Format(CultureInfo.CurrentCulture, LORLEVEX.WpfViews.Properties.Resources.NavigateToSpecificPageLinkText, LORLEVEX.WpfViews.Properties.Resources.IdentityPageLabel);
            var navigationLink = new ResultLink(resultLinkText, this.SwitchToIdentityPage);
            var result = new Result("CCW Reports this parameter as blocked.", headerText, descriptionText, null, null, navigationLink);
            ratingTable.BlockRatingTableParameters = result;
        }

        private void BlockDynamicPeripheralObjectParameters()
        {
            var node = this.m_deviceInfo.DisplayNode as IDpiNode;
            if (node.IsNull())
            {
                return;
            }
            // Same pattern as the rating table, but the text names the Dynamic Features page and
            // the link goes to it.
            IDpiDynamicPeripheralClass model = node.PrimaryModule.DynamicPeripheral;
            var headerText = LORLEVEX.WpfViews.Properties.Resources.ReadOnlyOnPageHeader;
            var descriptionText = string.Format(CultureInfo.CurrentCulture, LORLEVEX.WpfViews.Properties.Resources.EditableOnSpecificPageMessage, LORLEVEX.WpfViews.Properties.Resources.DynamicFeatures_PageTitle);
            var resultLinkText = string.Format(CultureInfo.CurrentCulture, LORLEVEX.WpfViews.Properties.Resources.NavigateToSpecificPageLinkText, LORLEVEX.WpfViews.Properties.Resources.DynamicFeatures_PageTitle);
            var navigationLink = new ResultLink(resultLinkText, this.SwitchToDynamicFeaturesPage);
            var result = new Result("CCW Reports this parameter as blocked.", headerText, descriptionText, null, null, navigationLink);
            model.BlockParameters = result;
        }

        public void SwitchToAddressPage()
        {
            // Page changes go through the global EventAggregatorSingleton, scoped to the main
            // modal. Close requests instead go through the repository's own aggregator.
            PageChangedEventArgs args = new PageChangedEventArgs(m_udcWpfBootstrapper.ModelRepository.Get<IEventScopes>().MainModalScope);
            args.PageName = LORLEVEX.WpfViews.Properties.Resources.AddressPage_Label;
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(args);
        }

        private void SwitchToIdentityPage()
        {
            // Only opens the modal and publishes no page change, so the modal stays on whichever
            // page it opens with.
            this.OpenDeviceDefinition();
        }

        public void SwitchToDynamicFeaturesPage()
        {
            // The modal is opened first and published synchronously, so it exists before the page
            // change aimed at the device definition modal scope is sent.
            this.OpenDeviceDefinition();
            PageChangedEventArgs args = new PageChangedEventArgs(m_udcWpfBootstrapper.ModelRepository.Get<IEventScopes>().DeviceDefinitionModalScope);
            args.PageName = LORLEVEX.WpfViews.Properties.Resources.DynamicFeatures_PageTitle;
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(args);
        }

        private void OpenDeviceDefinition()
        {
            WpfExtensions.DoEvents(DispatcherPriority.ApplicationIdle);
            // Blocks the main modal scope with a new device definition modal from
            // GetNewDeviceDefinitionModal, a 15-unit margin and the definition-modal flag set.
            var args = new UdcFullBlockingEventArgs(m_udcWpfBootstrapper.ModelRepository.Get<IEventScopes>().MainModalScope);
            var modal = m_udcWpfBootstrapper.ModelRepository.Get<LORLEVEX.WpfViews.DeviceDefinitionModal.IDeviceDefinitionModal>();
            args.BlockingContent = modal.GetNewDeviceDefinitionModal();
            args.Margin = new Thickness(15d);
            args.IsDeviceDefinitionModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(args);
        }

        private void AddDiagnosticItemsPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // Without any port reporting diagnostics support, no diagnostics page is added.
            if (!this.DiagnosticsAreSupported())
            {
                return;
            }
            var diagnosticItems = this.GenerateDiagnosticItems();

            var wpfParams = new LORLEVEX.ParameterComponents.ViewModel.ParameterListViewModel(new LORLEVEX.ParameterComponents.Model.ParameterListModel(diagnosticItems, udcWpfBootstrapper.UdcFramework, m_udcWpfBootstrapper.ModalEventScope));
            udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.Diagnostics, wpfParams);
        }

        private void AddDeviceStatusPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // Status, info and wizard pages are added for every standard drive node without
            // conditions, each view built from the field bootstrapper's repository and modal
            // scope.
            udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.DeviceStatus, new LORLEVEX.WpfDriveViews.Views.DeviceStatusView(m_udcWpfBootstrapper.ModelRepository, m_udcWpfBootstrapper.ModalEventScope));
        }

        private void AddDeviceInfoPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.DeviceInfo, new LORLEVEX.WpfDriveViews.Views.DeviceInfoView(m_udcWpfBootstrapper.ModelRepository, m_udcWpfBootstrapper.ModalEventScope));
        }

        private void AddWizardPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.Wizards, new LORLEVEX.WpfDriveViews.Views.WizardsView(m_udcWpfBootstrapper.ModelRepository, m_udcWpfBootstrapper.ModalEventScope));
        }

        /// <summary>
        /// Adds the DeviceLogix View to the Nav panel if <see cref="LORLEVEX.PresentationModels.Models.IDeviceLogix"/>
        /// is not null in the UDC Repository.
        /// </summary>
        /// <param name="udcWpfBootstrapper">
        /// The UDC Wpf Bootstrapper that contains the Model Repository and Navigation Panel Builder for creating
        /// and adding Views to the Nav Panel.
        /// </param>
        private void AddDeviceLogixPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // The repository is filled from the builders chosen in LoadMainModalBuilders, so that
            // list decides whether this item exists.
            if (udcWpfBootstrapper.ModelRepository.Get<LORLEVEX.PresentationModels.Models.IDeviceLogix>().IsNotNull())
            {
                udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.DeviceLogix,
                    new LORLEVEX.WpfViews.PageLayoutViews.DeviceLogixView(udcWpfBootstrapper.ModelRepository,  udcWpfBootstrapper.UdcFramework, udcWpfBootstrapper.ModalEventScope));
            }
        }

        private void AddDateTimePage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // The page is added only when the repository supplies a time object model.
            if (m_udcWpfBootstrapper.ModelRepository.Get<LORLEVEX.DrivePresentationModels.PresentationModels.ITimeObjectModel>().IsNotNull())
            {
                udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.DateTime, new LORLEVEX.WpfDriveViews.Views.DateTimeView(m_udcWpfBootstrapper.ModelRepository, m_udcWpfBootstrapper.ModalEventScope));
            }
        }

        private void AddAddressPage(UdcWpfBootstrapper udcWpfBootstrapper)
        {
            // The page is added only when the repository supplies an address page model. The check
            // and the view use the field bootstrapper rather than the parameter.
            if (m_udcWpfBootstrapper.IsNotNull() && m_udcWpfBootstrapper.ModelRepository.Get<LORLEVEX.DrivePresentationModels.PresentationModels.IAddressPageModel>().IsNotNull())
            {
                udcWpfBootstrapper.NavigationPanelBuilder.AddWorkSpaceItem(Resources.AddressPage_NavTreeTitle, new LORLEVEX.WpfDriveViews.Views.AddressPageView(m_udcWpfBootstrapper.ModelRepository, m_udcWpfBootstrapper.ModalEventScope));
            }
        }

        private LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParameters GenerateParameters()
        {
            // Only the concrete DsiNode class takes the DSI branch, with this window passed as the
            // parameters helper. Any other node is cast with as to IDpiNode, which yields null
            // when it is not one.
            if (this.m_deviceInfo.DisplayNode is LORLEVEX.Model.DSI.Node.DsiNode)
            {
                return new LORLEVEX.ParameterComponents.DeviceObjects.Parameter.DsiParameters(
                    this.m_deviceInfo.DisplayNode as LORLEVEX.Model.DSI.Node.IDsiNode, this);
            }
            else return new LORLEVEX.ParameterComponents.DeviceObjects.Parameter.DpiParameters(
                    this.m_deviceInfo.DisplayNode as LORLEVEX.Model.DPI.Node.IDpiNode);
        }

        private LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces.IParameters GenerateDiagnosticItems()
        {
            // Same type test as GenerateParameters, with the DSI diagnostic items also given this
            // window.
            if (this.m_deviceInfo.DisplayNode is LORLEVEX.Model.DSI.Node.DsiNode)
            {
                return new LORLEVEX.ParameterComponents.DeviceObjects.DiagnosticItems.DsiDiagnosticItems(
                       this.m_deviceInfo.DisplayNode as LORLEVEX.Model.DSI.Node.IDsiNode, this);
            }
            else
                return new LORLEVEX.ParameterComponents.DeviceObjects.DiagnosticItems.DpiDiagnosticItems(
                    this.m_deviceInfo.DisplayNode as LORLEVEX.Model.DPI.Node.IDpiNode);
        }

        private bool DiagnosticsAreSupported()
        {
            // Here the DSI branch tests the IDsiNode interface, and any node that fails it is cast
            // directly to IDpiNode, which throws if the cast fails.
            if (this.m_deviceInfo.DisplayNode is LORLEVEX.Model.DSI.Node.IDsiNode)
            {
                var dsiNode = (IDsiNode)this.m_deviceInfo.DisplayNode;
                // For DSI, any port that supports diagnostics makes the answer true.
                foreach (LORLEVEX.Model.DSI.IDsiModule port in dsiNode.Ports.Values)
                {
                    if (port.Diagnostics.IsSupported)
                    {
                        return true;
                    }
                }
            }
            else
            {
                var dpiNode = (IDpiNode)this.m_deviceInfo.DisplayNode;
                // For DPI, the loop returns on the first port enumerated. For example, if the
                // first port is not dual and its default module lacks diagnostics, the result is
                // false even if a later port supports them.
                foreach (LORLEVEX.Model.DPI.IDpiPort port in dpiNode.Ports.Values)
                {
                    if (port.IsDual)
                    {
                        return port.Real.Diagnostics.IsSupported || port.Virtual.Diagnostics.IsSupported;
                    }
                    else return port.IsDual ? port.Real.Diagnostics.IsSupported || port.Virtual.Diagnostics.IsSupported : port.DefaultModule.Diagnostics.IsSupported;
                }
            }
            // Reached when there are no ports, or when no DSI port supports diagnostics.
            return false;
        }

        public async void LoadNode(INode node)
        {
            // A TempNode means the connection is being dropped. RemoveConnection may close the
            // window and abort node creation, and nothing is rebuilt.
            if (node is TempNode)
            {
                this.RemoveConnection();
                return;
            }

            // A temporary device with no online node reports creation once. The node and a UTC
            // timestamp go to NodeCreated2 with the stored user token.
            if (this.m_deviceInfo.OnlineNode.IsNull() && this.m_deviceInfo.IsTemporaryDevice && !this.m_loaded)
            {
                this.m_loaded = true;
                var nodeTypeUserToken = this.m_deviceInfo.RootNode.AttachedNodeProperties.TryGetProperty(this.m_deviceInfo.RootNode, "CcwNodeTypeUserToken");
                var tmp = (RADeviceNodeType)this.TreeNode.NodeType;
                await tmp.NodeCreated2(new Response<INode>(node, DateTime.UtcNow)
                {
                    UserToken = nodeTypeUserToken
                });
            }

            // Runs when the loaded node is not the displayed object. The online node becomes the
            // new node, or null if it is offline.
            if (!this.m_deviceInfo.DisplayNode.RefEquals(node))
            {
                this.m_deviceInfo.OnlineNode = this.SetOnlineNode(node);

                // Hanle the case that device is set to offline.
                if (!this.m_deviceInfo.IsTemporaryDevice)
                {
                    // Only non-temporary devices take the connection. The null-conditional gives
                    // null when there is no online node.
                    this.m_deviceInfo.Connection = (CommConnection)this.m_deviceInfo.OnlineNode?.Connection;
                }
            }

            // The rebuild runs on every call that does not exit at the TempNode check, whether or
            // not the node changed.
            this.ShowDevice();

        }
        public void RemoveConnection()
        {
            // If a subscriber cancels the close, the connection stays and node creation is not
            // aborted.
            if (!this.CloseDeviceWindow(null))
            {
                return;
            }
            else
            {
                // A deleted node skips the abort. Otherwise the stored user token is cast to
                // NodeTypeUserToken and passed to AbortCreateNode.
                if (!this.m_isDeleted)
                {
                    var nodeTypeUserToken = this.m_deviceInfo.RootNode.AttachedNodeProperties.TryGetProperty(this.m_deviceInfo.RootNode, "CcwNodeTypeUserToken");
                    var ticket = (NodeTypeUserToken)nodeTypeUserToken;
                    RADeviceNodeType.AbortCreateNode(ticket);
                }
            }
        }
        
        public async void AddDeviceToProject()
        {
            // The operation's outcome is turned into a result. The view is rebuilt only on
            // success, so the toolbar reflects that the device is now in the project.
            var result = await LongTask.AsResult(this.m_operationManager.AddDeviceToProject(), true);
            if (result.IsSuccess())
            {
                // Refresh the udc device node view for updating the toolbar for AddDeviceToProject
                this.ShowDevice();
            }
        }

        private void ShowDevice()
        {
            // The rebuild runs on the main thread through the invoker captured in SetDeviceData,
            // and does nothing once the device info is closing.
            this.m_threadInvoker.RunActionOnMainThread(() =>
            {
                if (this.m_deviceInfo.Closing == true)
                {
                    return;
                }
                // State is set before the layer is generated so the new pages see current state.
                this.SetDeviceNodeState();
                this.m_elementHost.Child = new ContentPresenter()
                {
                    Content = this.GenerateUdcPresentationLayer()
                };
            });
        }

        private INode SetOnlineNode(INode node)
        {
            // Example: a node whose connection reports offline gives null, so LoadNode stores no
            // online node and, for a non-temporary device, a null connection.
            if (node.IsNotNull() && !node.Connection.IsOffline())
            {
                return node;
            }
            else
            {
                return null;
            }
        }

        public bool IsTemporaryDevice
        {
            get
            {
                return this.m_deviceInfo.IsTemporaryDevice;
            }
        }

        public bool IsReconnecting
        {
            get
            {
                // True while ReconnectDevice holds the flag, that is while its call to LoadNode
                // runs.
                return this.m_isReconnecting != 0;
            }
        }

        public void ReconnectDevice()
        {
            // Exchange sets the flag to 1 and returns the old value. A caller that finds 1 already
            // set returns at once, so only one reconnect runs at a time.
            if (Interlocked.Exchange(ref this.m_isReconnecting, 1) == 1)
            {
                return;
            }

            try
            {
                // A null node is not a TempNode, so LoadNode continues to its online-node and
                // rebuild steps.
                this.LoadNode(null);
            }
            finally
            {
                // The flag is cleared in finally so an exception from LoadNode cannot leave
                // reconnecting stuck at 1.
                this.m_isReconnecting = 0;
            }
        }

        /// <summary>
        /// This function determines the node state based on the this.m_deviceInfo.OnlineNode variable
        /// If this.m_deviceInfo.OnlineNode is not null then the node is online it is set to null the it is offline
        /// </summary>
        private void SetDeviceNodeState()
        {
            // Temporary takes priority over IsOnline. Only the offline case also clears
            // OnlineNode.
            if (this.m_deviceInfo.IsTemporaryDevice)
            {
                this.m_deviceInfo.State = NodeState.TemporaryDevice;
            }
            else if (this.m_deviceInfo.IsOnline)
            {
                this.m_deviceInfo.State = NodeState.Online;
            }
            else
            {
                this.m_deviceInfo.State = NodeState.Offline;
                this.m_deviceInfo.OnlineNode = null;
            }
        }

        private bool DisplayDevelopmentPages()
        {
            //This determines if we should show the dev nav test views.  This gets set in the registry at installation.
            //You can override this by crating a key named DisplayDevelopmentPages as an int and set it to 1.

            var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Fenlevio Automation\\UDC\\4\\DeveloperMachine");
            // OpenSubKey returns null when the key is missing, which means no development pages.
            if (regKey.IsNull())
                return false;
            var val = regKey.GetValue("DisplayDevelopmentPages", 0);
            // Only an integer value of exactly 1 enables the pages. A missing value gives the
            // default 0, and a string value such as "1" gives false.
            return (val is int && (int)val == 1);
        }

        private void Device_Cancel(object sender, EventArgs e)
        {
            // Closes the tool window directly, without publishing the ControlIoRequestEventArgs
            // that CloseDeviceWindow sends first.
            RADeviceNodeType nodeType = this.TreeNode.NodeType as RADeviceNodeType;
            nodeType.CloseDeviceToolWindow(this.TreeNode);
        }

        private bool IsNodePowerflex75x()
        {
            bool isPowerflex75x = false;
            IDpiDeviceInfoClass deviceInfo;
            ((LORLEVEX.Model.Core.IModuleNode)this.m_deviceInfo.DisplayNode.PrimaryModule).Data.TryGetValue<IDpiDeviceInfoClass>(out deviceInfo);
            // TryGetValue is checked first so a module without a device-info entry returns false
            // before GetValue is reached. Otherwise the result is whether its constant options
            // include AdvancedStartupMini.
            if (deviceInfo != null)
            {
                isPowerflex75x = ((LORLEVEX.Model.Core.IModuleNode)this.m_deviceInfo.DisplayNode.PrimaryModule).Data.GetValue<IDpiDeviceInfoClass>().ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdvancedStartupMini);
            }
            return isPowerflex75x;
        }

        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                // The shell hosts this WinForms control, and the WPF content is its Child.
                return this.m_elementHost;
            }
        }

        void DelEvents_AfterExecute(string guid, int id, object customIn, object customOut)
        {
            // Clears the shared marker after the delete command, so the next delete is checked
            // again.
            s_deletedID = -1;
        }

        void DelEvents_BeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
            // The marker is static. Once one window records a delete, the handlers of all other
            // windows return early until AfterExecute resets it.
            if (s_deletedID != -1)
            {
                return;
            }
            // Without DTE or a selection there is nothing to match against this window.
            DTE dte = (DTE)GetService(typeof(DTE));
            if (dte == null || dte.SelectedItems.Count <= 0)
            {
                return;
            }

            // DTE collections are 1-based, so Item(1) is the first selected item. Only a match on
            // this window's tree node ItemId goes further.
            RADeviceNode node = dte.SelectedItems.Item(1).ProjectItem.Object as RADeviceNode;
            if (node != null && node.ItemId == this.m_treeNode.ItemId)
            {
                // Subscribers can veto the delete. cancelDefault then stops the command.
                ControlIoRequestEventArgs args = new ControlIoRequestEventArgs(false);
                this.m_udcWpfBootstrapper.ModelRepository.EventAggregator.SynchronousPublish(args);
                if (args.Cancel)
                {
                    cancelDefault = true;
                }
                else
                {
                    // Marks the window deleted so RemoveConnection will not abort node creation,
                    // and cancels any running workflow.
                    this.m_isDeleted = true;

                    if (this.m_operationManager?.CurrentOperation != null)
                    {
                        this.m_operationManager?.WorkflowManager.CancelWorkflow();
                    }
                }
                // Recorded for the matching node even when the delete was cancelled.
                // OnCloseEventHandler then lets this window close without asking again.
                s_deletedID = (int)node.ItemId;
            }
        }

        public override void OnToolWindowCreated()
        {
            // The debugger subscription is skipped when no debugger service exists. Both cookies
            // are kept for unadvising.
            base.OnToolWindowCreated();
            IVsDebugger debugger = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsDebugger)) as IVsDebugger;
            if (debugger != null)
                debugger.AdviseDebuggerEvents(this, out m_debuggerEventCookie);

            IVsSolution solution = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
            solution.AdviseSolutionEvents(this, out m_solutionEventCookie);
        }

        /// <summary>
        /// The IVsSolutionEvents members here that only return S_OK take no action.
        /// OnBeforeCloseSolution and OnQueryCloseProject are the ones that act.
        /// </summary>
        public int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy hierarchy, int added)
        {
            return VSConstants.S_OK;
        }

        void CaptureExitEvents_BeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
        }

        public int OnAfterOpenSolution(object unkReserved, int newSolution)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterCloseSolution(object unkReserved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseProject(IVsHierarchy hierarchy, int removed)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object unkReserved)
        {
            ((IVsWindowFrame)this.Frame).CloseFrame(65792);
            // Unsubscribes after closing the frame, so this window gets no further solution or
            // debugger events.
            this.UnadviseVisualStudioEvent();
            return VSConstants.S_OK;
        }
        private void UnadviseVisualStudioEvent()
        {
            // Used on solution close and by OnCloseEventHandler, with the cookies from
            // OnToolWindowCreated.
            this.UnadviseDebuggerEvents();
            this.UnadviseSolutionEvents();
        }
        private void UnadviseDebuggerEvents()
        {
            IVsDebugger debugger = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsDebugger)) as IVsDebugger;
            // Skipped when no debugger service exists, matching the check at advise time.
            if (debugger != null)
                debugger.UnadviseDebuggerEvents(m_debuggerEventCookie);
        }

        public int OnBeforeUnloadProject(IVsHierarchy realHierarchy, IVsHierarchy stubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseProject(IVsHierarchy hierarchy, int removing, ref int cancel)
        {
            //ask the hierarchy project name and check with the stored value in m_treeNode to
            //see if I should close the tool window. 
            object temp;
            // The project's name is read from the root item, despite the variable name, and
            // compared with the name from this window's tree hierarchy.
            hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectName, out temp);
            string projectGuid = temp.ToString();
            IVsHierarchy treeHier = m_treeNode.Hierarchy as IVsHierarchy;
            // Without a hierarchy on the tree node, closing goes ahead without asking subscribers.
            if (treeHier.IsNull())
            {
                return VSConstants.S_OK;
            }
            ControlIoRequestEventArgs args = new ControlIoRequestEventArgs(false);
            // The close request goes out before the names are compared, so a cancel sets cancel to
            // -1 even when the closing project is not this window's.
            this.m_udcWpfBootstrapper.ModelRepository.EventAggregator.SynchronousPublish(args);
            if (args.Cancel)
            {
                // A nonzero cancel value tells the shell to veto the project close.
                cancel = -1;
                return VSConstants.S_OK;
            }
            treeHier.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectName, out temp);
            string treeGuid = temp.ToString();
            // A different project name leaves this window open.
            if (projectGuid != treeGuid)
            {
                return VSConstants.S_OK;
            }
            ToolWindowPane windowPane = null;
            // Only a positive window ID is looked up. FindToolWindow with create false returns an
            // existing DeviceWindow, and its frame is closed.
            if (this.m_deviceInfo.WindowID > 0)
            {
                windowPane = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), (int)this.m_deviceInfo.WindowID, false);
                if (windowPane != null && windowPane.Frame != null)
                {
                    ((IVsWindowFrame)windowPane.Frame).CloseFrame(65792);
                }
            }
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object unkReserved, ref int cancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy realHierarchy, ref int cancel)
        {
            return VSConstants.S_OK;
        }
        private void UnadviseSolutionEvents()
        {
            IVsSolution solution = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
            if (solution != null)
                solution.UnadviseSolutionEvents(m_solutionEventCookie);
        }

        public Result OnCloseEventHandler()
        {
            // Without a root node the window closes at once and unadvises its shell events.
            if (this.m_deviceInfo?.RootNode.IsNull() == true)
            {
                this.UnadviseVisualStudioEvent();
                return Result.GetSuccessResult();
            }
            else if (this.m_deviceInfo.Closing == true)
            {
                // A closing device also closes without asking subscribers.
                this.UnadviseVisualStudioEvent();
                return Result.GetSuccessResult();
            }
            else if (this.m_treeNode.ItemId == (ulong)s_deletedID)
            {
                // With no delete recorded, -1 converts to ulong.MaxValue (18446744073709551615). A
                // match means this node is being deleted, and the veto was already asked in
                // DelEvents_BeforeExecute.
                return Result.GetSuccessResult();
            }
            else
            {
                // Otherwise subscribers decide. A cancel returns a cancel result, which keeps the
                // window open.
                ControlIoRequestEventArgs e = new ControlIoRequestEventArgs(false);
                this.m_udcWpfBootstrapper.ModelRepository.EventAggregator.SynchronousPublish(e);
                if (e.Cancel)
                {
                    return Result.GetCancelResult();
                }

                return Result.GetSuccessResult();
            }
        }

        protected void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change copies the sender's Caption, whichever property changed.
            this.Caption = ((RADeviceNodeInfo)sender).Caption;
        }

        //specified by ISerializable, needed to support loanding toolwindows upon restarting the VS
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        public void CloseDeviceIDList()
        {
            ToolWindowPane windowPane = null;
            foreach (int id in this.m_dialogIDList)
            {
                // With create false, IDs without an open window return null and are skipped.
                windowPane = ((Microsoft.VisualStudio.Shell.Package)this.Package).FindToolWindow(typeof(DeviceWindow), id, false);
                if ((windowPane != null) && (windowPane.Frame != null))
                {
                    ((IVsWindowFrame)windowPane.Frame).CloseFrame(65792);
                }
            }
        }

        /// <summary>
        /// Call back method when receive F1 event request.
        /// </summary>
        /// <param name="e"></param>
        public void OnEvent(HelpProviderEventArgs e)
        {
            // Empty or null topics do nothing.
            if (!e.HelpTopic.IsNullOrEmpty())
            {
                // Example: a topic of "Parameters" becomes the F1 keyword "UDC_Parameters".
                var strHelpKeyWord = "UDC_" + e.HelpTopic;

                Help2 rawHelp = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsHelp)) as Help2;
                rawHelp.DisplayTopicFromF1Keyword(strHelpKeyWord);
            }
        }



        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            ToolWindowPane windowPane = null;
            // Any debugger mode change closes this window's frame when it has a positive window
            // ID.
            if (this.m_deviceInfo.WindowID > 0)
            {
                windowPane = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), (int)this.m_deviceInfo.WindowID, false);
                if ((windowPane != null) && (windowPane.Frame != null))
                {
                    ((IVsWindowFrame)windowPane.Frame).CloseFrame(65792);
                }
            }
            // Zero is S_OK, so the debugger sees the event as handled.
            return 0;
        }

        public event EventHandler<EventArgs<BasicMessage>> InputNeeded;
        public void FireInputNeeded(BasicMessage input)
        {
            // Raised with this window as sender. Code that holds this window as IParametersHelper
            // can use it to ask for input.
            this.InputNeeded.RaiseEvent(this, new EventArgs<BasicMessage>(input));
        }

        private bool IsNewDevice()
        {
            // True only when the device is offline and the definition modal was requested. Because
            // SetDeviceData clears the flag after the first build, later rebuilds always get
            // false.
            return !this.m_deviceInfo.IsOnline && this.m_displayDeviceDefinitionModal;
        }
    }


}
