/*
 * Defines the tree node type for light-curtain device nodes: it creates LcNode instances,
 * registers their icons and binds the open, import, export, copy and firmware-update command
 * handlers. When the parent project node is built, OnParentBuild reads the saved device names from
 * the library file, recreates one child per .lcx file beside it, and gathers failures into a
 * single warning. New devices come in through AddLightCurtainViaCatalog, and both paths go through
 * CreateProjectNode, which adds the node to the library's device list and makes sure its folder
 * exists. A node's DeviceId doubles as its tool-window id, so the data manager, details window and
 * firmware window are all keyed by it.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Text;
using System.Windows;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.ShellInterop;
using NORSAREX.Base;
using NORSAREX.ContextHelper;
using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using LORLEVEX.Comm;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.TreeNodes;
using System;
using System.Windows.Forms;

namespace NORSAREX.Vsx.Nodes
{
    [System.Runtime.InteropServices.Guid("DD6BF3B6-ED15-4F51-96B7-E108958683B9")]
    public class LcNodeType : AcfTreeNodeType
    {
        /// <summary>
        /// Filter for the import and export dialogs: the part before the bar is the label the user
        /// sees, and the pattern after it limits the listed files to .7z.
        /// </summary>
        private const string FileFilter = "SevenZip files (*.7z)|*.7z";
        /// <summary>
        /// Used as DefaultExt in the import dialog, so a name typed without an extension gets .7z
        /// added.
        /// </summary>
        private const string DeviceExportExt = "7z";

        #region Commands

        /// <summary>
        /// Each command id pairs a command-set Guid with a numeric id, and InitCommands attaches
        /// the handlers to them; _cmdCopy uses the shell's standard command set rather than the
        /// package's own set.
        /// </summary>
        private readonly CommandID _cmdExport = new CommandID(GuidList.GuidLcVsxCmdSet, 12291);
        private readonly CommandID _cmdImport = new CommandID(GuidList.GuidLcVsxCmdSet, 12290);
        private readonly CommandID _cmdCopy = new CommandID(VSConstants.GUID_VSStandardCommandSet97, 15);
        private readonly CommandID _cmdUpdataFirmware = new CommandID(GuidList.GuidLcVsxCmdSet, 12292);
        private readonly CommandID _cmdUpdataFirmwareOid = new CommandID(GuidList.GuidLcVsxCmdSet, 12293);
        private static readonly CommandID CmdOpen = new CommandID(GuidList.GuidLcVsxCmdSet, 12289);
        #endregion

        public override Guid ContextMenuGuid
        {
            get { return GuidList.GuidLcVsxCmdSet; }
        }

        public override int ContextMenuId
        {
            get
            {
                // Returns -1 instead of the package's menu id whenever the device software isn't
                // installed or the selected device's software is incompatible.
                if (!LcVsxPackage.IsLcInstalled || !ServiceProxy.DevicesDataMgr.IsSelectedDeviceSWCompatible)
                    return -1;

                return 4097;
            }
        }

        /// <summary>
        /// Backing field for CaptureFileName; it holds the temp file written by the most recent
        /// copy.
        /// </summary>
        string CaptureFileName_;
        public override AcfTreeNode CreateAcfTreeNode()
        {
            ServiceProxy.InitRsLinxEdition();
            return new LcNode();
        }

        public override Guid StyleDefault
        {
            get { return GuidList.GuidLcNodeTypeStyle; }
        }

        /// <summary>
        /// Creates the configured folder on demand so the file dialogs always open on a directory
        /// that exists.
        /// </summary>
        private string ProjectPath
        {
            get
            {
                string dir = CCWSettings.GetProjectPath();
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                return dir;
            }
        }

        private string CaptureFileName
        {
            get { return CaptureFileName_; }
            set
            {
                // Assigning a new name deletes the previous capture file first, so repeated copies
                // keep only the latest temp file; e.g. a second copy removes the file written by
                // the first.
                if (File.Exists(CaptureFileName_))
                    File.Delete(CaptureFileName_);

                CaptureFileName_ = value;
            }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // Without solution access nothing is restored and only a debug message is logged.
            if (!Permission.HaveSlnAccess)
            {
                LcLogger.Debug(this.ToString(), "There is not access for the solution file.");
                return;
            }
            // Only projects backed by an LcLibrary get device children.
            var lib = parentNode.Selection.CamProject as LcLibrary;
            if (lib == null) return;

            var libFile = new FileInfo(lib.Moniker);  
            // An empty library file means no saved devices, so no children are built;
            // FileInfo.Length throws FileNotFoundException if the moniker path doesn't exist.
            if (libFile.Length == 0)
                return;

            // Build child nodes
            var deviceNames = LcLibrary.GetSavedDevicesNames(lib.Moniker);
            var failedConfigList = new List<string>();

            foreach (var deviceName in deviceNames)
            {
                // Each saved device name maps to a sibling persistence file; e.g. device Press1 is
                // read from Press1.lcx in the library file's directory.
                var lcxName = deviceName + ".lcx";
                // Errors while reading the file come back as false rather than as exceptions, so
                // one bad device doesn't stop the others from loading.
                var isRestored = ReopenFromPersistence(lcxName, libFile, parentNode, factory);
                if (!isRestored)
                {
                    failedConfigList.Add(deviceName);
                }
            }
            if (failedConfigList.Count > 0)
            {
                Action showNonRecoverableConfig = () => ShowNonRecoverableConfig(failedConfigList);
                // BeginInvoke runs the warning asynchronously, so the tree build returns without
                // waiting for the user to dismiss the dialog.
                showNonRecoverableConfig.BeginInvoke(null, null);
            }
            // Reset after the restore loop so the library reads as unchanged once its saved
            // devices have been loaded back.
            lib.IsDirty = false;           
        }

        public override Guid[] Parents
        {
            // Light-curtain nodes may be placed only under project nodes.
            get { return new Guid[] { ZalveLia.Acf.ProjectType.NodeTypes.Project }; }
        }

        public override void InitCommands()
        {
            var serv = GetService(typeof(IAcfTreeNodeService)) as IAcfTreeNodeService;
            // The command handlers are attached only when the tree node service is available, but
            // the double-click handler is attached either way.
            if (serv != null)
            {
                // Looks up the node type registered under GuidLcNodeType and attaches every
                // handler to that type's command objects.
                var lcType = Service.GetNodeType(GuidList.GuidLcNodeType);
                
                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(CmdOpen);
                    cmd.Query += OpenCmd_Query;
                    cmd.Invoke += OpenCmd_Invoke;
                }

                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(_cmdExport);
                    // Import and export share one Query handler, so both commands are enabled
                    // under the same conditions.
                    cmd.Query += ImportExportCommand_Query;
                    cmd.Invoke += ExportCmd_Invoke;
                }

                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(_cmdImport);
                    cmd.Query += ImportExportCommand_Query;
                    cmd.Invoke += ImportCommand_Invoke;
                }

                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(_cmdCopy);
                    cmd.Query += CopyCommand_Query;
                    cmd.Invoke += CopyCommand_Invoke;
                }

                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(_cmdUpdataFirmware);
                    cmd.Query += UpdateFirmwareCommand_Query;
                    cmd.Invoke += UpdateFirmwareCommand_Invoke;
                }

                {
                    IAcfTreeNodeCommand cmd = lcType.GetCommandHandler(_cmdUpdataFirmwareOid);
                    // Both firmware commands share the same enablement check and differ only in
                    // the flag passed to OpenFirmwareUpdateWindow.
                    cmd.Query += UpdateFirmwareCommand_Query;
                    cmd.Invoke += UpdateFirmwareOidCommand_Invoke;
                }
            }

            OnDoubleClick += LcNodeType_OnDoubleClick;

            var styleManager = GetService(typeof(IAcfStyleManager)) as IAcfStyleManager;
            if (styleManager != null)
            {
                // Three styles are derived from one base image: the plain style, an online variant
                // and a software-incompatible variant, the last two built by Helper.
                styleManager.RegisterStyle(GuidList.GuidLcNodeTypeStyle, "LightCurtainNode", String.Empty, Resources.lc450);
                var onlineThumb = Helper.GetOnlineThumb(Resources.lc450);
                styleManager.RegisterStyle(GuidList.GuidLcNodeTypeOnlineStyle, "LightCurtainNode", String.Empty, onlineThumb);
                var swUnCompatibleThumb = Helper.GetSwUnCompatibleThumb(Resources.lc450);
                styleManager.RegisterStyle(GuidList.GuidSwUnCompatibleStyle, "LightCurtainNode", String.Empty, swUnCompatibleThumb);
            }
        }

        /// <summary>
        /// Open Command's Invoke handler.
        /// </summary>
        private void OpenCmd_Invoke(IAcfTreeNode node)
        {
            OpenDeviceDetailsWindow(node);
        }


        private void OpenCmd_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            // An incompatible device keeps the command visible but not enabled; for a node that
            // isn't an LcNode the status is left untouched.
            if (lcNode.IsSWCompatible)
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.IsDefault;
        }

        private void ImportExportCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            int onlinwDeviceId;
            ServiceProxy.DevicesDataMgr.OnlineStatusMonitor.GetOnlineDeviceId(out onlinwDeviceId);

            // Enabled only for a compatible node that isn't the device reported online; e.g. node
            // 3 stays disabled while device 3 is online.
            if (lcNode.IsSWCompatible && lcNode.DeviceId != onlinwDeviceId)
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.IsDefault;
        }

        private void ExportCmd_Invoke(IAcfTreeNode node)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            string projectPath = CCWSettings.GetProjectPath();
            if (!Directory.Exists(projectPath))
                Directory.CreateDirectory(projectPath);

            using (SaveFileDialog saveDialog = new SaveFileDialog()
            {
                InitialDirectory = ProjectPath, FileName = string.Format("{0}.7z", lcNode.Name),
                Filter = FileFilter, Title = GeneralRes.ExportDeviceDialogTitle
            })
            {
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // The file is written only when the dialog is confirmed; cancelling writes
                    // nothing.
                    lcNode.SaveToPersistFile(saveDialog.FileName);
                }
            }
        }

        private void ImportCommand_Invoke(IAcfTreeNode node)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            using (OpenFileDialog openDialog = new OpenFileDialog()
                                               {
                                                   InitialDirectory = ProjectPath,
                                                   Filter = FileFilter, Title = GeneralRes.ImportDeviceDialogTitle,
                                                   CheckFileExists = true, DefaultExt = DeviceExportExt
                                               })
            {
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    // The data is read for this node's device id and renamed to this node's name,
                    // so the import is tied to this node rather than to the identity stored in the
                    // file.
                    int deviceId = lcNode.DeviceId;
                    try
                    {
                        IDeviceData deviceData = ServiceProxy.ReadDeviceData(openDialog.FileName, deviceId);
                        deviceData.DeviceConfiguration.DeviceName = lcNode.Name;
                        ServiceProxy.DevicesDataMgr.Import(deviceData);
                        // Marked dirty after Import and recorded through DirtyFlagHelper, so the
                        // imported configuration counts as an unsaved change.
                        deviceData.DeviceConfiguration.IsDirty = true;
                        DirtyFlagHelper.AddDirtyFlag(lcNode.Name);
                    }
                    catch (FileFormatException)
                    {
                        LcLogger.Error(this.ToString(), string.Format("Unable to import the file; the file may be corrupted or in an invalid format. {0}", openDialog.FileName));
                        ServiceProxy.ShowLcMessageBox(GeneralRes.ImportFailed,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        private void UpdateFirmwareCommand_Invoke(IAcfTreeNode node)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            Helper.OpenFirmwareUpdateWindow(lcNode.DeviceId, false);
        }

        private void UpdateFirmwareCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;
            int onlinwDeviceId;
            ServiceProxy.DevicesDataMgr.OnlineStatusMonitor.GetOnlineDeviceId(out onlinwDeviceId);

            // Enabled only for a compatible node while the reported online device id is 0; unlike
            // import and export, it doesn't depend on which node is online.
            if (lcNode.IsSWCompatible && onlinwDeviceId == 0)
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED;
        }

        private void CopyCommand_Invoke(IAcfTreeNode node)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;

            // GetTempFileName creates an empty temp file, and assigning it through the property
            // deletes the previous capture first.
            CaptureFileName = Path.GetTempFileName();
            // The dirty flag is saved and restored around the write, so copying to a temp file
            // doesn't change whether the configuration counts as unsaved.
            bool curDirty = lcNode.ActiveDeviceConfig.IsDirty;
            lcNode.SaveToPersistFile(CaptureFileName);
            lcNode.ActiveDeviceConfig.IsDirty = curDirty;

            // The clipboard payload maps the node type Guid to "name,path"; e.g. node Press1
            // captured to T gives "Press1,T".
            Dictionary<Guid, string> dataObject = new Dictionary<Guid, string>()
                {{GuidList.GuidLcNodeType, string.Format("{0},{1}", lcNode.Name, CaptureFileName)}};

            System.Windows.Clipboard.SetDataObject(dataObject);
        }

        private void CopyCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            var lcNode = node as LcNode;

            if (lcNode == null)
                return;

            if (lcNode.IsSWCompatible)
                status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
            else
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.SUPPORTED;
        }

        private void UpdateFirmwareOidCommand_Invoke(IAcfTreeNode node)
        {
            LcNode lcNode = node as LcNode;

            if (lcNode == null)
                return;
            Helper.OpenFirmwareUpdateWindow(lcNode.DeviceId, true);
        }

        private void LcNodeType_OnDoubleClick(IAcfTreeNode node)
        {
            // Double-click checks installation first and stops with a message box; the Open
            // command goes straight to OpenDeviceDetailsWindow, where only the compatibility check
            // applies.
            if (!LcVsxPackage.IsLcInstalled)
            {
                System.Windows.MessageBox.Show(GeneralRes.LcNotSupportedMessage, GeneralRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            OpenDeviceDetailsWindow(node);
        }

        internal void OpenDeviceDetailsWindow(IAcfTreeNode node)
        {
            // Input that isn't an LcNode is ignored, and an incompatible device gets a warning
            // instead of a window.
            LcNode lcNode = node as LcNode;
            int deviceId;
            if (lcNode != null)
            {
                if (!lcNode.IsSWCompatible)
                {
                    ServiceProxy.ShowLcMessageBox(GeneralRes.DeviceLcSWIncompatibleMsg, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                deviceId = lcNode.DeviceId;
                // Records the device as the selected one before its window opens, so the data
                // manager and the window agree on which device is current.
                ServiceProxy.DevicesDataMgr.SelectedNodeWindowId = deviceId;
                OpenDeviceDetailsWindow(deviceId);
            }
        }

        private void OpenDeviceDetailsWindow(int windowId)
        {
            // Details windows are instanced by device id, so each device has its own window; the
            // first lookup (create false) finds an existing one and the second creates it.
            var window = LcVsxPackage.LcPackage.FindToolWindow(typeof(DeviceDetailsWindow), windowId, false);
            if (window == null)
            {
                window = LcVsxPackage.LcPackage.FindToolWindow(typeof(DeviceDetailsWindow), windowId, true);
                if (window == null || window.Frame == null)
                {
                    // Thrown when creation yields no window or no frame, since the window can't be
                    // shown without a frame.
                    throw new NotSupportedException(GeneralRes.CanNotOpenToolWindow);
                }
            }
            var windowFrame = window.Frame as IVsWindowFrame;
            if (windowFrame != null)
                ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }


        /// <summary>
        /// Creates a project node with a specific catalog.
        /// </summary>
        /// <param name="parentNode">The library node that owns the newly added device node.</param>
        /// <param name="factory">The factory used to create the node.</param>
        /// <param name="deviceName">The device name, which will become the node's name.</param>
        /// <param name="catalogId">The device's catalog, which will determine the device type.</param>
        LcNode CreateProjectNode(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory, string deviceName, string catalogId)
        {
            // The name and catalog are passed in the creation properties and are also set on the
            // node after it is created.
            var nodeProp = new LcNodeProperties { Name = deviceName, CatalogName = catalogId };

            IAcfTreeNode node = factory.AddChildNode(null, nodeProp);
            if (node == null)
                return null;

            LcNode lcNode = node as LcNode;
            if (lcNode == null)
                return null;

            // The device name becomes the node's unique id.
            lcNode.SetUniqueId(deviceName);
            lcNode.CatalogName = catalogId;

            var lib = parentNode.Selection.CamProject as LcLibrary;
            // Nodes whose project isn't an LcLibrary are still created but aren't added to any
            // device list.
            if (lib != null)
                lib.LightCurtainNodes.Add(lcNode);

            // Each node gets its own folder at its ProjectPath, created if missing.
            if (!Directory.Exists(lcNode.ProjectPath))
                Directory.CreateDirectory(lcNode.ProjectPath);

            return lcNode;
        }

        /// <summary>
        /// Creates the device data.
        /// </summary>
        /// <param name="parentNode">The library node that owns the newly added device node.</param>
        /// <param name="node">The device node created already.</param>
        /// <param name="productCode">The product code.</param>
        private void CreateDeviceData(IAcfTreeNode parentNode, LcNode node, ushort productCode)
        {
            // A fresh window id from Helper becomes the device id, so the data manager entry, the
            // node and its tool window share one key.
            var windowId = Helper.GetValidWindowId(parentNode);

            ServiceProxy.DevicesDataMgr.OnDeviceAdded(windowId, node.CatalogName, productCode, node.FirmwareRevision);

            node.DeviceId = windowId;

            LcLogger.InfoFormat(this.ToString(), "Device Node: name - {0}, tool window Id - {1}", node.Name, windowId);
        }

        /// <summary>
        /// Add light curtain device via catalog.
        /// </summary>
        /// <param name="acfProjectNode">The library node that owns the newly added device node.</param>
        /// <param name="catalogName">Name of the catalog.</param>
        /// <param name="productCode">The product code.</param>
        /// <param name="fwRevision">The Firmware revision, major and minor.</param>
        /// <param name="lcAppName">Generated LC application name.</param>
        /// <param name="deviceName">The device name to replace the original name.</param>
        /// <returns>True for success, otherwise, false.</returns>
        public bool AddLightCurtainViaCatalog(IAcfTreeNode acfProjectNode, string catalogName, ushort productCode, MajorMinorRevision fwRevision, out string lcAppName, string deviceName=null)
        {
            // A null or blank deviceName falls back to Helper.FindAvaliableName; e.g. passing "  "
            // gets a generated name.
            var lcAppNameTemp = string.IsNullOrWhiteSpace(deviceName) ? Helper.FindAvaliableName() : deviceName;
            // The out parameter is set to empty up front so every early false return leaves it
            // empty.
            lcAppName = string.Empty;

            var factory = acfProjectNode.GetFactory(GuidList.GuidLcNodeType);
            if (factory == null)
                return false;

            LcNode node = CreateProjectNode(acfProjectNode, factory, lcAppNameTemp, catalogName);
            if (node == null)
                return false;
            // Must be set before CreateDeviceData, because that call passes node.FirmwareRevision
            // to OnDeviceAdded.
            node.FirmwareRevision = fwRevision;
            CreateDeviceData(acfProjectNode, node, productCode);
            node.Name = lcAppNameTemp;

            lcAppName = lcAppNameTemp;

            LcLibrary library = acfProjectNode.Selection.CamProject as LcLibrary;
            // Marks the library as changed and makes the new device the selected one.
            if (library != null) library.IsDirty = true;
            ServiceProxy.DevicesDataMgr.SelectedNodeWindowId = node.DeviceId;

            return true;
        }

        /// <summary>
        /// Reopens a Lc device from existing persistence file (*.lcx).
        /// </summary>
        private bool ReopenFromPersistence(string deviceName, FileInfo libFile, IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // deviceName here is a file name such as Press1.lcx, as passed by OnParentBuild.
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                throw new LcException(this.ToString(), "Device name cannot be empty.");
            }

            // This check and the one above throw outside the try block, so they reach
            // OnParentBuild as exceptions instead of returning false.
            if (string.IsNullOrEmpty(libFile.DirectoryName) || libFile.DirectoryName == null)
            {
                throw new LcException(this.ToString(), string.Format("Can't find the directory of libary file: '{0}'.", libFile.Name));
            }

            try
            {
                string deviceFullPath = Path.Combine(libFile.DirectoryName, deviceName);
                var deviceFile = new FileInfo(deviceFullPath);
                if (!deviceFile.Exists)
                {
                    // Thrown inside the try so that a missing file is logged and reported as false
                    // like any other read error.
                    throw new Exception(string.Format("Persistence file: '{0}' cannot be found.", deviceFullPath));
                }

                // Strips the extension for the node name; e.g. Press1.lcx becomes Press1.
                string lcAppName = Path.GetFileNameWithoutExtension(deviceName);
                if (LcVsxPackage.IsLcInstalled)
                {
                    CreateLcNodeFromFile(parentNode, factory, deviceFullPath, lcAppName);
                }
                else
                {
                    // Without the device software installed, the device file isn't read; a node
                    // with an empty catalog is created so the device still appears in the tree.
                    LcNode node = CreateProjectNode(parentNode, factory, lcAppName, string.Empty);
                    if (node == null)
                        throw new LcException(typeof(LcNodeType).ToString(), "Failed to create node");

                    node.Name = lcAppName;
                }

            }
            catch (Exception ex)
            {
                LcLogger.ErrorFormat(this.ToString(), "Failed to reopen configure file {0}, error: {1}", deviceName, ex.Message);
                return false;
            }
            return true;
        }

        public int CreateLcNodeFromFile(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory, string lcFileName, string nodeName, bool isDirty = false)
        {
            // Reads the file under a fresh window id, registers the data with the data manager and
            // then creates the node; the node's DeviceId is taken from the data's WindowId, while
            // the returned value is the id that was requested.
            var windowId = Helper.GetValidWindowId(parentNode);

            var lcDeviceData = ServiceProxy.ReadDeviceData(lcFileName, windowId);
            var catalogName = lcDeviceData.CatalogName;
            ServiceProxy.DevicesDataMgr.OnPersistFileRead(lcDeviceData);
            LcNode node = CreateProjectNode(parentNode, factory, nodeName, catalogName);
            if (node == null)
                throw new LcException(typeof (LcNodeType).ToString(), "Failed to create node");

            node.DeviceId = lcDeviceData.WindowId;
            node.Name = nodeName;
            node.SavedDeviceName = nodeName;
            // isDirty defaults to false, so a device restored from disk starts out as saved.
            lcDeviceData.DeviceConfiguration.IsDirty = isDirty;
            // Compatibility is looked up by window id, so it can only be checked after the data is
            // registered; an incompatible result marks the node, which disables its commands and
            // blocks its details window.
            if (!ServiceProxy.DevicesDataMgr.CheckSWCompatibility(lcDeviceData.WindowId))
            {
                node.IsSWCompatible = false;
                lcDeviceData.DeviceConfiguration.IsDirty = isDirty;
            }
            return windowId;
        }

        private void ShowNonRecoverableConfig(IEnumerable<string> failedConfigList)
        {
            var sb = new StringBuilder();
            // Puts each failed device on its own line after the header; e.g. two failures give the
            // header followed by two formatted lines.
            foreach (string deviceName in failedConfigList)
            {
                sb.AppendLine();
                sb.AppendFormat(GeneralRes.FailedConfigItem, deviceName);
            }

            ServiceProxy.ShowLcMessageBox(GeneralRes.FailRestoredConfigs + sb.ToString(),
                MessageBoxButton.OK, MessageBoxImage.Warning);
        }

    }
}
