/*
 * Defines the tree node type for PVc application nodes under a project node. InitCommands attaches
 * a Query and an Invoke handler to each of seven context-menu commands, and also a double-click
 * handler. Every command handler fetches the global IPVcPrjOrgService and returns early when the
 * service is absent or no application is open. A double-click goes through
 * EnsurePvcApplicationLoaded and OpenApplication, which open or create the application and then
 * add tag, alarm, recipe and screen nodes. OnParentBuild rebuilds PvcNode children from the
 * library's moniker file one line at a time, and AddPvcViaCatalog adds one new, uniquely named
 * child from a catalog item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.PVC.vsx;
using System.Runtime.InteropServices;
using System.Linq;
using System.IO;
using SELDALOR.CatalogService;

using SELDALOR.PVC.Globalization;
using SELDALOR.ShellInterop;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;



using SELDALOR.ControlFlash;


namespace SELDALOR.PVC.vsx.Nodes
{
    /// <summary>
    /// Node type whose nodes are PvcNode instances. Parents places them under project nodes only,
    /// and the node-type GUID below identifies the type.
    /// </summary>
    [Guid("F541B815-6384-4706-9EF0-9FF1E73DE2B4")]
    public class PvcNodeType : AcfTreeNodeType
    {

        #region Fields

        public const string ProjectTypeName = "PVc Project";

        /// <summary>
        /// Each command ID pairs the shared VSCT command set GUID with one command id. InitCommands
        /// looks up a handler for each ID on the node type registered under VSCT.GuidPvcNode, so
        /// the order of these declarations does not matter.
        /// </summary>
        private static readonly CommandID PanelViewComponent_ExportApplicationCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_ExportApplicationCommand);
        private static readonly CommandID PanelViewComponent_ValidateApplicationCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_ValidateApplicationCommand);
        private static readonly CommandID PanelViewComponent_GenerateReportCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_GenerateReportCommand);
        private static readonly CommandID PanelViewComponent_DownloadApplicationCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_DownloadApplicationCommand);
        private static readonly CommandID PanelViewComponent_UploadApplicationCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_UploadApplicationCommand);
        private static readonly CommandID PanelViewComponent_UpdateFirmwareCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_UpdateFirmwareCommand);
        private static readonly CommandID PanelViewComponent_ChangeCatalogCommand = new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_ChangeCatalogCommand);

        #endregion Fields

        #region Construction

        public PvcNodeType() 
            : base()
        { 
        }

        #endregion Construction
        
        #region Overrides

        /// <summary>
        /// The context menu comes from the same command set as the command IDs above, and
        /// ContextMenuId picks the node's menu within it.
        /// </summary>
        public override Guid ContextMenuGuid
        {
            get { return VSCT.GuidPvcVsxCmdSet; ; }
        }

        public override int ContextMenuId
        {
            get { return VSCT.IDMX_PanelViewComponent_Node; ; }
        }
        #endregion Overrides

        #region Methods

        /// <summary>
        /// Abstract factory method implementation.
        /// </summary>
        /// <returns>
        /// Returns a node derived from AcfNode.
        /// </returns>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            // The framework gets a new PvcNode for each node of this type. The as-casts to PvcNode
            // throughout this class rely on that.
            return new PvcNode();
        }

        /// <summary>
        /// The handlers are attached to the node type that Service returns for VSCT.GuidPvcNode,
        /// not to this instance directly. Because these are += subscriptions, calling InitCommands
        /// a second time would attach every handler again, so each query or invoke would run twice.
        /// </summary>
        public override void InitCommands()
        {
            IAcfTreeNodeType nodetype = Service.GetNodeType(VSCT.GuidPvcNode);

            // Each command uses the same pair. Query reports status and caption text through its
            // ref parameters, and Invoke carries out the command for the clicked node.
            IAcfTreeNodeCommand cExportApp = nodetype.GetCommandHandler(PanelViewComponent_ExportApplicationCommand);
            cExportApp.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_ExportApplicationCommand_Query);
            cExportApp.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_ExportApplicationCommand_Invoke);

            IAcfTreeNodeCommand cValidateApp = nodetype.GetCommandHandler(PanelViewComponent_ValidateApplicationCommand);
            cValidateApp.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_ValidateApplicationCommand_Query);
            cValidateApp.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_ValidateApplicationCommand_Invoke);

            IAcfTreeNodeCommand cGenerateReport = nodetype.GetCommandHandler(PanelViewComponent_GenerateReportCommand);
            cGenerateReport.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_GenerateReportCommand_Query);
            cGenerateReport.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_GenerateReportCommand_Invoke);

            IAcfTreeNodeCommand cDownloadApp = nodetype.GetCommandHandler(PanelViewComponent_DownloadApplicationCommand);
            cDownloadApp.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_DownloadApplicationCommand_Query);
            cDownloadApp.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_DownloadApplicationCommand_Invoke);

            IAcfTreeNodeCommand cUploadApp = nodetype.GetCommandHandler(PanelViewComponent_UploadApplicationCommand);
            cUploadApp.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_UploadApplicationCommand_Query);
            cUploadApp.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_UploadApplicationCommand_Invoke);

            IAcfTreeNodeCommand cChangeCatalog = nodetype.GetCommandHandler(PanelViewComponent_ChangeCatalogCommand);
            cChangeCatalog.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_ChangeCatalogCommand_Query);
            cChangeCatalog.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_ChangeCatalogCommand_Invoke);

            IAcfTreeNodeCommand cUpdateFirmware = nodetype.GetCommandHandler(PanelViewComponent_UpdateFirmwareCommand);
            cUpdateFirmware.Query += new TreeNodeCommandQueryHandler(this.cmdPanelViewComponent_UpdateFirmwareCommand_Query);
            cUpdateFirmware.Invoke += new TreeNodeCommandInvokeHandler(this.cmdPanelViewComponent_UpdateFirmwareCommand_Invoke);

            // Open up the PvC settings editor when the user DBL clicks on the project node
            OnDoubleClick += new TreeNodeCommandInvokeHandler(PanelViewComponentNodeType_OnDoubleClick);
        }


        #region Command handlers

        /// <summary>
        /// Firmware update needs both the firmware update service and an open application; if
        /// either is missing, the invoke has no effect. The node is cast with as and then read
        /// without a null check, so this handler expects a PvcNode.
        /// </summary>
        private void cmdPanelViewComponent_UpdateFirmwareCommand_Invoke(IAcfTreeNode node)
        {
            IFirmwareUpdateService firmwareUpdateService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SFirmwareUpdateService))
                                                                     as IFirmwareUpdateService;
            if (firmwareUpdateService != null)
            {
                IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (service == null || !service.IsApplicationOpen())
                {
                    return;
                }

                PvcNode pvcNode = node as PvcNode;

                // The vendor id and product type come from static PvcNode helpers. The product
                // code is looked up from this node's CatalogName, so it follows whatever catalog
                // the node currently carries.
                FlashablePanel flashablePanel = new FlashablePanel(PvcNode.GetVendorId(), 
                                                                      PvcNode.GetProductCode(pvcNode.CatalogName),
					                                                  PvcNode.GetProductType());

                // Get the current communications path used by the panel so it can be preset
                string pathStr;
                // The current communication path is read before the window opens so it can be
                // passed in as the preset path. The window receives the same FlashablePanel
                // instance that backs the new ControlFlashWrapper.
                service.GetCurrentCommunicationPath(out pathStr);
                firmwareUpdateService.ControlFlashWrapper = new ControlFlashWrapper(flashablePanel);
                firmwareUpdateService.OpenFirmwareUpdateWindow(pathStr, flashablePanel, true);
            }
        }

        /// <summary>
        /// Of all the queries, only this one can hide its command, by returning SUPPORTED |
        /// INVISIBLE when the node's catalog lacks CIP support. The service and open-application
        /// checks run first; an early return there keeps ENABLED and leaves text as the caller
        /// passed it.
        /// </summary>
        private void cmdPanelViewComponent_UpdateFirmwareCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null || !service.IsApplicationOpen())
            {
                return;
            }
            PvcNode pvcNode = node as PvcNode;
            if (!PvcNode.SupportsCIP(pvcNode.CatalogName))
            {
                status = (AcfCommandStatus.SUPPORTED | AcfCommandStatus.INVISIBLE);
                return;
            }

            // Child nodes replace the status with LATCHED rather than adding that flag to ENABLED.
            // A node with a null Nodes collection, or an empty one, keeps ENABLED.
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }
       
            text = ShellAndIFRes.PvcAppNodeUpdateFirmwareCaption;
        }
        /// <summary>
        /// This has the same shape as the other queries. Status starts as ENABLED, and an early
        /// return keeps it with the caption untouched. Only with an open application does the query
        /// set LATCHED for a node that has children and supply the caption.
        /// </summary>
        private void cmdPanelViewComponent_ValidateApplicationCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }

            // Validate, Download and Upload use literal captions. The firmware, export, report and
            // catalog captions come from ShellAndIFRes.
            text = "Validate Application";
        }

        /// <summary>
        /// Validation runs on the service's currently open application; the clicked node is not
        /// passed along.
        /// </summary>
        private void cmdPanelViewComponent_ValidateApplicationCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }
            service.ValidateApplication();
        }

        /// <summary>
        /// Same pattern as the validate query: the status changes only to LATCHED, and only when an
        /// application is open and the node has children.
        /// </summary>
        private void cmdPanelViewComponent_DownloadApplicationCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }
            
            text = "Download...";
        }

        /// <summary>
        /// Both the service check and the open-application check must pass before anything is
        /// downloaded.
        /// </summary>
        private void cmdPanelViewComponent_DownloadApplicationCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }

            // Nothing is downloaded for a node that is not a PvcNode. For a PvcNode, its
            // PVcProjectPath goes to the service, with null as the second argument.
            PvcNode pvcNode = acfNode as PvcNode;
            if (pvcNode != null)
            {
                string pvcProjectPath = pvcNode.PVcProjectPath;
                service.DownloadApplicationToPvc(pvcProjectPath, null);
            }
        }    

        /// <summary>
        /// Same pattern as the other queries, with a literal Upload caption set only when an
        /// application is open.
        /// </summary>
        private void cmdPanelViewComponent_UploadApplicationCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }
           
            text = "Upload...";
        }

        private void cmdPanelViewComponent_UploadApplicationCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }
            // The node is only type-checked here. None of its data reaches the upload call.
            if (acfNode is PvcNode)
            {
                // Upload passes an empty file path, the system temp folder as pvxFilesPath, no
                // owner window, and a callback that ignores its arguments. Nothing in this class
                // therefore reacts to the upload's outcome.
                string filePath = "";
                string pvxFilesPath = Path.GetTempPath();

                service.UploadApplicationFromPvc((System.Windows.Forms.IWin32Window)null, filePath, pvxFilesPath, (src, args) =>
                {
                });
            }
        }

        /// <summary>
        /// Same pattern as the other queries. The caption comes from resources and is set only when
        /// an application is open.
        /// </summary>
        private void cmdPanelViewComponent_ExportApplicationCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }

            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }
            
            text = ShellAndIFRes.PvcAppNodeExportApplicationCaption;
        }

        /// <summary>
        /// Export acts on the service's currently open application, like validate and report, and
        /// does not use the clicked node.
        /// </summary>
        private void cmdPanelViewComponent_ExportApplicationCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }
            service.ExportApplication();
        }

        /// <summary>
        /// Same pattern as the other queries. LATCHED is set when the node has children, and the
        /// caption comes from resources.
        /// </summary>
        private void cmdPanelViewComponent_GenerateReportCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }
           
            text = ShellAndIFRes.PvcAppNodeGenerateReportCaption;
        }

        /// <summary>
        /// The report is generated for whatever application the service currently has open.
        /// </summary>
        private void cmdPanelViewComponent_GenerateReportCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }

            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }
            service.GenerateApplicationReport();
        }

        /// <summary>
        /// Same pattern as the other queries. The caption comes from
        /// ShellAndIFRes.PvcAppNodeChangeCatalog.
        /// </summary>
        private void cmdPanelViewComponent_ChangeCatalogCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;

            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open do not enable the command
            if (!service.IsApplicationOpen())
            {
                return;
            }
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                status = AcfCommandStatus.LATCHED;
            }

            text = ShellAndIFRes.PvcAppNodeChangeCatalog;
        }

        private void cmdPanelViewComponent_ChangeCatalogCommand_Invoke(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            // If the application is not open, do nothing
            if (!service.IsApplicationOpen())
            {
                return;
            }

            // The catalog change is keyed by the node's PVcProjectPath, so a node that is not a
            // PvcNode causes no change.
            PvcNode pvcNode = acfNode as PvcNode;
            if (pvcNode != null)
            {
                string pvcProjectPath = pvcNode.PVcProjectPath;
                service.ChangePVcCatalog(pvcProjectPath);
            }
        }
        #endregion Comand Handlers

        /// <summary>
        /// The double-click handler is the one node handler that does not return when no
        /// application is open, because its job is to open one. It records the open state before
        /// loading so it can tell afterwards whether this click did the opening.
        /// </summary>
        private void PanelViewComponentNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return;
            }
            bool applicationIsOpen = service.IsApplicationOpen();
  

            PvcNode pvcNode = acfNode as PvcNode;
            // isDirty starts as true. When there is no selection, or its CamProject is not a
            // PvcLibrary, the Save branch below is therefore skipped, and pvcLibrary is never used
            // while it is null.
            bool isDirty = true;
            PvcLibrary pvcLibrary = null;
            if (pvcNode != null && pvcNode.Selection != null)
            {
                pvcLibrary = pvcNode.Selection.CamProject as PvcLibrary;
                if (pvcLibrary != null)
                {
                    isDirty = pvcLibrary.IsDirty;
                }
            }

            if (EnsurePvcApplicationLoaded(acfNode)) // Opens the application if not already open
            {
                service.OpenSettingsEditor();
                // Save runs only when this double-click opened the application and the library was
                // clean beforehand. For example, a closed application over a clean library is
                // opened and then saved. An application that was already open, or a library that
                // was already dirty, is left alone.
                if (!applicationIsOpen && !isDirty)
                {
                    // reset dirty status
                    pvcLibrary.Save(); // Tricks the dirty flag to become false
                }
            }
        }

        /// <summary>
        /// Returns true when an application is open on return. The shell environment is set to
        /// PVcinCCW on every call, even when an application is already open. Only a closed
        /// application leads to OpenApplication, which receives disableCreateProject so a caller
        /// can ask to open an existing application without creating a new one.
        /// </summary>
        public bool EnsurePvcApplicationLoaded(
            IAcfTreeNode acfNode, bool disableCreateProject = false)
        {
            bool result = false;
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return result;
            }

            service.SetPVcShellEnvironment(PVcShellEnvironment.PVcinCCW);
            result = service.IsApplicationOpen();
            if (!result)
            {
                result = OpenApplication(acfNode, disableCreateProject);
            }
            return result;
        }

        /// <summary>
        /// Opens or creates the node's application and then mirrors its tags, alarms, recipes and
        /// screens into the tree as child nodes. acfNode.Selection must be non-null, because its
        /// Project and Tag are read without a check.
        /// </summary>
        private bool OpenApplication(IAcfTreeNode acfNode, bool disableCreateProject=false)
        {
            bool result = false;
            IPVcPrjOrgService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return result;
            }

            IAcfProject acfProject = acfNode.Selection.Project;
            string path = acfProject.ProjectFolder;
            // createApp is cleared in only two cases: the node is not a PvcNode, or the node's
            // project folder holds a .cha file named after the application.
            bool createApp = true;
            PvcNodeProperties pvcNodeProperties = acfNode.Selection.Tag as PvcNodeProperties;

            if (pvcNodeProperties != null)
            {
                PvcNode pvcNode = acfNode as PvcNode;
                if (pvcNode != null)
                {

                    if (pvcNode.PVcProjectPath != String.Empty && Directory.Exists(pvcNode.PVcProjectPath))
                    {
                        // See if an application exists (if there's a cha file then there must also be a application)
                        string[] chaFiles = Directory.GetFiles(pvcNode.PVcProjectPath, "*.cha");
                        foreach (var chaFile in chaFiles)
                        {
                            var file = new System.IO.FileInfo(chaFile);
                            // The application name is the file name up to its first dot. For
                            // "Line1.cha" the stem is "Line1", and for "Line1.bak.cha" it is also
                            // "Line1", so either file matches an application named Line1. The
                            // *.cha pattern ensures a dot exists, so idx is never -1.
                            int idx = file.Name.IndexOf(".", 0);
                            if (file.Name.Substring(0, idx) == pvcNodeProperties.Name)
                            {
                                // app exists
                                createApp = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    createApp = false;
                }


                // The browser type name depends on the edition preference: Enterprise selects the
                // second name, and any other edition keeps the first. The name is given to the
                // service before Initialize runs.
                var edition = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
                string commBrowserName = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
                if (edition == RSLinxEdition.Enterprise)
                {
                    commBrowserName = "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";
                }
                service.SetRSLinxBrowserName(commBrowserName);

                // When an application must be created but disableCreateProject is set, the method
                // returns Initialize's result without creating anything.
                result = service.Initialize(path);
                if (createApp)
                {
                    if (disableCreateProject)
                        return result;

                    // If creating from the node's catalog name fails, the first platform in the
                    // service's list is used instead. The node's Name and CatalogName are then
                    // rewritten from the resulting application info, and result becomes true after
                    // that read. An empty platform list ends the method with the failed result.
                    result = service.CreateNewApplication(pvcNodeProperties.CatalogName);
                    if (!result)
                    {
                        // A catalog issue, resort to hardcode
                        List<PlatformInfo> platformInfoList;
                       
                        service.GetPlatformInfoList(out platformInfoList);
                        if (platformInfoList.Count > 0)
                        {
                            service.CreateNewApplication(platformInfoList[0].PlatformDisplayName);
                            // Now, reset the names
                            ApplicationInfo appInfo;
                            service.GetCurrentApplicationInfo(out appInfo);
                            pvcNode.Name = appInfo.Name;
                            pvcNode.CatalogName = appInfo.PlatformDisplayName;
                            result = true;
                        }
                        else
                        {
                            return result;
                        }
                    }
                }
                else
                {
                    // An existing application is opened by name from the project folder. Both the
                    // open call and IsApplicationOpen must succeed for the method to go on.
                    result = service.OpenApplication(pvcNodeProperties.Name, path);
                    if (!result)
                    {
                        return result;
                    }
                    result = service.IsApplicationOpen();
                    if (!result)
                    {
                        return result;
                    }

                    // When the catalog name equals this literal, it is replaced on both the node
                    // and its properties by the platform display name the opened application
                    // reports.
                    if (pvcNodeProperties.CatalogName == "PanelView Component") // This special cases an issue with Import PVx file that lacks a valid CatalogName
                    {
                        ApplicationInfo appInfo;
                        service.GetCurrentApplicationInfo(out appInfo);
                        pvcNode.CatalogName = appInfo.PlatformDisplayName;
                        pvcNodeProperties.CatalogName = appInfo.PlatformDisplayName;
                        result = true;
                    }
                }
            }
            // This check also covers a selection whose Tag is not PvcNodeProperties. In that case
            // nothing was opened above, result is still false, and the method stops here unless an
            // application was already open.
            if (!service.IsApplicationOpen())
            {
                return result;
            }
            // Now that we have opened a PvC .prj file, update in the acf tree the screens, tags, alarms and recipes
            if (acfProject != null)
            {

                // PvC document is parent node to these items
                IAcfTreeNode pvcParentDocumentNode = acfProject.FindTreeNode(acfProject.CamProject);
                // The project's document node must exist. Without it no child nodes are added and
                // false is returned.
                if (pvcParentDocumentNode == null)
                {
                    result = false;
                    return result;
                }

                ApplicationInfo appInfo;
                service.GetCurrentApplicationInfo(out appInfo);

                // Child nodes are added in a fixed order: tags, alarms and recipes, then the
                // screens node with its startup screen number updated, and then one screen node
                // for each ScreenInfo the service lists.
                PvcTagNodeType pvcTagNodeType = new PvcTagNodeType();
                pvcTagNodeType.AddPvcTagNode(acfNode);

                PvcAlarmNodeType pvcAlarmNodeType = new PvcAlarmNodeType();
                pvcAlarmNodeType.AddPvcAlarmNode(acfNode);

                PvcRecipeNodeType pvcRecipeNodeType = new PvcRecipeNodeType();
                pvcRecipeNodeType.AddPvcRecipeNode(acfNode);

                PvcScreensNodeType pvcScreensNodeType = new PvcScreensNodeType();
                pvcScreensNodeType.AddPvcScreensNode(acfNode);
                pvcScreensNodeType.UpdateStartupScreenNumber(acfNode);

                List<ScreenInfo> screenInfoList;
                service.GetScreenInfoList(out screenInfoList);
                foreach (var screenInfo in screenInfoList)
                {
                    PvcScreenNodeType pvcScreenNodeType = new PvcScreenNodeType();
                    pvcScreenNodeType.AddPvcScreen(acfNode, screenInfo);
                }

                int startupScreen = 0;
                service.GetStartupScreenNumber(out startupScreen);

                // The screens node is found by comparing runtime type names. Single throws unless
                // exactly one such child exists, and the startup lookup likewise throws unless
                // exactly one screen's PvcScreenNodeProperties.ScreenNum matches. For example,
                // startup number 2 with screens 1, 2 and 3 selects the node whose ScreenNum is 2.
                var screensNode = acfNode.Nodes.Where(x => x.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcScreensNode").Single();

                var startupScreenNode = screensNode.Nodes.Where(x => ((PvcScreenNodeProperties)x.Selection.Tag).ScreenNum == startupScreen).Single();
                // The startup screen's hierarchy and item id are registered with the service as
                // the screen node hierarchy. The startup number is then stored on the node
                // properties.
                service.UpdateNodeHierarchy(PVcNodeHierarchy.PVcScreenNodeHierarchy, startupScreenNode.Hierarchy as IVsHierarchy, startupScreenNode.ItemId);

                pvcNodeProperties.StartupScreen = startupScreen;

                // The document node is refreshed, first itself and then its children, only after
                // all additions. Only then does the method report success.
                pvcParentDocumentNode.Refresh();
                pvcParentDocumentNode.RefreshChildren();
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Returns the first window id at or above nWindowID that no PvcNode child of the project
        /// uses, or 0 when the project node is null. Children are recognised by their node type's
        /// full name. Example: children with ids 1 and 2 and an input of 1. The id 1 collides, so
        /// the recursive call starts at 2; 2 collides again, so the next call returns 3, and 3 is
        /// the result.
        /// </summary>
        private int GetValidWindowID(int nWindowID, IAcfTreeNode acfProjectTreeNode) 
        {
            if (acfProjectTreeNode == null)
            {
                return 0;
            }
            int iTestWindowID = nWindowID;
            foreach (IAcfTreeNode treeNodeChild in acfProjectTreeNode.Nodes)
            {
                if (treeNodeChild.NodeType.ToString() == "SELDALOR.PVC.vsx.Nodes.PvcNodeType")
                {
                    PvcNode pvcNode = treeNodeChild as PvcNode;
                    if ( nWindowID == pvcNode.WindowID) 
                    {
                        iTestWindowID++;
                        iTestWindowID = GetValidWindowID(iTestWindowID, acfProjectTreeNode );
                    }
                }
            }
            return iTestWindowID;
        }
        #endregion Methods

        #region Parent Build

        /// <summary>
        /// Nodes of this type are built only under project nodes, which is why OnParentBuild treats
        /// parentNode as a project whose CamProject is a PvcLibrary.
        /// </summary>
        public override Guid[] Parents
        {
            get { return new Guid[]{NodeTypes.Project}; }
        }

        /// <summary>
        /// Reads the file named by the parent's PvcLibrary moniker and adds one PvcNode for each
        /// line; fields within a line are separated by semicolons. Any exception inside the body is
        /// caught and discarded. A failure part-way therefore ends the build with the nodes added
        /// so far and skips the IsDirty reset at the end.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            try
            {
                string path = (parentNode.Selection.CamProject as PvcLibrary).Moniker;
                System.IO.FileInfo file = new System.IO.FileInfo(path);
                if (!System.IO.File.Exists(path))
                {
                    // A moniker with no file behind it adds no children and leaves the library's
                    // dirty flag as it was.
                    return;
                }
                // Create an instance of StreamReader to read from a file.
                System.IO.StreamReader sr = file.OpenText();

                string line = sr.ReadLine();
                while(line != null) {
                    string appName = "";
                    string catalogName = "";
                    // Field 0 is the application name and field 1 the catalog name. With four or
                    // more fields, the name is replaced by the stem of the first .cha file in the
                    // moniker's folder. For example, "Plant;CatA" gives name Plant and catalog
                    // CatA, while "Plant;CatA;x;y" beside Mixer.cha gives name Mixer. An empty
                    // line still splits into one empty field and so yields a node with an empty
                    // name.
                    string[] splitline = line.Split(new char[]{';'});

                    for (int j = 0; j < splitline.Length; j++)
                    {                        
                        if (j == 0)
                            appName = splitline[0];
                        if (j == 1)
                            catalogName = splitline[1];
                        if (j == 2)
                        {
                            string applPath = file.DirectoryName;
                        }
                        if (j == 3)
                        {
                            string[] chaFiles = System.IO.Directory.GetFiles(file.DirectoryName, "*.cha");
                            for (int i = 0; i < chaFiles.Length; i++)
                            {
                                System.IO.FileInfo chaFile = new System.IO.FileInfo(chaFiles[i]);
                                int idx = chaFile.Name.IndexOf(".", 0);
                                appName = chaFile.Name.Substring(0, idx);
                                break;
                            }
                        }
                    }
                    var pvcNodeProperties = new PvcNodeProperties();
                    pvcNodeProperties.Name = appName;
                    pvcNodeProperties.CatalogName = catalogName;
                    // When the factory declines to create a node, or the result is not a PvcNode,
                    // the next line is read before continue. Without that read, the loop would
                    // process the same line forever.
                    IAcfTreeNode pvcNodeChild = factory.AddChildNode(null, pvcNodeProperties);
                    if (pvcNodeChild == null)
                    {
                        line = sr.ReadLine();
                        continue;
                    }
                    PvcNode pvcNode = pvcNodeChild as PvcNode;
                    if (pvcNode == null)
                    {
                        line = sr.ReadLine();
                        continue;
                    }
                        
                    // Unlike with source ssc files that require some work to set the names
                    // on the AcfNode and CAM.Edit, when we read from a PVx file the node and 
                    // CAM.Edit names are already set. They are refreshed with correct name.
                    pvcNode.Name = appName;
                    // The unique id is derived from the application name here, just as in
                    // AddPvcViaCatalog, so nodes restored from the file and nodes added from a
                    // catalog are identified the same way.
                    pvcNode.SetUniqueID(appName);
                    pvcNode.CatalogName = catalogName;

                    // Is the node being restored? Update the hierarchy
                    var pvcService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    if (pvcService != null)
                    {
                        pvcService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcSettingsNodeHierarchy, pvcNode.Hierarchy as IVsHierarchy, pvcNode.ItemId);
                    }
                    (parentNode.Selection.CamProject as PvcLibrary).PvcNode = pvcNode;

                    // The library's PvcNode was just set from this line. With several lines it
                    // ends up holding the node built from the last line.
                    line = sr.ReadLine();
                }

                // Close the file.
                sr.Close();
                ((parentNode.Selection.CamProject as PvcLibrary)).IsDirty = false;
            }

            catch { }
        }

        /// <summary>
        /// Adds one PvcNode for a catalog item under the project node, marks the library dirty, and
        /// returns the chosen name through pvcAppName, which is left empty on any false return.
        /// Items whose CatalogItemData is the string "Import" use their own Name as the application
        /// name and their Category as the catalog. Other items get a generated name and use Name as
        /// the catalog.
        /// </summary>
        public bool AddPvcViaCatalog
            (IAcfTreeNode acfProjectNode, IDeviceCatalogItem catalogName, out string pvcAppName)
        {
            // Numbering starts one past the current child count. With two children the first
            // candidate is PVcApplication3. If a child already uses that as its id or caption, the
            // loop tries PVcApplication4, and so on.
            int numApp = acfProjectNode.Nodes.Count + 1;
            // Avoid Name Conflicts
            string appNamePrefix = "PVcApplication";
            // These three catalog names switch only the prefix, so the same example would start at
            // PV800_App3.
            if (catalogName.Name == "2711R-T10T" ||
                catalogName.Name == "2711R-T7T" ||
                catalogName.Name == "2711R-T4T"
                )
                appNamePrefix = "PV800_App";
            // The cast to string throws when CatalogItemData holds a non-string object; a null
            // value simply differs from "Import". An imported name that is already taken is
            // replaced outright by the generated prefix-and-number form.
            string newName = (string)catalogName.CatalogItemData == "Import" ? catalogName.Name : appNamePrefix + numApp;
            while (!IsNameUnique(acfProjectNode, newName))
            {
                numApp++;
                newName = appNamePrefix + numApp;
            }
                
            var pvcNodeProperties = new PvcNodeProperties();
            pvcNodeProperties.Name = newName;
            pvcNodeProperties.CatalogName = (string)catalogName.CatalogItemData == "Import" ? catalogName.Category : catalogName.Name;
            pvcAppName = string.Empty;
 
            // The factory comes from the project node for VSCT.GuidPvcNode. If it is missing, or
            // the created child is null or not a PvcNode, the tree and library are not changed.
            IAcfTreeNodeFactory factory = acfProjectNode.GetFactory(VSCT.GuidPvcNode);
            if (factory == null)
            {
                return false;
            }
                        
            IAcfTreeNode pvcNodeChild = factory.AddChildNode(null, pvcNodeProperties);
            if (pvcNodeChild == null)
            {
                return false;
            }
        
            PvcNode pvcNode = pvcNodeChild as PvcNode;
            if (pvcNode == null)
            {
                return false;
            }
            pvcAppName = newName;
            pvcNode.Name = newName;
            pvcNode.SetUniqueID(newName);
            pvcNode.CatalogName = pvcNodeProperties.CatalogName;
            (acfProjectNode.Selection.CamProject as PvcLibrary).PvcNode = pvcNode;
            (acfProjectNode.Selection.CamProject as PvcLibrary).IsDirty = true;
            // Must have a path with the application before falling off
            if (!Directory.Exists(pvcNode.PVcProjectPath))
            {
                // The project folder is created before returning, so later calls that read
                // PVcProjectPath find an existing directory.
                Directory.CreateDirectory(pvcNode.PVcProjectPath);
            }
            // Is the node being restored? Update the hierarchy
            var pvcService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pvcService != null)
            {
                // This registers the settings hierarchy the same way OnParentBuild does, so a node
                // added from a catalog and one restored from the file are registered alike.
                pvcService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcSettingsNodeHierarchy, pvcNode.Hierarchy as IVsHierarchy, pvcNode.ItemId);
            }

            return true;
        }

        /// <summary>
        /// A name clashes when it equals the UniqueId or the Caption of any direct child, whatever
        /// that child's node type. The == comparison is ordinal and case-sensitive, so
        /// PVcApplication3 and pvcapplication3 count as different names.
        /// </summary>
        private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
        {
            foreach (IAcfTreeNode pvcNode in acfProjectNode.Nodes)
            {
                if (pvcNode.UniqueId == name || pvcNode.Caption == name)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion Parent Build

        /// <summary>
        /// The default style uses the same VSCT.GuidPvcNode id that InitCommands uses to look up
        /// this node type.
        /// </summary>
        public override Guid StyleDefault
        {
            get { return VSCT.GuidPvcNode; }
        }
    }
}
