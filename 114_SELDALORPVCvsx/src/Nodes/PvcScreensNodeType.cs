/*
 * Defines the node type for the "Screens" folder, which sits only under a PVC node in the project
 * tree, and drives the PVC project organizer service from it. InitCommands wires the Add Screen
 * context command and a double-click handler. The command is enabled only while the screen list is
 * below its limit. Invoking it either opens a new application and builds a node for each existing
 * screen, or creates one screen and adds nodes for screens the tree does not yet show.
 * AddPvcScreensNode creates the folder node itself. UpdateStartupScreenNumber copies the service's
 * startup screen number onto the PVC node and touches the old and new startup screen nodes so
 * their icons change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using SELDALOR.PVC.Globalization;
using ZalveLia.Acf;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.Core.Authoring;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;


namespace SELDALOR.PVC.vsx.Nodes
{
    [Guid("F4C33948-1DA1-421e-B378-15941D6242BB")]
    public class PvcScreensNodeType : AcfTreeNodeType
    {
        public PvcScreensNodeType() { }

        public override Guid ContextMenuGuid
        {
            get { return VSCT.GuidPvcScreensVsxCmdSet; }
        }

        public override int ContextMenuId
        {
            get { return VSCT.IDMX_PanelViewComponent_ScreensNode; }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcScreensNode();
        }

        /// <summary>
        /// Identifies the Add Screen command within the screens command set; InitCommands attaches
        /// query and invoke handlers to it.
        /// </summary>
        static readonly CommandID PanelViewComponent_AddScreenCommand = new CommandID(VSCT.GuidPvcScreensVsxCmdSet, VSCT.CMD_AddScreenCommand);
        
        /// <summary>
        /// Screen limit used by the Add Screen query, which allows list counts up to two beyond it.
        /// </summary>
        public const int PVC_MAX_NUMBER_OF_SCREEN = 99;

        #region Base Type (IAcfTreeNodeType) Members

        public override void InitCommands()
        {
            // Handlers are attached to the command handler of the node type registered under
            // GuidPvcScreensNode, looked up through Service.
            IAcfTreeNodeCommand cmdAdd = Service.GetNodeType(VSCT.GuidPvcScreensNode).GetCommandHandler(PanelViewComponent_AddScreenCommand);
            cmdAdd.Query += new TreeNodeCommandQueryHandler(cmdPanelViewComponent_AddScreenCommand_Query);
            cmdAdd.Invoke += new TreeNodeCommandInvokeHandler(cmdPanelViewComponent_AddScreenCommand_Invoke);

            OnDoubleClick += new TreeNodeCommandInvokeHandler(PanelViewComponentScreensNodeType_OnDoubleClick);
        }

        /// <summary>
        /// Starts grayed and enables only when three conditions hold: the service has an open
        /// application, it returns a list, and that list has fewer than PVC_MAX_NUMBER_OF_SCREEN +
        /// 2 = 101 entries. With 100 entries the command is enabled; with 101 it stays grayed. The
        /// caption is set in every case.
        /// </summary>
        void cmdPanelViewComponent_AddScreenCommand_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            status = AcfCommandStatus.SUPPORTED; // Grayed
            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            List<ScreenInfo> screenInfoList;
            if (prjOrgMgr != null && prjOrgMgr.IsApplicationOpen() && prjOrgMgr.GetScreenInfoList(out screenInfoList))
            {
                if (screenInfoList.Count < PVC_MAX_NUMBER_OF_SCREEN + 2)
                {
                    status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED; // Not Grayed
                }
            }
            text = ShellAndIFRes.PvcScreensNodeTypeAddScreenCaption;
        }

        void cmdPanelViewComponent_AddScreenCommand_Invoke(IAcfTreeNode acfNode)
        {           
            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgMgr == null)
            {
                return;
            }

            // With no application open, the command adds no screen. Instead it sets the shell
            // environment, initializes the service with the parent PVC node's project path,
            // creates a new application from the catalog name, and builds one screen node per
            // listed screen.
            if(!prjOrgMgr.IsApplicationOpen())
            {                
                prjOrgMgr.SetPVcShellEnvironment(PVcShellEnvironment.PVcinCCW);
                string projectPath = string.Empty;
                PvcNode pvcPVcNode = acfNode.Parent as PvcNode;
                if (pvcPVcNode != null)
                {
                    projectPath = pvcPVcNode.PVcProjectPath;
                    prjOrgMgr.Initialize(projectPath);
                }

                // Read from the parent's Selection.Tag. If the parent is not a PvcNode, Initialize
                // is skipped, but this step still runs.
                PvcNodeProperties pvcNodeProperties = acfNode.Parent.Selection.Tag as PvcNodeProperties;

                if (pvcNodeProperties != null)
                {
                    prjOrgMgr.CreateNewApplication(pvcNodeProperties.CatalogName);
                }

                List<ScreenInfo> screenInfoList;
                prjOrgMgr.GetScreenInfoList(out screenInfoList);
                // The comparer puts higher screen numbers first, so nodes are added in descending
                // number order.
                screenInfoList.Sort(SortScreenByAscendingScreenNum);

                foreach (ScreenInfo screenInfo in screenInfoList)
                {
                    PvcScreenNodeType pvcScreenNodeType = new PvcScreenNodeType();
                    pvcScreenNodeType.AddPvcScreen(acfNode.Parent, screenInfo);
                }

                //update hierarchy of the entire node
                acfNode.Refresh();
                acfNode.RefreshChildren();
                return;
            }

            // Otherwise a new screen is created in the application first; if that fails, the tree
            // is left as it is.
            if (!prjOrgMgr.CreateNewScreen())
            {
                return;
            }

            IAcfProject project = acfNode.Selection.Project;
            if (project != null)
            {
                // The project's root tree node is located so it can be refreshed after nodes are
                // added; without it nothing further is done.
                IAcfTreeNode pvcProjectNode = project.FindTreeNode((IAcfElement)project.CamProject);
                if (null == pvcProjectNode)
                {
                    return;
                }
                
                List<ScreenInfo> screenInfoList;
                prjOrgMgr.GetScreenInfoList(out screenInfoList);
                screenInfoList.Sort(SortScreenByAscendingScreenNum); 
                
                IAcfTreeNode pvcNode = acfNode.Parent;
                if (pvcNode == null)
                {
                    return;
                }
                //this way is only required in case of user opening more pvc nodes and and an existing pvc screenInfo node.
                //in normal case, there is always only one pvc screen info.
                foreach (ScreenInfo screenInfo in screenInfoList)
                {
                    bool bFound = false;
                    foreach (IAcfTreeNode node in acfNode.Nodes)
                    {
                        // A screen counts as shown when a child caption equals "<number> -
                        // <name>", for example "4 - Alarms" for screen 4 named Alarms; unmatched
                        // screens get a node.
                        string screenName = screenInfo.ScreenNum.ToString() + " - " + screenInfo.Name.ToString();
                        if (node.Caption == screenName)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (!bFound)
                    {
                        //Creating a new pvcScreenNode here even though user selected a pvc screenNode
                        //Will be filtered out in pvcNodeType.SaveStreamInfo()
                        PvcScreenNodeType pvcScreenNodeType2 = new PvcScreenNodeType();
                        pvcScreenNodeType2.AddPvcScreen(pvcNode, screenInfo);
                        // Single requires exactly one child of this node whose properties carry
                        // the screen's number, and it casts every child's Tag to
                        // PvcScreenNodeProperties. That node's hierarchy and item id are then
                        // registered with the service.
                        IAcfTreeNode selectedPvcScreenNode =
                        acfNode.Nodes.Single(x => ((PvcScreenNodeProperties)x.Selection.Tag).ScreenNum == screenInfo.ScreenNum);
                        prjOrgMgr.UpdateNodeHierarchy(PVcNodeHierarchy.PVcScreenNodeHierarchy, selectedPvcScreenNode.Hierarchy as IVsHierarchy, selectedPvcScreenNode.ItemId);
                    }
                    // The project node is refreshed once per listed screen, whether or not a node
                    // was added.
                    pvcProjectNode.Refresh();
                    pvcProjectNode.RefreshChildren();                
                }
            }
        }

        /// <summary>
        /// Opens the screen settings editor only after the parent's PvcNodeType confirms the
        /// application is loaded; with another parent type nothing opens.
        /// </summary>
        void PanelViewComponentScreensNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == prjOrgMgr)
            {
                return;
            }
            bool bSuccess = false;
            IAcfTreeNode pvcNode = acfNode.Parent;
            PvcNodeType pvcNodeType = pvcNode.NodeType as PvcNodeType;
            if (pvcNodeType != null)
            {
                bSuccess = pvcNodeType.EnsurePvcApplicationLoaded(pvcNode, false);
            }

            if (bSuccess)
            {
                prjOrgMgr.OpenScreenSettingsEditor();
            }
        }

        /// <summary>
        /// Returns y's number compared with x's, so higher numbers sort first: x=2, y=5 gives
        /// 5.CompareTo(2) = 1, placing 5 before 2. Null entries sort after non-null ones, and two
        /// nulls are equal.
        /// </summary>
        public static int SortScreenByAscendingScreenNum(ScreenInfo x, ScreenInfo y)
        {
            if (null == x)
            {
                if (null == y)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (null == y)
                {
                    return -1;
                }
                else
                {
                    return y.ScreenNum.CompareTo(x.ScreenNum);
                }
            }
        }

        /// <summary>
        /// For each child of the project node that has children, finds grandchildren whose runtime
        /// type is PvcScreensNode, matched by full type name, and removes all of their screen
        /// nodes.
        /// </summary>
        private void ClearScreenNodes(IAcfTreeNode projectTreeNode)
        {
            foreach (IAcfTreeNode pvcNode in projectTreeNode.Nodes)
            {
                if (pvcNode.Nodes.Count == 0)
                {
                    continue;
                }

                foreach (IAcfTreeNode treeNode in pvcNode.Nodes)
                {
                    if (treeNode.GetType().ToString() != "SELDALOR.PVC.vsx.Nodes.PvcScreensNode")
                    {
                        continue;
                    }

                    IAcfTreeNode pvcScreensNode = treeNode;

                    foreach(IAcfTreeNode pvcScreenNode in pvcScreensNode.Nodes)
                    {
                        pvcScreensNode.RemoveChild( pvcScreenNode );
                    }
                }
            }
        }

        /// <summary>
        /// The screens folder can be placed only under a PVC node.
        /// </summary>
        public override Guid[] Parents
        {
            get
            {
                return new Guid[] {VSCT.GuidPvcNode};
            }
        }

        /// <summary>
        /// Left empty, so building a PVC node adds no screens folder by itself; AddPvcScreensNode
        /// does that.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {

        }

        /// <summary>
        /// The localized "Screens" text serves as both name and unique id. Returns false when a
        /// child of the PVC node already uses that text as id or caption, or when no factory or
        /// PvcScreensNode results. On success the node is stored on the PvcLibrary, the library is
        /// marked dirty, and the node is registered with the service as the screen settings
        /// hierarchy.
        /// </summary>
        public bool AddPvcScreensNode(IAcfTreeNode acfPvcNode)
        {
            string uniqueId = ShellAndIFRes.Screens;
            if (!IsNameUnique(acfPvcNode, uniqueId))
            {
                return false;
            }

            PvcScreensNodeProperties screensProperties = new PvcScreensNodeProperties();
            screensProperties.Name = uniqueId;

            IAcfTreeNodeFactory factory = acfPvcNode.GetFactory(VSCT.GuidPvcScreensNode);
            if (factory == null)
            {
                return false;
            }

            IAcfTreeNode acfNode = factory.AddChildNode(null, screensProperties) as AcfTreeNode;

            if (acfNode == null)
            {
                return false;
            }

            PvcScreensNode screensNode = acfNode as PvcScreensNode;
            if (null == screensNode)
            {
                return false;
            }
            screensNode.Name = uniqueId;
            screensNode.SetUniqueID(uniqueId);
            (acfPvcNode.Selection.CamProject as PvcLibrary).PvcScreensNode = screensNode;
            (acfPvcNode.Selection.CamProject as PvcLibrary).IsDirty = true;

            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgMgr != null)
            {
                prjOrgMgr.UpdateNodeHierarchy(PVcNodeHierarchy.PVcScreenSettingsNodeHierarchy, screensNode.Hierarchy as IVsHierarchy, screensNode.ItemId);
            }

            return true;
        }
        /// <summary>
        /// Checks only direct children, by unique id or caption.
        /// </summary>
        private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
        {
            foreach (IAcfTreeNode acfNode in acfProjectNode.Nodes)
            {
                if (acfNode.UniqueId == name || acfNode.Caption == name) //lint !e777
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        public override Guid StyleDefault
        {
            get
            {
                return VSCT.GuidPvcScreensNode;
            }
        }

        /// <summary>
        /// Accepts either a PVC node, whose children are searched for the screens folder, or the
        /// screens folder itself. Any other node type, or failure to read the startup number from
        /// the service, returns before anything is changed.
        /// </summary>
        internal void UpdateStartupScreenNumber(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgMgr == null)
            {
                return;
            }
            int startupScreenNumber = 0;
            if (!prjOrgMgr.GetStartupScreenNumber(out startupScreenNumber))
            {
                return;
            }

            IAcfTreeNode pvcScreensNode = null;

            PvcNodeProperties pvcNodeProperties;

            if (acfNode.NodeType.Guid == VSCT.GuidPvcNode)
            {
                //before creating screen node, pvcScreensNode cannot be found
                if (acfNode.Nodes == null)
                {
                    return;
                }
                foreach (IAcfTreeNode node in acfNode.Nodes)
                {
                    if (node.NodeType.Guid == VSCT.GuidPvcScreensNode)
                    {
                        pvcScreensNode = node;
                        break;
                    }
                }
            }
            else if (acfNode.NodeType.Guid == VSCT.GuidPvcScreensNode)
            {
                pvcScreensNode = acfNode;
            }
            else
            {
                return;
            }

            // The new number is stored on the PVC node before the screen names are touched,
            // because each screen node's icon comes from comparing its ScreenNum with this stored
            // value.
            int prevStartupScreenNum = 0;
            pvcNodeProperties = pvcScreensNode.Parent.Selection.Tag as PvcNodeProperties;
            if (pvcNodeProperties != null)
            {
                prevStartupScreenNum = pvcNodeProperties.StartupScreen;
                pvcNodeProperties.StartupScreen = startupScreenNumber;
            }

            if (pvcScreensNode.Nodes.Count > 0)
            {
                //Before screen node is created all the fim c node attributes of screen node - name property will be null. 
                //At that time, any attempt to set the name of screen node will cause exception. Hence the check for pvcScreensNode.Nodes.Count
                IAcfTreeNode prevStartupScreenNode = pvcScreensNode.Nodes.SingleOrDefault(x => ((PvcScreenNodeProperties)x.Selection.Tag).ScreenNum == prevStartupScreenNum);
                // SingleOrDefault lets a previous startup number with no node pass. Example:
                // moving from 1 to 3, re-assigning screen 1's name redraws it with the normal
                // icon, and screen 3 gets the startup icon.
                PvcScreenNodeProperties prevPvcScreenNodeProperties = prevStartupScreenNode != null ? prevStartupScreenNode.Selection.Tag as PvcScreenNodeProperties : null;
                if (prevPvcScreenNodeProperties != null)
                {
                    prevPvcScreenNodeProperties.Name = prevPvcScreenNodeProperties.Name; //causes icon to update to PvcScreenNodeIcon
                }

                // Unlike the previous lookup, Single requires exactly one screen node with the new
                // startup number.
                PvcScreenNodeProperties newStartupPvcScreenNodeProperties = pvcScreensNode.Nodes.Single(x => ((PvcScreenNodeProperties)x.Selection.Tag).ScreenNum == startupScreenNumber).Selection.Tag as PvcScreenNodeProperties;
                if (newStartupPvcScreenNodeProperties != null)
                {
                    newStartupPvcScreenNodeProperties.Name = newStartupPvcScreenNodeProperties.Name; //causes icon to update to PvcStartupScreenNodeIcon
                }
            }
        }
    }
}
