/*
 * Manages the device nodes that sit under a project in the solution tree: it wires menu and
 * double-click handlers, rebuilds device children from a manifest when a project node is built,
 * and creates new devices from a file import, a stream copy, a catalog item or a live
 * communication connection. Most creation paths add a RADeviceNodeInfo to the per-project
 * ProjectOwnedRADeviceNodes store, add a child tree node and mark the project extension dirty.
 * They then pass a Response<INode>, with a NodeTypeUserToken as its UserToken, to NodeCreated2 or
 * NodeCopied2. Those finishers give the device a unique name, register offline, online and
 * temporary thumbnail styles that are reused per base name through ImageGuids, store the model
 * node, and may open a device tool window through LaunchSelectedItem. Window IDs come from a
 * counter on the package, which is moved past IDs already held by sibling device nodes.
 */
namespace SELDALOR.DeviceManager
{
    using Microsoft.VisualStudio.Shell;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using Microsoft.VisualStudio.Shell.Interop;
    using LORLEVEX.Comm;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Model.Core.UseComm;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.Utilities.WinForms;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using LORLEVEX.WpfDriveViews;
    using LORLEVEX.WpfViews;
    using SELDALOR.ShellInterop;

    /// <summary>
    /// The fixed GUID gives this node type class a stable identity wherever it is looked up by
    /// GUID.
    /// </summary>
    [Guid("75D061AA-C605-428a-9FC4-8B3D29C6D9F3")]
    public class RADeviceNodeType : AcfTreeNodeType
    {
        /// <summary>
        /// Each command ID pairs the device menu command set GUID with one command number.
        /// InitCommands attaches the catalog and import commands to the project node type and the
        /// open-window and add-to-project commands to the device node type.
        /// </summary>
        private readonly static CommandID s_RaDeviceOfflineCatalog = new CommandID(VSCT.GuidRADeviceMenuCmdSet, VSCT.CmdCatalog);
        private readonly static CommandID s_RaDeviceOfflineImport = new CommandID(VSCT.GuidRADeviceMenuCmdSet, VSCT.CmdImport);
        private readonly static CommandID s_RaDevicePopupOpenDeviceWindow = new CommandID(VSCT.GuidRADeviceMenuCmdSet, VSCT.CmdOpenDeviceWindow);
        private readonly static CommandID s_RaDeviceAddDeviceToProject = new CommandID(VSCT.GuidRADeviceMenuCmdSet, VSCT.CmdAddDeviceToProject);

        /// <summary>
        /// Key of the attached property on a temporary root node that holds its NodeTypeUserToken
        /// (set in AddOnlineViaCommResponse), so code holding only the root can reach the tree
        /// node, node info and connection.
        /// </summary>
        public const string CcwNodeTypeUserToken = "CcwNodeTypeUserToken";
        /// <summary>
        /// Suffixes that turn one image base name into three style keys. For a base name "Drive"
        /// the keys are "Drive", "Drive_online" and "Drive_temp", both in ImageGuids and in the
        /// registered style names.
        /// </summary>
        private const string s_Online = "_online";
        private const string s_Temporary = "_temp";

        #region Construction / Initialization
        /// <summary>
        /// Invoker handed to every model node in InitNode, so that user-confirmation prompts are
        /// raised through it. It is also used to post CopyDevicePrompt.
        /// </summary>
        private IThreadInvoker m_mainInvoker;

        public RADeviceNodeType()
        {
            // Captures the invoker of whichever thread runs the constructor. SetThreadInvoker can
            // replace it later.
            m_mainInvoker = ThreadInvoker.Current;
        }

        /// <summary>
        /// Replaces the invoker. Because InitNode copies the current value into each node, only
        /// nodes initialized after this call pick up the new invoker.
        /// </summary>
        public void SetThreadInvoker(IThreadInvoker mainInvoker)
        {
            m_mainInvoker = mainInvoker;
        }
        /// <summary>
        /// Subscribes Query and Invoke handlers. The command handlers come from the node types, so
        /// this must run before the menus are queried. Calling it twice would subscribe every
        /// handler twice.
        /// </summary>
        public override void InitCommands()
        {
           // Catalog and import are offline-creation commands, so they hang off the project node
           // type, where new devices are added as children.
           IAcfTreeNodeType rootNode =  Service.GetNodeType(ZalveLia.Acf.ProjectType.NodeTypes.Project);

            IAcfTreeNodeCommand CmdRADeviceOfflineCatalog = rootNode.GetCommandHandler(s_RaDeviceOfflineCatalog);
            CmdRADeviceOfflineCatalog.Query +=
                new TreeNodeCommandQueryHandler(CmdRADevice_Offline_Catalog_Query);
            CmdRADeviceOfflineCatalog.Invoke +=
                new TreeNodeCommandInvokeHandler(CmdRADevice_Offline_Catalog_Invoke);

            IAcfTreeNodeCommand CmdRADeviceOfflineImport = rootNode.GetCommandHandler(s_RaDeviceOfflineImport);
            CmdRADeviceOfflineImport.Query +=
                new TreeNodeCommandQueryHandler(CmdRADevice_Offline_Import_Query);
            CmdRADeviceOfflineImport.Invoke +=
                new TreeNodeCommandInvokeHandler(CmdRADevice_Offline_Import_Invoke);

            //Deal with adding commands specific to this node type. 
            IAcfTreeNodeType raDeviceNodeType = Service.GetNodeType(VSCT.GuidRADeviceNode);

            // Open-window and add-to-project act on an existing device, so they are taken from the
            // device node type's own command table.
            IAcfTreeNodeCommand CmdRADeviceOpenDeviceWindow = raDeviceNodeType.GetCommandHandler(s_RaDevicePopupOpenDeviceWindow);
            CmdRADeviceOpenDeviceWindow.Query +=
                new TreeNodeCommandQueryHandler(CmdRADevice_Popup_OpenDeviceWindow_Query);
            CmdRADeviceOpenDeviceWindow.Invoke +=
                new TreeNodeCommandInvokeHandler(CmdRADevice_Popup_OpenDeviceWindow_Invoke);

            IAcfTreeNodeCommand CmdRADeviceAddToProject = raDeviceNodeType.GetCommandHandler(s_RaDeviceAddDeviceToProject);
            CmdRADeviceAddToProject.Query +=
                new TreeNodeCommandQueryHandler(CmdRADevice_AddToProject_Query);
            CmdRADeviceAddToProject.Invoke +=
                new TreeNodeCommandInvokeHandler(CmdRADevice_AddToProject_Invoke);

            // A double-click uses the same window-opening path as the context command, after first
            // clearing one flag on the node info.
            this.OnDoubleClick  += new TreeNodeCommandInvokeHandler(RADeviceNodeType_OnDoubleClick);
        }
        #endregion

        #region AcfTreeNode overrides

        /// <summary>
        /// The context menu lives in the device menu command set. The GUID and the ID together
        /// select the menu shown for device nodes.
        /// </summary>
        public override Guid ContextMenuGuid
        {
            get { return VSCT.GuidRADeviceMenuCmdSet; }
        }

        public override int ContextMenuId
        {
            get { return VSCT.IdmxRaDeviceNode; }
        }



        /// <summary>
        /// Gets the Node Type of the Nodes allowed as parents: Project
        /// </summary>
        public override Guid[] Parents
        {
            // A new array is built on each read. Project nodes are the only allowed parents, which
            // matches OnParentBuild and the creation methods that take a project node as
            // acfParentNode.
            get { return new Guid[] { ZalveLia.Acf.ProjectType.NodeTypes.Project }; }
        }

        /// <summary>
        /// Returns the Unique Guid of the Default Style for this type of node.
        /// </summary>
        public override Guid StyleDefault
        {
            // The default style is the device node GUID, the same GUID used with GetFactory when
            // child device nodes are added.
            get { return VSCT.GuidRADeviceNode; }
        }

        /// <summary>
        /// Runs when a project node builds its children. It reads the list of device files through
        /// GetUsedRADeviceFiles and starts a LoadFile for each one. The tasks are kept in a local
        /// but not awaited, so this method returns while loads may still be running.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // The project attached to the selection is expected to be an IdfCamLibrary. Its
            // FileInfo is used as the device list manifest.
            var idfProject = parentNode.Selection.CamProject as IdfCamLibrary;

            var fileInfo = idfProject.FileInfo;
            var filesToLoad = GetUsedRADeviceFiles(fileInfo);

            foreach (var aFileIfno in filesToLoad)
            {
                try
                {
                    Task task = LoadFile(parentNode, aFileIfno.FullName);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads a manifest in which each line is a file name relative to the manifest's directory,
        /// and turns each line into a FileInfo. For a manifest in C:\P with the line "Dev1.device",
        /// the result holds C:\P\Dev1.device. If a Library2.idf sits beside the manifest, reading
        /// is handed to GetUsedRADeviceFilesFromOldVersions instead.
        /// </summary>
        private FileInfo[] GetUsedRADeviceFiles(FileInfo deviceListFileInfo)
        {
            var filesToLoad = new List<FileInfo>();
            // Library2.idf is looked for in the same directory as the manifest.
            var version1Manifest = new FileInfo(deviceListFileInfo.DirectoryName + "//Library2.idf");
            // If neither file exists, the result is an empty array, and OnParentBuild then loads
            // nothing.
            if (!deviceListFileInfo.Exists && !version1Manifest.Exists)
                return filesToLoad.ToArray(); //no file to begin with, get out.

            // The presence of Library2.idf decides the path even when the main manifest also
            // exists. The main manifest is passed first and Library2.idf second.
            if (version1Manifest.Exists)
                return GetUsedRADeviceFilesFromOldVersions(deviceListFileInfo, version1Manifest);

            try
            {
                // Lines are used as they are: they are not trimmed, and blank lines are kept, so
                // every line adds one entry.
                var sr = deviceListFileInfo.OpenText();
                string line = sr.ReadLine();
                while (line != null)
                {
                    filesToLoad.Add(new FileInfo(deviceListFileInfo.Directory.FullName + "\\" + line));
                    line = sr.ReadLine();
                }
                sr.Close();
            }
            catch
            {
            }

            // A read error is swallowed by the empty catch, so the caller gets whatever entries
            // were collected before the failure.
            return filesToLoad.ToArray();
        }

        /// <summary>
        /// The caller passes the main manifest as version1Manifest and Library2.idf as
        /// version2Manifest. Only one of the two files is read: when both exist, the timestamps
        /// pick between them, and otherwise the one that exists is read. Paths are built the same
        /// way as in GetUsedRADeviceFiles.
        /// </summary>
        private FileInfo[] GetUsedRADeviceFilesFromOldVersions(FileInfo version1Manifest, FileInfo version2Manifest)
        {
            var filesToLoad = new List<FileInfo>();
            try
            {
                if(version2Manifest.Exists && version1Manifest.Exists)
                {
                    // Equal UTC write times select version2Manifest. Any difference, newer or
                    // older, selects version1Manifest.
                    if (version2Manifest.LastWriteTimeUtc == version1Manifest.LastWriteTimeUtc)
                    {
                        var sr = version2Manifest.OpenText();
                        string line = sr.ReadLine();
                        while(line != null)
                        {
                            filesToLoad.Add(new FileInfo(version2Manifest.Directory.FullName + "\\" + line));
                            line = sr.ReadLine();
                        }
                        sr.Close();
                    }
                    else
                    {
                        var sr = version1Manifest.OpenText();
                        string line = sr.ReadLine();
                        while (line != null)
                        {
                            filesToLoad.Add(new FileInfo(version1Manifest.Directory.FullName + "\\" + line));
                            line = sr.ReadLine();
                        }
                        sr.Close();
                    }
                }
                else if(version1Manifest.Exists)
                {
                    //just version1Manifest
                    var sr = version1Manifest.OpenText();
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        filesToLoad.Add(new FileInfo(version1Manifest.Directory.FullName + "\\" + line));
                        line = sr.ReadLine();
                    }
                    sr.Close();
                }
                else if(version2Manifest.Exists)
                {
                    //just version2Manifest
                    var sr = version2Manifest.OpenText();
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        filesToLoad.Add(new FileInfo(version2Manifest.Directory.FullName + "\\" + line));
                        line = sr.ReadLine();
                    }
                    sr.Close();
                    
                }
                
            }
            catch
            {
                // When reading fails, the partial list is returned and the delete below is
                // skipped, so version2Manifest stays on disk and is considered again on the next
                // build.
                return filesToLoad.ToArray();
            }

            // The file passed second is deleted after it has been read successfully. It is
            // therefore used at most once.
            if(version2Manifest.Exists)
            {
                version2Manifest.Delete();
            }

            return filesToLoad.ToArray();
        }

        /// <summary>
        /// Only an RADeviceNode gets its DisplayDeviceDefinitionModal flag cleared. Any other node
        /// still reaches OpenDeviceToolWindow, where LaunchSelectedItem returns at once.
        /// </summary>
        private void RADeviceNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            var radeviceNode = acfNode as RADeviceNode;

            if (radeviceNode != null)
            {
                // Selection.Tag is cast directly, so the tag of a device node has to be its
                // RADeviceNodeInfo.
                var nodeInfo = (RADeviceNodeInfo)radeviceNode.Selection.Tag;
                nodeInfo.DisplayDeviceDefinitionModal = false;
            }

            OpenDeviceToolWindow(acfNode);
        }

        /// <summary>
        /// Returns true whatever happens. The task from LaunchSelectedItem is dropped, so a failing
        /// window Show does not reach this caller, while exceptions that LaunchSelectedItem throws
        /// before it returns its task do propagate.
        /// </summary>
        public bool OpenDeviceToolWindow(IAcfTreeNode acfNode)
        {
            LaunchSelectedItem(acfNode);
            return true;
        }

        #endregion

        #region IAcfTreeNodeCommand Handlers
        /// <summary>
        /// The catalog command is enabled for every node it is queried on, and its text is fixed.
        /// </summary>
        private void CmdRADevice_Offline_Catalog_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;
            text = "Catalog";
        }

        private void CmdRADevice_Offline_Catalog_Invoke(IAcfTreeNode acfParentNode)
        {
            // Invoking the catalog command only shows a localized message box over the current
            // process window.
            MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, Resources.OfflineCatalogInvokeNotImplemented);
        }

        /// <summary>
        /// The import command is always enabled, with fixed text.
        /// </summary>
        private void CmdRADevice_Offline_Import_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;
            text = "Import";
        }

        private void CmdRADevice_Offline_Import_Invoke(IAcfTreeNode acfParentNode)
        {
            // A null path makes AddOfflineViaFileImport show an open-file dialog. The returned
            // task is not awaited, so import errors stay inside that task.
            AddOfflineViaFileImport(acfParentNode, null);
        }

        /// <summary>
        /// The open-window command is always enabled, with fixed text.
        /// </summary>
        private void CmdRADevice_Popup_OpenDeviceWindow_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.ENABLED;
            text = "Open Device Window";
        }

        /// <summary>
        /// The command is shown only for temporary devices and is hidden entirely otherwise, not
        /// merely disabled. The cast assumes the queried node is an RADeviceNode, as it is for
        /// commands taken from the device node type.
        /// </summary>
        private void CmdRADevice_AddToProject_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            text = "Add to Project";

            RADeviceNode raNode = node as RADeviceNode;
            if (raNode.DeviceNodeInfo.IsTemporaryDevice)
            {
                status = AcfCommandStatus.ENABLED;
            }
            else
            {
                status = AcfCommandStatus.INVISIBLE;
            }
        }

        /// <summary>
        /// The context command and a double-click share OpenDeviceToolWindow, but this path leaves
        /// DisplayDeviceDefinitionModal unchanged.
        /// </summary>
        private void CmdRADevice_Popup_OpenDeviceWindow_Invoke(IAcfTreeNode acfNode)
        {
            OpenDeviceToolWindow(acfNode);
        }

        /// <summary>
        /// The window is opened first, because LaunchSelectedItem assigns a WindowID before it
        /// starts showing the window. The lookup below can then find that window. If the launch
        /// returned early, for example on a failed create result, WindowID may still be 0 and
        /// nothing more happens.
        /// </summary>
        private void CmdRADevice_AddToProject_Invoke(IAcfTreeNode acfNode)
        {
            OpenDeviceToolWindow(acfNode);
            RADeviceNode radeviceNode = acfNode as RADeviceNode;
            ToolWindowPane window = null;
            if (radeviceNode.DeviceNodeInfo.WindowID > 0)
            {
                // Passing false to FindToolWindow looks up an existing window without creating
                // one, and the result is cast to DeviceWindow.
                window = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), radeviceNode.DeviceNodeInfo.WindowID, false);
                ((DeviceWindow)window).AddDeviceToProject();
            }
        }
        #endregion

        #region Offline creation (import, online copy, new)
        /// <summary>
        /// With a null path the user picks a single existing file matching ImportFileFilter. Cancel
        /// returns an already completed task and creates nothing. Otherwise the work, including its
        /// argument checks, is done by ImportFile and reported through the returned task.
        /// </summary>
        public Task AddOfflineViaFileImport(IAcfTreeNode acfParentNode, string strFilePath)
        {
            var fileName = strFilePath;
            if (strFilePath == null)
            {
                var dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Filter = FileImportExport.ImportFileFilter;
                dialog.CheckFileExists = true;
                dialog.Multiselect = false;
                if (dialog.ShowDialog(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = dialog.FileName;
                }
                else
                {
                    //user canceled out of the open dialog. Done.
                    return Task.FromResult(true);
                }
            }

            return ImportFile(acfParentNode, fileName);
        }

        /// <summary>
        /// Unlike the other creation paths, every failed step here returns quietly without
        /// throwing. Steps that already ran stay in place: an added node info or tree node is not
        /// removed by these early returns.
        /// </summary>
        public async Task CopyOfflineViaStream(IAcfTreeNode acfParentNode, Stream streamData)
        {
            if (acfParentNode.IsNull())
            {
                return;
            }

            var nodeInfoOwner = GetProjectOwnedRADeviceNodes(acfParentNode);

            if (nodeInfoOwner.IsNull())
            {
                return;
            }

            // The name "RADevice_Node_" is only a starting value. NodeCopied2 replaces it with a
            // unique name derived from the loaded model.
            var deviceNodeInfo = nodeInfoOwner.AddRADeviceNode("RADevice_Node_");
            if (deviceNodeInfo.IsNull())
            {
                return;
            }

            var treeNode = acfParentNode.GetFactory(VSCT.GuidRADeviceNode).AddChildNode(null, deviceNodeInfo);
            if (treeNode.IsNull())
            {
                return;
            }

            // The project extension is marked dirty as soon as the tree node exists, before the
            // stream has been parsed.
            SetProjectDirty(acfParentNode);

            var nodeUserToken = new NodeTypeUserToken() { IAcfTreeNode = treeNode, RADeviceNodeInfo = deviceNodeInfo };

            var iuux = new IuuxImport();

            // The stream is loaded on the calling thread. The callback runs InitNode on the nodes
            // the loader creates, which ties prompts and validation to this device's node info.
            var response = iuux.LoadFromMemStream(streamData, (n) => InitNode(n, deviceNodeInfo));
            response.UserToken = nodeUserToken;

            // NodeCopied2 is used here instead of NodeCreated2, so the copy gets a copy-style
            // unique name and a new DeviceGuid.
            await NodeCopied2(response);
        }

        /// <summary>
        /// Unlike CopyOfflineViaStream, every failed precondition here throws, and the tree node is
        /// added only after the model has been created.
        /// </summary>
        public async Task AddOfflineViaCatalog(IAcfTreeNode acfParentNode,
                                          object deviceCatalogItem)
        {
            if (acfParentNode == null)
            {
                throw new ArgumentNullException("acfParentNode");
            }

            ProjectOwnedRADeviceNodes nodeInfoOwner = GetProjectOwnedRADeviceNodes(acfParentNode);
            if (nodeInfoOwner == null)
            {
                throw new InvalidOperationException("not part of project yet?");
            }

            RADeviceNodeInfo deviceNodeInfo = nodeInfoOwner.AddRADeviceNode("RADevice_Node_");
            if (deviceNodeInfo == null)
            {
                throw new ApplicationException("???");
            }

            // The catalog item has to implement INewDeviceData. Anything else gets a
            // NotSupportedException carrying a localized message.
            var deviceData = deviceCatalogItem as INewDeviceData;
            if (deviceData.IsNull())
            {
                throw new NotSupportedException(Resources.DeviceClassNotSupported);
            }

            Response<INode> response;

            // CreateMe runs through LongTask.StartFunc with a TaskToken. The token is disposed
            // only after the awaited result comes back, and InitNode is applied to each node
            // created.
            using (var token = new TaskToken())
            {
                response = await LongTask.StartFunc(
                     (t) => deviceData.CreateMe((n) => InitNode(n, deviceNodeInfo)),
                     token);
            }

            // The tree node is added after creation, so a creation that throws leaves no tree node
            // behind.
            var treeNode = acfParentNode.GetFactory(VSCT.GuidRADeviceNode).AddChildNode(null, deviceNodeInfo);
            if (treeNode == null)
            {
                throw new ApplicationException("Error adding child to tree?");
            }

            SetProjectDirty(acfParentNode);

            var nodeUserToken = new NodeTypeUserToken()
            {
                IAcfTreeNode = treeNode,
                RADeviceNodeInfo = deviceNodeInfo
            };
            response.UserToken = nodeUserToken;

            await NodeCreated2(response);
        }
        #endregion

        #region Online creation (commResponse)
        /// <summary>
        /// Creates a device backed by a live connection. The device gets an empty temporary root
        /// instead of going through NodeCreated2, and its window is opened right away.
        /// </summary>
        public async Task AddOnlineViaCommResponse(IAcfTreeNode acfParentNode, CommConnection commResponseData)
        {
            if (acfParentNode == null)
            {
                throw new ArgumentNullException("acfParentNode");
            }

            if (commResponseData == null)
            {
                throw new ArgumentNullException("commResponseData");
            }

            // Before opening a new device window, ensure that there isn't already one open on the same connection path.
            ProjectOwnedRADeviceNodes nodeInfoOwner = GetProjectOwnedRADeviceNodes(acfParentNode);
            foreach (RADeviceNodeInfo nodeInfo in nodeInfoOwner.RADeviceNodes)
            {
                string commConnectionPath;
                // A device with no display node is compared by its stored ConnectionPath.
                // Otherwise the live connection of the display node, reached through IDataManager,
                // supplies the path.
                if (nodeInfo.DisplayNode == null)
                {
                    commConnectionPath = nodeInfo.ConnectionPath;
                }
                else
                {
                    commConnectionPath = ((IDataManager)nodeInfo.DisplayNode).Connection.ConnectionPath;
                }

                // String equality is ordinal and case-sensitive, so two paths that differ only in
                // case are treated as different devices.
                if (commConnectionPath == commResponseData.ConnectionPath)
                {
                    // Yes, we've already got a connection open to this device. Notify user, do nothing, and get out.
                    MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, string.Format(Resources.DeviceAlreadyOpen, commResponseData.ConnectionPath));
                    return;
                }
            }

            RADeviceNodeInfo deviceNodeInfo = nodeInfoOwner.AddRADeviceNode("RADevice_Node_");
            // The connection is stored on the node info before the tree node is added, so the new
            // node can already see it.
            deviceNodeInfo.Connection = commResponseData;

            var treeNode = acfParentNode.GetFactory(VSCT.GuidRADeviceNode).AddChildNode(null, deviceNodeInfo);
            SetProjectDirty(acfParentNode);

            var nodeUserToken = new NodeTypeUserToken()
            {
                IAcfTreeNode = treeNode,
                RADeviceNodeInfo = deviceNodeInfo,
                Connection = commResponseData
            };

            //now create a temp RootNode for now
            deviceNodeInfo.RootNode = new TempNode();
            // The temporary root starts from an empty XmlDocument with an OfflineConnection. The
            // InitNode callback wires prompts and validation the same way as for imported nodes.
            deviceNodeInfo.RootNode.Initialize(new XmlDocument(), (n) => InitNode(n, deviceNodeInfo), new OfflineConnection());
            // The token is attached under CcwNodeTypeUserToken so that code which later has only
            // this temporary root can get back to the tree node, node info and connection.
            deviceNodeInfo.RootNode.AttachedNodeProperties.SetProperty(deviceNodeInfo.RootNode, CcwNodeTypeUserToken, nodeUserToken);

            //now the treeNode can get a handle to that temp node and initialize its Images
            await LaunchSelectedItem(treeNode);
        }
        #endregion

        #region Create/Open node handling
        /// <summary>
        /// Finishes a copy made from a stream. It checks the response, names the copy uniquely,
        /// registers or reuses thumbnail styles, gives it a new DeviceGuid, resets its saved
        /// connection data, sets it offline, and opens its window.
        /// </summary>
        private async Task NodeCopied2(Response<INode> node)
        {
            if (node.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned node = null");
                return;
            }

            var nodeUserToken = node.UserToken as NodeTypeUserToken;
            if (nodeUserToken.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned UserToken = null");
                return;
            }

            // On a failed result, AbortCreateNode removes the node info and deletes the tree item
            // that CopyOfflineViaStream added.
            if (!node.Result.IsSuccess())
            {
                AbortCreateNode(nodeUserToken);
                return;
            }

            var rootNode = node.Data;
            if (rootNode.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned ResponseData(rootNode) = null");
                return;
            }

            // Creating stays true from here until the node is set offline below. It is cleared
            // before the refresh and the window launch.
            nodeUserToken.RADeviceNodeInfo.Creating = true;

            nodeUserToken.RADeviceNodeInfo.RootNode = rootNode;


            var nodeInfoOwner = GetProjectOwnedRADeviceNodes(nodeUserToken.IAcfTreeNode.Parent);

            string copyBaseName = string.Empty;
            string uniqueName = string.Empty;
            Image devImage = null;

            copyBaseName = nodeUserToken.RADeviceNodeInfo.RootNode.Name;
            devImage = nodeUserToken.RADeviceNodeInfo.RootNode.LargeImage;
            // A root whose ApplicationName differs from string.Empty is named through
            // GetUniqueCopyName(ApplicationName). Otherwise GetUniqueName is given the root Name
            // with trailing spaces removed.
            if (nodeUserToken.RADeviceNodeInfo.RootNode.ApplicationName != string.Empty)
                uniqueName = nodeInfoOwner.GetUniqueCopyName(nodeUserToken.RADeviceNodeInfo.RootNode.ApplicationName);
            else
                uniqueName = nodeInfoOwner.GetUniqueName(copyBaseName.TrimEnd(' '));

            //update name to a valid unique value
            nodeUserToken.RADeviceNodeInfo.Name = uniqueName;
            // CopyDevicePrompt is handed to the main invoker with the token wrapped in a Response
            // stamped with the current UTC time.
            m_mainInvoker.BeginThreadInvoke(CopyDevicePrompt, new Response<NodeTypeUserToken>(nodeUserToken, DateTime.UtcNow));

            // A missing image is replaced with a 1×1 bitmap so GetThumb has a source. With an
            // aspect ratio of 1 it becomes a 32×32 white square.
            if (devImage.IsNull())
            {
                devImage = new Bitmap(1, 1);
            }

            // Only the base key is checked. The "_online" and "_temp" keys are assumed to exist
            // too, which holds because the branch below adds all three together. Styles are keyed
            // by the root Name (copyBaseName), not by the unique name.
            if (nodeInfoOwner.ImageGuids.ContainsKey(copyBaseName))
            {
                nodeUserToken.RADeviceNodeInfo.OfflineImageGuid = nodeInfoOwner.ImageGuids[copyBaseName];
                nodeUserToken.RADeviceNodeInfo.OnlineImageGuid = nodeInfoOwner.ImageGuids[copyBaseName + s_Online];
                nodeUserToken.RADeviceNodeInfo.TemporaryImageGuid = nodeInfoOwner.ImageGuids[copyBaseName + s_Temporary];


            }
            else
            {
                // New styles get three fresh GUIDs. Each is registered with the style manager and
                // remembered in ImageGuids, so later devices with the same base name reuse them.
                var styleManager = Package.GetGlobalService(typeof(IAcfStyleManager)) as IAcfStyleManager;
                var offlineGuid = Guid.NewGuid();
                var onlineGuid = Guid.NewGuid();
                var temporaryGuid = Guid.NewGuid();

                nodeUserToken.RADeviceNodeInfo.OfflineImageGuid = offlineGuid;
                nodeUserToken.RADeviceNodeInfo.OnlineImageGuid = onlineGuid;
                nodeUserToken.RADeviceNodeInfo.TemporaryImageGuid = temporaryGuid;

                Image newImage = GetThumb(devImage);
                styleManager.RegisterStyle(offlineGuid, copyBaseName, string.Empty, newImage);

                // Each image is built from the previous one: the online image draws a green frame
                // on the offline thumbnail, and the temporary image draws an aqua frame over that
                // online image. The aqua frame covers the same pixels, so it replaces the green
                // one.
                newImage = GetOnlineThumb(newImage, false);
                styleManager.RegisterStyle(onlineGuid, copyBaseName + s_Online, string.Empty, newImage);

                newImage = GetOnlineThumb(newImage, true);
                styleManager.RegisterStyle(temporaryGuid, copyBaseName + s_Temporary, string.Empty, newImage);

                nodeInfoOwner.ImageGuids.Add(copyBaseName, offlineGuid);
                nodeInfoOwner.ImageGuids.Add(copyBaseName + s_Online, onlineGuid);
                nodeInfoOwner.ImageGuids.Add(copyBaseName + s_Temporary, temporaryGuid);
            }

            // The token built in CopyOfflineViaStream does not set CreateFromProjectOpen, so a
            // copy made there gets a fresh DeviceGuid.
            if (!nodeUserToken.CreateFromProjectOpen)
            {
                nodeUserToken.RADeviceNodeInfo.DeviceGuid = Guid.NewGuid();
            }

            // Reset the saved data store to default.
            using (var id = new UpdatedDataSet(nodeUserToken.RADeviceNodeInfo.RootNode))
            {
                // The reset runs inside an UpdatedDataSet scope on the root, and that scope is
                // disposed right after ResetToDefault.
                nodeUserToken.RADeviceNodeInfo.RootNode.SavedConnection.ResetToDefault(DateTime.UtcNow, id);
            }
            nodeUserToken.RADeviceNodeInfo.DisplayDeviceDefinitionModal = false;

            nodeUserToken.RADeviceNodeInfo.State = NodeState.Offline;

            nodeUserToken.RADeviceNodeInfo.Creating = false;
            nodeUserToken.IAcfTreeNode.Refresh();

            await LaunchSelectedItem(nodeUserToken.IAcfTreeNode);

        }

        private void CopyDevicePrompt(Response<NodeTypeUserToken> nodeUserToken)
        {
            var owner = GetProjectOwnedRADeviceNodes(nodeUserToken.Data.IAcfTreeNode.Parent);
        }

        /// <summary>
        /// Checks the arguments, then adds the node info and the tree node before the file is
        /// parsed. A failed import is therefore undone later by AbortCreateNode inside
        /// NodeCreated2, not here.
        /// </summary>
        private async Task ImportFile(IAcfTreeNode acfParentNode,
                                      string strFilePath)
        {
            if (acfParentNode == null)
            {
                throw new ArgumentNullException("acfParentNode");
            }

            var fileInfo = new FileInfo(strFilePath);
            // The file is checked only here. If it disappears before the background import reads
            // it, the error comes from ImportNode.
            if (!fileInfo.Exists)
            {
                throw new ArgumentException("file to open doesn't exist");
            }

            ProjectOwnedRADeviceNodes nodeInfoOwner = GetProjectOwnedRADeviceNodes(acfParentNode);
            if (nodeInfoOwner == null)
            {
                throw new InvalidOperationException("not part of project yet?");
            }

            RADeviceNodeInfo deviceNodeInfo = nodeInfoOwner.AddRADeviceNode("RADevice_Node_");
            if (deviceNodeInfo == null)
            {
                throw new ApplicationException("???");
            }

            var treeNode = acfParentNode.GetFactory(VSCT.GuidRADeviceNode).AddChildNode(null, deviceNodeInfo);
            if (treeNode == null)
            {
                throw new ApplicationException("Error adding child to tree?");
            }
            SetProjectDirty(acfParentNode);

            var nodeUserToken = new NodeTypeUserToken()
            {
                IAcfTreeNode = treeNode,
                RADeviceNodeInfo = deviceNodeInfo
            };

            // ImportNode runs on a thread-pool task, so the InitNode callbacks for this path run
            // on that worker thread, not on the caller's thread.
            var task = Task<Response<INode>>.Factory
                .StartNew(() => FileImportExport.ImportNode(strFilePath, (n) => InitNode(n, deviceNodeInfo)));

            Response<INode> response = await task;
            response.UserToken = nodeUserToken;

            await NodeCreated2(response);
        }

        /// <summary>
        /// Prepares each model node for this device. Prompts go through the main invoker to
        /// UserConfirmation_InputRequested, shared setup runs through
        /// RADeviceNodeInfo.NodeInitHandling, and value validation goes to the owning node info.
        /// Calling it twice on one node would subscribe both handlers twice.
        /// </summary>
        private void InitNode(INode node, RADeviceNodeInfo deviceInfo)
        {
            node.UserConfirmation.MainInvoker = m_mainInvoker;

            node.UserConfirmation.InputRequested += UserConfirmation_InputRequested;

            RADeviceNodeInfo.NodeInitHandling(node);
            node.ValidateValue += deviceInfo.Node_ValidateValue;
        }

        /// <summary>
        /// The request is claimed with WillHandleInput before its InputRequest is shown through
        /// BasicMessageHelper.
        /// </summary>
        private void UserConfirmation_InputRequested(object sender, TaskUserInputEventArgs e)
        {
            e.WillHandleInput();
            BasicMessageHelper.ShowMessageBox(e.InputRequest);
        }

        /// <summary>
        /// Loads one device listed in the project manifest. Every failed precondition returns
        /// quietly. CreateFromProjectOpen is set to true, so NodeCreated2 restores the saved name
        /// and GUID and keeps the node even when the model fails to load.
        /// </summary>
        private async Task LoadFile(IAcfTreeNode acfParentNode,
                                    string strFilePath)
        {
            if (acfParentNode == null)
            {
                return;
            }

            ProjectOwnedRADeviceNodes nodeInfoOwner = GetProjectOwnedRADeviceNodes(acfParentNode);
            if (nodeInfoOwner == null)
            {
                return;
            }

            // Devices loaded from a project start with the localized default name, which
            // NodeCreated2 later replaces with the stored name.
            RADeviceNodeInfo deviceNodeInfo = nodeInfoOwner.AddRADeviceNode(Resources.DefaultDeviceNodeName);
            if (deviceNodeInfo == null)
            {
                return;
            }

            var treeNode = acfParentNode.GetFactory(VSCT.GuidRADeviceNode).AddChildNode(null, deviceNodeInfo);
            if (treeNode == null)
            {
                return;
            }

            // The node info is filled from the file path and the file is recorded as
            // LastSavedFileName before the model import runs.
            deviceNodeInfo.CreateFromFile(strFilePath);

            deviceNodeInfo.LastSavedFileName = strFilePath;

            var nodeUserToken = new NodeTypeUserToken()
            {
                IAcfTreeNode = treeNode, 
                RADeviceNodeInfo = deviceNodeInfo, 
                CreateFromProjectOpen = true
            };
            string fileExtension = Path.GetExtension(strFilePath);

            // The extension comparison is case-sensitive. ".iuux" is imported on the calling
            // thread, while any other extension, ".IUUX" included, is imported on a thread-pool
            // task.
            if (fileExtension == ".iuux")
            {
                var response = FileImportExport.ImportNode(strFilePath, (n) => InitNode(n, deviceNodeInfo));
                response.UserToken = nodeUserToken;
                await NodeCreated2(response);
            }
            else
            {
                var task = Task<Response<INode>>.Factory.StartNew(
                     () => FileImportExport.ImportNode(strFilePath, (n) => InitNode(n, deviceNodeInfo))
                     );

                Response<INode> response = await task;
                response.UserToken = nodeUserToken;

                await NodeCreated2(response);
            }
        }

        /// <summary>
        /// Completes every creation path except a stream copy. It picks the comm browser, checks
        /// the response, derives the device name and GUID, sets up thumbnail styles, stores the
        /// node as online or offline, saves upgraded project files, and opens windows for new
        /// offline devices.
        /// </summary>
        public async Task NodeCreated2(Response<INode> node)
        {

            // Only the RSLC and Enterprise editions change the selected comm browser. Any other
            // edition leaves the current selection unchanged.
            switch (PreferencesRSLinxEdition.GetCurrentRSLinxEdition())
            {
                case RSLinxEdition.RSLC:
                    CommBrowser.ConfigureApplicationSelectedBrowser("LORLEVEX.Comm.RSLinx","RSLinxCommBrowser");
                    break;
                case RSLinxEdition.Enterprise:
                    CommBrowser.ConfigureApplicationSelectedBrowser("LORLEVEX.Comm.RSLinxEnterprise", "RSLECommBrowser");
                    break;
            }



            if (node.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned node = null");
                return;
            }

            var nodeUserToken = node.UserToken as NodeTypeUserToken;
            if (nodeUserToken.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned UserToken = null");
                return;
            }

            // The result is stored before any branching, because LaunchSelectedItem later refuses
            // to open a window when it is not a success.
            nodeUserToken.RADeviceNodeInfo.RootNodeCreateResult = node.Result;

            var rootNode = node.Data;

            // When a project is opening, a failed load does not abort. The device keeps its tree
            // node and continues with a possibly null root, a faulted image and its node-info
            // name.
            if (!node.Result.IsSuccess() && !nodeUserToken.CreateFromProjectOpen)
            {
                System.Windows.Forms.MessageBox.Show(node.Result.Message);
                AbortCreateNode(nodeUserToken);
                return;
            }
            else if (!node.Result.IsSuccess() && nodeUserToken.CreateFromProjectOpen)
            {
                //didn't connect, let it run and fail. It'll ask to find the physical module, we can force offline when connect fails. Ensure we save this change.
            }
            else if (rootNode.IsNull())
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, "DataModel returned ResponseData(rootNode) = null");
                return;
            }


            // Creating stays true from here until it is cleared below, just before the tree
            // refresh.
            nodeUserToken.RADeviceNodeInfo.Creating = true;

            var nodeInfoOwner = GetProjectOwnedRADeviceNodes(nodeUserToken.IAcfTreeNode.Parent);

            // If there is no usable root name, the node-info name is used as the name and style
            // key.
            var copyBaseName = nodeUserToken.RADeviceNodeInfo.Name;
            string uniqueName = copyBaseName;
            Image devImage = Resources.RADeviceFaulted;
            if (rootNode.IsNotNull() && rootNode.Name.IsNotNull())
            {
                uniqueName = rootNode.Name;
                // Slashes in the model name become underscores. For example, "Drive/1" becomes
                // "Drive_1".
                uniqueName = uniqueName.Replace('/', '_');
                devImage = rootNode.LargeImage;
            }
            
            

            string newName = null;
            // When a project is opening, the saved identity wins. The last child of CustomXmlTag
            // is matched by element name against RANodeTag3, RANodeTag2 or RANodeTag and
            // deserialized to get the stored name. RANodeTag3 and RANodeTag2 also restore the
            // saved DeviceGuid, while RANodeTag gets a new one.
            if (nodeUserToken.CreateFromProjectOpen)
            {
                RADeviceNodeInfo deviceNodeInfo = nodeUserToken.RADeviceNodeInfo;

                if (rootNode.IsNotNull())
                {
                    // Cleared first, so only the ApplicationName branch below can mark the loaded
                    // root as needing a save.
                    rootNode.IsDirty = false;

                    if (rootNode.CustomXmlTag.IsNotNull())
                    {
                        if (rootNode.CustomXmlTag.LastChild.Name == typeof(RANodeTag3).Name)
                        {
                            // The last child's OuterXml is written to a memory stream and rewound
                            // to position 0 so that XmlSerializer reads it from the start.
                            using (var ms = new MemoryStream())
                            {
                                StreamWriter sw = new StreamWriter(ms);
                                sw.Write(rootNode.CustomXmlTag.LastChild.OuterXml);
                                sw.Flush();
                                ms.Position = 0;
                                XmlSerializer xmlSer = new XmlSerializer(typeof(RANodeTag3));
                                RANodeTag3 nodeTag = (RANodeTag3)xmlSer.Deserialize(ms);
                                uniqueName = nodeTag.Name;
                                newName = uniqueName;
                                
                                // The restored name is added to the owner's names as it is, not
                                // made unique, because it belongs to this existing device.
                                nodeInfoOwner.AppendUniqueName(uniqueName);
                                // UniqueId has to be in a format the Guid constructor accepts.
                                // Otherwise this throws and the rest of the setup is skipped.
                                deviceNodeInfo.DeviceGuid = new Guid(nodeTag.UniqueId);
                            }

                        }
                        else if(rootNode.CustomXmlTag.LastChild.Name == typeof(RANodeTag2).Name)
                        {
                            using (var ms = new MemoryStream())
                            {
                                StreamWriter sw = new StreamWriter(ms);
                                sw.Write(rootNode.CustomXmlTag.LastChild.OuterXml);
                                sw.Flush();
                                ms.Position = 0;
                                XmlSerializer xmlSer = new XmlSerializer(typeof(RANodeTag2));
                                RANodeTag2 nodeTag = (RANodeTag2)xmlSer.Deserialize(ms);
                                uniqueName = nodeTag.Name;
                                newName = uniqueName;
                                nodeInfoOwner.AppendUniqueName(uniqueName);
                                deviceNodeInfo.DeviceGuid = new Guid(nodeTag.UniqueId);
                            }

                        }
                        else if (rootNode.CustomXmlTag.LastChild.Name == typeof(RANodeTag).Name)
                        {
                            using (var ms = new MemoryStream())
                            {
                                StreamWriter sw = new StreamWriter(ms);
                                sw.Write(rootNode.CustomXmlTag.LastChild.OuterXml);
                                sw.Flush();
                                ms.Position = 0;
                                XmlSerializer xmlSer = new XmlSerializer(typeof(RANodeTag));
                                RANodeTag nodeTag = (RANodeTag)xmlSer.Deserialize(ms);
                                uniqueName = nodeTag.Name;
                                newName = uniqueName;
                                nodeInfoOwner.AppendUniqueName(uniqueName);
                                deviceNodeInfo.DeviceGuid = Guid.NewGuid();
                            }
                        }
                        
                    }
                    else if (!string.IsNullOrEmpty(rootNode.ApplicationName))
                    {
                        uniqueName = rootNode.ApplicationName;
                        newName = uniqueName;
                        nodeInfoOwner.AppendUniqueName(uniqueName);
                        deviceNodeInfo.DeviceGuid = Guid.NewGuid();
                        rootNode.IsDirty = true; //because we're going to fix empty/null tags here, and the Upgraded Node will save over the .device File

                    }
                }
                        
            }
            else if (uniqueName.IsNotNull())
            {
                uniqueName = uniqueName.TrimEnd(' ');
                newName = nodeInfoOwner.GetUniqueName(uniqueName);
            }

            // A chosen name is written both to the node info and to the model's ApplicationName,
            // so the two stay the same.
            if(newName.IsNotNull())
            {
                nodeUserToken.RADeviceNodeInfo.Name = newName;
                rootNode.ApplicationName = newName;
            }
            

            // A failed create result forces the faulted image, even when a root exists.
            if (!nodeUserToken.RADeviceNodeInfo.RootNodeCreateResult.IsSuccess())
            {
                devImage = Resources.RADeviceFaulted;
                copyBaseName = "Error";
            }

            // Styles are keyed here by uniqueName, which after the steps above is the restored,
            // application or model-derived name, with the same three-key layout as in NodeCopied2.
            if (nodeInfoOwner.ImageGuids.ContainsKey(uniqueName))
            {
                nodeUserToken.RADeviceNodeInfo.OfflineImageGuid = nodeInfoOwner.ImageGuids[uniqueName];
                nodeUserToken.RADeviceNodeInfo.OnlineImageGuid = nodeInfoOwner.ImageGuids[uniqueName + s_Online];
                nodeUserToken.RADeviceNodeInfo.TemporaryImageGuid = nodeInfoOwner.ImageGuids[uniqueName + s_Temporary];


            }
            else
            {
                var styleManager = Package.GetGlobalService(typeof(IAcfStyleManager)) as IAcfStyleManager;
                var offlineGuid = Guid.NewGuid();
                var onlineGuid = Guid.NewGuid();
                var temporaryGuid = Guid.NewGuid();

                nodeUserToken.RADeviceNodeInfo.OfflineImageGuid = offlineGuid;
                nodeUserToken.RADeviceNodeInfo.OnlineImageGuid = onlineGuid;
                nodeUserToken.RADeviceNodeInfo.TemporaryImageGuid = temporaryGuid;

                Image newImage = GetThumb(devImage);
                styleManager.RegisterStyle(offlineGuid, uniqueName, string.Empty, newImage);

                newImage = GetOnlineThumb(newImage, false);
                styleManager.RegisterStyle(onlineGuid, uniqueName + s_Online, string.Empty, newImage);

                newImage = GetOnlineThumb(newImage, true);
                styleManager.RegisterStyle(temporaryGuid, uniqueName + s_Temporary, string.Empty, newImage);

                nodeInfoOwner.ImageGuids.Add(uniqueName, offlineGuid);
                nodeInfoOwner.ImageGuids.Add(uniqueName + s_Online, onlineGuid);
                nodeInfoOwner.ImageGuids.Add(uniqueName + s_Temporary, temporaryGuid);
            }


            // DeviceGuid is replaced for new devices only, so a GUID restored from a saved tag
            // survives a project load.
            if (!nodeUserToken.CreateFromProjectOpen)
            {
                nodeUserToken.RADeviceNodeInfo.DeviceGuid = Guid.NewGuid();
            }

            // A root whose connection is not offline is stored as OnlineNode. Every other case, a
            // null root included, is stored as RootNode.
            if (rootNode.IsNotNull() && !((IDataManager)rootNode).Connection.IsOffline())
            {
                nodeUserToken.RADeviceNodeInfo.OnlineNode = rootNode;

                nodeUserToken.RADeviceNodeInfo.DisplayDeviceDefinitionModal = false;
            }
            else
            {
                nodeUserToken.RADeviceNodeInfo.RootNode = rootNode;
            }

            // State follows IsOnline, which is evaluated after the node has been stored above.
            nodeUserToken.RADeviceNodeInfo.State = (NodeState)(nodeUserToken.RADeviceNodeInfo.IsOnline ? NodeState.Online : NodeState.Offline);

            // A loaded root that is still dirty, which only the ApplicationName branch above
            // marks, is written back through SaveUpgradedFile, and the project's device manifest
            // is rewritten from the owner's current list.
            if (nodeUserToken.CreateFromProjectOpen && nodeUserToken.RADeviceNodeInfo.RootNode.IsNotNull() && nodeUserToken.RADeviceNodeInfo.RootNode.IsDirty)
            {
                if (nodeUserToken.IAcfTreeNode is RADeviceNode)
                {
                    RADeviceNode radeviceNode = nodeUserToken.IAcfTreeNode as RADeviceNode;

                    radeviceNode.SaveUpgradedFile();
                    var project = radeviceNode.Selection.CamProject as IdfCamLibrary;
                    project.UpdateDeviceManifest(project.FileInfo, nodeInfoOwner);
                }
            }

            nodeUserToken.RADeviceNodeInfo.Creating = false;

            nodeUserToken.IAcfTreeNode.Refresh();

            // Windows open automatically only for devices just created with an offline connection.
            // Devices loaded from a project or created online are left closed.
            if (!nodeUserToken.CreateFromProjectOpen && ((IDataManager)node.Data).Connection.IsOffline())
            {
                await LaunchSelectedItem(nodeUserToken.IAcfTreeNode);
            }

        }

        /// <summary>
        /// Opens or reuses a device tool window. It needs a successful create result and a
        /// RootNode. It allocates a window ID when there is none or when the old window has no
        /// frame, passes the node and node info to the window, and shows its frame from a separate
        /// thread.
        /// </summary>
        private Task LaunchSelectedItem(IAcfTreeNode acfNode)
        {
            RADeviceNode SeldalorNode = acfNode as RADeviceNode;
            if (SeldalorNode == null)
            {
                // Nodes that are not RADeviceNode, and each refusal below, return an already
                // completed task instead of throwing.
                return Task.FromResult(0);
            }
            RADeviceNodeInfo deviceInfo = (RADeviceNodeInfo)SeldalorNode.Selection.Tag;
            if (!deviceInfo.RootNodeCreateResult.IsSuccess())
            {
                // The message box uses right-to-left reading and alignment when the current UI
                // culture is written right to left.
                System.Windows.Forms.MessageBox.Show(deviceInfo.RootNodeCreateResult.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1, CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RtlReading | System.Windows.Forms.MessageBoxOptions.RightAlign : 0);
                return Task.FromResult(0);
            }
            if (deviceInfo.RootNode == null)
            {
                MessageBoxLocalized.Show(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow, Resources.RootNodeDoesNotExist);
                return Task.FromResult(0);
            }

            ToolWindowPane window = null;
            if (deviceInfo.WindowID > 0)
            {
                window = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), deviceInfo.WindowID, false);
            }

            // A new ID is allocated when the device has no ID yet or its old window no longer has
            // a frame. The package counter is moved past IDs in use, assigned, then incremented.
            // For example, a counter of 3 with a sibling holding 3 gives this device 4 and leaves
            // the counter at 5.
            if (window == null || window.Frame == null)
            {
                SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.m_nNextWindowID = GetValidWindowID(SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.m_nNextWindowID, acfNode.Parent);
                deviceInfo.WindowID = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.m_nNextWindowID;
                SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.m_nNextWindowID++;
                // Passing true to FindToolWindow creates the window for the new ID when it does
                // not exist.
                window = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), deviceInfo.WindowID, true);
            }

            if (window == null || window.Frame == null)
            {
                // This exception is thrown directly to the caller, not through the returned task.
                throw new NotSupportedException("Cannot Create Window");
            }
            ((DeviceWindow)window).TreeNode = acfNode;
            ((DeviceWindow)window).SetDeviceData(deviceInfo);

            var windowFrame = (IVsWindowFrame)window.Frame;

            // This completion source connects the launcher thread to the returned task.
            var taskSource = new TaskCompletionSource<int>();

            // The window frame is shown on the main thread from a background STA thread, which
            // then runs a dispatcher loop. The returned task completes once Show has returned or
            // thrown, not when the window closes.
            Thread launcher = new Thread(() =>
            {
                try
                {
                    // ThreadHelper.Generic.Invoke runs Show on the main thread and waits for it.
                    // ThrowOnFailure turns a failing HRESULT into an exception, which the catch
                    // below places on the task.
                    ThreadHelper.Generic.Invoke(() => Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show()));
                    taskSource.SetResult(0);
                }
                catch (Exception ex)
                {
                    // Awaiting callers are released even if Show throws, and the exception is
                    // passed to them through the returned task.
                    taskSource.SetException(ex);
                }
                // Dispatcher.Run keeps this thread in a message loop after the task has completed.
                // Because the thread is marked as background, it does not keep the process alive.
                Dispatcher.Run();
            });

            // The apartment state has to be set before Start, because it cannot be changed once
            // the thread is running.
            launcher.SetApartmentState(ApartmentState.STA);
            launcher.IsBackground = true;
            launcher.Start();

            return taskSource.Task;
        }

        /// <summary>
        ///     Check if the window ID is unique across all Node Types on this tree.
        /// </summary>
        /// <param name="windowID">
        ///     Default window ID.
        /// </param>
        /// <param name="acfProjectTreeNode">
        ///     Tree node, we would use the parent node to enumerate the other children and locate a node
        ///     of type RADevice (RADeviceNodeType), retrieve the node info and check the window ID we are
        ///     trying to assign.
        /// </param>
        /// <returns>
        ///     Unique window ID.
        /// </returns>
        private int GetValidWindowID(int windowID, IAcfTreeNode acfProjectTreeNode)
        {
            // With no parent node the result is 0, not the requested ID.
            if (acfProjectTreeNode == null)
            {
                return 0;
            }

            int id = windowID;
            // Only direct children of the parent are checked. The scan restarts through recursion
            // each time a clash is found. For example, with siblings holding 3 and 4, a request
            // for 3 goes to 4 and then to 5, and 5 is returned.
            ReadOnlyCollection<IAcfTreeNode> nodeList = acfProjectTreeNode.Nodes;
            foreach (IAcfTreeNode node in nodeList)
            {
                // Nodes are matched when their NodeType's ToString gives this class's full name,
                // which is what object.ToString returns for a type that does not override it.
                string ok = node.NodeType.ToString();
                if (ok == "SELDALOR.DeviceManager.RADeviceNodeType")
                {
                    RADeviceNode radeviceNode = node as RADeviceNode;
                    RADeviceNodeInfo deviceInfo = radeviceNode.DeviceNodeInfo;

                    if (windowID == deviceInfo.WindowID)
                    {
                        id++;
                        id = GetValidWindowID(id, acfProjectTreeNode);
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Closes the device's tool window if one with a frame exists. Nodes that are not
        /// RADeviceNode, and nodes without a RootNode or a WindowID, are left alone.
        /// </summary>
        public void CloseDeviceToolWindow(IAcfTreeNode acfNode)
        {
            RADeviceNode raNode = acfNode as RADeviceNode;
            if (raNode == null)
            {
                return;
            }
            RADeviceNodeInfo deviceInfo = (RADeviceNodeInfo)raNode.Selection.Tag;
            if (deviceInfo.RootNode == null)
            {
                return;
            }
            ToolWindowPane window = null;
            if (deviceInfo.WindowID > 0)
            {
                window = SeldaLorDeviceManagerPackage.SeldaLorDeviceManager.FindToolWindow(typeof(DeviceWindow), deviceInfo.WindowID, false);
                if (window != null && window.Frame != null)
                {
                    // The close is skipped only when all three hold: the node info is already
                    // closing, the window is a DeviceWindow, and the device is online. Closing is
                    // true while CloseFrame runs, so a call that re-enters during the close sees
                    // it.
                    if (!deviceInfo.Closing || !(window is DeviceWindow) || !deviceInfo.IsOnline)
                    {
                        deviceInfo.Closing = true;
                        ((IVsWindowFrame)window.Frame).CloseFrame(65792u);
                        deviceInfo.Closing = false;
                    }
                }
            }
        }
        #endregion

        #region Common support stuff
        /// <summary>
        /// Returns the per-project device store, creating it the first time and storing it under a
        /// fixed key in the module's extension data for the selected project. Later calls for the
        /// same project get the same object.
        /// </summary>
        internal static ProjectOwnedRADeviceNodes GetProjectOwnedRADeviceNodes(IAcfTreeNode parentNode)
        {
            const string key = "ProjectOwnedRADeviceNodes";

            // ReSharper disable InconsistentNaming
            IAcfProjectExtension raDeviceManagerAcfProjectExtension = parentNode.Selection.Project.GetModuleExtension(VSCT.GuidSeldaLorDeviceManagerPkg);
            // Get the extension data created by the module
            IAcfElementExtension raDeviceManagerElementExtension = raDeviceManagerAcfProjectExtension.GetExtension(parentNode.Selection.Project);
            // Allow null access
            if (!raDeviceManagerElementExtension.ContainsKey(key))
            {
                // Creating the entry here means callers get a store even for a project that has no
                // devices yet, instead of a missing key.
                raDeviceManagerElementExtension[key] = new ProjectOwnedRADeviceNodes();
            }
            // ReSharper restore InconsistentNaming

            var projectOwnedNodes = raDeviceManagerElementExtension[key] as ProjectOwnedRADeviceNodes;

            return projectOwnedNodes;
        }

        /// <summary>
        /// Marks the module's extension data for the selected project as dirty. The tree node
        /// itself is not changed.
        /// </summary>
        internal static void SetProjectDirty(IAcfTreeNode node)
        {
            // ReSharper disable InconsistentNaming
            IAcfProjectExtension raDeviceManagerAcfProjectExtension = node.Selection.Project.GetModuleExtension(VSCT.GuidSeldaLorDeviceManagerPkg);
            // Get the extension data created by the module
            IAcfElementExtension raDeviceManagerElementExtension = raDeviceManagerAcfProjectExtension.GetExtension(node.Selection.Project);

            raDeviceManagerElementExtension.IsDirty = true;
        }

        /// <summary>
        /// Undoes a device creation: it disposes the connection if the token holds one, removes the
        /// node info from the project store, and deletes the tree item through the hierarchy.
        /// </summary>
        public static void AbortCreateNode(NodeTypeUserToken userToken)
        {
            if (userToken.Connection.IsNotNull())
            {
                ((IDisposable)userToken.Connection).Dispose();
            }
            // remove node info
            GetProjectOwnedRADeviceNodes(userToken.IAcfTreeNode).RemoveDevice(userToken.RADeviceNodeInfo);
            var globalservice = Package.GetGlobalService(typeof(IAcfSolution));

            IAcfSolution solution = globalservice as IAcfSolution;
            var projectList = solution.Projects;

            IAcfProject project = null;
            // The search stops at the first project whose CamProject type is exactly
            // IdfCamLibrary. Subclasses do not match, because the types are compared for equality.
            foreach (var item in projectList)
            {
                if (item.CamProject?.GetType() == typeof(IdfCamLibrary))
                {
                    project = item;
                    break;
                }
            }

            // When no such project exists, the node info has already been removed but the tree
            // item stays.
            if (project.IsNull())
            {
                return;
            }

            
            // The delete goes through the tree node's hierarchy, using the node's own ItemId, and
            // only when that hierarchy implements IVsHierarchyDeleteHandler.
            var deleter = userToken.IAcfTreeNode.Hierarchy as IVsHierarchyDeleteHandler;
            if (deleter != null)
            {
                deleter.DeleteItem(1, userToken.IAcfTreeNode.ItemId);
            }
        }
        #endregion

        /// <summary>
        /// Tree nodes of this type are created as RADeviceNode. Several handlers here cast to that
        /// type.
        /// </summary>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new RADeviceNode();
        }

        /// <summary>
        /// Copies the image onto a new 32×32 24-bit bitmap and draws a square frame with a 4-pixel
        /// pen: aqua for temporary devices, light green otherwise. The frame size comes from the
        /// image width only. For a 32-wide image it spans 2 to 30, and the pen covers roughly 0 to
        /// 4 and 28 to 32 on each side.
        /// </summary>
        public Image GetOnlineThumb(Image image, bool isTempDevice)
        {
            Bitmap newImage = new Bitmap(32, 32, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(newImage);

            g.DrawImage(image, new System.Drawing.Point(0, 0));

            var brush = new SolidBrush(Color.LightGreen);
            Pen pen = new Pen(brush);
            // The pen colour set here replaces the brush colour the pen was created from.
            pen.Color = (isTempDevice) ? Color.Aqua : Color.LightGreen;
            pen.Width = 4;
            g.DrawRectangle(pen, 2, 2, image.Width - 4, image.Width - 4);

            g.Dispose();
            return newImage;
        }

        /// <summary>
        /// Fits the image into a 32×32 white square, keeping its aspect ratio and centring it, with
        /// nearest-neighbour scaling. A 64×48 image becomes 32×24 at offset (0,4), and a 48×64
        /// image becomes 24×32 at offset (4,0).
        /// </summary>
        public Image GetThumb(Image image)
        {
            int thumbWidth;
            int thumbHeight;

            int imageWidth = image.Width;
            int imageHeight = image.Height;
            double aspectRatio = imageWidth / (double)imageHeight;

            // The longer side is scaled to 32 and the shorter side is cut down to a whole number
            // of pixels.
            if (image.Width >= image.Height)
            {
                thumbWidth = 32;
                thumbHeight = (int)(thumbWidth / aspectRatio);
            }
            else
            {
                thumbHeight = 32;
                thumbWidth = (int)(thumbHeight * aspectRatio);
            }

            // Integer division centres the image, so an odd remaining margin leaves one more pixel
            // on the right or bottom.
            int unscaledThumbX = (32 - thumbWidth) / 2;
            int unscaledThumbY = (32 - thumbHeight) / 2;

            Bitmap newImage = new Bitmap(32, 32, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(newImage);

            g.Clear(Color.White);
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.DrawImage(image, new Rectangle(unscaledThumbX, unscaledThumbY, thumbWidth, thumbHeight), new Rectangle(0, 0, imageWidth, imageHeight), GraphicsUnit.Pixel);

            g.Dispose();
            return newImage;
        }

        /// <summary>
        /// String constants for port name and port description keys.
        /// </summary>
        protected internal class PortSupplementaryKeys
        {
            public const string Name = "PortName";
            public const string Description = "PortDescription";
        }
    }
}
