/*
 * Provides the catalog entry for a light-curtain device and turns a catalog pick, an online device
 * reply or pasted clipboard data into a light-curtain node inside a project of the LcLibrary type.
 * Every creation path first obtains a project through GetProjectToUse, which opens or creates a
 * Visual Studio solution through DTE and adds the light-curtain project from a template. It then
 * finds that project's tree node and adds or copies a node into it. For online devices,
 * CreateFromCommResponse reads the device's identity object over a synchronous CIP request,
 * derives the firmware version from it and, when a connection path exists, uploads the device's
 * data. SetClipboardData writes ServiceProxy.DevicesDataMgr.SelectedNodeWindowId, and
 * UploadFromDevice and OpenDeviceDetailsWindow read it as the device id they act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Aam;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.CatalogService;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Device.Interfaces.CIPValueConst;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.Vsx.Nodes;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using Resources = NORSAREX.Vsx.Resources;

namespace NORSAREX.Vsx
{
    internal class LcCatalogService : IDeviceCatalog3
    {
        /// <summary>
        /// Lazily caches the full path of the first module of the executing assembly; it is
        /// recomputed while the cached value is null or blank. GetTemplateFullPath uses it to
        /// locate the template.
        /// </summary>
        private string ModuleFullPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(moduleFullPath_))
                {
                    moduleFullPath_ = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                }
                return moduleFullPath_;
            }
        }

        private const string DefaultCCWProjectName = "Project";
        
        /// <summary>
        /// Relative to the folder three levels above the module's folder; GetTemplateFullPath does
        /// the combining.
        /// </summary>
        private const string TemplateFilePath = @"Templates\ProjectTemplatesCache\Fenlevio Automation\EmptyLcProject.zip\Project.vstemplate";
        
        /// <summary>
        /// Used both as the subfolder created under the solution directory and as the project name
        /// passed to AddFromTemplate.
        /// </summary>
        private const string DefaultLcProjectFolderName = "Light Curtain";
        private const string CamProjectName = "Light Curtain";

        /// <summary>
        /// The revision argument is padded to two characters before formatting, so a major revision
        /// of "3" becomes "03" and the key is the identity-object prefix followed by "0300".
        /// </summary>
        private const string IdentityObjectKeyFormart = "{0}{1:0#}00";
        private string moduleFullPath_;

        /// <summary>
        /// Structure used for client
        /// </summary>
        private struct NodeInfo
        {
            /// <summary>
            /// One catalog entry's picture and display name, as produced by GetNodeList and turned
            /// into a DeviceCatalogItem by GetCatalogItems.
            /// </summary>
            public Bitmap NodeBitmap;
            public string Name;
        }

        /// <summary>
        /// Filled with exactly one entry by the constructor; GetHelpAboutInformation hands out this
        /// same list instance.
        /// </summary>
        private readonly List<IHelpAboutInformation> helpAboutInformationList_ = new List<IHelpAboutInformation>();
        
        public LcCatalogService()
        {
            SetHelpAboutInfo();
        }

        private void SetHelpAboutInfo()
        {
            var productName = GeneralRes.HelpAboutName;
            var copyrightText = GeneralRes.HelpAboutCopyright;
            var versionNumber = Assembly.GetExecutingAssembly().GetName().Version;
            var info = new HelpAboutInformation(productName, copyrightText, versionNumber, null);
            helpAboutInformationList_.Add(info);
        }

        public IEnumerable<IHelpAboutInformation> GetHelpAboutInformation()
        {
            return helpAboutInformationList_;
        }

        /// <summary>
        /// Catalog items are tagged with this type, CreateFromCatalogItem rejects items with any
        /// other type, and SearchProject matches projects by it.
        /// </summary>
        public Type CamType
        {
            get
            {
                return typeof(LcLibrary);
            }
        }

        /// <summary>
        /// Creates a device configuration based on the given communications data and CCW creates
        /// and adds the nodes for that device to an existing CCW project.
        /// </summary>
        /// <param name="commResponseData">Data returned from the comms catalog when no device was found.
        /// CCW 3.4 and later.</param>
        /// <returns>True if the device can be created; Otherwise, false.</returns>
        public bool CanCreateFromCommResponse(CommConnection commResponseData)
        {
            int deviceId;
            // If the online status monitor already reports a connected device, the method answers
            // false before sending any request.
            bool isConnected = ServiceProxy.DevicesDataMgr.OnlineStatusMonitor.GetOnlineDeviceId(out deviceId);
            if (isConnected)
            {
                // Return false if the device already exists in the project.
                return false;
            }

            // Sends a GetAttributesAll request to the identity object and waits for the reply; any
            // unsuccessful result means the device cannot be created.
            var response = RequestIdentityObject(commResponseData); ;
            if (!response.Result.IsSuccess())
            {
                return false;
            }

            // The reply is parsed into a revision-01 identity object, and its major revision then
            // picks a revision-specific config object. For example, revision "3" gives a key
            // ending in "0300"; if no config object exists for that key, the device is treated as
            // unsupported.
            var onlineIdentity = GetOnlineIdentity(IdentityObjectKeyFormart, response);
            var revision = onlineIdentity.GetValue(IdentityObjFullNames.MajorRevision);
            var objKey = string.Format(IdentityObjectKeyFormart, ConfigObjectKeys.IdentityObj, revision.PadLeft(2, '0'));
            IConfigObject supportedObject = ServiceProxy.CreateConfigObject(objKey);
            if (supportedObject == null)
            {
                return false;
            }

            // The revision-specific object supplies the expected vendor id and device type, and
            // the online object supplies the actual ones.
            return IsSupportedDeviceType(supportedObject, onlineIdentity);
        }

        /// <summary>
        /// Get the identity object filled from the online response
        /// </summary>
        private static IConfigObject GetOnlineIdentity(string identityObjectKeyFormart, OnlineResponseMessage response)
        {
            // Always parses with the "01" identity object, whatever the device's revision. The
            // LcException thrown when it cannot be created is not caught by either caller.
            var objKey = string.Format(identityObjectKeyFormart, ConfigObjectKeys.IdentityObj, "01");
            IConfigObject identityObj = ServiceProxy.CreateConfigObject(objKey);
            if (identityObj == null)
            {
                throw new LcException(typeof(LcCatalogService).ToString(), "Failed to Create Identity Object");
            }
            identityObj.FromPacket(response.Data);
            return identityObj;
        }

        /// <summary>
        /// Returns true only when the vendor id and device type strings match exactly and the
        /// online product code parses to 1 or 2.
        /// </summary>
        private static bool IsSupportedDeviceType(IConfigObject identityObject, IConfigObject onlineIdentity)
        {
            if (onlineIdentity == null)
            {
                return false;
            }

            if (!identityObject.GetValue(IdentityObjFullNames.VendorId).Equals(onlineIdentity.GetValue(IdentityObjFullNames.VendorId)))
            {
                return false;
            }

            if (!identityObject.GetValue(IdentityObjFullNames.DeviceType).Equals(onlineIdentity.GetValue(IdentityObjFullNames.DeviceType)))
            {
                return false;
            }

            var productCodeString = onlineIdentity.GetValue(IdentityObjFullNames.ProductCode);
            int productCode;
            // When the text does not parse, productCode stays 0 and the check below rejects the
            // device.
            Int32.TryParse(productCodeString, out productCode);
            return productCode == 2 || productCode == 1;
        }

        /// <summary>
        /// This is an online request used to chain the CCW project to the configuration.
        /// </summary>
        private static OnlineResponseMessage RequestIdentityObject(CommConnection comm)
        {
            // Addresses the identity object's class and instance from IdentityObjValueConst with a
            // GetAttributesAll service; the response data is the packet that FromPacket later
            // decodes.
            var request = new CipMessage()
                {
                    ServiceNumber = (Byte)NORSAREX.Device.Interfaces.Comm.ServiceCode.GetAttributesAll,
                    IOI = CipMessage.CreateIoi(IdentityObjValueConst.ClassCode, IdentityObjValueConst.InstanceId, true),
                };
            // Blocks until the connection returns a response, which carries both the result status
            // and the raw data.
            var response = comm.SendSynchronous(request);
            return response;
        }

        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem)
        {
            // Looks up the firmware revision for the item's name with argument 1; if none is
            // found, nothing is created and no error is reported.
            var fwRevision = ServiceProxy.GetFwRevision(catalogItem.Name, 1);
            if (fwRevision != null)
            {
                var version = new Version(fwRevision.MajorRev, fwRevision.MinorRev);
                CreateFromCatalogItem(catalogItem, version, null);
            }
        }

        public void CreateFromCommResponse(CommConnection commResponseData)
        {
            // Shares its request-and-parse steps with CanCreateFromCommResponse, but simply
            // returns on failure instead of answering.
            var response = RequestIdentityObject(commResponseData);
            if (!response.Result.IsSuccess())
            {
                return;
            }

            var onlineIdentity = GetOnlineIdentity(IdentityObjectKeyFormart, response);
            var catalogItems = GetCatalogItems();
            if (catalogItems == null || catalogItems.Count == 0)
            {
                return;
            }

            var majorRevision = onlineIdentity.GetValue(IdentityObjFullNames.MajorRevision);
            // A major revision of "0" is replaced by "2", so a device reporting 0.5 is created as
            // version 2.5. A null revision converts to 0, and non-numeric text makes
            // Convert.ToInt32 throw.
            if (!string.IsNullOrWhiteSpace(majorRevision) && majorRevision.Equals("0"))
            {
                majorRevision = "2";
            }

            var minorRevision = onlineIdentity.GetValue(IdentityObjFullNames.MinorRevision);
            var version = new Version(Convert.ToInt32(majorRevision), Convert.ToInt32(minorRevision));
            // Uses the first catalog item, which is the only entry GetNodeList produces.
            CreateFromCatalogItem(catalogItems[0], version, commResponseData.ConnectionPath);

            // The node is created even without a connection path; only the upload that follows
            // needs one.
            if (string.IsNullOrWhiteSpace(commResponseData.ConnectionPath))
            {
                return;
            }

            ushort productCode;
            // A product code that does not parse is passed on as 0.
            ushort.TryParse(onlineIdentity.GetValue(IdentityObjFullNames.ProductCode), out productCode);
            UploadFromDevice(commResponseData.ConnectionPath, productCode);
        }

        public void CreateFromObject(object o, Type type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than an empty list when the light-curtain package is not installed,
        /// so callers check for both null and empty.
        /// </summary>
        public List<IDeviceCatalogItem> GetCatalogItems()
        {
            if (!LcVsxPackage.IsLcInstalled)
            {
                return null;
            }

            var items = new List<IDeviceCatalogItem>();
            List<NodeInfo> nodeList = GetNodeList();

            foreach (var nodeInfo in nodeList)
            {
                // Every item shares the light-curtain catalog name and carries CamType, which
                // later steers it to LcLibrary projects.
                var item = new DeviceCatalogItem(GeneralRes.LightCurtainCatalogName, nodeInfo.Name, nodeInfo.NodeBitmap, null, this.CamType);
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// A failed add is only logged. The error message is discarded and the caller goes on to
        /// mark the project dirty anyway.
        /// </summary>
        private void AddLightCurtainNodes(IAcfTreeNode projectTreeNode, IDeviceCatalogItem catalogItem, ushort productCode, MajorMinorRevision fwRevision)
        {
            string errorMessage;

            var nodeType = new LcNodeType();
            var added = nodeType.AddLightCurtainViaCatalog(projectTreeNode, catalogItem.Name, productCode, fwRevision, out errorMessage, null);

            if (!added)
            {
                LcLogger.Error(ToString(), "Failed to add light curtain node via catalog.");
            }
        }

        /// <summary>
        /// Always returns exactly one entry, built from the device-name resource and the lc450
        /// bitmap.
        /// </summary>
        private List<NodeInfo> GetNodeList()
        {
            List<NodeInfo> nodeInfoList = new List<NodeInfo>();

            NodeInfo nodeInfo = new NodeInfo
            {
                Name = GeneralRes.CatalogDeviceName,
                NodeBitmap = Resources.lc450
            };

            nodeInfoList.Add(nodeInfo);
            return nodeInfoList;
        }

        /// <summary>
        /// Create a project file.
        /// </summary>
        /// <param name="item">DeviceCatalogItem object.</param>
        /// <param name="solution">Acf solution object.</param>
        /// <returns>Project object.</returns>
        private IAcfProject CreateCamProject(IDeviceCatalogItem item, IAcfSolution solution)
        {
            // Returns null for null arguments or for any exception while creating the solution or
            // project, and GetProjectToUse turns that null into an LcException.
            if (item == null || solution == null)
            {
                return null;
            }
            
            try
            {
                DTE dte;
                if (!CreateAcfProject(out dte))
                {
                    return null;
                }

                // An unsaved solution has a blank FullName, so its "Path" property is used instead
                // to locate the folder for the new project.
                var sln = dte.Solution.FullName;

                if (string.IsNullOrWhiteSpace(sln))
                {
                    sln = dte.Solution.Properties.Item("Path").Value.ToString();
                }

                var fileInfo = new FileInfo(sln);

                // The boolean result is ignored here; whether creation worked is judged only by
                // SearchProject finding a matching project afterwards.
                CreateNewProject(fileInfo);
            }
            catch (Exception ex)
            {
                LcLogger.Error(ToString(), ex);
                return null;
            }

            // Runs even when a matching project already existed, so the project returned may not
            // be the one just added.
            return SearchProject(solution, item.CamType);
        }

        /// <summary>
        /// Returns the first project whose CamProject has exactly the given runtime type, so
        /// subclasses do not match; projects with a null CamProject are skipped.
        /// </summary>
        private IAcfProject SearchProject(IAcfSolution solution, Type camType)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution");
            }

            var projects = solution.Projects;

            foreach (var project in projects)
            {
                if (project.CamProject?.GetType() == camType)
                {
                    return project;
                }
            }

            LcLogger.Error(ToString(), "CreateCamProject can not successfully create a project");
            return null;
        }

        /// <summary>
        /// Creating an ACF project.
        /// </summary>
        /// <param name="dte">Dte object.</param>
        /// <returns>True if there isn't any problem, false if there is.</returns>
        private bool CreateAcfProject(out DTE dte)
        {
            // Returns false only when DTE is unavailable; the other failures throw LcException,
            // which CreateCamProject catches and logs.
            dte = Package.GetGlobalService(typeof(DTE)) as DTE;

            if (dte == null)
            {
                return false;
            }

            // With no solution object at all, the code first tries to create the project in a
            // fresh numbered directory.
            if (dte.Solution == null)
            {
                var res = CreateNewProject(null);

                if (!res)
                {
                    throw new LcException(ToString(), "Failed to create new project.");
                }
            }

            if (dte.Solution == null)
            {
                throw new LcException(ToString(), "The dte.Solution is null.");
            }

            // A solution object that is not open gets a new solution created in a fresh numbered
            // directory; failures there are only logged.
            if (!dte.Solution.IsOpen)
            {
                MakeNewSolution();
            }

            return true;
        }

        /// <summary>
        /// The solution takes its name from the last segment of the new directory, so
        /// "...\Project3" yields a solution named "Project3".
        /// </summary>
        private void MakeNewSolution()
        {
            try
            {
                var vsSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                var directory = CreateSolutionDirectory();
                var solutionName = Path.GetFileName(directory);

                if (vsSolution != null)
                {
                    vsSolution.CreateSolution(directory, solutionName, 0);
                }
            }
            catch (Exception ex)
            {
                LcLogger.ErrorFormat(ToString(), "MakeNewSolution - Exception during solution creation. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Probes base\Project1, base\Project2 and so on, then creates and returns the first one
        /// that does not exist. If Project1 and Project2 exist, it creates Project3.
        /// </summary>
        private static string CreateSolutionDirectory()
        {
            var baseDirectory = CCWSettings.DefaultNewProjectFolder;
            var number = 1;
            string solutionDirectory;

            while (true)
            {
                // Reset on every pass so that a blank base folder leaves an empty path, and
                // creating an empty path throws, gets logged and is rethrown.
                solutionDirectory = string.Empty;
                var projectName = DefaultCCWProjectName + number;

                if (!string.IsNullOrWhiteSpace(baseDirectory) && !string.IsNullOrWhiteSpace(projectName))
                {
                    solutionDirectory = Path.Combine(baseDirectory, projectName);
                }

                if (!Directory.Exists(solutionDirectory))
                {
                    try
                    {
                        Directory.CreateDirectory(solutionDirectory);
                    }
                    catch (Exception ex)
                    {
                        LcLogger.Error(typeof(LcCatalogService).ToString(), ex.Message);
                        throw;
                    }
                    break;
                }

                // Only reached when the candidate directory already exists, so the loop stops as
                // soon as a new directory is created.
                number++;
            }
            return solutionDirectory;
        }

        /// <summary>
        /// Create a project file with given certain path.
        /// </summary>
        /// <param name="solutionFileInfo">FileInfo object.</param>
        /// <returns>Return true if there isn't any question, return false if there is.</returns>
        private bool CreateNewProject(FileInfo solutionFileInfo)
        {
            // Any exception is logged at error level with details at debug level and becomes a
            // false result, so callers never see it.
            try
            {
                string projectPath = null;

                if (solutionFileInfo == null)
                {
                    projectPath = CreateSolutionDirectory();
                }
                else if (solutionFileInfo.Directory != null)
                {
                    projectPath = solutionFileInfo.Directory.FullName;
                }

                // With a solution file present, the project goes into a "Light Curtain" subfolder
                // beside that file; otherwise it goes into a fresh numbered directory.
                string directory = projectPath + "\\" + DefaultLcProjectFolderName;

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var templatePath = GetTemplateFullPath();

                var dte = Package.GetGlobalService(typeof(DTE)) as DTE;

                if (dte != null)
                {
                    // The false Exclusive argument adds the project to the current solution
                    // instead of closing it first.
                    dte.Solution.AddFromTemplate(templatePath, directory, DefaultLcProjectFolderName, false);
                }
            }
            catch (Exception ex)
            {
                LcLogger.Error(ToString(), "CreateNewProject - Exception during project creation.");
                LcLogger.Debug(ToString(), ex.ToString());
                return false;
            }

            return true;
        }

        private string GetTemplateFullPath()
        {
            // Walks three levels up from the module file. For a module at A\B\C\D\m.dll the levels
            // are A\B\C\D, A\B\C and A\B, and the template is looked up under A\B.
            var curDir = Path.GetDirectoryName(ModuleFullPath);
            var curDir2 = Path.GetDirectoryName(curDir);
            var curDir3 = Path.GetDirectoryName(curDir2);

            // GetDirectoryName returns null once the root is passed, so a module too close to the
            // root ends here.
            if (string.IsNullOrWhiteSpace(curDir3))
            {
                throw new LcException(ToString(), "Failed to get the CCW directory.");
            }

            var templatePath = Path.Combine(curDir3, TemplateFilePath);
            return templatePath;
        }

        public void BeginDragEventRaised(ItemDragEventArgs e)
        {
            throw new NotImplementedException();
        }

        public void EndDragEventRaised(ItemDragEventArgs e)
        {
            throw new NotImplementedException();
        }

        public void ItemAfterSelectEventRaised(TreeViewEventArgs e)
        {
            
        }

        public bool CanUseClipboardData(IDataObject clipboardData)
        {
            return Helper.CanUseClipboardData(clipboardData);
        }

        /// <summary>
        /// Clipboard text must split on commas into exactly two parts. The first seeds the new
        /// node's name and the second is passed as the file to create the node from; any other
        /// count, such as a path containing a comma, is ignored.
        /// </summary>
        public void SetClipboardData(IDataObject clipboardData)
        {
            var clipData = Helper.GetClipboardData(clipboardData);
            
            if (clipData == null)
            {
                return;
            }

            // clipdata is "File Path",TreePath;
            var splitStrs = clipData.Split(',');
            if (splitStrs.Length != 2)
            {
                return;
            }

            var targetDevices = GetCatalogItems();
            
            if (targetDevices == null || targetDevices.Count == 0)
            {
                return;
            }
            
            var targetDevice = targetDevices[0];

            IAcfProject project;
            int result;
            try
            {
                // When no project can be obtained, a solution is created through ServiceProxy and
                // the lookup is tried once more.
                project = GetProjectToUse(targetDevice);
            }
            catch (LcException)
            {
                result = ServiceProxy.CreateSolution();

                if (result != 0)
                {
                    // For this one result code the paste is abandoned silently; any other nonzero
                    // code rethrows the original LcException.
                    if (result == -2147024891)
                    {
                        return;
                    }

                    throw;
                }

                // Success creating solution
                project = GetProjectToUse(targetDevice);

                if (project == null)
                {
                    throw;
                }
            }

            // A missing tree node or a selection that is not an LcLibrary ends the paste without
            // an error.
            var projectTreeNode = project.FindTreeNode(project.CamProject);
            if (projectTreeNode == null)
            {
                return;
            }
                   
            var targetLcLibrary = projectTreeNode.Selection.CamProject as LcLibrary;

            if (targetLcLibrary == null)
            {
                return;
            }
            
            // Create nodename base on source node and available nodename
            var usedNodeNames = targetLcLibrary.LightCurtainNodes.Where(node => node.Name.Contains(splitStrs[0])).Select(node => node.Name).ToArray();
            var newNodeName = Helper.FindAvaiablePasteNodeName(usedNodeNames, splitStrs[0], GeneralRes.DefaultCopiedNodeName);

            var nodeType = projectTreeNode.GetFactory(GuidList.GuidLcNodeType);

            var helper = new LcNodeType();
            var deviceId = helper.CreateLcNodeFromFile(projectTreeNode, nodeType, splitStrs[1], newNodeName, true);
            // The new node's device id becomes the shared selection that UploadFromDevice and
            // OpenDeviceDetailsWindow later read.
            ServiceProxy.DevicesDataMgr.SelectedNodeWindowId = deviceId;
        }

        public event EventHandler<EventArgs> CatalogUpdated;

        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem, Version selectedVersion, string connectionPath)
        {
            // Items of any other CamType throw; project acquisition failures also propagate as
            // LcException.
            if (catalogItem.CamType != typeof(LcLibrary))
            {
                throw new LcException(ToString(), string.Format("The passed in Cam type ({0}) is not LcLibrary", catalogItem.CamType));
            }

            var project = GetProjectToUse(catalogItem);

            // Version parts are cast to ushort, so parts above 65535 wrap around.
            var versionRevision = new MajorMinorRevision((ushort)selectedVersion.Major, (ushort)selectedVersion.Minor);
            
            var projectTreeNode = project.FindTreeNode(project.CamProject);
            if (projectTreeNode != null)
            {
                // Product code 1 is always passed here, and UploadFromDevice later corrects the
                // stored product code when the online device reports another one.
                AddLightCurtainNodes(projectTreeNode, catalogItem, 1, versionRevision);
                var curProject = projectTreeNode.Selection.CamProject as LcLibrary;

                if (curProject != null)
                {
                    // Set after the add attempt whether or not the node was actually added.
                    curProject.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Callers always get either a non-null project or an LcException, never null.
        /// </summary>
        private IAcfProject GetProjectToUse(IDeviceCatalogItem catalogItem)
        {
            var solution = ZalveLiaUtil.GetAcfSolution();
            if (solution == null)
            {
                throw new LcException(ToString(), "Failed to create the ACF solution.");
            }

            IAcfProject project = CreateCamProject(catalogItem, solution);

            if (project == null)
            {
                throw new LcException(ToString(), "Failed to find or create a project");
            }

            return project;
        }
        
        private void OpenDeviceDetailsWindow(IAcfTreeNode projectTreeNode)
        {
            // Each missing link (no selected id, no matching node, or a node type other than
            // LcNodeType) returns silently.
            if (ServiceProxy.DevicesDataMgr.SelectedNodeWindowId == null)
            {
                return;
            }

            IAcfTreeNode selectedLcNode = GetLcNodeByDeviceId(
                projectTreeNode, ServiceProxy.DevicesDataMgr.SelectedNodeWindowId.Value);

            if (selectedLcNode == null)
            {
                return;
            }

            var nodeType = selectedLcNode.NodeType as LcNodeType;

            if (nodeType == null)
            {
                return;
            }

            nodeType.OpenDeviceDetailsWindow(selectedLcNode);
        }
        
        private IAcfTreeNode GetLcNodeByDeviceId(IAcfTreeNode projectTreeNode, int deviceId)
        {
            // Only direct children are searched, and First throws when no LcNode has the id
            // instead of returning null.
            return
                projectTreeNode.Nodes.First(n =>
                    {
                        var lcNode = n as LcNode;
                        return lcNode != null && lcNode.DeviceId == deviceId;
                    });
        }
        
        private void UploadFromDevice(string connectionPath, UInt16 productCode)
        {
            // Treats the shared selected node id as the device to upload into, so it relies on the
            // node created just before being the selected one.
            if (ServiceProxy.DevicesDataMgr.SelectedNodeWindowId == null)
            {
                return;
            }

            var deviceId = ServiceProxy.DevicesDataMgr.SelectedNodeWindowId.Value;
            var deviceData = ServiceProxy.DevicesDataMgr.GetDeviceDataById(deviceId);

            if (deviceData == null)
            {
                return;
            }

            // Brings the stored product code in line with the code the online device reported
            // before uploading.
            if (!productCode.Equals(deviceData.ProductCode))
            {
                deviceData.SetProductCode(productCode);
            }

            var session = ServiceProxy.DevicesDataMgr.GetOnlineSession(deviceId);
            // Uploads over the given connection path; the true argument is passed as given.
            session.Upload(connectionPath, true);
        }

        public void SetAdditionalParameters(List<KeyValuePair<object, object>> additionalParams)
        {
            throw new NotImplementedException();
        }
    }
}
