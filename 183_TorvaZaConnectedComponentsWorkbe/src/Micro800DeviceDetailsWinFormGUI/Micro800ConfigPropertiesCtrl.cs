/*
 * Hosts a tree of controller configuration nodes on the left and, on the right, the editor page
 * for the selected node, with a caption label above it. Selecting a node pushes its name into
 * SelectionPresenter and calls ShowFeaturePage, which asks the shared page factory for an editor
 * and swaps it into the panel through FeaturePageCtrl. Presenter value changes come back through
 * HandleValueChanged, which rebuilds plug-in and expansion slot nodes and reselects nodes by name.
 * Context menu and key handlers rename, add, delete and copy axis and module settings through the
 * motion, plug-in and expansion presenters. Controller, debug, online and run-mode-download events
 * all lead to SetFeaturePageState, which enables or disables the hosted page's child controls;
 * Dispose undoes the subscriptions made in the constructor.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsWinFormGUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
    using SELDALOR.IOFramework;
    using SELDALOR.UI.Framework;
    using SELDALOR.UI.Framework.Components;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsFeaturePages;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800PageCreator;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities.WinForms;
    using TorvaZa.ConnectedComponentsWorkbench;
    using SELDALOR.Micro800.Globalization;
    using System.Linq.Expressions;
    using System.Diagnostics;
    using Microsoft.VisualStudio.PlatformUI;
    using System.Windows.Interop;
    using SELDALOR.RunModeDownload;
    using SELDALOR.Micro800Controller;

    /// <summary>
    ///  custom control comprising of feature pages and a tree control.
    /// </summary>
    public class Micro800ConfigPropertiesCtrl : CCWUserControl
    {
        #region private members
        /// <summary>
        /// Static, so every instance of this control shares one factory; ShowFeaturePage calls its
        /// CreateCtrlEditor to build the editor page for a tree tag.
        /// </summary>
        private static Micro800PageCreatorFactory _micro800PageCreatorFactory = new Micro800PageCreatorFactory();
        /// <summary>
        /// Guard against reentrant page swaps: while it is true, ShowFeaturePage queues the nested
        /// request with BeginInvoke instead of running it inside the swap already in progress.
        /// </summary>
        private bool showFeaturePageInProgress = false;

        /// <summary>
        /// Last Debugging value seen by Instance_IsDebugModeChanged. It starts false, so a first
        /// event that reports Debugging true refreshes the page state, and any later event that
        /// repeats the stored value is ignored.
        /// </summary>
        private bool LastdebugginStatus;

        /// <summary>
        /// Holds the currently shown feature page
        /// </summary>
        private UserControl featurePageCtrl = null;

        /// <summary>
        ///  The current help topic
        /// </summary>
        private string currentTopic_;

        /// <summary>
        /// Builds the tree content in UpdatePresenterInfo and gives access to the plug-in and
        /// expansion module nodes by slot index; the slot update methods change those nodes in
        /// place.
        /// </summary>
        private DeviceInfoTree devInfoPresenter = new DeviceInfoTree();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer fields. The split container's left panel holds the tree inside customPanel1,
        /// and its right panel holds the caption label and the feature page panel inside
        /// customPanel2, as laid out in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.SplitContainer configPropsSpCn;
        private System.Windows.Forms.TreeView configPropsTree;
        private System.Windows.Forms.ContextMenuStrip configCtxtMenu;
        private System.Windows.Forms.Panel featurePagePnl;
        private System.Windows.Forms.Label ConfigPageCaptionLabel;
        private CustomPanel customPanel1;
        private CustomPanel customPanel2;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the control and subscribes to the controller state events.
        /// </summary>
        public Micro800ConfigPropertiesCtrl()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
            // The tooltip is created after InitializeComponent and is not added to the components
            // container. It shows axis name validation and rename errors, and setting empty text
            // for the tree is how the handlers below dismiss a visible tip.
            this.toolTipService = new System.Windows.Forms.ToolTip();
            this.toolTipService.Active = true;
            this.toolTipService.SetToolTip(this.configPropsTree, "");

            // These are singleton events, so each subscription keeps this control reachable until
            // Dispose removes the matching handler.
            ConnectedController.Instance.IsDebugModeChanged += Instance_IsDebugModeChanged;
            ConnectedController.Instance.IsOnlineChanged += Instance_IsOnlineChanged;
            ConnectedController.Instance.ControllerStateChanged += Instance_ControllerStateChanged;
            RmdFacade.Subscribe<RmdModeChangedEventArgs>(RmdEventTypes.ModeChanged, Instance_RmdModeChanged);
           // Lets other code ask for a particular node by category guid and optional slot; the
           // handler finds it with SearchTree and selects it.
           FeaturePagesUIFactory.EvtInvokeSpecificView += FeaturePagesUIFactory_evtInvokeSpecificView;
        }
        #endregion 

        #region Public big methods

        /// <summary>
        /// The Current feature page to be displayed
        /// </summary>
        [Browsable(false)]
        public UserControl FeaturePageCtrl
        {
            get
            {
                return this.featurePageCtrl;
            }
            set
            {
                // Assigning the control that is already shown returns here. Without this check the
                // loop below would dispose the very control about to be re-added.
                if (value == this.featurePageCtrl)
                {
                    return;
                }

                this.featurePageCtrl = value;

                /// Hide the former featurePage control
                while (this.featurePagePnl.Controls.Count > 0)
                {
                    // Every control removed from the panel is disposed, so a page reference cannot
                    // be shown again once it has been replaced; ShowFeaturePage always creates a
                    // fresh page from the factory.
                    var ctrl = this.featurePagePnl.Controls[0];
                    this.featurePagePnl.Controls.RemoveAt(0);
                    ctrl.Dispose();
                }

                /// Show the featurePage control
                if (this.featurePageCtrl != null)
                {
                    // Docking to Fill makes the page resize with the panel, which itself scrolls
                    // because AutoScroll is set in InitializeComponent.
                    this.featurePagePnl.Controls.Add(this.featurePageCtrl);
                    this.featurePageCtrl.Dock = DockStyle.Fill;
                }
            }
        }

        #endregion

        #region ConfigPropsTree events
        /// <summary>
        /// Initialize the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right click first selects the node under the cursor, so InitializeContextMenu
                // and the menu item handlers act on the clicked node rather than the previous
                // selection. A click on empty space shows no menu.
                TreeNode selectedNode = this.configPropsTree.GetNodeAt(e.Location);
                if (selectedNode != null)
                {
                    this.configPropsTree.SelectedNode = selectedNode;
                    // For expansion module nodes InitializeContextMenu also calls Show itself, at
                    // the same location used here.
                    this.InitializeContextMenu(e.Location);
                    this.configCtxtMenu.Show(this.configPropsTree, e.Location);
                }
            }
        }



        /// <summary>
        /// Handles selection of the config props tree.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ///Dismiss the tooltip when selection in treeview changes.
            toolTipService.SetToolTip(this.configPropsTree, "");

            TreeNode selectedNode= this.configPropsTree.SelectedNode;
            // The tag may be null or a different type. ShowFeaturePage then leaves the current
            // page and help topic unchanged, because it does nothing when it receives a null tag.
            var tag = selectedNode.Tag as DeviceInfoTreeTag;

            // Unnamed nodes do not change the stored selection. Passing this as the initiator
            // means the build-task and overview checks in HandleValueChanged do not match, so the
            // echoed change only reselects this same node by name.
            if (!string.IsNullOrEmpty(selectedNode.Name))
            {
                this.SelectionPresenter.ChangeValue(this.SelectionPresenter.FeatureSelectionProp, selectedNode.Name, this);
            }

            this.ShowFeaturePage(tag);

            /// Dependant on parent window handle events. Might not work fine.
            this.configPropsTree.Focus();
        }

        /// <summary>
        /// Handles tree view Key Press Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TreeNode selectedNode = this.configPropsTree.SelectedNode;

            // Enter toggles expansion only for nodes that have children; on leaf nodes it does
            // nothing.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (selectedNode != null && selectedNode.Nodes.Count > 0)
                {
                    if (selectedNode.IsExpanded)
                    {
                        selectedNode.Collapse();
                    }
                    else
                    {
                        selectedNode.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// The tree key down event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_KeyDown(object sender, KeyEventArgs e)
        {
            // With no selection every shortcut is ignored, so the Delete and F2 handlers below
            // always start from a selected node.
            if (this.configPropsTree.SelectedNode == null)
            {
                return;
            }

            switch (e.KeyCode)
            {
                // Delete and F2 call the same handlers as the context menu items, and those
                // handlers check IsViewEditable themselves, so the shortcuts do nothing in a
                // read-only view.
                case System.Windows.Forms.Keys.Delete:
                    this.configPropsTree_OnDelete(sender, e);
                    break;
                case System.Windows.Forms.Keys.F2:
                    this.configPropsTree_BeginEdit(sender, e);
                    break;
                // Turning LabelEdit off here, as in AfterLabelEdit, keeps the tree labels from
                // staying editable after the user abandons an edit.
                case System.Windows.Forms.Keys.Escape:
                    //Dismisses the edit mode when Escape key is pressed.
                    this.configPropsTree.LabelEdit = false;
                    break;
            }
        }

        /// <summary>
        /// Mouse enter event to show the corresponding help topic
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            // The help keyword follows the selected node, not the node under the mouse.
            // InitializeComponent also attaches this handler to the right split panel and to the
            // control itself, so entering any of these areas refreshes the keyword.
            if (this.configPropsTree.SelectedNode != null)
            {
                var tag = this.configPropsTree.SelectedNode.Tag as DeviceInfoTreeTag;
                string topic = null;
                if (tag != null)
                {
                    topic = tag.HelpTopic;
                }

                // SetHelpTopic replaces a blank topic with the default tree topic, whereas the
                // null branch below re-announces the last stored topic.
                if (topic != null)
                {
                    this.SetHelpTopic(topic);
                }
                else
                {
                    //In case of unknown Slot Node and Unknown EIO Node, show the initial help topic. For UpNode and EIONode, slot nodes will hand the mouse enter event.
                    CCWHelpContextProvider.Instance.SetKeyword(this.currentTopic_);
                }
            }
        }
        #endregion // ConfigPropsTree events

        #region Edit Node/BeforeLabelEdit, AfterLabelEdit, BeginEdit, EndEdit

        /// <summary>
        /// Label begin edit event receiver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Runs just before the tree starts editing a label; only axis nodes get a
            // character-checked edit box.
            TreeNode selectedNode = this.configPropsTree.SelectedNode;
      
                if (selectedNode != null)
                {
                    /// dismiss the previous tool tip.
                    this.toolTipService.SetToolTip(this.configPropsTree, "");
                    ///Only for Motion Axis Nodes
                    if (selectedNode.Tag is DeviceInfoTreeTagAxis)
                    {
                        // The tree is sent TV_FIRST + 23, the same value as the TVM_GETEDITCONTROL
                        // constant declared below, and the returned window handle is attached to a
                        // new CustomEditControl built with ValidAxisNameCharSet. Its
                        // ValidationEvent shows the invalid character tooltip through
                        // CustomEditValidationEvent.
                        var ptr = SendMessage(new HandleRef(this.configPropsTree, this.configPropsTree.Handle), Micro800ConfigPropertiesCtrl.TV_FIRST + 23, IntPtr.Zero, IntPtr.Zero);
                        this.customEditControl = new CustomEditControl(Micro800ConfigPropertiesCtrl.ValidAxisNameCharSet);
                        this.customEditControl.ValidationEvent += this.CustomEditValidationEvent;
                        this.customEditControl.AssignHandle(ptr);
                    }

                }
        }

        /// <summary>
        /// Label end edit event receiver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label editing is switched off after every edit. The handle attached in
            // BeforeLabelEdit is released and the field cleared, so the next axis edit attaches a
            // fresh control.
            this.configPropsTree.LabelEdit = false;

            if (this.customEditControl != null)
            {
                this.customEditControl.ReleaseHandle();
                this.customEditControl = null;
            }
        }
        #endregion

        #region Context menu support

        /// <summary>
        /// UpdateAxisName returns null on success and a message otherwise. On failure the message
        /// appears as a tooltip 5 pixels below and right of the node's left edge for
        /// TOOLTIP_DURATION, and the edit is cancelled. On success the node text, the stored
        /// selection and the shown page all switch to the renamed axis.
        /// </summary>
        private void AddorUpdateAxisName(TreeNode selectedNode, string AxisName, DeviceInfoTreeTagAxis tagAxis)
        {
            var ret = MotionConfigPresenter.Instance.UpdateAxisName(selectedNode, AxisName);
            if (ret != null)
            {
                // The 5 pixel offset here matches the value of TOOLTIP_OFFSET_POINT used in
                // CustomEditValidationEvent.
                var point = new System.Drawing.Point(selectedNode.Bounds.Left + 5, selectedNode.Bounds.Bottom + 5);
                this.toolTipService.Show(ret, this.configPropsTree, point, TOOLTIP_DURATION);
                this.configPropsTree.LabelEdit = false;
                selectedNode.EndEdit(true);
            }
            else
            {
                selectedNode.Text = AxisName;
                this.SelectionPresenter.ChangeValue(this.SelectionPresenter.FeatureSelectionProp, selectedNode.Name, this);
                this.ShowFeaturePage(tagAxis);
            }
        }

        /// <summary>
        /// Invoke label edit, handler for DF2 key as well as contextual menu item
        /// </summary>
        /// <remarks>If conditions within the function get satisfied, it enters 'edit mode' for the axis name.</remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_BeginEdit(object sender, EventArgs e)
        {
            // If not editable do not proceed with this operation
            if (!MotionConfigPresenter.Instance.IsViewEditable)
            {
                // BeginEdit, OnDelete and OnCopySettingsFrom all stop here in a read-only view,
                // whether they are called from a key or a menu item.
                return;
            }

            TreeNode selectedNode = this.configPropsTree.SelectedNode;
            if (selectedNode != null && selectedNode.Tag is DeviceInfoTreeTagAxis)
            {
                var tagAxis = selectedNode.Tag as DeviceInfoTreeTagAxis;

                if (tagAxis != null)
                {
                    // F2 arrives with KeyEventArgs and only ends any edit in progress. A menu item
                    // arrives as a ToolStripDropDownItem and acts only when its text equals the
                    // Add caption, which InitializeMotionAxisContentMenu gives to unconfigured
                    // embedded PTO axes.
                    if (e is KeyEventArgs)
                    {
                        this.configPropsTree.LabelEdit = false;
                        selectedNode.EndEdit(true);
                    }
                    else if (sender is ToolStripDropDownItem && ((ToolStripDropDownItem)sender).Text == PresentationAndUIRes.PresentationAndUIAddCaption)
                    {
                        // The new axis gets the presenter's default name and then goes through the
                        // same validation and tooltip path as a rename.
                        AddorUpdateAxisName(selectedNode, MotionConfigPresenter.Instance.GetDefaultAxisName(), tagAxis);
                    }
                }
            }
        }

        /// <summary>
        /// Allows to replace, remove or to add a UP in the Controller tree view.
        /// </summary>
        /// <remarks>Provides with a UX migration information window before actually removing (only if required).
        /// Will also remove axis node in slot to be replaced/deleted.</remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_OnDelete(object sender, EventArgs e)
        {
            // If not editable do not proceed with this operation
            if (!MotionConfigPresenter.Instance.IsViewEditable)
            {
                return;
            }

            // The checks below are separate if statements rather than an else chain; a node's tag
            // matches at most one of the tag types tested.
            TreeNode selectedNode = this.configPropsTree.SelectedNode;
            if (selectedNode != null)
            {
                // Plug-in slots whose physical ID is unsupported or empty are skipped, so only a
                // real module is removed by the ChangeUPModule call with a null module.
                if (selectedNode.Tag is DeviceInfoTreeTagUP)
                {
                    var tag = selectedNode.Tag as DeviceInfoTreeTagUP;
                    if (tag != null && tag.PhysicalID != (ushort)UpPhysicalIdName.UNSUPPORTED && tag.PhysicalID != (ushort)UpPhysicalIdName.Empty)
                    {
                        /// if 2080-MOT-HSC is being deleted we need to warn the user about deleting Associated Plug-in(s)
                        /// Determine if it is a 2080-MOT-HSC.
                        if (PPICDConstants.IsUPHSC(tag.PhysicalID))
                        {
                            /// Determine number of associated axis and if it is a paired.
                            string message = string.Empty;
                            // ExistFBAxisNode fills message with the warning text and returns
                            // whether a feedback axis is tied to this slot; only then can the user
                            // cancel the removal.
                            bool isPaired = UPConfigPresenterExtensions.ExistFBAxisNode(tag.Slot, ref message);

                            /// Tell the user we are going to delete 2080-MOT-HSC and Associated Plug-in(s)
                            if (isPaired && CCWMessageBox.Show(message, PresentationAndUIRes.ConnectedComponentsCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        ///Delete the user program.
                        UPConfigPresenter.Instance.ChangeUPModule(module: null, slot: tag.Slot, overwrite: true, resetAxisPT: false);
                    }
                }

                // Expansion deletion works from either the module node or one of its page nodes.
                // Both tag types carry the slot in Index, and the delete event is raised only when
                // that slot currently holds a catalog ID.
                if (selectedNode.Tag is DeviceInfoTreeTagNEO || selectedNode.Tag is DeviceInfoTreeTagNEOPage)
                {
                    int slotId = 0;
                    if (selectedNode.Tag is DeviceInfoTreeTagNEO)
                    {
                        slotId = (selectedNode.Tag as DeviceInfoTreeTagNEO).Index;
                    }
                    else
                    { 
                        slotId = (selectedNode.Tag as DeviceInfoTreeTagNEOPage).Index;
                    }
                    // An empty catalog ID means the slot is already empty, so nothing is raised
                    // for it.
                    string avoCatalogID = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(slotId);
                    if (!string.IsNullOrEmpty(avoCatalogID))
                    {
                        ExpansionIOChangedEventArgs e1 = new ExpansionIOChangedEventArgs();
                        e1.Index = slotId;
                        e1.CatalogID = avoCatalogID;
                        ExpansionIOPresenter.Instance.OnExpansionIODeleting(e1);
                    }
                }

                if (selectedNode.Tag is DeviceInfoTreeTagAxis)
                {
                    DeviceInfoTreeTagAxis tag = selectedNode.Tag as DeviceInfoTreeTagAxis;

                    /// If embedded PTO, just show a confirmation dialog. just like UP's.
                    if (PPICDConstants.IsEmbededPTOAxis(tag.AxisLogicalId) && tag.AxisNodeConfigured)
                    {
                        // Applies only to an embedded PTO axis that has already been configured.
                        // On Yes the axis is removed and ShowFeaturePage is called with the same
                        // tag so the panel reflects the change.
                        if (MessageBox.Show($"{string.Format(PresentationAndUIRes.MotionAxisDeletionCaption, selectedNode.Text)}\t\t", PresentationAndUIRes.ConnectedComponentsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            MotionConfigPresenter.Instance.RemoveAxis(selectedNode, tag.AxisLogicalId);
                            ShowFeaturePage(tag);
                        }
                    }
                    else if (PPICDConstants.IsFeedbackAxis(tag.AxisLogicalId))
                    {
                        /// Instance of FBAxisHandler to handle the Feed back axis.
                        FBAxisHandler lFbAxisHandler = new FBAxisHandler();

                        /// Determine slot number of associated UP and ask the user to confirm deleting the associated plug-in.
                        ushort slot = 0;
                        // GetFBAxisSlot returns false when the axis has no linked plug-in, and
                        // then nothing is deleted. The dialog shows slot as returned, while the
                        // tree and presenter use slot - 1; for example a returned slot of 2
                        // becomes updatedSlotNum 1, and SearchTree looks for the plug-in instance
                        // node whose Slot is 1.
                        if (lFbAxisHandler.GetFBAxisSlot(tag.AxisLogicalId, ref slot) && CCWMessageBox.Show(string.Format(PresentationAndUIRes.MotionHSCDeleteAssociatePluginMessage, selectedNode.Text, slot), PresentationAndUIRes.ConnectedComponentsCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            /// Update the slot number by substracting 1.
                            ushort updatedSlotNum = (ushort)(slot - 1);
                            TreeNode lUPNode = SearchTree(this.configPropsTree.Nodes, SuperTDBConstants.CAT_UPInstance, updatedSlotNum);
                            if (lUPNode != null)
                            {
                                // The plug-in node is selected by a case-insensitive name match
                                // before its module is removed, so the page and selection move to
                                // that slot.
                                this.configPropsTree.SelectNode(n => { return n.Name.ToLower() == lUPNode.Name.ToLower(); });
                            }
                            // Removing the plug-in module deletes the feedback axis along with it,
                            // as the confirmation message tells the user.
                            UPConfigPresenter.Instance.ChangeUPModule(module: null, slot: updatedSlotNum, overwrite: true, resetAxisPT: false);                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To initiate copy setting command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configPropsTree_OnCopySettingsFrom(object sender, EventArgs e)
        {
            // If not editable do not proceed with this operation
            if (!MotionConfigPresenter.Instance.IsViewEditable)
            {
                return;
            }

            TreeNode selectedNode = this.configPropsTree.SelectedNode;
            if (selectedNode != null && selectedNode.Tag is DeviceInfoTreeTagAxis)
            {
                var tagAxis = selectedNode.Tag as DeviceInfoTreeTagAxis;
                if (tagAxis != null)
                {
                    DialogWindow copySettingsWin = null;
                    // Feedback axes and embedded PTO axes each get their own copy-settings window
                    // built for the axis logical ID.
                    if (PPICDConstants.IsFeedbackAxis(tagAxis.AxisLogicalId))
                    {
                        copySettingsWin = new CopySettingsFromWindow(tagAxis.AxisLogicalId);
                    }
                    else if (PPICDConstants.IsEmbededPTOAxis(tagAxis.AxisLogicalId))
                    {
                        copySettingsWin = new PTOCopySettingsFromWindow(tagAxis.AxisLogicalId);
                    }

                    // The WPF window's owner is set to the main window's handle through
                    // WindowInteropHelper before ShowModal, so the modal dialog is tied to the
                    // main window.
                    WindowInteropHelper helper = new WindowInteropHelper(copySettingsWin);
                    helper.Owner = CCWUtilities.MainWindowWrapper.GetMainWindow().Handle;
                    copySettingsWin.ShowModal();
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Accessor to the UP presenter
        /// </summary>
        private UPConfigPresenter UPConfigPresenter
        {
            // Each accessor returns GetPresenter for its type. Because each property has the same
            // name as its type, C# lets code such as UPConfigPresenter.Instance in this class
            // still reach the type's static member. DebuggerStepThrough keeps the debugger from
            // stepping into these getters.
            [DebuggerStepThrough]
            get
            {
                return this.GetPresenter<UPConfigPresenter>();
            }
        }

        /// <summary>
        /// Accessor to the Cfg Tree Selection presenter
        /// </summary>
        private SelectionPresenter SelectionPresenter
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetPresenter<SelectionPresenter>();
            }
        }

        /// <summary>
        /// Accessor to the Expansion IO presenter
        /// </summary>
        private ExpansionIOPresenter ExpansionIOPresenter
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetPresenter<ExpansionIOPresenter>();
            }
        }
        #endregion

        #region Presenter and sub tree population management 
        /// <summary>
        ///  Registers the presenter instances used by the control in the returned list.
        /// </summary>
        /// <returns>
        ///  List of presenter objects to register with MVP.
        /// </returns>
        protected override IEnumerable<PresenterBase> GetPresenters()
        {
            // Adds the singleton plug-in, selection, motion, expansion and connection presenters
            // to whatever the base class already registers.
            var presenterList = base.GetPresenters().ToList();
            presenterList.Add(UPConfigPresenter.Instance);
            presenterList.Add(SelectionPresenter.Instance);
            presenterList.Add(MotionConfigPresenter.Instance);
            presenterList.Add(ExpansionIOPresenter.Instance);
            presenterList.Add(ConnectionPresenter.Instance);

            return presenterList;
        }

        protected override void ResetPresenterInfo()
        {
            // Setting the property to null runs its setter, which removes and disposes the current
            // page before the selection is cleared and the base class resets.
            this.FeaturePageCtrl = null;
            if (this.configPropsTree != null)
            {
                this.configPropsTree.SelectedNode = null;
            }

            base.ResetPresenterInfo();
        }


        protected override void UpdatePresenterInfo()
        {
            base.UpdatePresenterInfo();
            // The tree is rebuilt after the base update. The stored selection name is then matched
            // case-insensitively; when SelectNode finds no node it returns null, the selection
            // presenter is reset, and its new value is selected instead.
            devInfoPresenter.Refresh(this.configPropsTree);

            if (configPropsTree.SelectNode(n => string.Equals(n.Name, this.SelectionPresenter.FeatureSelectionProp.GetCurrValue(), StringComparison.OrdinalIgnoreCase)) == null)
            {
                this.SelectionPresenter.ResetSelection();

                this.configPropsTree.SelectNode(n => string.Equals(n.Name, this.SelectionPresenter.FeatureSelectionProp.GetCurrValue(), StringComparison.OrdinalIgnoreCase));
            }

            // Removing before adding keeps CatalogViewSelected subscribed exactly once, however
            // many times UpdatePresenterInfo runs.
            ExpansionIOPresenter.IOModuleManager.ModuleSeleted-= this.CatalogViewSelected;
            ExpansionIOPresenter.IOModuleManager.ModuleSeleted += this.CatalogViewSelected;
        }

        /// <summary>
        /// Dispatches on which presenter property changed; properties not handled here go to the
        /// base class.
        /// </summary>
        protected override void HandleValueChanged(PresenterBase presenter, ValueChangedEventArgs e)
        {
            // A change of configuration target resets the selection and caption, but only once the
            // tree has nodes.
            if (e.NewValue.PropDesc == ConnectionPresenter.Instance.ConfigTargetProp)
            {
                if (this.configPropsTree.Nodes.Count > 0)
                {
                    this.SelectionPresenter.ResetSelection();
                    this.configPropsTree.SelectNode(n => string.Equals(n.Name, this.SelectionPresenter.FeatureSelectionProp.GetCurrValue(), StringComparison.OrdinalIgnoreCase));

                    this.UpdatePropertiesGrpBoxCaption();
                }
             

            }
            else if (e.NewValue.PropDesc == UPConfigPresenter.Instance.PluginCatalogIDProp)
            {
                // A plug-in catalog change rebuilds only that slot's node; the value is cast
                // straight to string and may be empty when the module was removed.
                int slotId = e.NewValue.Index;
                string catalogID = (string)e.NewValue.Value;
                UpdateTreeNodeForUP(slotId, catalogID);
            }
            else if (e.NewValue.PropDesc == ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp)
            {
                // An expansion catalog change rebuilds every expansion slot and then picks a
                // default node for the changed slot, using the initiator to tell whether it was a
                // revision change.
                int slotId = e.NewValue.Index;
                UpdateTreeNodeForExpansionIO(slotId, e.Initiator);
            }
            else if (e.NewValue.PropDesc == SelectionPresenter.FeatureSelectionProp)
            {
                // When the build task or the overview selects a module root by name, the name is
                // replaced by the module's first child so that a page is shown. For example
                // "Slot2" has the four-character prefix "Slot", Substring(4, 1) gives "2", and the
                // name becomes the first child of plug-in node 2. "ExpansionIO0" uses the
                // eleven-character prefix in the same way. Only the single character after the
                // prefix is parsed.
                string selectName = (string)e.NewValue.Value;
                if (IsPluginSelectedNode(e, selectName) || IsExpansionSelelctedNode(e,selectName))
                {
                    int prefixLength;
                    if (IsPluginSelectedNode(e,selectName))
                    {
                        prefixLength = "Slot".Length;
                    }
                    else
                    {
                        prefixLength = "ExpansionIO".Length;
                    }
                    int slotId = int.Parse(selectName.Substring(prefixLength, 1));
                    TreeNode tn;
                    if (IsPluginSelectedNode(e,selectName))
                    {
                        tn = this.devInfoPresenter.GetUPModuleNode(slotId);
                    }
                    else
                    { 
                        tn = this.devInfoPresenter.GetExpanionIOModuleNode(slotId);
                    }
                    if (tn.Nodes.Count > 0)
                    {
                        selectName = tn.FirstNode.Name;
                    }
                }
                // The same test runs again on the name that may have been replaced, so a first
                // child whose name still matches the prefix pattern is followed one level further.
                if (IsPluginSelectedNode(e,selectName) || IsExpansionSelelctedNode(e,selectName))
                {
                    int prefixLength;
                    if (IsPluginSelectedNode(e,selectName))
                    {
                        prefixLength = "Slot".Length;
                    }
                    else
                    {
                        prefixLength = "ExpansionIO".Length;
                    }
                    int slotId = int.Parse(selectName.Substring(prefixLength, 1));
                    TreeNode tn;
                    if (IsPluginSelectedNode(e, selectName))
                    {
                        tn = this.devInfoPresenter.GetUPModuleNode(slotId);
                    }
                    else
                    {
                        tn = this.devInfoPresenter.GetExpanionIOModuleNode(slotId);
                    }
                    if (tn.Nodes.Count > 0)
                    {
                        selectName = tn.FirstNode.Name;
                    }
                }
                // Selecting the node raises AfterSelect, which shows the page when the selection
                // actually changes.
                this.configPropsTree.SelectNode(n => string.Equals(n.Name, selectName, StringComparison.OrdinalIgnoreCase));
            }
            else if (e.NewValue.PropDesc == MotionConfigPresenter.Instance.AxisLogicalIdProp)
            {
                // Changing the axis logical ID only refreshes the caption, since the axis and its
                // first child determine the caption text.
                this.UpdatePropertiesGrpBoxCaption();
            }
            else
            {
                base.HandleValueChanged(presenter, e);
            }
        }

        /// <summary>
        /// True when the selection came from the build task or the overview and names an expansion
        /// slot node rather than the bare "ExpansionIO" name.
        /// </summary>
        private bool IsExpansionSelelctedNode(ValueChangedEventArgs e, string selectName)
        {
            object initiator = e.Initiator;
            return ExpansionEventFromBuildTask(selectName, initiator)|| ExpansionEventFromControllerOverview(selectName, initiator);
        }

        private bool ExpansionEventFromControllerOverview(string selectName, object initiator)
        {
            if (initiator == null)
            {
                return false;
            }
            // Uses an exact type comparison, so only an initiator whose runtime type is
            // Micro800ConfigOverview counts, and subclasses do not.
            return initiator.GetType().Equals(typeof(Micro800ConfigOverview)) && selectName.StartsWith("ExpansionIO") && !selectName.Equals("ExpansionIO");
        }
        private bool ExpansionEventFromBuildTask(string selectName, object initiator)
        {
            return SelectionPresenter.InitiatorBuildTask.Equals(initiator) && selectName.StartsWith("ExpansionIO") && !selectName.Equals("ExpansionIO");
        }

        /// <summary>
        /// Check if node is UP node
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="selectName"></param>
        /// <returns></returns>
        private bool IsPluginSelectedNode(ValueChangedEventArgs e, string selectName)
        {
            object initiator = e.Initiator;
            return UPEventFromBuildTask(selectName, initiator) || UPEventFromControllerOverview(selectName, initiator);
        }
        private bool UPEventFromControllerOverview(string selectName, object initiator)
        {
            if (initiator == null)
            {
                return false;
            }
            // The overview check rejects the bare name "Slot", while the build-task check below
            // accepts any name starting with "Slot".
            return initiator.GetType().Equals(typeof(Micro800ConfigOverview)) &&  selectName.StartsWith("Slot")&& !selectName.Equals("Slot");
        }
        private bool UPEventFromBuildTask(string selectName,object initiator)
        {
            return SelectionPresenter.InitiatorBuildTask.Equals(initiator) && selectName.StartsWith("Slot");
        }

        /// <summary>
        /// Reads the slot's vendor, physical ID and revision, passing 0 as the default for missing
        /// values. An empty catalog leaves the node with no children and a new plug-in tag that
        /// keeps the slot and the plug-in instance category, so SearchTree, OnDelete and the
        /// context menu still recognise it as a slot.
        /// </summary>
        private void UpdateTreeNodeForUP(int slotId, string catalogId)
        {
            ushort venderID = GetUPVenderID(slotId);
            ushort physicalID = GetUPPhysicalID(slotId);
            ushort revision = GetUPRevsion(slotId);
            TreeNode UPCatalogNode = devInfoPresenter.GetUPModuleNode(slotId);
            // The text test uses IsNullOrEmpty but the branch below uses IsNullOrWhiteSpace, so a
            // whitespace-only catalog ID is shown as text while the node is treated as empty.
            UPCatalogNode.Text = (!string.IsNullOrEmpty(catalogId)) ? catalogId : UPConfigPresenter.Instance.EmptyStr;
            if (string.IsNullOrWhiteSpace(catalogId))
            {
                UPCatalogNode.Nodes.Clear();
                string strEmptyIcon = "Coll_RACD_acf.ctrlcfg_CCW.plug_in_module_parameters";
                DeviceInfoTreeTagUP upTag = new DeviceInfoTreeTagUP(slotId, venderID, physicalID, revision, strEmptyIcon, SuperTDBConstants.CAT_UPInstance);
                UPCatalogNode.Tag = upTag;
            }
            else
            {
                devInfoPresenter.AddUPModuleSubnodes(UPCatalogNode, slotId, venderID, physicalID, revision);
                UPCatalogNode.Expand();
            }

            // Expand UPM Node to expose slot nodes
            devInfoPresenter.IsUpmNodeExpanded = true;

            /// If UP Node has features (Module specific tabs), select the first node in it 
            if (UPCatalogNode.Nodes.Count > 0)
            {
                // Setting SelectedNode raises AfterSelect only when the selection changes. The
                // direct ShowFeaturePage call in the else branch therefore still shows the page
                // when the slot node was already selected.
                TreeNode defaultPage = UPCatalogNode.FirstNode;
                this.configPropsTree.SelectedNode = defaultPage;
            }
            else
            {
                this.configPropsTree.SelectedNode = UPCatalogNode;
                this.ShowFeaturePage(this.configPropsTree.SelectedNode.Tag as DeviceInfoTreeTagUP);
            }

            /// Dependant on parent window handle events. Might not work fine.
            this.configPropsTree.Focus();
        }

        private ushort GetUPRevsion(int slotId)
        {
            // Revision, physical ID and vendor ID are each read per slot, with 0 returned when the
            // presenter has no value.
            return UPConfigPresenter.Instance.GetValue<ushort>(UPConfigPresenter.Instance.PluginRevisionProp, slotId, (ushort)0);
        }

        private ushort GetUPPhysicalID(int slotId)
        {
            return UPConfigPresenter.Instance.GetValue<ushort>(UPConfigPresenter.Instance.PluginPhysicalIDProp, slotId, (ushort)0);
        }

        private ushort GetUPVenderID(int slotId)
        {
            return UPConfigPresenter.Instance.GetValue<ushort>(UPConfigPresenter.Instance.PluginVenderIDProp, slotId, (ushort)0);
        }

        /// <summary>
        /// Every slot from 0 up to NumSlotsProp minus 1 is refreshed, not only the changed one;
        /// with four slots the loop covers 0 to 3 and then selects a node for the changed slot
        /// alone.
        /// </summary>
        private void UpdateTreeNodeForExpansionIO(int slot, object initiator)
        {
            for (int i = 0; i < ExpansionIOPresenter.NumSlotsProp.GetCurrValue(); i++)
            {
                TreeNode EOCatalogNode = devInfoPresenter.GetExpanionIOModuleNode(i);
                string avoCatalogID = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(i);
                EOCatalogNode.Text = (!string.IsNullOrEmpty(avoCatalogID)) ? avoCatalogID : ExpansionIOPresenter.Instance.EmptyStr;
                devInfoPresenter.UpdateExpansionSubNodesOnSlot(i, EOCatalogNode);
            }

            SetSelectedDefaultNodeWhenExpansionIOAddOrReplace(slot, initiator);
        }

        /// <summary>
        /// Changes the selection only when the slot now has a catalog ID, so a deletion leaves the
        /// selection as it was. A revision change keeps the module node selected; otherwise the
        /// first child tagged as the default page is chosen, or the module node if no child is.
        /// </summary>
        private void SetSelectedDefaultNodeWhenExpansionIOAddOrReplace(int slot, object initiator)
        {
            bool isReversionOrAOIUpdate = false;
            if (initiator is ModuleSelectedEventArgs && ((ModuleSelectedEventArgs)initiator).RevisionChange)
            {
                isReversionOrAOIUpdate = true;
            }
            if (IsAddOrReplaceExpansionIOModule(slot))
            {
                TreeNode EONodeNode = devInfoPresenter.GetExpanionIOModuleNode(slot);
                TreeNode selectedNode = EONodeNode;
                // The default-page search runs only when the module node's own tag is an expansion
                // page tag; any other tag selects the module node itself.
                if (EONodeNode.Tag is DeviceInfoTreeTagNEOPage)
                {
                    if (isReversionOrAOIUpdate)
                    {
                        selectedNode = EONodeNode;
                    }
                    else
                    {
                        foreach (TreeNode child in EONodeNode.Nodes)
                        {
                            if ((child.Tag as DeviceInfoTreeTagNEOPage).IsDefaultPage)
                            {
                                selectedNode = child;
                                break;
                            }
                        }
                    }
                }
                
                this.configPropsTree.SelectedNode = selectedNode;
                
            }
        }



        private bool IsAddOrReplaceExpansionIOModule(int slot)
        {
            // A non-empty catalog ID in the slot means a module was just added or replaced there.
            if (!string.IsNullOrEmpty(ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(slot)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  Whenever any catalog item in catalog view is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatalogViewSelected(object sender, ModuleSelectedEventArgs e)
        {
            // The category is a flag set. Expansion modules are checked first, so a module whose
            // category has both the expansion and plug-in flags is treated as expansion IO. Any
            // change is refused while online or in run mode download.
            if (ExpansionIOPresenter.IsSupport && ExpansionIOPresenter.IsAvailable &&
               (e.Module.Category & Categories.expansion) != Categories.none)
            {
                if (ControllerPresenter.Instance.IsOnlineProp.GetCurrValue() ||
                  RmdFacade.GetRmdStatusQuerier().IsInRmd())
                {
                    return;
                }
                int? emptyModuleSlot = null;
                // A revision change targets the selected expansion module. If the module node is
                // selected, its default page child is used, because only page tags are read for
                // the index; a selection that is not an expansion page leaves the slot null and
                // nothing happens. Otherwise the first empty slot is used, and the presenter
                // returns null when none is free.
                if (e.RevisionChange)
                {
                    TreeNode defaultView = this.configPropsTree.SelectedNode; 
                    if (defaultView != null && defaultView.Tag is DeviceInfoTreeTagNEO)
                    {
                        foreach (TreeNode child in defaultView.Nodes)
                        {
                            DeviceInfoTreeTagNEOPage tagInfo = child.Tag as DeviceInfoTreeTagNEOPage;
                            if (tagInfo != null && tagInfo.IsDefaultPage)
                            {
                                defaultView = child;
                                break;
                            }
                        }
                    }
                    DeviceInfoTreeTagNEOPage neoTag = defaultView?.Tag as DeviceInfoTreeTagNEOPage;
                    emptyModuleSlot = neoTag?.Index;
                }
                else
                {
                    emptyModuleSlot = ExpansionIOPresenter.GetEmptyModuleIndex();
                }
                if (emptyModuleSlot != null)
                {
                    // The stored selection is cleared before the module changes, so the later
                    // selection logic starts from an empty name.
                    this.SelectionPresenter.ChangeValue(this.SelectionPresenter.FeatureSelectionProp, string.Empty, this);
                    IdentifiedValue propInit = ExpansionIOPresenter.ExpansionIOCatalogIDProp.GetValueFromString(e.CatalogName);
                    propInit.Index = emptyModuleSlot.Value;
                    // On a simulator, generic IO modules are not added; the selection has already
                    // been cleared at this point.
                    if (DeviceInfo.Instance.Controller.IsSimulator() && e.Module is IGenericIOModule)
                    {
                        return;
                    }
                    // The config data gets a 1-based slot number: index 0 becomes 1.
                    IDictionary<string, object> configSetting = ExpansionIOPresenter.FormatExpasnionIOConfigData(e, (uint)(emptyModuleSlot.Value + 1));
                    /// Call ChangeUPModule only on CatalogID to allow other attributes to get populated by PModel layer.
                    if (e.RevisionChange)
                    {
                            // The last argument is true exactly when e.RevisionChange is set.
                            ExpansionIOPresenter.AddOrReplaceExpansionIO(propInit, e, configSetting, true);
                    }
                    else
                    {
                        ExpansionIOPresenter.AddOrReplaceExpansionIO(propInit, e, configSetting, false);
                    }
                }
            }
            else if (UPConfigPresenter.IsUpmSupported && UPConfigPresenter.IsAvailable &&
                (e.Module.Category & Categories.UPM) != Categories.none)
            {
                if (ControllerPresenter.Instance.IsOnlineProp.GetCurrValue() ||
                     RmdFacade.GetRmdStatusQuerier().IsInRmd())
                {
                    return;
                }
                int? emptyModuleSlot = null;
                // For plug-ins a revision change takes the slot from the selected node's plug-in
                // tag, and stays null if another kind of node is selected. Otherwise the presenter
                // supplies the first empty slot.
                if (e.RevisionChange)
                {
                    TreeNode defaultView = this.configPropsTree.SelectedNode;
                    if (defaultView != null && defaultView.Tag is DeviceInfoTreeTagUP)
                    {
                        DeviceInfoTreeTagUP upTag = defaultView.Tag as DeviceInfoTreeTagUP;
                        emptyModuleSlot = upTag.Slot;
                    }
                }
                else
                {
                    emptyModuleSlot = UPConfigPresenter.GetEmptyModuleSlot();
                }
                if (emptyModuleSlot != null)
                {
                    /// Call ChangeUPModule only on CatalogID to allow other attributes to get populated by PModel layer.
                    if (UPConfigPresenter.Instance.AllowAddOrReplacePlugin(false, e.Module, emptyModuleSlot.Value, null, out string strErrMsg))
                    {
                        // The selection is cleared before the module is applied, as in the
                        // expansion branch, and the module is then applied to the chosen slot.
                        this.SelectionPresenter.ChangeValue(this.SelectionPresenter.FeatureSelectionProp, string.Empty, this);
                        UPConfigPresenter.Instance.ChangeUPModuleByIOModule(e.Module, emptyModuleSlot.Value);
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(strErrMsg))
                        {
                            // Used when the presenter gives no reason; the slot is shown 1-based,
                            // so slot 0 appears as 1.
                            strErrMsg = string.Format(PresentationAndUIRes.PlugInNotSupportInSlotMessage, e.CatalogName, emptyModuleSlot + 1);
                        }

                        MessageBox.Show(strErrMsg, PresentationAndUIRes.ConnectedComponentsCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }


        /// <summary>
        /// Guid and Slot(If UP or EIO) are given as inputs by others((For example, invoked by CCW class Micro800FeaturePageUIFactory)) to Controller's Config Tree.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="slot"></param>
        private void FeaturePagesUIFactory_evtInvokeSpecificView(Guid guid, ushort? slot)
        {
            // The node found is selected through a case-insensitive name match on the whole tree,
            // the same way other callers select nodes.
            TreeNode tn = SearchTree(this.configPropsTree.Nodes, guid, slot);

            if (tn != null)
            {
                this.configPropsTree.SelectNode(n => n.Name.ToLower() == tn.Name.ToLower());
            }
        }

        /// <summary>
        /// Depth-first search that returns the first node in tree order whose tag category equals
        /// guid and that also passes the slot rule for that category. Plug-in instances match any
        /// slot when slot is null, or else the tag's Slot. Feedback axes compare AxisLogicalId with
        /// slot. Motor/load and limits pages compare their parent axis's ID. Any other category
        /// matches on guid alone.
        /// </summary>
        private TreeNode SearchTree(TreeNodeCollection nodes, Guid guid, ushort? slot)
        {
            TreeNode nodeFound = null;
            bool bFound = false;
            foreach (TreeNode thisNode in nodes)
            {
                DeviceInfoTreeTag tagNode = thisNode.Tag as DeviceInfoTreeTag;

                if (tagNode != null && tagNode.Category == guid)
                {
                    if (tagNode.Category == SuperTDBConstants.CAT_UPInstance)
                    {
                        if (slot == null || (tagNode as DeviceInfoTreeTagUP).Slot == slot)
                        {
                            bFound = true;
                        }
                        else
                        {
                            // continue also skips this node's children, so the subtree of a node
                            // with the right category but a different slot is never searched.
                            continue;
                        }
                    } 
                    else if (tagNode.Category == SuperTDBConstants.CAT_FBAxis)
                    {
                        // A null slot never equals the axis ID here, so feedback axes and their
                        // pages can only be found with a slot.
                        if ((tagNode as DeviceInfoTreeTagAxis).AxisLogicalId == slot)
                        {
                            bFound = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (tagNode.Category == SuperTDBConstants.CAT_MotionAxisMotorLoad || tagNode.Category == SuperTDBConstants.CAT_MotionAxisLimits)
                    {
                        if ((tagNode as DeviceInfoTreeTagAxisConfig).Parent.AxisLogicalId == slot)
                        {
                            bFound = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        bFound = true;
                    }

                    if ( bFound  == true) /// Node found. Stop looking. return from here.
                    {
                        nodeFound = thisNode;
                        return nodeFound;
                    }
                }

                // Children are searched only when this node did not match, and the first hit
                // anywhere in the subtree ends the search.
                if (bFound == false && thisNode.Nodes.Count > 0) ///Don't know which child node it is. Go look in the child nodes.
                {
                    TreeNode childNodeFound = SearchTree(thisNode.Nodes, guid, slot);
                    if (childNodeFound != null)
                    {
                        nodeFound = childNodeFound;
                        return childNodeFound;
                    }
                }
            }
            return nodeFound;
        }

        #endregion

        #region ContextMenu Support

        /// <summary>
        /// Initialize the property grid contex menu.
        /// </summary>
        /// <param name="location"></param>
        private void InitializeContextMenu(System.Drawing.Point location)
        {
            // Rebuilds the menu items for the selected node's tag type before the menu is shown;
            // unrecognised tags leave the menu empty.
            TreeNode selectedNode = this.configPropsTree.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Tag is DeviceInfoTreeTagUP)
                {
                    var tag = selectedNode.Tag as DeviceInfoTreeTagUP;
                    // Only a plug-in module root with a non-negative slot gets the plug-in
                    // category items; the slot's feature pages get an empty menu.
                    if (tag != null && tag.Slot >= 0 && tag.IsModuleRootTag)
                    {
                        this.configCtxtMenu.PopulateWithUPCategories(tag.Slot);
                    }
                    else
                    {
                        this.configCtxtMenu.Items.Clear();
                    }
                }
                else if (selectedNode.Tag is DeviceInfoTreeTagNEO)
                {
                    var tag = selectedNode.Tag as DeviceInfoTreeTagNEO;
                    if (tag != null)
                    {
                        // Expansion module nodes with a non-negative index are filled and shown at
                        // once; a negative index leaves the previous items unchanged.
                        if (tag.Index >= 0)
                        {
                            this.configCtxtMenu.PopulateWithExpnCategories(tag.Index, false);
                            this.configCtxtMenu.Show(configPropsTree, location);
                        }
                    }
                }
                else if (selectedNode.Tag is DeviceInfoTreeTagNEOPage)
                {
                    var tag = selectedNode.Tag as DeviceInfoTreeTagNEOPage;
                    // An expansion page tag gets the module items only when it marks the module's
                    // root node; other pages get an empty menu.
                    if (tag != null && tag.Index >= 0 && tag.IsModuleRootNode)
                    {
                        this.configCtxtMenu.PopulateWithExpnCategories(tag.Index, false);
                        this.configCtxtMenu.Show(configPropsTree, location);
                    }
                    else
                    {
                        this.configCtxtMenu.Items.Clear();
                    }
                }
                else if (selectedNode.Tag is DeviceInfoTreeTagAxis)
                {
                    var tag = selectedNode.Tag as DeviceInfoTreeTagAxis;
                    if (tag != null)
                    {
                        InitializeMotionAxisContentMenu(tag);
                    }
                }
                else
                {
                    this.configCtxtMenu.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Initialize the Motion Axis context menu
        /// </summary>
        /// <remarks>Has different handling for feedback and embedded PTO axes.
        /// This function also does state management(enable/disable) for the context menu depending on the status of Motion data model.</remarks>
        /// <param name="tagAxis"></param>
        private void InitializeMotionAxisContentMenu(DeviceInfoTreeTagAxis tagAxis)
        {
            // Feedback axes get Copy Settings, disabled while the axis is paired, and Delete.
            // Embedded PTO axes get Add until configured, then Copy Settings and Delete. Any other
            // axis gets an empty menu.
            this.configCtxtMenu.Items.Clear();

            ToolStripMenuItem item;
            if (PPICDConstants.IsFeedbackAxis(tagAxis.AxisLogicalId))
            {
                item = new ToolStripMenuItem(PresentationAndUIRes.PresentationAndUICopySettingFromCaption, null, new System.EventHandler(configPropsTree_OnCopySettingsFrom));
                item.Enabled = !MotionConfigPresenter.Instance.IsFBAxisPaired(tagAxis.AxisLogicalId);
                this.configCtxtMenu.Items.Add(item);

                item = new ToolStripMenuItem(PresentationAndUIRes.PresentationAndUIDeleteCaption, null, new System.EventHandler(configPropsTree_OnDelete));
                this.configCtxtMenu.Items.Add(item);
            }
            else if (PPICDConstants.IsEmbededPTOAxis(tagAxis.AxisLogicalId))
            {
                if (!tagAxis.AxisNodeConfigured)
                {
                    item = new ToolStripMenuItem(PresentationAndUIRes.PresentationAndUIAddCaption, null, new System.EventHandler(this.configPropsTree_BeginEdit));
                    this.configCtxtMenu.Items.Add(item);
                }
                else
                {
                    item = new ToolStripMenuItem(PresentationAndUIRes.PresentationAndUICopySettingFromCaption, null, new System.EventHandler(this.configPropsTree_OnCopySettingsFrom));
                    this.configCtxtMenu.Items.Add(item);

                    item = new ToolStripMenuItem(PresentationAndUIRes.PresentationAndUIDeleteCaption, null, new System.EventHandler(this.configPropsTree_OnDelete));
                    this.configCtxtMenu.Items.Add(item);
                }
            }

            // The whole menu is disabled in a read-only view; each handler also checks
            // IsViewEditable, so key shortcuts are covered too.
            this.configCtxtMenu.Enabled = MotionConfigPresenter.Instance.IsViewEditable;
        }
        #endregion

        #region Helper
        /// <summary>
        ///  Initialize user interface text resources from the resource file.
        /// </summary>
        protected override void InitializeControlText()
        {
            // The only control text set here is the caption, which is derived from the selected
            // node.
            this.UpdatePropertiesGrpBoxCaption();
        }

        /// <summary>
        /// Show the corresponding feature page
        /// </summary>
        /// <param name="tag"></param>
        private void ShowFeaturePage(DeviceInfoTreeTag tag)
        {
            if (this.showFeaturePageInProgress)
            {
                // BeginInvoke posts the request to run after the current swap has finished, so the
                // deferred call sees the flag cleared.
                this.BeginInvoke(new Action<DeviceInfoTreeTag>(this.ShowFeaturePage), tag);
                return;
            }
            
            this.showFeaturePageInProgress = true;
            try
            {

                // Reselecting the node whose page is already shown keeps that page and does not
                // recreate it.
                if (this.FeaturePageCtrl != null && this.FeaturePageCtrl.Tag == tag)
                {
                    return;
                }

                string pageHelpTopic = null;
                if (tag != null)
                {
                    ///Clears the memory Leak from registration with the presenter events.
                    this.FeaturePageCtrl = null;

                    // The old page is removed and disposed through the property before the factory
                    // builds the new one, and only then is the new page added to the panel.
                    UserControl featureControl = _micro800PageCreatorFactory.CreateCtrlEditor(tag);
                    this.FeaturePageCtrl = featureControl;

                    ///Enables or disables the page according to the controller state.
                    this.SetFeaturePageState(featureControl);

                    // Expansion and plug-in module tags use the help topic on the tag. Other pages
                    // ask the created control first and fall back to the tag when the factory
                    // returned null.
                    if (IsModuleTag(tag))
                    {
                        pageHelpTopic = tag.HelpTopic;
                    }
                    else
                    {
                        pageHelpTopic = featureControl != null ? featureControl.GetHelpTopic() : tag.HelpTopic;
                    }

                    this.SetHelpTopic(pageHelpTopic);
                    this.UpdatePropertiesGrpBoxCaption();
                }
            }
            finally
            {
                // The guard is reset in finally, so a failing factory call does not block later
                // page changes.
                this.showFeaturePageInProgress = false;
            }
        }

        private bool IsModuleTag(DeviceInfoTreeTag tag)
        {
            // True for expansion module, expansion page and plug-in tags.
            return (tag as DeviceInfoTreeTagNEO) != null || (tag as DeviceInfoTreeTagNEOPage) != null || (tag as DeviceInfoTreeTagUP) != null;
        }

        /// <summary>
        ///  Handles changes to connection status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_IsOnlineChanged(object sender, EventArgs e)
        {
            // Reacts only when the controller's stored last online status differs from the current
            // one.
            if (ConnectedController.Instance.LastOnlineStatus != ConnectedController.Instance.IsOnline)
            {
                this.SetFeaturePageState(this.featurePageCtrl);
            }
        }

        private void Instance_ControllerStateChanged(object sender, EventArgs e)
        {
            // Every controller state change reapplies the state to the current page without any
            // comparison.
            this.SetFeaturePageState(this.featurePageCtrl);
        }

        private void Instance_IsDebugModeChanged(object sender, EventArgs e)
        {
            // Compares against this control's own stored value, which is updated only after the
            // page state has been applied.
            if (LastdebugginStatus != ConnectedController.Instance.Debugging)
            {
                this.SetFeaturePageState(this.featurePageCtrl);
                LastdebugginStatus = ConnectedController.Instance.Debugging;
            }
        }

        private void Instance_RmdModeChanged(object sender, RmdModeChangedEventArgs eventArgs)
        {
            // A run mode download change reapplies the state just as a controller state change
            // does.
            this.SetFeaturePageState(this.featurePageCtrl);
        }

        private void SetFeaturePageState(UserControl fCtrl)
        {
            if (fCtrl != null)
            {
                // Controller events may arrive on another thread. Invoke is used only when both
                // handles exist and the page is not disposed; in every other case the state is
                // applied on the calling thread.
                if (this.IsHandleCreated && !fCtrl.IsDisposed && fCtrl.IsHandleCreated && fCtrl.InvokeRequired)
                {
                    fCtrl.Invoke(new MethodInvoker(() => { this.SetUserControlState(fCtrl); }));
                }
                else
                {
                    this.SetUserControlState(fCtrl);
                }
            }
        }

        /// <summary>
        /// Set the state for user control
        /// </summary>
        /// <param name="ctrl"></param>
        private void SetUserControlState(UserControl ctrl)
        {
            // WPF-hosted pages are not changed. The checks are in priority order: run mode
            // download, then Run mode, then debugging or online, then disconnected. For example, a
            // controller that is online and in Run mode takes the Run branch.
            if (ctrl != null && !(ctrl is WPFControlContainer))
            {
                if (IsInRmdMode())
                {
                    SetRmdMode(ctrl);
                }
                else if (ControllerMode.Run == ConnectedController.Instance.GetCurrentControllerMode())
                {
                    SetRunMode(ctrl);
                }
                else if (ConnectedController.Instance.Debugging || ConnectedController.Instance.IsOnline)
                {
                    SetConnectedMode(ctrl);
                }
                else
                {
                    SetDisconnectedMode(ctrl);
                }
            }
        }

        private void SetRmdMode(UserControl ctrl)
        {
            // Controls from the expansion framework assembly keep their own state in every mode;
            // this and the other mode setters all return early for them.
            if (IsExpansionControl(ctrl))
            {
                return;
            }
            // RMD, Run and connected modes all disable the page; only disconnected mode enables
            // it.
            this.SetEnableDisable(ctrl, false, null, null);
        }

        private static bool IsInRmdMode()
        {
            return RmdFacade.GetRmdStatusQuerier().IsInRmd();
        }

        private void SetDisconnectedMode(UserControl ctrl)
        {
            if (IsExpansionControl(ctrl))
            {
                return;
            }
            // Disconnected is the only mode in which the page's controls are enabled.
            this.SetEnableDisable(ctrl, true, null, null);
        }

        private void SetConnectedMode(UserControl ctrl)
        {
            if (IsExpansionControl(ctrl))
            {
                return;
            }
            this.SetEnableDisable(ctrl, false, null, null);
        }

        private void SetRunMode(UserControl ctrl)
        {
            if (!IsExpansionControl(ctrl))
            {
                this.SetEnableDisable(ctrl, false, null, null);
            }
        }

        private bool IsExpansionControl(UserControl ctrl)
        {
            // Assembly of OverlayExpansion model
            return ctrl.GetType().Assembly.GetName().Name.Equals("SELDALOR.IOFramework");
 
        }

        /// <summary>
        /// Perform enable or disable action on the given property grid, 
        /// either disable all or just enable properties in the list
        /// </summary>
        /// <param name="Usrctrl"></param>
        /// <param name="IsEnable"></param>
        /// <param name="NoChangeControls"></param>
        /// <param name="depedentControls"></param>
        private void SetEnableDisable(UserControl Usrctrl, bool IsEnable, List<Type> NoChangeControls, List<Type> depedentControls)
        {
            // Every caller in this class passes null for both type lists, so the page's controls
            // simply follow IsEnable apart from the fixed exceptions in SetChildControlState.
            Control.ControlCollection usrProperties = Usrctrl.Controls;
            this.SetChildControlState(usrProperties, IsEnable, NoChangeControls, depedentControls);
        }


        /// <summary>
        /// Set the child control state
        /// </summary>
        /// <param name="ctrlCollection"></param>
        /// <param name="IsEnable"></param>
        /// <param name="NoChangeControls"></param>
        /// <param name="depedentControls"></param>
        private void SetChildControlState(Control.ControlCollection ctrlCollection, bool IsEnable, List<Type> NoChangeControls, List<Type> depedentControls)
        {
            // Containers keep their own Enabled value and are walked recursively, except
            // SelectableFlowLayoutPanel, which is forced enabled. Labels, scroll bars and
            // ExpandableGroupBox stay enabled. Types in NoChangeControls get the inverse of
            // IsEnable, types in depedentControls are left alone, and the rest get IsEnable. For
            // example, with IsEnable false a Panel holding a TextBox stays as it is while the
            // TextBox is disabled.
            foreach (Control ctrl in ctrlCollection)
            {
                if (this.IsControlContainer(ctrl))
                {
                    if (ctrl is SelectableFlowLayoutPanel)
                    {
                        ctrl.Enabled = true;
                    }
                    SetChildControlState(ctrl.Controls, IsEnable, NoChangeControls, depedentControls);
                }
                else if (ctrl is Label || ctrl is ScrollBar || ctrl is ExpandableGroupBox)
                {
                    ctrl.Enabled = true;
                }
                else if (NoChangeControls != null && NoChangeControls.Contains(ctrl.GetType()))
                {
                    ctrl.Enabled = !IsEnable;
                }
                else if (depedentControls == null || !depedentControls.Contains(ctrl.GetType()))
                {
                    ctrl.Enabled = IsEnable;
                }
            }
        }

        private bool IsControlContainer(Control ctrl)
        {
            // A control counts as a container only if it has children and is not an
            // ExpandableGroupBox; a group box is therefore enabled as a leaf, and its children are
            // not visited.
            if (ctrl.Controls.Count > 0 && ((ctrl as ExpandableGroupBox)==null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  Update the properties grp box caption to show the selected axis0 name and the selected categroy.
        /// </summary>
        private void UpdatePropertiesGrpBoxCaption()
        {
            // Caption rules, first match wins. Text wrapped in angle brackets gives the generic
            // Properties caption. A root node shows its own text. An axis with children gives
            // "axis - first child". An expansion module gives "module - default page", with
            // nothing after the dash when there is no default page. Any other node gives "parent -
            // node".
            TreeNode selectedNode = this.configPropsTree.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Text.StartsWith("<") && selectedNode.Text.EndsWith(">"))
                {
                    this.ConfigPageCaptionLabel.Text = PresentationAndUIRes.PresentationAndUIPropertiesCaption;
                }
                else if (configPropsTree.SelectedNode.Parent == null)
                {
                    this.ConfigPageCaptionLabel.Text = selectedNode.Text;
                }
                else if (selectedNode.Tag is DeviceInfoTreeTagAxis && selectedNode.FirstNode != null)
                {
                    this.ConfigPageCaptionLabel.Text = selectedNode.Text + " - " + selectedNode.FirstNode.Text;
                }
                else if (selectedNode.Tag is DeviceInfoTreeTagNEO)
                {
                    string defaultModuleName = string.Empty;
                    foreach (TreeNode child in selectedNode.Nodes)
                    {
                        if (child.Tag is DeviceInfoTreeTagNEOPage)
                        {
                            DeviceInfoTreeTagNEOPage tagInfo = child.Tag as DeviceInfoTreeTagNEOPage;
                            if (tagInfo != null && tagInfo.IsDefaultPage)
                            {
                                defaultModuleName = child.Text;
                                break;
                            }
                        }
                    }
                    this.ConfigPageCaptionLabel.Text = selectedNode.Text + " - " + defaultModuleName;
                }
                else
                {
                    this.ConfigPageCaptionLabel.Text = selectedNode.Parent.Text + " - " + selectedNode.Text;
                }
            }
        }

        private void SetHelpTopic(string topic)
        {
            // A blank topic falls back to the default controller tree topic, so the help provider
            // always receives a non-empty keyword from here.
            if (string.IsNullOrWhiteSpace(topic))
            {
                this.currentTopic_ = HelpTopicProvider.Instance.GetTopic("ControllerTree");
            }
            else
            { 
                this.currentTopic_ = topic;
            }
            CCWHelpContextProvider.Instance.SetKeyword(this.currentTopic_);
            // The topic is stored on the selection presenter as well as sent to the help context
            // provider.
            this.SelectionPresenter.CurrHelpTopic = this.currentTopic_;
        }

        #endregion

        #region Others
        /// <summary>
        /// Base value for TreeView messages; the axis edit setup sends TV_FIRST + 23.
        /// </summary>
        protected const int TV_FIRST = 0x1100;          // TreeView messages

        protected const int TVM_GETEDITCONTROL = TV_FIRST + 23;

        /// <summary>
        /// Sends a window message, used to get the label edit control of the tree.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        public static extern IntPtr SendMessage(HandleRef hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// ToolTip.Show takes milliseconds, so rename and validation tips stay up for five seconds.
        /// </summary>
        protected const int TOOLTIP_DURATION = 5000;
        /// <summary>
        /// Pixel offset from the node's left and bottom edges where validation tooltips appear.
        /// </summary>
        protected const int TOOLTIP_OFFSET_POINT = 5;
        protected System.Windows.Forms.ToolTip toolTipService;
        /// <summary>
        /// The C# escape \b puts a backspace character into the set along with letters, digits and
        /// underscore; the string is passed to CustomEditControl for axis name edits.
        /// </summary>
        protected const string ValidAxisNameCharSet = "[a-zA-Z0-9_\b]";
        protected CustomEditControl customEditControl;

        /// <summary>
        /// callback for reporting validation results for attempted text entry into textbox 
        /// </summary>
        protected void CustomEditValidationEvent(object sender, CustomEditControl.ValidationEventArgs args)
        {
            // Nothing is shown for a passing character, or when no node is selected to place the
            // tip under.
            if (args.ValidationResult == false && this.configPropsTree.SelectedNode != null)
            {
                var point = new System.Drawing.Point(this.configPropsTree.SelectedNode.Bounds.Left + Micro800ConfigPropertiesCtrl.TOOLTIP_OFFSET_POINT, this.configPropsTree.SelectedNode.Bounds.Bottom + Micro800ConfigPropertiesCtrl.TOOLTIP_OFFSET_POINT);
                this.toolTipService.Show(PresentationAndUIRes.MotionAxisConfigNameInvalidChars, this.configPropsTree, point, Micro800ConfigPropertiesCtrl.TOOLTIP_DURATION);
            }
        }


        #endregion

        /// <summary>
        /// Clears the tree selection and sets the focus to the tree
        /// </summary>
        public void ChangeConnectBtnFocus()
        {
            // Only the selection is cleared and focus moved; the page shown in the panel is not
            // removed here.
            configPropsTree.SelectedNode = null;
            this.configPropsTree.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the context menu, so disposing it disposes the menu too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // Each removal mirrors a subscription in the constructor, so the singleton
                // controller, run mode download and page factory events stop calling this control
                // once it is disposed.
                ConnectedController.Instance.IsDebugModeChanged -= Instance_IsDebugModeChanged;
                ConnectedController.Instance.IsOnlineChanged -= Instance_IsOnlineChanged;
                ConnectedController.Instance.ControllerStateChanged -= Instance_ControllerStateChanged;
                RmdFacade.Unsubscribe<RmdModeChangedEventArgs>(RmdEventTypes.ModeChanged, Instance_RmdModeChanged);
                FeaturePagesUIFactory.EvtInvokeSpecificView -= FeaturePagesUIFactory_evtInvokeSpecificView;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.configPropsSpCn = new System.Windows.Forms.SplitContainer();
            this.customPanel1 = new CustomPanel();
            this.configPropsTree = new System.Windows.Forms.TreeView();
            this.customPanel2 = new CustomPanel();
            this.ConfigPageCaptionLabel = new System.Windows.Forms.Label();
            this.featurePagePnl = new System.Windows.Forms.Panel();
            this.configCtxtMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.configPropsSpCn)).BeginInit();
            this.configPropsSpCn.Panel1.SuspendLayout();
            this.configPropsSpCn.Panel2.SuspendLayout();
            this.configPropsSpCn.SuspendLayout();
            this.customPanel1.SuspendLayout();
            this.customPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // configPropsSpCn
            // 
            this.configPropsSpCn.BackColor = System.Drawing.Color.Transparent;
            this.configPropsSpCn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configPropsSpCn.Location = new System.Drawing.Point(0, 0);
            this.configPropsSpCn.Name = "configPropsSpCn";
            // 
            // configPropsSpCn.Panel1
            // 
            this.configPropsSpCn.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.configPropsSpCn.Panel1.Controls.Add(this.customPanel1);
            // 
            // configPropsSpCn.Panel2
            // 
            this.configPropsSpCn.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.configPropsSpCn.Panel2.Controls.Add(this.customPanel2);
            this.configPropsSpCn.Panel2.Margin = new System.Windows.Forms.Padding(3);
            this.configPropsSpCn.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 5, 4);
            this.configPropsSpCn.Panel2.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.configPropsSpCn.Size = new System.Drawing.Size(679, 352);
            this.configPropsSpCn.SplitterDistance = 198;
            this.configPropsSpCn.TabIndex = 0;
            // 
            // customPanel1
            // 
            this.customPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customPanel1.BorderColor = System.Drawing.Color.LightBlue;
            this.customPanel1.Controls.Add(this.configPropsTree);
            this.customPanel1.Location = new System.Drawing.Point(3, 3);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Size = new System.Drawing.Size(192, 346);
            this.customPanel1.TabIndex = 1;
            // 
            // configPropsTree
            // 
            this.configPropsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configPropsTree.BackColor = System.Drawing.Color.White;
            this.configPropsTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.configPropsTree.HideSelection = false;
            this.configPropsTree.Location = new System.Drawing.Point(6, 10);
            this.configPropsTree.Margin = new System.Windows.Forms.Padding(6, 8, 0, 0);
            this.configPropsTree.Name = "configPropsTree";
            this.configPropsTree.Size = new System.Drawing.Size(185, 333);
            this.configPropsTree.TabIndex = 0;
            this.configPropsTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.configPropsTree_BeforeLabelEdit);
            this.configPropsTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.configPropsTree_AfterLabelEdit);
            this.configPropsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.configPropsTree_AfterSelect);
            this.configPropsTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.configPropsTree_KeyDown);
            this.configPropsTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.configPropsTree_KeyPress);
            this.configPropsTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.configPropsTree_MouseClick);
            this.configPropsTree.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // customPanel2
            // 
            this.customPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customPanel2.BorderColor = System.Drawing.Color.LightBlue;
            this.customPanel2.Controls.Add(this.ConfigPageCaptionLabel);
            this.customPanel2.Controls.Add(this.featurePagePnl);
            this.customPanel2.Location = new System.Drawing.Point(-1, 3);
            this.customPanel2.Name = "customPanel2";
            this.customPanel2.Size = new System.Drawing.Size(471, 346);
            this.customPanel2.TabIndex = 1;
            // 
            // ConfigPageCaptionLabel
            // 
            this.ConfigPageCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConfigPageCaptionLabel.BackColor = System.Drawing.Color.White;
            this.ConfigPageCaptionLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigPageCaptionLabel.Location = new System.Drawing.Point(5, 5);
            this.ConfigPageCaptionLabel.Margin = new System.Windows.Forms.Padding(5);
            this.ConfigPageCaptionLabel.Name = "ConfigPageCaptionLabel";
            this.ConfigPageCaptionLabel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.ConfigPageCaptionLabel.Size = new System.Drawing.Size(461, 24);
            this.ConfigPageCaptionLabel.TabIndex = 1;
            this.ConfigPageCaptionLabel.Text = "label1";
            // 
            // featurePagePnl
            // 
            this.featurePagePnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.featurePagePnl.AutoScroll = true;
            this.featurePagePnl.BackColor = System.Drawing.Color.White;
            this.featurePagePnl.Location = new System.Drawing.Point(2, 34);
            this.featurePagePnl.Margin = new System.Windows.Forms.Padding(0, 40, 5, 0);
            this.featurePagePnl.Name = "featurePagePnl";
            this.featurePagePnl.Size = new System.Drawing.Size(467, 311);
            this.featurePagePnl.TabIndex = 0;
            // 
            // configCtxtMenu
            // 
            this.configCtxtMenu.Name = "configCtxtMenu";
            this.configCtxtMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // Micro800ConfigPropertiesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.configPropsSpCn);
            this.Name = "Micro800ConfigPropertiesCtrl";
            this.Size = new System.Drawing.Size(679, 352);
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.configPropsSpCn.Panel1.ResumeLayout(false);
            this.configPropsSpCn.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.configPropsSpCn)).EndInit();
            this.configPropsSpCn.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.customPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
