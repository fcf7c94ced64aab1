/*
 * Represents a device configuration as a child node under a project node in the project tree, and
 * handles that node's commands. When the parent project is built, it looks for the persist file
 * next to the library file, loads it into the shared device data manager if the software is
 * compatible, and adds one child node. The open, update-firmware and double-click handlers are
 * hooked up in InitCommands. Their query handlers check whether the data manager has an active
 * device and, for firmware, the state of the detail header view model. Services are fetched again
 * from GsrServicesProvider on every use rather than cached.
 */
namespace TORLELIX.Vsx.Nodes
{
    using EnvDTE;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using ZalveLia.Acf.VsxBase.Utility;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using SELDALOR.ControlFlash;
    using TORLELIX.CommonDialog;
    using TORLELIX.DeviceDataManager;
    using TORLELIX.DeviceDetailsView;
    using TORLELIX.DeviceDetailsViewModel;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.View;
    using TORLELIX.SLE.DataManager;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;
    using System.Windows.Controls;
    using GuidList = TORLELIX.Vsx.GuidList;


    #region Global Sealed Referance (GSR) Node Type

    [Guid("f72190d3-499F-483c-8a5e-9e75bc64d73d")]
    public class GSRNodeType : AcfTreeNodeType
    {
        private const String GSRNodeStyleName = "GSRNode";
        /// <summary>
        /// Each command ID pairs the package command set with a command number; InitCommands uses
        /// them to look up the command handlers on the node type.
        /// </summary>
        private static readonly System.ComponentModel.Design.CommandID cmdOpen = new System.ComponentModel.Design.CommandID(GuidList.GuidGSRVsxCmdSet, PkgCmdIDList.CommandOpen);
        private static readonly System.ComponentModel.Design.CommandID cmdUpdateFirmware = new System.ComponentModel.Design.CommandID(GuidList.GuidGSRVsxCmdSet, PkgCmdIDList.CommandUpdateFirmware);

        public GSRNodeType()
            : base()
        {
        }

        #region Menu Handling
        public override Guid ContextMenuGuid
        {
            get { return GuidList.GuidGSRVsxCmdSet; }
        }

        /// <summary>
        /// Resolved on every access, so it always returns whichever data manager service is
        /// registered at that moment.
        /// </summary>
        private static IDeviceDataManager DataMgr
        {
            get
            {                
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        public override int ContextMenuId
        {
            get
            {
                // Without an active device this returns -1 in place of the component context menu
                // ID.
                return DataMgr.IsActiveDeviceExistent() ? PkgCmdIDList.GSRComponentContextMenu : -1;
            }
        }
        #endregion

        /// <summary>
        /// Holds the most recently created node; each call to CreateAcfTreeNode overwrites it.
        /// </summary>
        private AcfTreeNode GsrNode { get; set;}

        public override AcfTreeNode CreateAcfTreeNode()
        {
            IDeviceDataManager dataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            ISLEDataManager sleDataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            // With an active device, the node is built from the active configuration and the
            // active model; otherwise the parameterless constructor is used.
            if(DataMgr.IsActiveDeviceExistent())
                GsrNode = new GSRNode(dataManager.ActiveDeviceConfiguration, sleDataManager.ActiveModel);
            else
                GsrNode = new GSRNode();

            return GsrNode;
        }

        public override Guid StyleDefault
        {
            get
            {
                return GuidList.GuidGSRNodeTypeStyle;
            }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            GSRLibrary gsrLib = parentNode.Selection.CamProject as GSRLibrary;
            FileInfo fileInfo =  new FileInfo(gsrLib.Moniker);
            // The persist file is expected in the same directory as the library's moniker file.
            String fileName = Path.Combine(fileInfo.DirectoryName, GeneralRes.ProjectPersistFileName);
            FileInfo projectFile =  new FileInfo( fileName);
            // If there is no persist file, no child node is added and the library's dirty flag is
            // left unchanged.
            if(projectFile.Exists == false)
                return;
            IDeviceDataManager dataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            if (dataManager == null)
                return;

            try
            {
                // These are the fallback values used when the compatibility check fails: the
                // default node name and the first catalog ID in the store, which is null if the
                // store holds none.
                String deviceName = GeneralRes.DefaultGSR830NodeName;
                String catalogId;
                // The using block closes the store before the data manager reads the same file.
                using (IObjectStore objectReader = ObjectStore.Open(fileName))
                    catalogId = objectReader.ReadCatalogId().FirstOrDefault();
                if (dataManager.CheckSWCompatibility(fileName))
                {
                    dataManager.Read(fileName);
                    // The configuration was just read from disk, so its working copy starts out
                    // clean.
                    dataManager.ActiveDeviceConfiguration.IsWorkingConfigDirty = false;
                    deviceName = dataManager.ActiveDeviceConfiguration.DeviceName;
                    catalogId = dataManager.ActiveDeviceMetaData.CatalogId;
                }

                CreateProjectNode(parentNode, factory, deviceName, catalogId);
            }
            catch (Exception e)
            {
                // Any failure while loading or creating the node shows this message and returns
                // before the library's dirty flag is reset.
                VSMessageBox.Show(String.Format(GeneralRes.ErrorLoadingProjectData, e.Message),
                          GeneralRes.MessageBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                return;
            }

            (parentNode.Selection.CamProject as GSRLibrary).IsDirty = false;
        }

        /// <summary>
        /// This node type can appear only under the project node type.
        /// </summary>
        public override Guid[] Parents { get { return new Guid[] { ZalveLia.Acf.ProjectType.NodeTypes.Project }; } }


        private static GSRDeviceHeaderViewModel DeviceHeaderVm
        {
            // Returns null if the view manager or its active view factory is missing; it is
            // evaluated again on every access, including several times in a single query.
            get
            {
                var viewManager = GsrServicesProvider.Instance.GetServiceProvider((typeof(IDeviceViewManager))) as
                    IDeviceViewManager;
                if (viewManager != null && viewManager.ActiveDeviceViewFactory != null)
                    return
                        viewManager.ActiveDeviceViewFactory.GetViewModel(Guids.CAT_DetailWinHeader) as
                        GSRDeviceHeaderViewModel;

                return null;
            }
        }
        public override void InitCommands()
        {
            IAcfTreeNodeService service = GetService(typeof(IAcfTreeNodeService)) as IAcfTreeNodeService;
            if (service != null)
            {
                IAcfTreeNodeType gsrNodeType = Service.GetNodeType(GuidList.GuidGSRNodeType);
                IAcfTreeNodeCommand gsrCmdOpen = gsrNodeType.GetCommandHandler(cmdOpen);

                gsrCmdOpen.Query += new TreeNodeCommandQueryHandler(this.OpenCmd_Query);
                gsrCmdOpen.Invoke += new TreeNodeCommandInvokeHandler(this.OpenCmd_Invoke);

                IAcfTreeNodeCommand gsrCmdUpdateFirmware = gsrNodeType.GetCommandHandler(cmdUpdateFirmware);

                gsrCmdUpdateFirmware.Query += new TreeNodeCommandQueryHandler(this.UpdateFirmwareCmd_Query);
                gsrCmdUpdateFirmware.Invoke += new TreeNodeCommandInvokeHandler(this.UpdateFirmwareCmd_Invoke);
            }

            // The double-click handler is registered even when the tree node service is
            // unavailable.
            OnDoubleClick += new TreeNodeCommandInvokeHandler(GSRNodeType_OnDoubleClick);
        }

        private void OpenCmd_Invoke(IAcfTreeNode node)
        {            
            OpenDeviceDetailsWindow();
        }

        private void OpenCmd_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {            
            // Without an active device, Open stays supported but is hidden.
            if (DataMgr.IsActiveDeviceExistent())
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.INVISIBLE;
        }

        private void UpdateFirmwareCmd_Invoke(IAcfTreeNode node)
        {
            // The command applies only to GSRNode instances; any other node is ignored.
            GSRNode gsrNode = node as GSRNode;
            if (gsrNode == null)
                return;

          
            var firmwareUpdateService = GsrServicesProvider.Instance.GetServiceProvider(typeof(IFirmwareUpdateService)) as IFirmwareUpdateService;
            if (firmwareUpdateService == null)
                return;
            FlashablePanel flashableDevice = new FlashablePanel();
            // The firmware update window opens only if the flashable panel initializes
            // successfully.
            if (flashableDevice.Init(false))
                firmwareUpdateService.OpenFirmwareUpdateWindow(String.Empty,flashableDevice, true, null);          
        }

        private void UpdateFirmwareCmd_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            var firmwareUpdateService = GsrServicesProvider.Instance.GetServiceProvider(typeof(IFirmwareUpdateService)) as IFirmwareUpdateService;
            // The command is enabled only when all of these hold: there is an active device, the
            // header view model exists, the device is offline, no download or upload is running,
            // and the firmware service is registered. Otherwise it is supported but disabled, and
            // unlike Open it stays visible.
            if (DataMgr.IsActiveDeviceExistent() && DeviceHeaderVm != null && DeviceHeaderVm.IsOnline == false
                && !DeviceHeaderVm.IsDownloading && !DeviceHeaderVm.IsUploading && firmwareUpdateService != null)               
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED;
        }

        private void GSRNodeType_OnDoubleClick(IAcfTreeNode node)
        {            
            // OnParentBuild loads the data manager only when the software compatibility check
            // passes, so having no active device here is reported as an incompatible revision.
            if (DataMgr.IsActiveDeviceExistent() == false)
            {
                CommonMessageBox.Show(MessageViewRes.SWRevisionCheckIncompatibleMsg);
                return;
            }

            OpenDeviceDetailsWindow();            
        }

        private void OpenDeviceDetailsWindow()
        {
            // Instance 0 with create set to true finds the single tool window or creates it.
            var window = GSRVsxPackage.GSRPackage.FindToolWindow(typeof(GSRComponentWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                // A missing window or frame is turned into an exception, not a silent no-op.
                throw new NotSupportedException(GeneralRes.CanNotCreateWindowMessage);
            }
            IVsWindowFrame windowFrame = window.Frame as IVsWindowFrame;
            if (windowFrame != null)
            {
                // A failing HRESULT from Show is converted into an exception.
                ErrorHandler.ThrowOnFailure(windowFrame.Show());
            }
        }

        private bool CreateProjectNode(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory, String deviceName, String catalogId)
        {
            GSRNodeProperties nodeProperties = new GSRNodeProperties();
            nodeProperties.Name = deviceName;
            nodeProperties.CatalogName = catalogId;
            // The factory creates the node from the properties; a null result, or a node that is
            // not a GSRNode, makes this method return false.
            IAcfTreeNode treeNode = factory.AddChildNode(null, nodeProperties);
            if (treeNode == null)
                return false;

            GSRNode gsrNode = treeNode as GSRNode;
            if (gsrNode == null)
                return false;

            gsrNode.Name = deviceName;
            // The device name also serves as the unique ID, which is what IsNameUnique compares
            // against.
            gsrNode.SetUniqueID(deviceName);
            gsrNode.CatalogName = catalogId;
            (parentNode.Selection.CamProject as GSRLibrary).GsrNode = gsrNode;
            // The node's project directory is created if it does not exist yet.
            if (!Directory.Exists(gsrNode.ProjectPath))
                Directory.CreateDirectory(gsrNode.ProjectPath);

            return true;
        }

        public bool AddGSRViaCatalog(IAcfTreeNode acfProjectNode, String catalogName, out String gsrAppName)
        {
            // The candidate name is computed before the factory check, but it is only returned
            // through the out parameter on success.
            var candidateName = FindAvaliableName(acfProjectNode);
            // On every failure path the out parameter remains an empty string.
            gsrAppName = String.Empty;
            IAcfTreeNodeFactory factory = acfProjectNode.GetFactory(GuidList.GuidGSRNodeType);
            if (factory == null)
                return false;
            bool result = CreateProjectNode(acfProjectNode, factory, candidateName, catalogName);
            if (result == false)
                return false;

            gsrAppName = candidateName;
            (acfProjectNode.Selection.CamProject as GSRLibrary).IsDirty = true;
            return true;
        }

        private String FindAvaliableName(IAcfTreeNode acfProjectNode)
        {
            // Example: with 2 existing children, the first candidate is the default name plus "2".
            // If a node already has that ID or caption, the loop tries "3", and so on. With no
            // children, the plain default name is tried first, then the default name plus "1".
            Int32 id = acfProjectNode.Nodes.Count;
            String newname = GeneralRes.DefaultGSR830NodeName; ;
            if (id > 0)
                newname = GeneralRes.DefaultGSR830NodeName + id;

            while (!IsNameUnique(acfProjectNode, newname))
            {
                id++;
                newname = GeneralRes.DefaultGSR830NodeName + id;               
            }

            return newname;            
        }

        private bool IsNameUnique(IAcfTreeNode acfProjectNode, String name)
        {
            foreach (IAcfTreeNode node in acfProjectNode.Nodes)
            {
                // Uses ordinal, case-sensitive string equality against both the unique ID and the
                // caption of each direct child.
                if (node.UniqueId == name || node.Caption == name)
                    return false;
            }

            return true;
        }

        #endregion
    }

}
