/*
 * Shows the open application as a tree in a Windows Forms control hosted by a Visual Studio tool
 * window, and passes toolbar, context-menu, keyboard, double-click, drag-and-drop and label-edit
 * actions to the IPVcPrjOrgService, which it looks up from the global service provider each time
 * it needs it. The tree has one application root, five fixed category nodes created once and
 * re-attached on every reload, and one node per screen. Each node's Name string ("Application",
 * "Screens", "Screen" and the category names) is the marker every handler uses to tell node kinds
 * apart, and screen and application nodes carry their ScreenInfo or ApplicationInfo in Tag.
 * Service events rebuild the tree. RefreshProjectOrganizer rebuilds the application node first and
 * then the screen nodes, and each rebuild is followed by refreshing the icons and buttons and
 * publishing the selection to the Properties window. Image indexes depend on InitPrjOrgImgList
 * adding images in the same order as PrjOrgImgEnum.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;
using JALROTIX.PVcScreenEditorPackage;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
#endregion

namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// A user control built by a ProjectOrganizerToolWindow. It takes Visual Studio services from
    /// that window and keeps the tree in step with the current application through service events.
    /// </summary>
    public class ProjectOrganizer : UserControl
    {
        #region Fields

        /// <summary>
        /// Win32 keyboard message identifiers: key down, key up, system key down and system key up.
        /// </summary>
        private const int WM_KEYDOWN = 256;
        private const int WM_KEYUP = 257;
        private const int WM_SYSKEYDOWN = 260;
        private const int WM_SYSKEYUP = 261;

        /// <summary>
        /// Owning tool window. GetService asks it first for Visual Studio services, so a null here
        /// makes lookups fall back to the control's own site.
        /// </summary>
        private ProjectOrganizerToolWindow m_ParentToolWnd;
        /// <summary>
        /// Created on the first TrackSelection call and reused after that. Only its SelectedObjects
        /// list is replaced.
        /// </summary>
        private SelectionContainer m_SelContainer;
        /// <summary>
        /// Replaced with a new list on every TrackSelection call. It holds at most one
        /// ApplicationInfo.
        /// </summary>
        private ArrayList m_SelItems;

        /// <summary>
        /// Root node, rebuilt by InitApplicationNode on every load. Its Tag holds the current
        /// ApplicationInfo.
        /// </summary>
        private TreeNode m_ApplicationNode;
        /// <summary>
        /// The five category nodes are built once in InitPrjOrgTreeNodes and moved under each new
        /// application node. m_ScreensNode also owns the screen nodes.
        /// </summary>
        private TreeNode m_SettingsNode;
        private TreeNode m_TagsNode;
        private TreeNode m_AlarmsNode;
        private TreeNode m_RecipesNode;
        private TreeNode m_ScreensNode;

        private System.ComponentModel.IContainer components;
        private ProjectOrganizerTree m_PrjOrgTree;
        private ImageList m_PrjOrgImgList;
        private ToolStripContainer m_ToolStripContainer;
        private ToolStrip m_ToolStrip;
        private ToolStripButton m_NewScreenTSButton;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ContextMenuStrip contextMenuStripScreen;
        private ToolStripMenuItem mnuScreenEdit;
        private ToolStripMenuItem mnuScreenDelete;
        private ToolStripMenuItem mnuScreenRename;
        private ToolStripMenuItem mnuScreenStartup;
        private ToolStripButton m_DeleteScreenTSButton;
        private ToolStripButton m_StartupScreenTSButton;
        private ToolStripDropDownButton m_NewCatalogTSButton;
        private ToolStripButton m_UnloadAppTSButton;
        private ToolStripSeparator toolStripSeparator1;
        private ContextMenuStrip contextMenuStripApp;
        private ToolStripMenuItem mnuAppSave;
        private ToolStripMenuItem mnuAppClose;
        private ToolStripMenuItem mnuAppRename;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mnuAppProperties;
        private ContextMenuStrip contextMenuStripScreens;
        private ToolStripMenuItem mnuScreensAdd;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuAppValidate;
        private ToolStripButton m_ValidateAppTSButton;
        private ToolStripMenuItem mnuAppGenerateReport;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mnuAppChangeCatalog;
        private ToolStripMenuItem downloadApplicationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here. The image list and category nodes must exist before
        /// ClearProjectOrganizer, because RefreshToolStripButtons can read m_ScreensNode. The
        /// service subscriptions are made before any event can reach the handlers that use those
        /// nodes.
        /// </summary>
        public ProjectOrganizer(ProjectOrganizerToolWindow parentToolWnd)
        {
            InitializeComponent();
            m_ParentToolWnd = parentToolWnd;
            // Double buffering reduces flicker when the tree is rebuilt and node fonts change.
            this.DoubleBuffered = true;

            InitPrjOrgImgList();

            InitPrjOrgTreeNodes();
            ClearProjectOrganizer();

            // If the service is not registered yet, no events are subscribed and the catalog
            // drop-down stays empty. This control then only changes when its public methods are
            // called.
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.SubscribePVcProjectOrganizerEvent<PVcScreenEventArgs>(PVcProjectOrganizerEventType.PVcScreenNameChanged, OnScreenNameChanged);
                prjOrgService.SubscribePVcProjectOrganizerEvent<PVcScreenEventArgs>(PVcProjectOrganizerEventType.PVcScreenNumberChanged, OnScreenNumberChanged);
                prjOrgService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, OnNewApplicationCreated);
                prjOrgService.SubscribePVcProjectOrganizerEvent<PVcScreenEventArgs>(PVcProjectOrganizerEventType.PVcScreenDeleted, OnScreenDeleted);
                prjOrgService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, OnApplicationClosed);
                prjOrgService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationSaved, OnApplicationSaved);
                prjOrgService.SubscribePVcProjectOrganizerEvent<PVcScreenEventArgs>(PVcProjectOrganizerEventType.PVcScreenAdded, OnScreenAdded);
                prjOrgService.SubscribePVcProjectOrganizerEvent<WorkflowEventArgs>(PVcProjectOrganizerEventType.PVcApplicationUploaded, OnApplicationUploaded);
            }

            // Validation start is a separate service. Its event brings this window forward and
            // reselects the application node.
            IValidationUIService validationService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
            if (validationService != null)
            {
                validationService.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, OnValidationStarted);
            }

            // These handlers are attached here. AfterSelect, DragEnter, DragDrop and some menu
            // clicks are wired in InitializeComponent instead.
            m_PrjOrgTree.NodeMouseDoubleClick +=new TreeNodeMouseClickEventHandler(m_PrjOrgTree_NodeMouseDoubleClick);
            m_PrjOrgTree.MouseUp += new MouseEventHandler(m_PrjOrgTree_MouseUp);
            contextMenuStripScreen.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripScreen_Opening);
            mnuScreenDelete.Click += new EventHandler(mnuScreenDelete_Click);
            mnuScreenEdit.Click += new EventHandler(mnuScreenEdit_Click);
            mnuScreenStartup.Click += new EventHandler(mnuScreenStartup_Click);
            mnuScreenRename.Click += new EventHandler(mnuScreenRename_Click);
            mnuAppRename.Click += new EventHandler(mnuAppRename_Click);
            mnuAppSave.Click += new EventHandler(mnuAppSave_Click);
            mnuAppClose.Click+=new EventHandler(mnuAppClose_Click);
            mnuAppProperties.Click += new EventHandler(mnuAppProperties_Click);
            m_PrjOrgTree.BeforeLabelEdit += new NodeLabelEditEventHandler(m_PrjOrgTree_BeforeLabelEdit);
            m_PrjOrgTree.KeyDown += new KeyEventHandler(m_PrjOrgTree_KeyDown);
            m_PrjOrgTree.AfterLabelEdit += new NodeLabelEditEventHandler(m_PrjOrgTree_AfterLabelEdit);
            m_PrjOrgTree.ValidateLabelEdit += new ProjectOrganizerTree.ValidateLabelEditEventHandler(m_PrjOrgTree_ValidateLabelEdit);
            // Cancelling every collapse, together with ShowPlusMinus = false below, keeps the tree
            // fully expanded.
            m_PrjOrgTree.BeforeCollapse += new TreeViewCancelEventHandler(m_PrjOrgTree_BeforeCollapse);


            if (prjOrgService != null)
            {
                List<PlatformInfo> platformInfos;

                bool result = prjOrgService.GetPlatformInfoList(out platformInfos);
                if (result == true)
                {
                    // Each platform becomes a drop-down item whose Text is the platform display
                    // name. m_NewCatalogTSButton_Click sends that Text back to
                    // CreateNewApplication, so the menu text doubles as the platform key.
                    foreach (PlatformInfo pInfo in platformInfos)
                    {
                        ToolStripItem item = m_NewCatalogTSButton.DropDown.Items.Add(pInfo.PlatformDisplayName, pInfo.PlatformImageSmall, new EventHandler(m_NewCatalogTSButton_Click));
                        item.ImageTransparentColor = Color.Magenta;
                    }
                }
            }
            
            this.Name = "ProjectOrganizer_Control";
            m_PrjOrgTree.Name = "ProjectOrganizer_Tree";
            // This runs after InitializeComponent, so the 36-pixel row height replaces the 18 set
            // there.
            m_PrjOrgTree.ItemHeight = 36;
            m_PrjOrgTree.ShowPlusMinus = false;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Each category node gets a fixed Name. Double-click and right-click dispatch compare
        /// against these names, so they must stay in step with the strings used in those switches.
        /// </summary>
        private void InitPrjOrgTreeNodes()
        {
            m_SettingsNode = new TreeNode(PVcPrjOrgPkgStrRes.Settings);
            m_SettingsNode.SelectedImageIndex = (int)PrjOrgImgEnum.Settings;
            m_SettingsNode.ImageIndex = (int)PrjOrgImgEnum.Settings;
            m_SettingsNode.Name = "Settings";

            m_TagsNode = new TreeNode(PVcPrjOrgPkgStrRes.Tags);
            m_TagsNode.SelectedImageIndex = (int)PrjOrgImgEnum.Tags;
            m_TagsNode.ImageIndex = (int)PrjOrgImgEnum.Tags;
            m_TagsNode.Name = "Tags";

            m_AlarmsNode = new TreeNode(PVcPrjOrgPkgStrRes.Alarms);
            m_AlarmsNode.SelectedImageIndex = (int)PrjOrgImgEnum.Alarms;
            m_AlarmsNode.ImageIndex = (int)PrjOrgImgEnum.Alarms;
            m_AlarmsNode.Name = "Alarms";

            m_RecipesNode = new TreeNode(PVcPrjOrgPkgStrRes.Recipes);
            m_RecipesNode.SelectedImageIndex = (int)PrjOrgImgEnum.Recipes;
            m_RecipesNode.ImageIndex = (int)PrjOrgImgEnum.Recipes;
            m_RecipesNode.Name = "Recipes";

            m_ScreensNode = new TreeNode(PVcPrjOrgPkgStrRes.Screens);
            m_ScreensNode.SelectedImageIndex = (int)PrjOrgImgEnum.Screens;
            m_ScreensNode.ImageIndex = (int)PrjOrgImgEnum.Screens;
            m_ScreensNode.Name = "Screens";
        }

        /// <summary>
        /// Does nothing for a null argument, which leaves the old tree in place. Clearing the tree
        /// first detaches the reused category nodes from the previous root. A TreeNode that already
        /// has a parent cannot be added to another, so AddRange would fail without the Clear.
        /// </summary>
        public void InitApplicationNode(ApplicationInfo currentAppInfo)
        {
            if (currentAppInfo != null)
            {
                m_PrjOrgTree.Nodes.Clear();
                m_ApplicationNode = new TreeNode();
                m_ApplicationNode.Text = currentAppInfo.Name;
                m_ApplicationNode.Tag = currentAppInfo;
                // Platform images start after the eight PrjOrgImgEnum entries. For example, a
                // PlatformType whose integer value is 1 gives index 8, the first image added after
                // the tree images.
                m_ApplicationNode.SelectedImageIndex = (int)currentAppInfo.PlatformInfo.PlatformType+7;
                m_ApplicationNode.ImageIndex = (int)currentAppInfo.PlatformInfo.PlatformType+7;
                m_ApplicationNode.Name = "Application";
                m_PrjOrgTree.Nodes.Add(m_ApplicationNode);

                m_ApplicationNode.Nodes.AddRange(new TreeNode[]{m_SettingsNode, 
                                                                m_TagsNode,
                                                                m_AlarmsNode,
                                                                m_RecipesNode,
                                                                m_ScreensNode});
            }
        }

        /// <summary>
        /// Replaces all screen children with one node per ScreenInfo, in list order. Icons and bold
        /// state are not set here, so callers run RefreshScreenNodeIcons afterwards.
        /// </summary>
        public void InitScreenNode(List<ScreenInfo> screenInfos)
        {
            m_ScreensNode.Nodes.Clear();
            foreach( ScreenInfo screenInfo in screenInfos)
            {
                // The node shows DisplayName but keeps the ScreenInfo in Tag. Rename logic
                // switches between Name and DisplayName.
                TreeNode node = new TreeNode(screenInfo.DisplayName);
                node.Tag = screenInfo;
                node.Name = "Screen";
                m_ScreensNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// The first eight Add calls must follow PrjOrgImgEnum order (0 to 7), because nodes use
        /// the enum values as ImageIndex. Platform images follow from index 8 and are addressed by
        /// PlatformType + 7.
        /// </summary>
        private void InitPrjOrgImgList()
        {
            m_PrjOrgImgList.Images.Clear();
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_application);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_settings);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_tags);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_alarms);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_recipes);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_screens);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_screen);
            m_PrjOrgImgList.Images.Add(PVcPrjOrgResources.prjorg_startupscreen);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T10C_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T6C_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T6C_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T6C_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T4T_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_T3M_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_K3M_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_K2M_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711C_F2M_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711R_T10T_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711R_T7T_Small_L);
            m_PrjOrgImgList.Images.Add(CommonLibrary.PVcCommonLibraryStrRes._2711R_T4T_Small_L);
        }

        /// <summary>
        /// The integer values 0 to 7 are positions in m_PrjOrgImgList. Reordering members here or
        /// images in InitPrjOrgImgList breaks every icon.
        /// </summary>
        private enum PrjOrgImgEnum
        {
            Application,
            Settings,
            Tags,
            Alarms,
            Recipes,
            Screens,
            Screen,
            StartupScreen
        }
        #endregion


        #region ToolStrip Button Events

        private void m_NewScreenTSButton_Click(object sender, EventArgs e)
        {
            CreateNewScreen();
        }

        /// <summary>
        /// Acts only when a screen node is selected. DeleteScreen then applies the special-number
        /// and minimum-count checks.
        /// </summary>
        private void m_DeleteScreenTSButton_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                DeleteScreen(screenInfo.ScreenNum, screenInfo.Name);                
            }
        }

        private void m_StartupScreenTSButton_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                SetAsStartupScreen(screenInfo.ScreenNum);
            }
        }

        /// <summary>
        /// Only reacts to the drop-down items added in the constructor. A click on the drop-down
        /// button itself has a different sender type and is ignored.
        /// </summary>
        private void m_NewCatalogTSButton_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (prjOrgService == null)
                {
                    return;
                }
                prjOrgService.CreateNewApplication(((ToolStripMenuItem)sender).Text);
            }
        }

        /// <summary>
        /// Closes only when the service reports an open application, so clicking with nothing
        /// loaded does nothing.
        /// </summary>
        private void m_UnloadAppTSButton_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            if (prjOrgService.IsApplicationOpen() == true)
            {
                prjOrgService.CloseApplication();
            }
        }

        private void m_NewCatalogTSButton_DropDownClosed(object sender, EventArgs e)
        {
            m_NewCatalogTSButton.DropDown.Close();
        }

        private void m_ValidateAppTSButton_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            prjOrgService.ValidateApplication();
        }

        /// <summary>
        /// The Properties window shows whatever TrackSelection last published, which is the
        /// ApplicationInfo when the root node is selected.
        /// </summary>
        private void mnuAppProperties_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.ShowPropertyBrowser();
            }
        }

        #endregion

        #region ContextMenu Events

        /// <summary>
        /// BeginEdit starts in-place editing. BeforeLabelEdit, ValidateLabelEdit and AfterLabelEdit
        /// then handle the rename.
        /// </summary>
        private void mnuAppRename_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Application")
            {
                m_PrjOrgTree.BeginEdit();
            }
        }

        /// <summary>
        /// Save and Close run only when the application node is the selection. A right-click sets
        /// that selection before the menu opens.
        /// </summary>
        private void mnuAppSave_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Application")
            {
                IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (prjOrgService == null)
                {
                    return;
                }
                prjOrgService.SaveApplication();
            }
        }

        private void mnuAppClose_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Application")
            {
                IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (prjOrgService == null)
                {
                    return;
                }
                prjOrgService.CloseApplication();
            }
        }

        private void mnuAppValidate_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            prjOrgService.ValidateApplication();
        }

        private void mnuScreenDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                DeleteScreen(screenInfo.ScreenNum, screenInfo.Name);
            }
        }

        private void mnuScreenEdit_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                OpenScreen(screenInfo.ScreenNum);
            }
        }

        private void mnuScreenStartup_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                SetAsStartupScreen(screenInfo.ScreenNum);
            }
        }

        /// <summary>
        /// Screen numbers 1001 and 1002 are refused a rename with an error box before editing
        /// starts. The same two numbers are also kept from deletion and from becoming the startup
        /// screen elsewhere in this class.
        /// </summary>
        private void mnuScreenRename_Click(object sender, EventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                if (screenInfo.ScreenNum == 1001 || screenInfo.ScreenNum == 1002)
                {
                    MessageBox.Show(PVcPrjOrgPkgStrRes.ChangeBannerScreensNameMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                m_PrjOrgTree.BeginEdit();
            }
        }

        /// <summary>
        /// All four items are re-enabled first so a restriction from an earlier opening does not
        /// stay in place. Items are found by their Name keys, which must match the names set in
        /// InitializeComponent.
        /// </summary>
        private void contextMenuStripScreen_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            contextMenuStripScreen.Items["mnuScreenEdit"].Enabled = true;
            contextMenuStripScreen.Items["mnuScreenStartup"].Enabled = true;
            contextMenuStripScreen.Items["mnuScreenDelete"].Enabled = true;
            contextMenuStripScreen.Items["mnuScreenRename"].Enabled = true;
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null && node.Name == "Screen")
            {
                ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                if (screenInfo.ScreenNum == 1001 || screenInfo.ScreenNum == 1002)
                {
                    contextMenuStripScreen.Items["mnuScreenStartup"].Enabled = false;
                    contextMenuStripScreen.Items["mnuScreenDelete"].Enabled = false;
                    contextMenuStripScreen.Items["mnuScreenRename"].Enabled = false;
                    return;
                }
                // Deletion is blocked when exactly three screen nodes exist, matching the check in
                // DeleteScreen and RefreshToolStripButtons.
                if (m_ScreensNode.Nodes.Count == 3)
                {
                    contextMenuStripScreen.Items["mnuScreenDelete"].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Adding is disabled once 101 screen nodes exist. RefreshToolStripButtons applies the same
        /// limit to the New Screen button.
        /// </summary>
        private void contextMenuStripScreens_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_ScreensNode.Nodes.Count >= 101)
            {
                contextMenuStripScreens.Items["mnuScreensAdd"].Enabled = false;
                return;
            }
            contextMenuStripScreens.Items["mnuScreensAdd"].Enabled = true;
        }

        private void mnuScreensAdd_Click(object sender, EventArgs e)
        {
            CreateNewScreen();
        }

        private void mnuAppGenerateReport_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            prjOrgService.GenerateApplicationReport();
        }
        #endregion

        /// <summary>
        /// Passes this control as the second argument to the download call.
        /// </summary>
        private void mnuDownloadApplicationToPvc_Click(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            prjOrgService.DownloadApplicationToPvc(string.Empty, this);
        }

        private void OnChangeCatalogClick(object sender, EventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.ChangePVcCatalog(string.Empty);
            }
        }



        private void contextMenuStripApp_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// The category nodes are matched through their Name fields, and screen, Screens and
        /// application nodes through literal names. Any other node is ignored.
        /// </summary>
        private void m_PrjOrgTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            if (e.Node.Name == m_TagsNode.Name)
            {
                prjOrgService.OpenTagEditor();
            }
            else if (e.Node.Name == m_AlarmsNode.Name)
            {
                prjOrgService.OpenAlarmEditor();
            }
            else if (e.Node.Name == m_RecipesNode.Name)
            {
                prjOrgService.OpenRecipeEditor();
            }
            else if (e.Node.Name == m_SettingsNode.Name)
            {
                prjOrgService.OpenSettingsEditor();
            }
            else if (e.Node.Name == "Screen")
            {
                // The screen number comes from the node's Tag. OpenScreen reuses it and refreshes
                // the bold current-screen marking on success.
                ScreenInfo screenInfo = (ScreenInfo)e.Node.Tag;
                OpenScreen(screenInfo.ScreenNum);
            }
            else if (e.Node.Name == "Screens")
            {
                prjOrgService.OpenScreenSettingsEditor();
            }
            else if (e.Node.Name == "Application")
            {
                if (prjOrgService == null)
                {
                    return;
                }
                prjOrgService.OpenSettingsEditor();
            }
        }

        /// <summary>
        /// On right-click, the node under the pointer is selected before any menu opens. The menu
        /// handlers read SelectedNode, so they act on the clicked node rather than the old
        /// selection. Category nodes show no menu.
        /// </summary>
        private void m_PrjOrgTree_MouseUp(object sender, MouseEventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (e.Button == MouseButtons.Right)
            {
                Point contextPoint = new Point(e.X, e.Y);
                TreeNode node = m_PrjOrgTree.GetNodeAt(contextPoint);
                if (node != null)
                {
                    m_PrjOrgTree.SelectedNode = node;
                    switch (node.Name)
                    {
                        case "Settings":
                            break;
                        case "Tags":
                            break;
                        case "Alarms":
                            break;
                        case "Recipes":
                            break;
                        case "Screen":
                            contextMenuStripScreen.Show(m_PrjOrgTree, contextPoint);
                            break;
                        case "Screens":
                            contextMenuStripScreens.Show(m_PrjOrgTree, contextPoint);
                            break;
                        case "Application":
                            if (prjOrgService != null)
                            {
                                // Download stays disabled while the service reports a download in
                                // progress. If the service is missing, the item is simply enabled.
                                downloadApplicationToolStripMenuItem.Enabled = !prjOrgService.IsApplicationDownloading();
                            }
                            else
                            {
                                downloadApplicationToolStripMenuItem.Enabled = true;
                            }
                            contextMenuStripApp.Show(m_PrjOrgTree, contextPoint);
                            break;
                    }
                }
            }            
        }

        #region Project Organizer Treeview Labeledit Events

        /// <summary>
        /// Replaces the node text with the screen's or application's plain Name, so the edit box
        /// starts from Name rather than the DisplayName shown in the tree.
        /// </summary>
        private void m_PrjOrgTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            if (node != null)
            {
                if (node.Name == "Screen")
                {
                    ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                    node.Text = screenInfo.Name;
                }
                else if (node.Name == "Application")
                {
                    ApplicationInfo currentAppInfo = (ApplicationInfo)node.Tag;
                    node.Text = currentAppInfo.Name;
                }
            }
        }


        /// <summary>
        /// For screens the new name is applied first, so the node text changes at once, and then
        /// sent to the service. If SetScreenName fails, the old name and text are restored.
        /// Truncation to 50 characters happens only locally after success, so the service receives
        /// the full label.
        /// </summary>
        private void m_PrjOrgTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            bool res = false;
            TreeNode node = m_PrjOrgTree.SelectedNode;
            // A null label is an edit left with Escape or without a change: nothing is renamed.
            if (node != null && e.Label != null)
            {
                if (node.Name == "Screen")
                {
                    ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                    IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    if (prjOrgService != null)
                    {
                        // For example, "___" trimmed has 3 matches and length 3, so it is
                        // rejected. "a_b" has 1 match and length 3, so it is accepted.
                        int count = Regex.Matches(e.Label.Trim(), "_").Count;
                        // If label contains only underscores
                        if (count == e.Label.Trim().Length)
                        {
                            return;
                        }

                        string oldName = screenInfo.Name;
                        screenInfo.Name = e.Label;
                        node.Text = screenInfo.DisplayName;
                        res = prjOrgService.SetScreenName(screenInfo.ScreenNum, e.Label);
                        if (res == false)
                        {
                            screenInfo.Name = oldName;
                            node.Text = screenInfo.DisplayName;
                            return;
                        }
                        // Keeps the local Name at most 50 characters. A 60-character label becomes
                        // its first 50 characters.
                        if (screenInfo.Name.Length > 50)
                        {
                            screenInfo.Name = screenInfo.Name.Substring(0, 50);
                        }
                        node.Text = screenInfo.DisplayName;
                    }
                }
                else if (node.Name == "Application")
                {
                    // The application is renamed with the trimmed label. The node text changes
                    // only when RenameApplication returns true, and it is cut to 50 characters.
                    ApplicationInfo currentAppInfo = (ApplicationInfo)node.Tag;
                    IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    if (prjOrgService != null)
                    {
                        res = prjOrgService.RenameApplication(e.Label.Trim());
                    }


                    if (res == true)
                    {
                        node.Text = e.Label.Trim();
                        if (node.Text.Length > 50)
                        {
                            node.Text = node.Text.Substring(0, 50);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only screen and application nodes with a non-null Tag reach the switch. Return opens a
        /// screen, F2 starts a rename for either kind, and Delete goes through DeleteScreen with
        /// its checks.
        /// </summary>
        private void m_PrjOrgTree_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = m_PrjOrgTree.SelectedNode;
            ScreenInfo screenInfo = null;
            ApplicationInfo currentAppInfo = null;
            if (node != null)
            {
                if (node.Name == "Screen")
                {
                    screenInfo = (ScreenInfo)node.Tag;
                    if (screenInfo == null)
                    {
                        return;
                    }
                }
                else if (node.Name == "Application")
                {
                    currentAppInfo = (ApplicationInfo)node.Tag;
                    if (currentAppInfo == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (node.Name == "Screen")
                    {
                        OpenScreen(screenInfo.ScreenNum);
                    }
                    break;
                case Keys.F2:
                    m_PrjOrgTree.BeginEdit();
                    break;
                case Keys.Delete:
                    if (node.Name == "Screen")
                    {
                        DeleteScreen(screenInfo.ScreenNum, screenInfo.Name);
                    }
                    break;
            }
        }

        /// <summary>
        /// Raised by ProjectOrganizerTree before the edit is committed. Setting Cancel rejects the
        /// label after an error box has been shown.
        /// </summary>
        private void m_PrjOrgTree_ValidateLabelEdit(object sender, ValidateLabelEditEventArgs e)
        {
            if (m_PrjOrgTree.SelectedNode.Name == "Screen")
            {
                if (e.Label.Trim() == "")
                {
                    MessageBox.Show(PVcPrjOrgPkgStrRes.EmptyScreenNameMessage, PVcPrjOrgPkgStrRes.LabelEditError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
                // These are the characters Windows does not allow in file names, so a name such as
                // "A/B" is refused here.
                if (e.Label.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)
                {
                    MessageBox.Show(PVcPrjOrgPkgStrRes.InvalidScreenNameMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            }
            else if (m_PrjOrgTree.SelectedNode.Name == "Application")
            {
                // Application names are checked with the trimmed label, the same value
                // AfterLabelEdit later sends to RenameApplication.
                if (PVcApplication.IsValidAppName(e.Label.Trim()) == false)
                {
                    MessageBox.Show(PVcPrjOrgPkgStrRes.InvalidAppNameMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// Every selection change refreshes button states and screen icons, then publishes the
        /// selection. RefreshProjectOrganizer relies on this when it selects the root node.
        /// </summary>
        private void m_PrjOrgTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshToolStripButtons();
            RefreshScreenNodeIcons();
            TrackSelection();
        }

        /// <summary>
        /// The drop effect is granted only when the data holds a PlatformInfo. Any other drag keeps
        /// the default of no effect, so DragDrop is not raised.
        /// </summary>
        private void m_PrjOrgTree_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(PlatformInfo)) == true)
            {
                PlatformInfo platformInfo = e.Data.GetData(typeof(PlatformInfo)) as PlatformInfo;
                if (platformInfo != null)
                {
                    e.Effect = e.AllowedEffect;
                }
            }
        }

        /// <summary>
        /// Dropping a platform creates an application in the same way as choosing that platform in
        /// the catalog drop-down.
        /// </summary>
        private void m_PrjOrgTree_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(PlatformInfo)) == true)
            {
                PlatformInfo platformInfo = e.Data.GetData(typeof(PlatformInfo)) as PlatformInfo;
                if (platformInfo != null)
                {
                    IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    if (prjOrgService == null)
                    {
                        return;
                    }
                    prjOrgService.CreateNewApplication(platformInfo.PlatformDisplayName);
                }
            }
        }

        private void m_PrjOrgTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }
   
        

        #region Selection Tracking

        /// <summary>
        /// Only an ApplicationInfo tag is published. Selecting a screen or category node, or
        /// clearing the tree, sends an empty selection, which clears the Properties window.
        /// </summary>
        private void TrackSelection()
        {
            if (m_SelContainer == null)
            {
                m_SelContainer = new SelectionContainer();
            }

            m_SelItems = new ArrayList();
            if (m_PrjOrgTree.SelectedNode != null)
            {
                if (m_PrjOrgTree.SelectedNode.Tag != null)
                {
                    if (m_PrjOrgTree.SelectedNode.Tag is ApplicationInfo)
                    { 
                        m_SelItems.Add(m_PrjOrgTree.SelectedNode.Tag);
                    }
                }
            }
            m_SelContainer.SelectedObjects = m_SelItems;

            // Goes through the GetService override, so the owning tool window's service provider
            // is asked first.
            ITrackSelection myTrackSel = GetService(typeof(STrackSelection)) as ITrackSelection;

            if (myTrackSel != null)
            {
                myTrackSel.OnSelectChange(m_SelContainer);
            }
        }
        #endregion

        /// <summary>
        /// Tries the parent tool window's service provider first and falls back to the control's
        /// own site only if that returns null.
        /// </summary>
        protected override object GetService(Type service)
        {
            object _result = null;

            if (m_ParentToolWnd != null)
            {
                _result = m_ParentToolWnd.GetVsService(service);
            }

            if (_result == null)
            {
                _result = base.GetService(service);
            }

            return _result;
        }

        /// <summary>
        /// The tree is not updated here. The service's screen-added event triggers
        /// RefreshScreenNode.
        /// </summary>
        private void CreateNewScreen()
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            bool res = prjOrgService.CreateNewScreen();
        }

        /// <summary>
        /// Refuses numbers 1001 and 1002 and refuses deletion when exactly three screen nodes
        /// exist, each time with an error box. Otherwise the service deletes the screen, and its
        /// screen-deleted event rebuilds the list.
        /// </summary>
        private void DeleteScreen(int screenNum, string screenName)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            if (screenNum == 1001 || screenNum == 1002)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.DeleteBannerScreensMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_ScreensNode.Nodes.Count == 3)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.MinimumOneNormalScreenForAppMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            prjOrgService.DeleteScreen(screenNum);
        }

        /// <summary>
        /// A successful open can change the current screen number, so the icons are refreshed to
        /// move the bold marking.
        /// </summary>
        private void OpenScreen(int screenNum)
        {
            bool result = false;

            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            result = prjOrgService.ShowScreen(screenNum);
            if (result == true)
            {
                RefreshScreenNodeIcons();
            }
        }

        /// <summary>
        /// Rebuilds the screen children from the service's list and then refreshes icons, buttons
        /// and the published selection. If the service or the list is not available, the tree is
        /// left as it was.
        /// </summary>
        private void RefreshScreenNode()
        {
            bool result = false;

            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            List<JALROTIX.PVcPrjOrgPackage.Interfaces.ScreenInfo> screenInfos;
            result = prjOrgService.GetScreenInfoList(out screenInfos);
            if (result == false)
            {
                return;
            }
            InitScreenNode(screenInfos);
            RefreshScreenNodeIcons();
            RefreshToolStripButtons();
            TrackSelection();
        }

        /// <summary>
        /// InitApplicationNode clears the whole tree, so screen nodes must be rebuilt after this.
        /// RefreshProjectOrganizer calls the two in that order.
        /// </summary>
        private void RefreshApplicationNode()
        {
            bool result = false;

            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            JALROTIX.PVcPrjOrgPackage.Interfaces.ApplicationInfo appInfo;
            result = prjOrgService.GetCurrentApplicationInfo(out appInfo);
            if (result == false)
            {
                return;
            }
            InitApplicationNode(appInfo);
            RefreshScreenNodeIcons();
            RefreshToolStripButtons();
            TrackSelection();
        }

        /// <summary>
        /// Each screen node gets the startup image if its number equals the service's startup
        /// screen number, and the plain screen image otherwise. It is shown in bold if it is the
        /// current screen. For example, with startup 3 and current 5, screen 3 gets the startup
        /// icon and regular font, and screen 5 gets the screen icon and bold font.
        /// </summary>
        private void RefreshScreenNodeIcons()
        {
            foreach (TreeNode node in m_ScreensNode.Nodes)
            {
                int startupScreenNumber = 0;
                int currentScreenNumber = 0;


                IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (prjOrgService != null)
                {
                    prjOrgService.GetStartupScreenNumber(out startupScreenNumber);
                    prjOrgService.GetCurrentScreenNumber(out currentScreenNumber);

                    if (node.Tag is ScreenInfo)
                    {
                        ScreenInfo screenInfo = (ScreenInfo)node.Tag;

                        if (screenInfo.ScreenNum == startupScreenNumber)
                        {
                            node.SelectedImageIndex = (int)PrjOrgImgEnum.StartupScreen;
                            node.ImageIndex = (int)PrjOrgImgEnum.StartupScreen;
                        }
                        else
                        {
                            node.SelectedImageIndex = (int)PrjOrgImgEnum.Screen;
                            node.ImageIndex = (int)PrjOrgImgEnum.Screen;
                        }

                        if (screenInfo.ScreenNum == currentScreenNumber)
                        {
                            System.Drawing.Font boldFont = new Font(this.m_PrjOrgTree.Font, FontStyle.Bold);
                            node.NodeFont = boldFont;
                            // Setting Text again after changing NodeFont makes the tree measure
                            // the label again, so the wider bold text is not clipped.
                            node.Text = node.Text;
                        }
                        else
                        {
                            System.Drawing.Font regularFont = new Font(this.m_PrjOrgTree.Font, FontStyle.Regular);
                            node.NodeFont = regularFont;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Numbers 1001 and 1002 are ignored silently. On success the icons are updated locally,
        /// giving the startup image to the matching node and the plain image to all others, without
        /// asking the service again.
        /// </summary>
        private void SetAsStartupScreen(int screenNum)
        {
            bool result = false;

            if (screenNum == 1001 || screenNum == 1002)
            {
                return;
            }

            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                result = prjOrgService.SetStartupScreen(screenNum);
            }
            if (result == true)
            {
                foreach (TreeNode node in m_ScreensNode.Nodes)
                {
                    ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                    if (screenInfo.ScreenNum == screenNum)
                    {
                        node.SelectedImageIndex = (int)PrjOrgImgEnum.StartupScreen;
                        node.ImageIndex = (int)PrjOrgImgEnum.StartupScreen;
                    }
                    else
                    {
                        node.SelectedImageIndex = (int)PrjOrgImgEnum.Screen;
                        node.ImageIndex = (int)PrjOrgImgEnum.Screen;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the tree but keeps the category node objects for the next InitApplicationNode.
        /// Buttons and the published selection are then refreshed to the no-selection state.
        /// </summary>
        public void ClearProjectOrganizer()
        {
            m_PrjOrgTree.Nodes.Clear();
            RefreshToolStripButtons();
            TrackSelection();
        }

        /// <summary>
        /// Shows a wait cursor and suspends layout while the application node and then the screens
        /// are rebuilt. It expands everything and selects the root, which fires AfterSelect and its
        /// refreshes, before restoring the previous cursor.
        /// </summary>
        public void RefreshProjectOrganizer()
        {
            m_PrjOrgTree.SuspendLayout();
            Cursor curr = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            RefreshApplicationNode();
            RefreshScreenNode();
            m_PrjOrgTree.ExpandAll();
            m_PrjOrgTree.SelectedNode = m_ApplicationNode;
            TrackSelection();
            Cursor.Current = curr;
            m_PrjOrgTree.ResumeLayout();
        }

        /// <summary>
        /// With no open application, every managed button is disabled. With one open, New Screen
        /// depends on the 101-screen limit, and Delete and Startup depend on the selected screen's
        /// number and the three-screen rule. With no selected node, Delete and Startup keep their
        /// previous state.
        /// </summary>
        private void RefreshToolStripButtons()
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            if (prjOrgService.IsApplicationOpen() == true)
            {
                m_ValidateAppTSButton.Enabled = true;
                m_UnloadAppTSButton.Enabled = true;
                if (m_ScreensNode.Nodes.Count >= 101)
                {
                    m_NewScreenTSButton.Enabled = false;
                }
                else
                {
                    m_NewScreenTSButton.Enabled = true;
                }
                TreeNode node = m_PrjOrgTree.SelectedNode;
                if (node != null)
                {
                    if (node.Name == "Screen")
                    {
                        ScreenInfo screenInfo = (ScreenInfo)node.Tag;
                        if (screenInfo.ScreenNum == 1001 || screenInfo.ScreenNum == 1002)
                        {
                            m_StartupScreenTSButton.Enabled = false;
                            m_DeleteScreenTSButton.Enabled = false;
                        }
                        else
                        {
                            if (m_ScreensNode.Nodes.Count == 3)
                            {
                                m_DeleteScreenTSButton.Enabled = false;
                            }
                            else
                            {
                                m_DeleteScreenTSButton.Enabled = true;
                            }
                            m_StartupScreenTSButton.Enabled = true;
                        }
                    }
                    else
                    {
                        m_StartupScreenTSButton.Enabled = false;
                        m_DeleteScreenTSButton.Enabled = false;
                    }
                }
            }
            else
            {
                m_NewScreenTSButton.Enabled = false;
                m_UnloadAppTSButton.Enabled = false;
                m_DeleteScreenTSButton.Enabled = false;
                m_StartupScreenTSButton.Enabled = false;
                m_ValidateAppTSButton.Enabled = false;
            }
        }

        /// <summary>
        /// Walks the shell's document windows one at a time, using a one-element array. It returns
        /// true as soon as a window's document view is a screen editor EditorPane, and false when
        /// the enumeration ends.
        /// </summary>
        private bool IsEditorOpen()
        {
            bool editorOpen = false;
            JALROTIX.PVcScreenEditorPackage.EditorPane screenEditorPane;
            IVsUIShell vsUIShell = (IVsUIShell)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsUIShell));
            IEnumWindowFrames vsEnumWindowFrames;
            vsUIShell.GetDocumentWindowEnum(out vsEnumWindowFrames);
            IVsWindowFrame[] windows = new IVsWindowFrame[1];
            uint fetched;
            while (vsEnumWindowFrames.Next(1, windows, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                IVsWindowFrame vsWindowFrame = windows[0];
                object docView = null;
                vsWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out docView);
                screenEditorPane = docView as JALROTIX.PVcScreenEditorPackage.EditorPane;
                if (screenEditorPane != null)
                {
                    editorOpen = true;
                    break;
                }
            }
            windows = null;
            return editorOpen;
        }

        #region EventSubscription
        /// <summary>
        /// When called from another thread, the call is queued to the UI thread with BeginInvoke
        /// and returns at once. Enabled therefore changes later, not before the method returns.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow),
                    new object[] { bEnable });
                return;
            }
            this.Enabled = bEnable;
        }

        private delegate void EnableWindowDelegate(bool bEnable);

        /// <summary>
        /// Shows the frame that hosts this control and selects the application node, so the
        /// Properties window shows the application while validation runs.
        /// </summary>
        private void OnValidationStarted(object sender, EventArgs args)
        {
            IVsWindowFrame frame = (IVsWindowFrame)this.GetService(typeof(SVsWindowFrame));
            if (frame != null)
            {
                frame.Show();
            }
            m_PrjOrgTree.SelectedNode = m_ApplicationNode;            
            TrackSelection();
        }

        /// <summary>
        /// The node is found by screen Id because the number itself is what changed. Icons are
        /// refreshed afterwards because the startup and current-screen checks compare numbers.
        /// </summary>
        private void OnScreenNumberChanged(object sender, PVcScreenEventArgs args)
        {
            foreach (TreeNode node in m_ScreensNode.Nodes)
            {
                ScreenInfo screen = node.Tag as ScreenInfo;
                if (screen.Id == args.Id)
                {
                    screen.ScreenNum = args.Number;
                    node.Text = screen.DisplayName;
                    break;
                }
            }
            RefreshScreenNodeIcons();
        }

        /// <summary>
        /// Updates the matching node's ScreenInfo name and shown text in place, without rebuilding
        /// the list.
        /// </summary>
        private void OnScreenNameChanged(object sender, PVcScreenEventArgs args)
        {
            foreach (TreeNode node in m_ScreensNode.Nodes)
            {
                ScreenInfo screen = node.Tag as ScreenInfo;
                if (screen.Id == args.Id)
                {
                    screen.Name = args.Name;
                    node.Text = screen.DisplayName;
                    break;
                }
            }
        }

        
        /// <summary>
        /// Adding or deleting a screen rebuilds the whole screen list from the service rather than
        /// editing one node.
        /// </summary>
        private void OnScreenAdded(object sender, PVcScreenEventArgs args)
        {
            RefreshScreenNode();
        }

        private void OnScreenDeleted(object sender, PVcScreenEventArgs args)
        {
            RefreshScreenNode();
        }

        /// <summary>
        /// Creating or saving an application reloads the whole tree, and closing one empties it.
        /// </summary>
        private void OnNewApplicationCreated(object sender, EventArgs args)
        {
            RefreshProjectOrganizer();
        }

        private void OnApplicationClosed(object sender, EventArgs args)
        {
            ClearProjectOrganizer();
        }

        private void OnApplicationSaved(object sender, EventArgs args)
        {
            RefreshProjectOrganizer();
        }

        /// <summary>
        /// Ignores null or unsuccessful uploads. The rest runs later on the UI thread through
        /// BeginInvoke, which is needed before the tree and service UI calls that follow.
        /// </summary>
        private void OnApplicationUploaded(object sender, WorkflowEventArgs args)
        {
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }

            if (args == null || args.Status != WorkflowStatus.Succeeded)
            {
                return;
            }
           
            this.BeginInvoke(new Action(() =>                 
            {
                if ( (args != null) && 
                     (args.Status == WorkflowStatus.Succeeded) )
                {
                    // args.ResultValue contains where the project has been uploaded to on the machine
                    string uploadedFile = args.ResultValue as string;
                    if(! String.IsNullOrEmpty(uploadedFile))
                    {
                        // The current application is closed before the file is moved and the
                        // uploaded one is opened.
                        prjOrgService.CloseApplication();
                        string appFileName = Path.GetFileName(uploadedFile);

                        string commonDocuments = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                        // For example, an upload to "X\Plant.dat" is moved to
                        // "<CommonDocuments>\Plant.dat". The application is then opened as "Plant"
                        // from CommonDocuments, with "<CommonDocuments>\Plant" saved as its
                        // communication path.
                        string desiredPath = Path.Combine(commonDocuments, appFileName);

                        // File.Move throws if the target already exists, so a file left from an
                        // earlier upload with the same name is deleted first.
                        if ( File.Exists(desiredPath) )
                        {
                            File.Delete(desiredPath);
                        }
                        File.Move(uploadedFile, desiredPath);

                        appFileName = Path.GetFileNameWithoutExtension(uploadedFile);

                        prjOrgService.OpenApplication(appFileName, commonDocuments);
                        // To set communication path to uploaded path, so that Connect to PVc is not greyed out.
                        prjOrgService.SaveCommunicationPath(commonDocuments + "\\" + appFileName, args.DevicePath);
                    }                   
                }
            }
            ));                
        }


        #endregion  // EventSubscription

        /// <summary>
        /// The components container owns the image list and the three context menus created with
        /// it, so disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the controls and applies localized properties from resources. It wires
        /// AfterSelect, DragEnter, DragDrop, the drop-down close event and several click and
        /// menu-opening handlers, and the constructor adds the rest. The menu item Names set here
        /// are the keys the Opening handlers look up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectOrganizer));
            this.m_ToolStripContainer = new ToolStripContainer();
            this.m_PrjOrgTree = new ProjectOrganizerTree();
            this.m_PrjOrgImgList = new ImageList(this.components);
            this.m_ToolStrip = new ToolStrip();
            this.m_NewCatalogTSButton = new ToolStripDropDownButton();
            this.m_UnloadAppTSButton = new ToolStripButton();
            this.m_ValidateAppTSButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.m_NewScreenTSButton = new ToolStripButton();
            this.m_DeleteScreenTSButton = new ToolStripButton();
            this.m_StartupScreenTSButton = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.contextMenuStripScreen = new ContextMenuStrip(this.components);
            this.mnuScreenEdit = new ToolStripMenuItem();
            this.mnuScreenRename = new ToolStripMenuItem();
            this.mnuScreenDelete = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.mnuScreenStartup = new ToolStripMenuItem();
            this.contextMenuStripApp = new ContextMenuStrip(this.components);
            this.mnuAppRename = new ToolStripMenuItem();
            this.mnuAppSave = new ToolStripMenuItem();
            this.mnuAppClose = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.downloadApplicationToolStripMenuItem = new ToolStripMenuItem();
            this.mnuAppValidate = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.mnuAppChangeCatalog = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.mnuAppGenerateReport = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.mnuAppProperties = new ToolStripMenuItem();
            this.contextMenuStripScreens = new ContextMenuStrip(this.components);
            this.mnuScreensAdd = new ToolStripMenuItem();
            this.m_ToolStripContainer.ContentPanel.SuspendLayout();
            this.m_ToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.m_ToolStripContainer.SuspendLayout();
            this.m_ToolStrip.SuspendLayout();
            this.contextMenuStripScreen.SuspendLayout();
            this.contextMenuStripApp.SuspendLayout();
            this.contextMenuStripScreens.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ToolStripContainer
            // 
            this.m_ToolStripContainer.BottomToolStripPanelVisible = false;
            resources.ApplyResources(this.m_ToolStripContainer.ContentPanel, "m_ToolStripContainer.ContentPanel");
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_PrjOrgTree);
            resources.ApplyResources(this.m_ToolStripContainer, "m_ToolStripContainer");
            this.m_ToolStripContainer.LeftToolStripPanelVisible = false;
            this.m_ToolStripContainer.Name = "m_ToolStripContainer";
            this.m_ToolStripContainer.RightToolStripPanelVisible = false;
            this.m_ToolStripContainer.TopToolStripPanel.Controls.Add(this.m_ToolStrip);
            this.m_ToolStripContainer.TopToolStripPanel.RenderMode = ToolStripRenderMode.System;
            // 
            // m_PrjOrgTree
            // 
            this.m_PrjOrgTree.AllowDrop = true;
            resources.ApplyResources(this.m_PrjOrgTree, "m_PrjOrgTree");
            this.m_PrjOrgTree.HideSelection = false;
            this.m_PrjOrgTree.ImageList = this.m_PrjOrgImgList;
            this.m_PrjOrgTree.ItemHeight = 18;
            this.m_PrjOrgTree.Name = "m_PrjOrgTree";
            this.m_PrjOrgTree.ShowRootLines = false;
            this.m_PrjOrgTree.AfterSelect += new TreeViewEventHandler(this.m_PrjOrgTree_AfterSelect);
            this.m_PrjOrgTree.DragDrop += new DragEventHandler(this.m_PrjOrgTree_DragDrop);
            this.m_PrjOrgTree.DragEnter += new DragEventHandler(this.m_PrjOrgTree_DragEnter);
            // 
            // m_PrjOrgImgList
            // 
            this.m_PrjOrgImgList.ColorDepth = ColorDepth.Depth32Bit;
            resources.ApplyResources(this.m_PrjOrgImgList, "m_PrjOrgImgList");
            this.m_PrjOrgImgList.TransparentColor = Color.Magenta;
            // 
            // m_ToolStrip
            // 
            resources.ApplyResources(this.m_ToolStrip, "m_ToolStrip");
            this.m_ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_ToolStrip.Items.AddRange(new ToolStripItem[] {
            this.m_NewCatalogTSButton,
            this.m_UnloadAppTSButton,
            this.m_ValidateAppTSButton,
            this.toolStripSeparator1,
            this.m_NewScreenTSButton,
            this.m_DeleteScreenTSButton,
            this.m_StartupScreenTSButton});
            this.m_ToolStrip.Name = "m_ToolStrip";
            this.m_ToolStrip.RenderMode = ToolStripRenderMode.System;
            // 
            // m_NewCatalogTSButton
            // 
            this.m_NewCatalogTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_NewCatalogTSButton, "m_NewCatalogTSButton");
            this.m_NewCatalogTSButton.Name = "m_NewCatalogTSButton";
            this.m_NewCatalogTSButton.DropDownClosed += new EventHandler(this.m_NewCatalogTSButton_DropDownClosed);
            // 
            // m_UnloadAppTSButton
            // 
            this.m_UnloadAppTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_UnloadAppTSButton, "m_UnloadAppTSButton");
            this.m_UnloadAppTSButton.Name = "m_UnloadAppTSButton";
            this.m_UnloadAppTSButton.Click += new EventHandler(this.m_UnloadAppTSButton_Click);
            // 
            // m_ValidateAppTSButton
            // 
            this.m_ValidateAppTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_ValidateAppTSButton, "m_ValidateAppTSButton");
            this.m_ValidateAppTSButton.Name = "m_ValidateAppTSButton";
            this.m_ValidateAppTSButton.Click += new EventHandler(this.m_ValidateAppTSButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_NewScreenTSButton
            // 
            this.m_NewScreenTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_NewScreenTSButton, "m_NewScreenTSButton");
            this.m_NewScreenTSButton.Name = "m_NewScreenTSButton";
            this.m_NewScreenTSButton.Click += new EventHandler(this.m_NewScreenTSButton_Click);
            // 
            // m_DeleteScreenTSButton
            // 
            this.m_DeleteScreenTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_DeleteScreenTSButton, "m_DeleteScreenTSButton");
            this.m_DeleteScreenTSButton.Name = "m_DeleteScreenTSButton";
            this.m_DeleteScreenTSButton.Click += new EventHandler(this.m_DeleteScreenTSButton_Click);
            // 
            // m_StartupScreenTSButton
            // 
            this.m_StartupScreenTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_StartupScreenTSButton, "m_StartupScreenTSButton");
            this.m_StartupScreenTSButton.Name = "m_StartupScreenTSButton";
            this.m_StartupScreenTSButton.Click += new EventHandler(this.m_StartupScreenTSButton_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            // 
            // contextMenuStripScreen
            // 
            this.contextMenuStripScreen.Items.AddRange(new ToolStripItem[] {
            this.mnuScreenEdit,
            this.mnuScreenRename,
            this.mnuScreenDelete,
            this.toolStripSeparator2,
            this.mnuScreenStartup});
            this.contextMenuStripScreen.Name = "contextMenuStripScreen";
            resources.ApplyResources(this.contextMenuStripScreen, "contextMenuStripScreen");
            // 
            // mnuScreenEdit
            // 
            resources.ApplyResources(this.mnuScreenEdit, "mnuScreenEdit");
            this.mnuScreenEdit.Name = "mnuScreenEdit";
            // 
            // mnuScreenRename
            // 
            this.mnuScreenRename.Name = "mnuScreenRename";
            resources.ApplyResources(this.mnuScreenRename, "mnuScreenRename");
            // 
            // mnuScreenDelete
            // 
            resources.ApplyResources(this.mnuScreenDelete, "mnuScreenDelete");
            this.mnuScreenDelete.Name = "mnuScreenDelete";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mnuScreenStartup
            // 
            resources.ApplyResources(this.mnuScreenStartup, "mnuScreenStartup");
            this.mnuScreenStartup.Name = "mnuScreenStartup";
            // 
            // contextMenuStripApp
            // 
            this.contextMenuStripApp.Items.AddRange(new ToolStripItem[] {
            this.mnuAppRename,
            this.mnuAppSave,
            this.mnuAppClose,
            this.toolStripSeparator3,
            this.downloadApplicationToolStripMenuItem,
            this.mnuAppValidate,
            this.toolStripSeparator4,
            this.mnuAppChangeCatalog,
            this.toolStripSeparator6,
            this.mnuAppGenerateReport,
            this.toolStripSeparator5,
            this.mnuAppProperties});
            this.contextMenuStripApp.Name = "contextMenuStripScreen";
            resources.ApplyResources(this.contextMenuStripApp, "contextMenuStripApp");
            this.contextMenuStripApp.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripApp_Opening);
            // 
            // mnuAppRename
            // 
            this.mnuAppRename.Name = "mnuAppRename";
            resources.ApplyResources(this.mnuAppRename, "mnuAppRename");
            // 
            // mnuAppSave
            // 
            resources.ApplyResources(this.mnuAppSave, "mnuAppSave");
            this.mnuAppSave.Name = "mnuAppSave";
            // 
            // mnuAppClose
            // 
            this.mnuAppClose.Name = "mnuAppClose";
            resources.ApplyResources(this.mnuAppClose, "mnuAppClose");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // downloadApplicationToolStripMenuItem
            // 
            this.downloadApplicationToolStripMenuItem.Name = "downloadApplicationToolStripMenuItem";
            resources.ApplyResources(this.downloadApplicationToolStripMenuItem, "downloadApplicationToolStripMenuItem");
            this.downloadApplicationToolStripMenuItem.Click += new EventHandler(this.mnuDownloadApplicationToPvc_Click);
            // 
            // mnuAppValidate
            // 
            resources.ApplyResources(this.mnuAppValidate, "mnuAppValidate");
            this.mnuAppValidate.Name = "mnuAppValidate";
            this.mnuAppValidate.Click += new EventHandler(this.mnuAppValidate_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mnuAppChangeCatalog
            // 
            this.mnuAppChangeCatalog.Name = "mnuAppChangeCatalog";
            resources.ApplyResources(this.mnuAppChangeCatalog, "mnuAppChangeCatalog");
            this.mnuAppChangeCatalog.Click += new EventHandler(this.OnChangeCatalogClick);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // mnuAppGenerateReport
            // 
            this.mnuAppGenerateReport.Name = "mnuAppGenerateReport";
            resources.ApplyResources(this.mnuAppGenerateReport, "mnuAppGenerateReport");
            this.mnuAppGenerateReport.Click += new EventHandler(this.mnuAppGenerateReport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // mnuAppProperties
            // 
            resources.ApplyResources(this.mnuAppProperties, "mnuAppProperties");
            this.mnuAppProperties.Name = "mnuAppProperties";
            // 
            // contextMenuStripScreens
            // 
            this.contextMenuStripScreens.Items.AddRange(new ToolStripItem[] {
            this.mnuScreensAdd});
            this.contextMenuStripScreens.Name = "contextMenuStripScreen";
            resources.ApplyResources(this.contextMenuStripScreens, "contextMenuStripScreens");
            this.contextMenuStripScreens.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripScreens_Opening);
            // 
            // mnuScreensAdd
            // 
            resources.ApplyResources(this.mnuScreensAdd, "mnuScreensAdd");
            this.mnuScreensAdd.Name = "mnuScreensAdd";
            this.mnuScreensAdd.Click += new EventHandler(this.mnuScreensAdd_Click);
            // 
            // ProjectOrganizer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_ToolStripContainer);
            this.Name = "ProjectOrganizer";
            this.m_ToolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_ToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.m_ToolStripContainer.TopToolStripPanel.PerformLayout();
            this.m_ToolStripContainer.ResumeLayout(false);
            this.m_ToolStripContainer.PerformLayout();
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            this.contextMenuStripScreen.ResumeLayout(false);
            this.contextMenuStripApp.ResumeLayout(false);
            this.contextMenuStripScreens.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
