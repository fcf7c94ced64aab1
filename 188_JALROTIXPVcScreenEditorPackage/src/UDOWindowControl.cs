/*
 * Shows the entries of a UDO library in a Visual Studio tool window. From there the user can add,
 * delete, import or export an entry, or place one on a screen. Every action looks up the global
 * service it needs at the moment it runs, and does nothing if the lookup returns null.
 * InitializeEditor rebuilds the whole list, and runs again on refresh, after a successful import
 * and from the public OnNewUDOAdded and OnUDODeleted callbacks. Each list item keeps its Device in
 * Tag and its library name in Name, and the delete, export, import and drag paths read both back.
 * RefreshToolStripButtons keeps button enablement in step with the list selection and with the
 * screen editor's panel-device selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;

using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcScreenEditorPackage.Properties;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using System.Linq.Expressions;

namespace JALROTIX.PVcScreenEditorPackage
{
    public class UDOWindowControl : UserControl
    {
        private UserDefinedObjectToolWindow m_ParentToolWnd;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip m_toolStrip;
        private System.Windows.Forms.ToolStripButton m_AddUDOTSButton;
        private System.Windows.Forms.ToolStripButton m_DelUDOTSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton m_ImportUDOTSButton;
        private System.Windows.Forms.ToolStripButton m_ExportUDOTSButton;
        private System.Windows.Forms.ImageList m_UDOImageList;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ListView m_UDOListView;
        private System.Windows.Forms.ToolStripContainer m_toolStripContainer;
        private System.Windows.Forms.ContextMenuStrip menuUDOContext;
        private System.Windows.Forms.ToolStripMenuItem m_AddToScreenMenu;
        private System.Windows.Forms.ToolStripMenuItem m_DeleteMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ExportMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton m_RefreshUDOTSButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// A drop-down list, not a check box. GetUDOCreateMode casts its SelectedIndex straight to
        /// UDOCreateMode, so the order of its three resource strings must follow that enum's
        /// numbering.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox m_udoCreateModeCheckbox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;

        /// <summary>
        /// InitializeComponent must run first, because the next lines touch the image list and
        /// combo box it creates. The image added here becomes index 0, which every list item uses.
        /// The selection-changed subscription happens only if the screen editor service already
        /// exists when the control is built; otherwise the Add button is refreshed only by list
        /// selection changes and reloads.
        /// </summary>
        public UDOWindowControl(UserDefinedObjectToolWindow parentToolWnd)
        {
            InitializeComponent();
            m_ParentToolWnd = parentToolWnd;
            m_UDOImageList.Images.Add(Resources.UDO);
            // Set after InitializeComponent, so this fixed width overrides any size the resource
            // file applied.
            m_udoCreateModeCheckbox.Size = new Size(210, 23);
            // Subscribe to Screen Editor Service's events
            IScreenEditorService pvcScreenEditSvc = 
                Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (pvcScreenEditSvc != null)
            {
                EventHandler<EventArgs> evtHandler = new EventHandler<EventArgs>(OnPanelDeviceSelectionChanged);
                pvcScreenEditSvc.SubscribePVcScreenEditorEvent<EventArgs>(PVcScreenEditorEventType.PanelDeviceSelectionChanged, evtHandler);
            }
        }

        /// <summary>
        /// Clears the list only after both the screen manager lookup and the collection fetch
        /// succeed, so a failure at either step leaves the current items on screen.
        /// </summary>
        public void InitializeEditor()
        {
            IPVcScreenManager pvcScreenMgr = Microsoft.VisualStudio.Shell.Package.
                    GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (pvcScreenMgr == null)
            {
                return;
            }

            List<Device> udoCollection;
            bool isValid = pvcScreenMgr.GetUDOCollection(out udoCollection);
            if (!isValid)
                return;

            m_UDOListView.Clear();
            string udoName = null;
            foreach (Device udo in udoCollection)
            {
                // The display text and the item Name both come from the library's name lookup, not
                // from the Device. Delete, export and import later use Name as the entry's
                // identity.
                pvcScreenMgr.GetUDOName(udo.Id, out udoName);
                ListViewItem listViewItem = new ListViewItem(udoName, 0);
                // Tag holds the Device, whose Id is what CreateUDO and RemoveUDOFromLibrary take.
                listViewItem.Tag = udo;
                listViewItem.Name = udoName;
                m_UDOListView.Items.Add(listViewItem);
            }
            // Runs after the rebuild because Clear drops the selection, which leaves Delete and
            // Export disabled until an item is picked.
            RefreshToolStripButtons();
            var isPvcPrj = IsPvcProject();
            // GetUDOCreateMode ignores the combo when IsPvcProject is true, so the combo and its
            // label are hidden in that case.
            m_udoCreateModeCheckbox.Visible = !isPvcPrj;
            toolStripLabel1.Visible = !isPvcPrj;
            // A default is applied only when nothing is selected, so the user's choice survives
            // reloads; index 1 casts to UDOCreateMode value 1.
            if (m_udoCreateModeCheckbox.SelectedIndex  == -1)
                m_udoCreateModeCheckbox.SelectedIndex  = 1;
        }

        private void m_RefreshUDOTSButton_Click(object sender, EventArgs e)
        {
            InitializeEditor();
        }

        #region Screen Editor event subscriber
        /// <summary>
        /// PVcScreenEditor DesinerView PanelDeviceSelectionChanged callback
        /// </summary>
        private void OnPanelDeviceSelectionChanged(object sender, EventArgs args)
        {
            RefreshToolStripButtons();
        }
        #endregion Screen Editor event subscriber

        /// <summary>
        /// A right-click opens the context menu only when exactly one item is selected and that
        /// item is under the cursor. Clicking empty space or an unselected item shows nothing. If
        /// the screen editor service is missing, no menu appears.
        /// </summary>
        private void m_UDOListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                IScreenEditorService pvcScreenEditSvc = 
                Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
                if (pvcScreenEditSvc == null)
                {
                    return;
                }
                ListViewHitTestInfo hitTest = m_UDOListView.HitTest(e.Location);
                if (m_UDOListView.SelectedItems.Count == 1)
                {
                    ListViewItem listViewItem = m_UDOListView.SelectedItems[0];

                    if (listViewItem.Equals(hitTest.Item))
                    {
                        menuUDOContext.Show(m_UDOListView, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores both arguments and reloads the whole list from the library.
        /// </summary>
        public void OnNewUDOAdded(int udoId, string udoName)
        {
            InitializeEditor();
        }

        /// <summary>
        /// Asks the screen editor to build a new library entry from its current selection. The
        /// button is enabled only when RefreshToolStripButtons last saw at least one selected panel
        /// device. The list is not reloaded here.
        /// </summary>
        private void m_AddUDOTSButton_Click(object sender, EventArgs e)
        {
            IScreenEditorService pvcScreenEditSvc = 
                Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (pvcScreenEditSvc == null)
            {
                return;
            }
            pvcScreenEditSvc.AddUDOToLibrary();
        }

        /// <summary>
        /// Places the entry on the screen only when the double-clicked spot hits the single
        /// selected item. Double-clicking empty space creates nothing.
        /// </summary>
        private void m_UDOListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            IScreenEditorService pvcScreenEditSvc = 
               Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (pvcScreenEditSvc == null)
            {
                return;
            }
            ListViewHitTestInfo hitTest = m_UDOListView.HitTest(e.Location);
            if (m_UDOListView.SelectedItems.Count == 1)
            {
                ListViewItem listViewItem = m_UDOListView.SelectedItems[0];

                if (listViewItem.Equals(hitTest.Item))
                {
                    Device udo = (Device)listViewItem.Tag;
                    pvcScreenEditSvc.CreateUDO(udo.Id);
                }
            }
        }

        /// <summary>
        /// Starts a drag only with the left button. The payload is the Device object itself with
        /// the Copy effect, so a drop target reads a Device from the data object. Items whose Tag
        /// is not a Device start no drag.
        /// </summary>
        private void m_UDOListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListViewItem item = e.Item as ListViewItem;
                if (item != null)
                {
                    Device udo = item.Tag as Device;
                    if (udo != null)
                        DoDragDrop(item.Tag, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Skips the hit test that the double-click path uses, because the menu was only opened
        /// over the selected item.
        /// </summary>
        private void m_AddToScreenMenu_Click(object sender, EventArgs e)
        {
            IScreenEditorService pvcScreenEditSvc = 
                    Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (pvcScreenEditSvc == null)
            {
                return;
            }
            if (m_UDOListView.SelectedItems.Count == 1)
            {
                ListViewItem listViewItem = m_UDOListView.SelectedItems[0];
                Device udo = (Device)listViewItem.Tag;
                pvcScreenEditSvc.CreateUDO(udo.Id);
            }
        }

        private void m_DelUDOTSButton_Click(object sender, EventArgs e)
        {
            DeleteUDO();
        }

        /// <summary>
        /// Shows a yes/no box naming the selected item; on Yes, removes the entry by its Device Id
        /// and Name. The list is left as it is here; OnUDODeleted is what reloads it.
        /// </summary>
        private void DeleteUDO()
        {
            IPVcScreenManager pvcScreenMgr = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (pvcScreenMgr == null)
            {
                return;
            }
            if (m_UDOListView.SelectedItems.Count == 1)
            {
                var message = string.Format(PVcScreenEditorPkgStrRes.UDODeleteConfirm, 
                    m_UDOListView.SelectedItems[0].Name);
                DialogResult diaResult =
                                    MessageBox.Show(message, PVcScreenEditorPkgStrRes.Confirm,
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Question);
                if (diaResult == DialogResult.Yes)
                {
                    pvcScreenMgr.RemoveUDOFromLibrary(((Device)m_UDOListView.SelectedItems[0].Tag).Id, m_UDOListView.SelectedItems[0].Name);
                }
            }
        }

        /// <summary>
        /// Ignores both arguments and reloads the whole list.
        /// </summary>
        public void OnUDODeleted(int udoId, string udoName)
        {
            InitializeEditor();
        }

        private void m_DeleteMenu_Click(object sender, EventArgs e)
        {
            DeleteUDO();
        }

        private void m_ExportUDOTSButton_Click(object sender, EventArgs e)
        {
            ExportUDO();
        }

        /// <summary>
        /// Packs the selected entry into the file chosen in the save dialog; the dialog's default
        /// file name is the entry's Name. The wait cursor appears only after OK, and the saved
        /// cursor is restored on every exit, including no selection and cancel.
        /// </summary>
        private void ExportUDO()
        {
            bool result = false;
            Cursor cr = Cursor.Current;
            if (m_UDOListView.SelectedItems.Count == 1)
            {
                ListViewItem listViewItem = m_UDOListView.SelectedItems[0];
                string fileName = listViewItem.Name;
                string openFileName = String.Empty;
                string pathToUnzip = String.Empty;
                string packUdoFilePath = String.Empty;
                //open save file dialog
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = PVcScreenEditorPkgStrRes.PVcUDODialogFilter;
                saveFileDialog.FileName = fileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor; 
                    packUdoFilePath = saveFileDialog.FileName;
                    openFileName = Path.GetFileNameWithoutExtension(packUdoFilePath);
                    pathToUnzip = Path.GetDirectoryName(packUdoFilePath);
                    AppController agController = new AppController();
                    // Receives the library name and the full target path chosen by the user.
                    result = agController.AppPackUDOFile(fileName, packUdoFilePath);
                }
            }
            Cursor.Current = cr;
        }

        private void m_ExportMenu_Click(object sender, EventArgs e)
        {
            ExportUDO();
        }

        private void m_ImportUDOTSButton_Click(object sender, EventArgs e)
        {
            ImportUDO();
        }

        /// <summary>
        /// Takes the entry name from the chosen file's name without its extension, and the unpack
        /// location from its folder. For example, a file Valve.x in folder D gives the name Valve
        /// and the path D. The saved cursor is restored however the method exits.
        /// </summary>
        private void ImportUDO()
        {
            bool result = false;
            Cursor cr = Cursor.Current;
            {
                string openFileName;
                IPVcScreenManager pvcScreenMgr = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
                if (pvcScreenMgr != null)
                {
                    openFileName = String.Empty;
                    string pathToUnzip = String.Empty;
                    OpenFileDialog openFileDialog1 = new OpenFileDialog();
                    openFileDialog1.Filter = PVcScreenEditorPkgStrRes.PVcUDODialogFilter;
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        bool importUDO;
                        IEnumerable<ListViewItem> matchingElements;
                        string packFilePath = openFileDialog1.FileName;
                        openFileName = Path.GetFileNameWithoutExtension(packFilePath);
                        pathToUnzip = Path.GetDirectoryName(packFilePath);
                        importUDO = true;
                        // The match is case-insensitive, so Valve and VALVE count as the same
                        // entry. The query is deferred and runs again on Count and on each First
                        // call.
                        matchingElements = from element
                                           in m_UDOListView.Items.OfType<ListViewItem>()
                                           where element.Name.Equals(openFileName, StringComparison.OrdinalIgnoreCase)
                                           select element;

                        // Only a single match prompts the user. On Yes, the old entry is removed
                        // before unpacking; on No, the import stops. With no match, importUDO
                        // stays true and the import goes ahead.
                        if (matchingElements.Count() == 1)
                        {
                            if (MessageBox.Show(PVcScreenEditorPkgStrRes.OverWriteUDO, PVcScreenEditorPkgStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Device appDevice = (Device)matchingElements.First().Tag;
                                int udoId = appDevice.Id;
                                pvcScreenMgr.RemoveUDOFromLibrary(udoId, matchingElements.First().Name);
                                importUDO = true;
                            }
                            else
                            {
                                importUDO = false;
                            }
                        }
                        if (importUDO)
                        {
                            Cursor.Current = Cursors.WaitCursor; 
                            AppController agController = new AppController();
                            // The list reloads only when unpacking reports success.
                            result = agController.AppUnPackUDOFile(openFileName, pathToUnzip);
                            if (result)
                            {
                                InitializeEditor();
                            }
                        }
                    }
                }
            }
            Cursor.Current = cr;
        }

        /// <summary>
        /// Fires for both selecting and deselecting, so buttons are re-evaluated on each change.
        /// </summary>
        private void m_UDOListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            RefreshToolStripButtons();
        }

        /// <summary>
        /// Delete and Export follow whether the list has a selection. Add follows the screen
        /// editor's selected panel-device count. If the editor service is missing, Add keeps its
        /// previous state.
        /// </summary>
        private void RefreshToolStripButtons()
        {
            System.Windows.Forms.ListView.SelectedListViewItemCollection items = m_UDOListView.SelectedItems;
            if (items.Count == 0)
            {
                m_DelUDOTSButton.Enabled = false;
                m_ExportUDOTSButton.Enabled = false;
            }
            else
            {
                m_DelUDOTSButton.Enabled = true;
                m_ExportUDOTSButton.Enabled = true;
            }

            IScreenEditorService pvcScreenEditSvc = 
                Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (pvcScreenEditSvc == null)
            {
                return;
            }
            if (pvcScreenEditSvc.GetSelectedPanelDeviceCount() > 0)
            {
                m_AddUDOTSButton.Enabled = true;
            }
            else
            {
                m_AddUDOTSButton.Enabled = false;
            }
        }

        /// <summary>
        /// With no selection, SelectedIndex is -1 and the cast yields UDOCreateMode value -1.
        /// InitializeEditor prevents this by choosing a default.
        /// </summary>
        public UDOCreateMode GetUDOCreateMode()
        {
            if (IsPvcProject())
                return UDOCreateMode.IgnoreUnknownTags;
            return (UDOCreateMode)m_udoCreateModeCheckbox.SelectedIndex;
        }

        /// <summary>
        /// Reads the current application series into a variable that starts at 0. Returns true only
        /// when that value equals the SLC series; it also returns false when the global data
        /// service is unavailable.
        /// </summary>
        public bool IsPvcProject()
        {
            int currentAppSeries = 0;
            IPVcGlobalDataService pvcGlobalDataSvc = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (pvcGlobalDataSvc != null)
            {
                pvcGlobalDataSvc.GetCurrentApplicationSeries(ref currentAppSeries);
                if (currentAppSeries == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.SLC)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Layout generated by the designer. Most text, images, sizes and docking come from the
        /// resource file via ApplyResources, and every event handler above is wired up here. Only
        /// the top tool-strip panel is visible. The list view allows one selection at a time and
        /// keeps it visible after losing focus, which the single-item checks elsewhere depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDOWindowControl));
            this.m_toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_UDOListView = new System.Windows.Forms.ListView();
            this.m_UDOImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_AddUDOTSButton = new System.Windows.Forms.ToolStripButton();
            this.m_DelUDOTSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ImportUDOTSButton = new System.Windows.Forms.ToolStripButton();
            this.m_ExportUDOTSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_RefreshUDOTSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.menuUDOContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_AddToScreenMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DeleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ExportMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_udoCreateModeCheckbox = new System.Windows.Forms.ToolStripComboBox();
            this.m_toolStripContainer.ContentPanel.SuspendLayout();
            this.m_toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.m_toolStripContainer.SuspendLayout();
            this.m_toolStrip.SuspendLayout();
            this.menuUDOContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolStripContainer
            // 
            resources.ApplyResources(this.m_toolStripContainer, "m_toolStripContainer");
            resources.ApplyResources(this.m_toolStripContainer.BottomToolStripPanel, "m_toolStripContainer.BottomToolStripPanel");
            this.m_toolStripContainer.BottomToolStripPanelVisible = false;
            resources.ApplyResources(this.m_toolStripContainer.ContentPanel, "m_toolStripContainer.ContentPanel");
            this.m_toolStripContainer.ContentPanel.Controls.Add(this.m_UDOListView);
            resources.ApplyResources(this.m_toolStripContainer.LeftToolStripPanel, "m_toolStripContainer.LeftToolStripPanel");
            this.m_toolStripContainer.LeftToolStripPanelVisible = false;
            this.m_toolStripContainer.Name = "m_toolStripContainer";
            resources.ApplyResources(this.m_toolStripContainer.RightToolStripPanel, "m_toolStripContainer.RightToolStripPanel");
            this.m_toolStripContainer.RightToolStripPanelVisible = false;
            resources.ApplyResources(this.m_toolStripContainer.TopToolStripPanel, "m_toolStripContainer.TopToolStripPanel");
            this.m_toolStripContainer.TopToolStripPanel.Controls.Add(this.m_toolStrip);
            this.m_toolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // m_UDOListView
            // 
            resources.ApplyResources(this.m_UDOListView, "m_UDOListView");
            this.m_UDOListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_UDOListView.HideSelection = false;
            this.m_UDOListView.LargeImageList = this.m_UDOImageList;
            this.m_UDOListView.MultiSelect = false;
            this.m_UDOListView.Name = "m_UDOListView";
            this.m_UDOListView.ShowGroups = false;
            this.m_UDOListView.UseCompatibleStateImageBehavior = false;
            this.m_UDOListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_UDOListView_ItemDrag);
            this.m_UDOListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.m_UDOListView_ItemSelectionChanged);
            this.m_UDOListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_UDOListView_MouseDoubleClick);
            this.m_UDOListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_UDOListView_MouseUp);
            // 
            // m_UDOImageList
            // 
            this.m_UDOImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            resources.ApplyResources(this.m_UDOImageList, "m_UDOImageList");
            this.m_UDOImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_toolStrip
            // 
            resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AddUDOTSButton,
            this.m_DelUDOTSButton,
            this.toolStripSeparator2,
            this.m_ImportUDOTSButton,
            this.m_ExportUDOTSButton,
            this.toolStripSeparator1,
            this.m_RefreshUDOTSButton,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.m_udoCreateModeCheckbox});
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_toolStrip.Stretch = true;
            // 
            // m_AddUDOTSButton
            // 
            resources.ApplyResources(this.m_AddUDOTSButton, "m_AddUDOTSButton");
            this.m_AddUDOTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_AddUDOTSButton.Name = "m_AddUDOTSButton";
            this.m_AddUDOTSButton.Click += new System.EventHandler(this.m_AddUDOTSButton_Click);
            // 
            // m_DelUDOTSButton
            // 
            resources.ApplyResources(this.m_DelUDOTSButton, "m_DelUDOTSButton");
            this.m_DelUDOTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_DelUDOTSButton.Name = "m_DelUDOTSButton";
            this.m_DelUDOTSButton.Click += new System.EventHandler(this.m_DelUDOTSButton_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // m_ImportUDOTSButton
            // 
            resources.ApplyResources(this.m_ImportUDOTSButton, "m_ImportUDOTSButton");
            this.m_ImportUDOTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ImportUDOTSButton.Name = "m_ImportUDOTSButton";
            this.m_ImportUDOTSButton.Click += new System.EventHandler(this.m_ImportUDOTSButton_Click);
            // 
            // m_ExportUDOTSButton
            // 
            resources.ApplyResources(this.m_ExportUDOTSButton, "m_ExportUDOTSButton");
            this.m_ExportUDOTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ExportUDOTSButton.Name = "m_ExportUDOTSButton";
            this.m_ExportUDOTSButton.Click += new System.EventHandler(this.m_ExportUDOTSButton_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // m_RefreshUDOTSButton
            // 
            resources.ApplyResources(this.m_RefreshUDOTSButton, "m_RefreshUDOTSButton");
            this.m_RefreshUDOTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_RefreshUDOTSButton.Name = "m_RefreshUDOTSButton";
            this.m_RefreshUDOTSButton.Click += new System.EventHandler(this.m_RefreshUDOTSButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // m_udoCreateModeCheckbox
            // 
            this.m_udoCreateModeCheckbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_udoCreateModeCheckbox.Items.AddRange(new object[] {
            resources.GetString("m_udoCreateModeCheckbox.Items"),
            resources.GetString("m_udoCreateModeCheckbox.Items1"),
            resources.GetString("m_udoCreateModeCheckbox.Items2")});
            resources.ApplyResources(this.m_udoCreateModeCheckbox, "m_udoCreateModeCheckbox");
            this.m_udoCreateModeCheckbox.Name = "m_udoCreateModeCheckbox";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            // 
            // menuUDOContext
            // 
            resources.ApplyResources(this.menuUDOContext, "menuUDOContext");
            this.menuUDOContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AddToScreenMenu,
            this.m_DeleteMenu,
            this.m_ExportMenu});
            this.menuUDOContext.Name = "menuUDOContext";
            // 
            // m_AddToScreenMenu
            // 
            resources.ApplyResources(this.m_AddToScreenMenu, "m_AddToScreenMenu");
            this.m_AddToScreenMenu.Name = "m_AddToScreenMenu";
            this.m_AddToScreenMenu.Click += new System.EventHandler(this.m_AddToScreenMenu_Click);
            // 
            // m_DeleteMenu
            // 
            resources.ApplyResources(this.m_DeleteMenu, "m_DeleteMenu");
            this.m_DeleteMenu.Name = "m_DeleteMenu";
            this.m_DeleteMenu.Click += new System.EventHandler(this.m_DeleteMenu_Click);
            // 
            // m_ExportMenu
            // 
            resources.ApplyResources(this.m_ExportMenu, "m_ExportMenu");
            this.m_ExportMenu.Name = "m_ExportMenu";
            this.m_ExportMenu.Click += new System.EventHandler(this.m_ExportMenu_Click);
            // 
            // UDOWindowControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_toolStripContainer);
            this.Name = "UDOWindowControl";
            this.m_toolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.m_toolStripContainer.TopToolStripPanel.PerformLayout();
            this.m_toolStripContainer.ResumeLayout(false);
            this.m_toolStripContainer.PerformLayout();
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            this.menuUDOContext.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
