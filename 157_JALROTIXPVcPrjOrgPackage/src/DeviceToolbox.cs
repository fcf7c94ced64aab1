/*
 * Builds a tree of device platforms for a Visual Studio tool window, grouped under two folder
 * nodes by each platform's Series value, with a small image per platform. The platform list comes
 * from the global IPVcPrjOrgService and is held in a static field shared by all instances; the
 * constructor fetches it when the static constructor could not. Selecting a node reports its
 * PlatformInfo to the shell's selection tracking, double-clicking asks the service to create an
 * application for it, and dragging starts a drag carrying it. The tool window hosts the control,
 * routes service lookups for it, and turns it off and on as validation starts and completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using JALROTIX.PVcBridgePackage;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;

namespace JALROTIX.PVcPrjOrgPackage
{
    public class DeviceToolbox : UserControl
    {
        #region Data Members
        /// <summary>
        /// Owning tool window; GetService asks it first, and it may be null, in which case only the
        /// base lookup is used.
        /// </summary>
        private DeviceToolboxToolWindow m_ParentToolWnd = null;
        /// <summary>
        /// Created on first use by TrackSelection and reused; only its SelectedObjects list is
        /// replaced on each call.
        /// </summary>
        private SelectionContainer m_SelContainer = null;
        private ArrayList m_SelItems = null;
        /// <summary>
        /// Folder node for platforms whose Series is 0; its open or closed image is kept in step
        /// with its expanded state.
        /// </summary>
        private TreeNode m_PVcNode = null;
        /// <summary>
        /// Folder node for platforms whose Series is 1, labelled with the PanelView800 string.
        /// </summary>
        private TreeNode m_PVcRefreshNode = null;

        /// <summary>
        /// Shared by every instance. Set by the static constructor or by the first instance
        /// constructor that finds it null.
        /// </summary>
        private static List<PlatformInfo> m_PlatformInfoList = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView m_PVcDevToolboxTree;
        private System.Windows.Forms.ImageList m_DevToolboxImgList;

        /// <summary>
        /// Values are positions in m_DevToolboxImgList: 0 and 1 are the folder images that
        /// UpdateCatalogNodeImg sets directly, and the rest are the platform positions
        /// GetPlatformImageIndex returns.
        /// </summary>
        private enum DevToolboxImgEnum
        {
            FolderOpen = 0,
            FolderClose,
            C1000,
            C600,
            C600M,
            C600T,
            C400,
            C300,
            C300N,
            C200N,
            C200,
            R1000,
            R700,
            R400
        };

        #endregion

        #region Static Methods
        /// <summary>
        /// The platform list is fetched once per AppDomain and shared by every DeviceToolbox. If
        /// the service is not available yet, the list stays null until a DeviceToolbox is built.
        /// </summary>
        static DeviceToolbox()
        {
            IPVcPrjOrgService PVcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (PVcPrjOrgService != null)
            {
                PVcPrjOrgService.GetPlatformInfoList(out m_PlatformInfoList);
            }
        }

        /// <summary>
        /// Maps a platform type to its position in the image list; several types share one image,
        /// such as both F2M and K2M giving C200 (index 10). Unlisted types get C1000, the same as
        /// the T10C case.
        /// </summary>
        private static int GetPlatformImageIndex(PlatformTypeEnum platformType)
        {
            int imgIndex = (int)DevToolboxImgEnum.C1000;
            switch (platformType)
            {
                case PlatformTypeEnum.PVc_2711C_F2M:
                case PlatformTypeEnum.PVc_2711C_K2M:
                    imgIndex = (int)DevToolboxImgEnum.C200;
                    break;
                case PlatformTypeEnum.PVc_2711C_K3M:
                case PlatformTypeEnum.PVc_2711C_T3M:
                    imgIndex = (int)DevToolboxImgEnum.C300;
                    break;
                case PlatformTypeEnum.PVc_2711C_T4T:
                    imgIndex = (int)DevToolboxImgEnum.C400;
                    break;
                case PlatformTypeEnum.PVc_2711C_T6C:
                    imgIndex = (int)DevToolboxImgEnum.C600;
                    break;
                case PlatformTypeEnum.PVc_2711C_T6M:
                    imgIndex = (int)DevToolboxImgEnum.C600M;
                    break;
                case PlatformTypeEnum.PVc_2711C_T6T:
                    imgIndex = (int)DevToolboxImgEnum.C600T;
                    break;
                case PlatformTypeEnum.PVc_2711C_T10C:
                    imgIndex = (int)DevToolboxImgEnum.C1000;
                    break;
                case PlatformTypeEnum.PVc_2711R_T4T:
                    imgIndex = (int)DevToolboxImgEnum.R400;
                    break;
                case PlatformTypeEnum.PVc_2711R_T7T:
                    imgIndex = (int)DevToolboxImgEnum.R700;
                    break;
                case PlatformTypeEnum.PVc_2711R_T10T:
                    imgIndex = (int)DevToolboxImgEnum.R1000;
                    break;
                default:
                    imgIndex = (int)DevToolboxImgEnum.C1000;
                    break;
            }

            return imgIndex;
        }

        #endregion

        /// <summary>
        /// Fills the image list in a fixed order: open folder, closed folder, then one small image
        /// for each PlatformTypeEnum value, in enum order, that has a matching entry in the
        /// platform list. Types without an entry add nothing, so later images move up one position.
        /// </summary>
        private void InitDevToolboxImgList()
        {
            m_DevToolboxImgList.Images.Clear();
            //Add folder images
            m_DevToolboxImgList.Images.Add(PVcPrjOrgResources.devtoolbox_folderopen);
            m_DevToolboxImgList.Images.Add(PVcPrjOrgResources.devtoolbox_folderclose);

            Array ptypes = Enum.GetValues(typeof(PlatformTypeEnum));
            foreach (PlatformTypeEnum ptType in ptypes)
            {
                PlatformInfo platformInfo = m_PlatformInfoList.FirstOrDefault(type => type.PlatformType == ptType);
                if (platformInfo != null)
                {
                    m_DevToolboxImgList.Images.Add(platformInfo.PlatformImageSmall);
                }
            }
        }

        /// <summary>
        /// Builds two top-level nodes, the Series 1 group first and then the Series 0 group; a
        /// platform whose Series is neither value appears in neither. Each device node shows the
        /// same image selected or not, and carries its PlatformInfo in Tag, which the selection,
        /// double-click and drag handlers rely on.
        /// </summary>
        private void InitDevToolboxTree()
        {
            m_PVcRefreshNode = new TreeNode(PVcPrjOrgPkgStrRes.PanelView800);
            foreach (PlatformInfo PlatformInfoItem in m_PlatformInfoList)
            {
                if ((int)PlatformInfoItem.Series == 1)
                {
                    TreeNode ModelNode = new TreeNode(PlatformInfoItem.PlatformDisplayName,
                        GetPlatformImageIndex(PlatformInfoItem.PlatformType), GetPlatformImageIndex(PlatformInfoItem.PlatformType));

                    ModelNode.Tag = PlatformInfoItem;
                    m_PVcRefreshNode.Nodes.Add(ModelNode);
                }
            }
            m_PVcDevToolboxTree.Nodes.Add(m_PVcRefreshNode);

            m_PVcNode = new TreeNode(PVcPrjOrgPkgStrRes.PanelViewComponent);
            foreach (PlatformInfo PlatformInfoItem in m_PlatformInfoList)
            {
                if ((int)PlatformInfoItem.Series == 0)
                {
                    TreeNode ModelNode = new TreeNode(PlatformInfoItem.PlatformDisplayName,
                        GetPlatformImageIndex(PlatformInfoItem.PlatformType), GetPlatformImageIndex(PlatformInfoItem.PlatformType));

                    ModelNode.Tag = PlatformInfoItem;

                    m_PVcNode.Nodes.Add(ModelNode);
                }
            }
            m_PVcDevToolboxTree.Nodes.Add(m_PVcNode);

            //Set folder image for the catalog node
            UpdateCatalogNodeImg();
        }

        /// <summary>
        /// Order matters: the platform list must be loaded before the image list and tree are built
        /// from it, and the tree must exist before ExpandAll.
        /// </summary>
        public DeviceToolbox(DeviceToolboxToolWindow parentToolWnd)
        {
            // This call is required by the Windows.Forms Designer
            InitializeComponent();

            m_ParentToolWnd = parentToolWnd;

            if (m_PlatformInfoList == null)
            {
                IPVcPrjOrgService PVcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (PVcPrjOrgService != null)
                {
                    PVcPrjOrgService.GetPlatformInfoList(out m_PlatformInfoList);
                }
            }

            InitDevToolboxImgList();

            InitDevToolboxTree();

            // Shows every device without the user having to open the folders.
            m_PVcDevToolboxTree.ExpandAll();

            this.Name = "DeviceToolbox_Control";
            m_PVcDevToolboxTree.Name = "DeviceToolbox_Tree";

            //Set the root lines display attribute of the tree
            m_PVcDevToolboxTree.ShowRootLines = true;
            m_PVcDevToolboxTree.ShowPlusMinus = true;
        }

        private void m_PVcDevToolboxTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Folder images are only updated for expand and collapse events that report a known
            // action; the selection is reported again in every case.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node == m_PVcNode || e.Node == m_PVcRefreshNode)
                {
                    UpdateCatalogNodeImg();
                }
            }

            this.TrackSelection();
        }

        private void m_PVcDevToolboxTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node == m_PVcNode || e.Node == m_PVcRefreshNode)
                {
                    UpdateCatalogNodeImg();
                }
            }

            this.TrackSelection();
        }

        /// <summary>
        /// Sets each folder node to the open image (0) when expanded and the closed image (1)
        /// otherwise, for both the normal and the selected state.
        /// </summary>
        private void UpdateCatalogNodeImg()
        {
            if (m_PVcNode.IsExpanded)
            {
                m_PVcNode.SelectedImageIndex = 0;
                m_PVcNode.ImageIndex = 0;
            }
            else
            {
                m_PVcNode.SelectedImageIndex = 1;
                m_PVcNode.ImageIndex = 1;
            }

            if (m_PVcRefreshNode.IsExpanded)
            {
                m_PVcRefreshNode.SelectedImageIndex = 0;
                m_PVcRefreshNode.ImageIndex = 0;
            }
            else
            {
                m_PVcRefreshNode.SelectedImageIndex = 1;
                m_PVcRefreshNode.ImageIndex = 1;
            }
        }

        private void m_PVcDevToolboxTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.TrackSelection();
        }

        /// <summary>
        /// Reports at most one object: the selected node's PlatformInfo. A folder node, or no
        /// selection, gives an empty list, so an earlier device is not left as the reported
        /// selection. Nothing is reported if the selection service cannot be found.
        /// </summary>
        private void TrackSelection()
        {
            if (null == m_SelContainer)
            {
                m_SelContainer = new SelectionContainer();
            }

            // A fresh list on each call, so the previous selection's object is never carried over.
            m_SelItems = new ArrayList();

            if (null != m_PVcDevToolboxTree.SelectedNode &&
                null != m_PVcDevToolboxTree.SelectedNode.Tag &&
                m_PVcDevToolboxTree.SelectedNode.Tag is PlatformInfo)
            {
                //add the selected device to the selected item list
                m_SelItems.Add(m_PVcDevToolboxTree.SelectedNode.Tag);
            }

            m_SelContainer.SelectedObjects = m_SelItems;
            ITrackSelection TrackSel = GetService(typeof(STrackSelection)) as ITrackSelection;
            if (null != TrackSel)
            {
                TrackSel.OnSelectChange(m_SelContainer);
            }
        }

        /// <summary>
        /// Looks the service up through the parent tool window first and falls back to the
        /// control's own lookup only when that gives null.
        /// </summary>
        protected override object GetService(Type service)
        {
            object result = null;
            if (null != m_ParentToolWnd)
            {
                result = m_ParentToolWnd.GetVsService(service);
            }
            if (null == result)
            {
                result = base.GetService(service);
            }

            return result;
        }

        /// <summary>
        /// Acts on the tree's SelectedNode rather than the node in the event arguments. Folder
        /// nodes carry no PlatformInfo, so double-clicking one does nothing, as does any
        /// double-click when the service is unavailable.
        /// </summary>
        private void m_PVcDevToolboxTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return;
            }
            PlatformInfo PlatformInfoItem = m_PVcDevToolboxTree.SelectedNode.Tag as PlatformInfo;
            if (null != PlatformInfoItem)
            {
                // The service receives the platform's display name, not the PlatformInfo object.
                prjOrgService.CreateNewApplication(PlatformInfoItem.PlatformDisplayName);
            }
        }

        /// <summary>
        /// Only left-button drags of device nodes start a drag; the data is the PlatformInfo object
        /// itself, offered with the Move effect.
        /// </summary>
        private void m_PVcDevToolboxTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode draggedNode = e.Item as TreeNode;
                if (draggedNode != null)
                {
                    PlatformInfo PlatformInfoItem = draggedNode.Tag as PlatformInfo;
                    if (null != PlatformInfoItem)
                    {
                        DoDragDrop(draggedNode.Tag, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Called from another thread, it queues itself on the control's thread with BeginInvoke
        /// and returns before the enabled state has changed.
        /// </summary>
        public void EnableWindow(Boolean bEnable)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow), new object[] { bEnable });
                return;
            }

            this.Enabled = bEnable;
        }

        private delegate void EnableWindowDelegate(Boolean bEnable);

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the image list created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_PVcDevToolboxTree = new System.Windows.Forms.TreeView();
            this.m_DevToolboxImgList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_PVcDevToolboxTree
            // 
            this.m_PVcDevToolboxTree.AllowDrop = true;
            this.m_PVcDevToolboxTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PVcDevToolboxTree.ImageIndex = 0;
            this.m_PVcDevToolboxTree.ImageList = this.m_DevToolboxImgList;
            this.m_PVcDevToolboxTree.ItemHeight = 36;
            this.m_PVcDevToolboxTree.Location = new System.Drawing.Point(0, 0);
            this.m_PVcDevToolboxTree.Name = "m_PVcDevToolboxTree";
            this.m_PVcDevToolboxTree.SelectedImageIndex = 0;
            this.m_PVcDevToolboxTree.ShowRootLines = false;
            this.m_PVcDevToolboxTree.Size = new System.Drawing.Size(150, 150);
            this.m_PVcDevToolboxTree.TabIndex = 0;
            this.m_PVcDevToolboxTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_PVcDevToolboxTree_NodeMouseDoubleClick);
            this.m_PVcDevToolboxTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.m_PVcDevToolboxTree_AfterCollapse);
            this.m_PVcDevToolboxTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_PVcDevToolboxTree_AfterSelect);
            this.m_PVcDevToolboxTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.m_PVcDevToolboxTree_AfterExpand);
            this.m_PVcDevToolboxTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_PVcDevToolboxTree_ItemDrag);
            // 
            // m_DevToolboxImgList
            // 
            this.m_DevToolboxImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.m_DevToolboxImgList.ImageSize = new System.Drawing.Size(32, 32);
            this.m_DevToolboxImgList.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // DeviceToolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_PVcDevToolboxTree);
            this.Name = "DeviceToolbox";
            this.ResumeLayout(false);
        }

        #endregion
    }//end of class

    /// <summary>
    /// Fixed identifier for this tool window type.
    /// </summary>
    [Guid("038A4B13-FF55-4314-8A06-F9430BAF73F4")]
    public class DeviceToolboxToolWindow : ToolWindowPane
    {
        private DeviceToolbox m_Control = null;
        /// <summary>
        /// The hosted control is created here with this pane as its parent, so it can reach shell
        /// services through GetVsService from its own constructor onward.
        /// </summary>
        public DeviceToolboxToolWindow()
            : base(null)
        {
            this.Caption = PVcPrjOrgPkgStrRes.PVcDeviceToolboxToolWindowTitle;
            BitmapResourceID = 301;
            BitmapIndex = 1;

            m_Control = new DeviceToolbox(this);
        }


        /// <summary>
        /// Hands the shell the DeviceToolbox control as the window content.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return m_Control;
            }
        }

        /// <summary>
        /// Gives DeviceToolbox access to the pane's protected GetService.
        /// </summary>
        internal object GetVsService(Type service)
        {
            return this.GetService(service);
        }

        /// <summary>
        /// The control is disabled when validation starts and enabled again when it completes.
        /// Without the validation service, no subscription is made and the control stays enabled.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            IValidationUIService PVcValidation = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (null != PVcValidation)
            {
                EventHandler<EventArgs> BeginValidate = new EventHandler<EventArgs>(OnValidationStarted);
                PVcValidation.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, BeginValidate);

                EventHandler<EventArgs> EndValidate = new EventHandler<EventArgs>(OnValidationComplete);
                PVcValidation.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, EndValidate);
            }
        }

        /// <summary>
        /// New delegates for the same method and the same instance compare equal to the ones passed
        /// in OnCreate, so a service that removes handlers by delegate equality finds them.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            IValidationUIService PVcValidation = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (null != PVcValidation)
            {
                EventHandler<EventArgs> BeginValidate = new EventHandler<EventArgs>(OnValidationStarted);
                PVcValidation.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, BeginValidate);

                EventHandler<EventArgs> EndValidate = new EventHandler<EventArgs>(OnValidationComplete);
                PVcValidation.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, EndValidate);
            }
        }

        /// <summary>
        /// Runs when the validation service raises ValidationStarted; EnableWindow handles a call
        /// from another thread.
        /// </summary>
        private void OnValidationStarted(object sender, EventArgs args)
        {
            m_Control.EnableWindow(false);
        }

        private void OnValidationComplete(object sender, EventArgs args)
        {
            m_Control.EnableWindow(true);
        }
    }
}
