/*
 * Hosts a tool-window control with two collapsible sections: a catalog tree built from the host
 * catalog service's items, and an online section holding a button that starts device browsing and
 * connection. The table layout's row heights decide what shows: each panel click handler gives its
 * own row 100 and the leftover to row 6, and swaps the F1 help keyword on the shared selection
 * context. LoadCatalog fills the tree and the shared catalogItemDependency map, which
 * BrowseAndConnect later hands to the browser. Catalog updates and browse results come back
 * through mainInvoker to rerun LoadCatalog or call AddOnlineNode.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using System.Security;
using SELDALOR.CatalogService;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.CatalogPackage
{
	/// <summary>
	/// Device Browser user control.
	/// </summary>
    public partial class DeviceBrowserControl : UserControl
    {
        #region Interop
        /// <summary>
        /// Win32 index passed to GetWindowLong/SetWindowLong to read or write the window style
        /// word.
        /// </summary>
        private const Int32 GWL_STYLE = (-16);
        /// <summary>
        /// Tree-view style bit that turns off node tooltips; MyControl_Resize sets it briefly and
        /// then restores the old style.
        /// </summary>
        private const Int32 TVS_NOTOOLTIPS = 0x0080;

        [DllImport("User32", CharSet = CharSet.Auto)]
        private static extern Int32 GetWindowLong(IntPtr hWnd, Int32 index);

        [DllImport("User32", CharSet = CharSet.Auto)]
        private static extern Int32 SetWindowLong(IntPtr hWnd, Int32 index, Int32 value);
        #endregion

		#region Constants
		/// <summary>
		/// Splits catalog category paths, so "A/B/C" becomes nested folders A, B and C in the tree.
		/// </summary>
		private const char CategorySeparator = '/';
        /// <summary>
        /// Row heights are floats, so the panel handlers compare them with this margin instead of
        /// testing equality with 100.
        /// </summary>
        private const float Tolerance = 0.0000001f;
		#endregion

        private static readonly CCWLogger Logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Data members
        readonly IDeviceCatalog2 hostDeviceCatalogService;
        /// <summary>
        /// Invoker captured on the UI thread; LoadCatalog and AddOnlineNode are queued through it
        /// because catalog updates and browse results may arrive on other threads.
        /// </summary>
        private IThreadInvoker mainInvoker;
        /// <summary>
        /// Last browser returned by DeviceBrowserUtil; the DeviceBrowser getter refreshes it on
        /// every access and falls back to it when that call throws.
        /// </summary>
        private CommBrowser browser;
        /// <summary>
        /// Set only when LoadCatalog finishes without an exception, so a failed load is retried on
        /// the next catalog panel click.
        /// </summary>
        private bool isCatalogLoaded;
        /// <summary>
        /// Dependency key to browser dependency, filled by LoadCatalog and passed to the browser on
        /// each BrowseAndConnect; it is never cleared, so keys from earlier loads stay.
        /// </summary>
        private readonly Dictionary<string, BrowserItemDependency>
            catalogItemDependency;
        
        #region Visual Studio context and keywords

        /// <summary>
        /// Stores the active context instance.
        /// </summary>
        private IVsUserContext selectionContext = null;

        #endregion

        #region Color handling
        /// <summary>
        /// The start color of the Main button background
        /// </summary>
        private Color mMainButtonStartColor = SystemColors.GradientInactiveCaption;

        /// <summary>
        /// The end color of the Main button background
        /// </summary>
        private Color mMainButtonEndColor = SystemColors.GradientInactiveCaption;
        /// <summary>
        /// The color of the Main button accent
        /// </summary>
        private Color mMainButtonAccentColor = SystemColors.GradientInactiveCaption;
        /// <summary>
        /// The color of the Main button accent border
        /// </summary>
        private Color mMainButtonAccentBorderColor = SystemColors.GradientActiveCaption;

        /// <summary>
        /// The color of the Sub buttons background
        /// </summary>
        private Color mSubButtonColor = SystemColors.InactiveCaptionText;

        /// <summary>
        /// The color of the Main button background
        /// </summary>
        public Color MainButtonStartColor
        {
            // Each main-button colour setter stores the value and pushes it to both the catalog
            // and the online panel, so the two headers always match.
            get { return mMainButtonStartColor; }
            set
            {
                mMainButtonStartColor = value;
                Panel_Catalog.PanelStartColor = value;
                Panel_Online.PanelStartColor = value;
            }
        }

        /// <summary>
        /// The color of the Main button background
        /// </summary>
        public Color MainButtonEndColor
        {
            get { return mMainButtonEndColor; }
            set
            {
                mMainButtonEndColor = value;
                Panel_Catalog.PanelEndColor = value;
                Panel_Online.PanelEndColor = value;
            }
        }

        /// <summary>
        /// The color of the Main button accent
        /// </summary>
        public Color MainButtonAccentColor
        {
            get { return mMainButtonAccentColor; }
            set
            {
                mMainButtonAccentColor = value;
                Panel_Catalog.PanelAccentColor = value;
                Panel_Online.PanelAccentColor = value;
            }
        }

        /// <summary>
        /// The color of the Main button accent border
        /// </summary>
        public Color MainButtonAccentBorderColor
        {
            get { return mMainButtonAccentBorderColor; }
            set
            {
                mMainButtonAccentBorderColor = value;
                Panel_Catalog.PanelAccentBorderColor = value;
                Panel_Online.PanelAccentBorderColor = value;
            }
        }

        /// <summary>
        /// The color of the Sub buttons background
        /// </summary>
        public Color SubButtonColor
        {
            get { return mSubButtonColor; }
            set
            {
                mSubButtonColor = value;
                // Only Button children of the browser panel are recoloured; LoadBrowserButtons
                // sets the same field on the button it creates, so later buttons pick up the
                // current colour too.
                foreach (Control ctrl in GUI_BrowserPanel.Controls)
                {
                    if (ctrl is Button)
                    {
                        (ctrl as Button).BackColor
                            = mSubButtonColor;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Last state applied by ToolBoxControlsEnabled; starts true to match the enabled controls
        /// the designer creates.
        /// </summary>
        private bool mBControlsEnabled = true;

        #region Constructor, Destructor
        /// <summary>
        /// Device Browser constructor
        /// </summary>
        public DeviceBrowserControl(IDeviceCatalog2 hostDeviceCatalogService)
        {
            // Captures the invoker of the constructing thread; OnLoad captures it again once the
            // control is loaded.
            this.mainInvoker = ThreadInvoker.Current;

            this.hostDeviceCatalogService = hostDeviceCatalogService;
            this.catalogItemDependency = new Dictionary<string, BrowserItemDependency>();

            // InitializeComponent must come first: the panel click handler and LoadBrowserButtons
            // below touch the designer's panels and row styles.
            InitializeComponent();
            this.hostDeviceCatalogService.CatalogUpdated
                += ObjectCatalog_CatalogUpdated;
            
            // Runs the catalog toggle once with no sender. This opens the catalog section unless
            // the resource layout already gives row 5 a height of 100, and in either case it loads
            // the catalog if that has not happened yet.
            Panel_Catalog_Click(null, null);
            // Adds the browse button only when a device browser can be obtained; without one the
            // online section stays empty.
            LoadBrowserButtons();
        }
        #endregion

        #region Control Properties


        protected override bool CanEnableIme
        {
            get { return true; }
        }

        #endregion                

        #region Control Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.mainInvoker = ThreadInvoker.Current;
        }

		[SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", 
            "CA2122:Do not indirectly expose methods with link demands", 
            Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
		protected override bool ProcessDialogChar(char charCode)
		{
			// Space is left out of mnemonic matching, so it goes on to the base handling and
			// reaches the key handlers that treat Space as activation.
			if ((' ' != charCode) && this.ProcessMnemonic(charCode))
			{
				return true;
			}

			return base.ProcessDialogChar(charCode);
		}
        #endregion

        #region View Event Handlers
        private void TreeView_Catalog_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Image 0 is folder_closed and image 1 is folder_open, because LoadCatalog adds them
            // to the image list in that order.
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
        }
        private void TreeView_Catalog_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
        }
        private void Panel_Online_Click(object sender, EventArgs e)
        {
            // Opening the online section first hides the catalog: rows 1 and 5 go to 0 and the
            // tree is hidden.
            Panel_Catalog.Open = false;
            GUI_TableLayoutPanel.RowStyles[1].Height = 0;
            GUI_TableLayoutPanel.RowStyles[5].Height = 0;
            TreeView_Catalog.Visible = false;

            // Clears every attribute on the help context; any exception from the context is
            // ignored so the layout change still happens.
            try
            {
                if (selectionContext != null)
                {
                    selectionContext.RemoveAttribute(null, null);
                }
            }
            catch
            { }

            // A row 3 height of 100 means the online section is open, so this click closes it and
            // row 6 takes the space. Otherwise the click opens it and sets the discover F1
            // keyword.
            if (System.Math.Abs(GUI_TableLayoutPanel.RowStyles[3].Height - 100.0f) < Tolerance)
            {
                Panel_Online.Open = false;
                GUI_TableLayoutPanel.RowStyles[3].Height = 0;
                GUI_TableLayoutPanel.RowStyles[6].Height = 100;
            }
            else
            {
                Panel_Online.Open = true;
                GUI_TableLayoutPanel.RowStyles[3].Height = 100;
                GUI_TableLayoutPanel.RowStyles[6].Height = 0;
                if (selectionContext != null)
                {
                    selectionContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1,
                        "keyword", "ccw_device_toolbox_discover");
                }
            }
        }

        protected void Click_BrowserButton(object sender, EventArgs e)
        {
            BrowseAndConnect();
        }

        /// <summary>
        /// Shows the DeviceBrowser
        /// </summary>
        public void BrowseAndConnect()
        {
            // Browse RSLinx/RSWho for available devices
			if (DeviceBrowser == null)
			{
				// With no device browser there is nothing to browse, so the call does nothing.
				return;
			}
            // The getter runs twice here and may fetch a new browser on the second access. The
            // result callback is queued onto mainInvoker so AddOnlineNode runs on the invoker's
            // thread.
            DeviceBrowser.BrowseAndConnect(
                null,
                MainWindowWrapper.GetMainWindow(),
                this.catalogItemDependency,
                optionalResult => mainInvoker.BeginThreadInvoke(AddOnlineNode, optionalResult));
        }

		private void Panel_Catalog_Click(object sender, EventArgs e)
        {
            // Mirror of Panel_Online_Click: row 5 holds the tree and toggles between 0 and 100,
            // row 3 is closed, and row 6 takes the space when both sections are shut.
            Panel_Online.Open = false;
            GUI_TableLayoutPanel.RowStyles[1].Height = 0;
            GUI_TableLayoutPanel.RowStyles[3].Height = 0;

            try
            {
                if (selectionContext != null)
                {
                    selectionContext.RemoveAttribute(null, null);
                }
            }
            catch
            { }

            if (System.Math.Abs(GUI_TableLayoutPanel.RowStyles[5].Height - 100.0f) < Tolerance)
            {
                Panel_Catalog.Open = false;
                TreeView_Catalog.Visible = false;
                GUI_TableLayoutPanel.RowStyles[5].Height = 0;
                GUI_TableLayoutPanel.RowStyles[6].Height = 100;
            }
            else
            { 
                Panel_Catalog.Open = true;
                TreeView_Catalog.Visible = true;
                GUI_TableLayoutPanel.RowStyles[5].Height = 100;
                GUI_TableLayoutPanel.RowStyles[6].Height = 0;
                if (selectionContext != null)
                {
                    selectionContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1,
                        "keyword", "ccw_device_toolbox_catalog");
                }

            }
            // The catalog is loaded on demand, even when this click closes the section, so the
            // first click after a failed load tries again.
            if (!IsCatalogLoaded)
            {
                LoadCatalog();
            }
		}

        private void DoubleClick_Catalog(object sender, EventArgs e)
        {
            // Only an exact TreeView sender is accepted; KeyDown_Catalog passes the same tree on,
            // so key activation works the same way.
            if (sender.GetType() != typeof(TreeView))
            {
                return;
            }

            TreeView t = (TreeView)sender;

            // Category folders have no Tag, so only leaf nodes that carry a catalog item cause the
            // host service to create from that item.
            if (t.SelectedNode != null &&
                t.SelectedNode.Tag != null &&
                t.SelectedNode.Tag is IDeviceCatalogItem)
            {
                IDeviceCatalogItem item = t.SelectedNode.Tag as IDeviceCatalogItem;

                this.hostDeviceCatalogService.CreateFromCatalogItem(item);            
            }
        }

        private void KeyDown_Catalog(object sender, KeyEventArgs e)
        {
            // Return or Space on the tree acts like a double-click on the selected node.
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Space))
            {
                DoubleClick_Catalog(sender, new EventArgs());
            }
        }

        private void ItemDrag_Catalog(object sender, ItemDragEventArgs e)
        {
            // DoDragDrop blocks until the drag ends, so the begin event is raised before the drag
            // starts and the end event after it finishes.
            this.RaiseBeginItemDragEvent(e);

            DoDragDrop(e.Item, DragDropEffects.Copy | DragDropEffects.Move);

            this.RaiseEndItemDragEvent(e);
        }

        public event BeginItemDragEventHandler OnBeginItemDragEvent;
        public event BeginItemDragEventHandler OnEndItemDragEvent;
        public delegate void BeginItemDragEventHandler(Object obj, ItemDragEventArgs e);
        /// <summary>
        /// Each subscriber is started on its own through delegate BeginInvoke, so raising returns
        /// without waiting and handlers do not run on the calling thread.
        /// </summary>
        public void RaiseBeginItemDragEvent(ItemDragEventArgs e)
        {
            var handler = this.OnBeginItemDragEvent;

            if (handler != null)
            {
                foreach (BeginItemDragEventHandler h in handler.GetInvocationList())
                    h.BeginInvoke(this, e, null, null);
            }
        }

        /// <summary>
        /// Uses the begin-drag delegate type for the end event and starts each subscriber
        /// asynchronously in the same way.
        /// </summary>
        private void RaiseEndItemDragEvent(ItemDragEventArgs e)
        {
            var handler = this.OnEndItemDragEvent;

            if (handler != null)
            {
                foreach (BeginItemDragEventHandler h in handler.GetInvocationList())
                    h.BeginInvoke(this, e, null, null);
            }
        }

        /// <summary>
        /// Forwards tree selection to OnAfterItemSelectEvent subscribers, each started
        /// asynchronously with this control as sender.
        /// </summary>
        private void ItemAfterSelect(object sender, TreeViewEventArgs e)
        {
            var handler = this.OnAfterItemSelectEvent;

            if (handler != null)
            {
                foreach (AfterItemSelectEventHandler h in handler.GetInvocationList())
                    h.BeginInvoke(this, e, null, null);
            }
        }
        public delegate void AfterItemSelectEventHandler(object sender, TreeViewEventArgs e);
        public event AfterItemSelectEventHandler OnAfterItemSelectEvent;
        void MyControl_Resize(object sender, EventArgs e)
        {
            // On every resize the no-tooltips bit is set on the tree's style and then the saved
            // style is written back, so the tree ends with its original style.
            int style = GetWindowLong(TreeView_Catalog.Handle, GWL_STYLE);
            SetWindowLong(TreeView_Catalog.Handle, GWL_STYLE, style | TVS_NOTOOLTIPS);
            SetWindowLong(TreeView_Catalog.Handle, GWL_STYLE, style);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Loads the DeviceBrowser buttons
        /// </summary>
        protected void LoadBrowserButtons()
        {            
			// No browser means no button, so SubButtonColor and ChangeControlsEnabledState have
			// nothing in the panel to act on.
			if (DeviceBrowser == null)
			{
				return;
			}
            Button newButton = new Button();

            {
                newButton.BackColor = mSubButtonColor;
				
                newButton.FlatStyle = FlatStyle.Standard;
                newButton.AutoSize = true;
                newButton.Dock = DockStyle.Top;
                newButton.TabStop = true;
                // The browser panel and tree take part in tab order; Enter or Space on the button
                // is routed to the same browse action as a click.
                newButton.TabIndex = 1;
                newButton.Click += Click_BrowserButton;
                newButton.KeyDown += KeyDown_BrowserButton;
                // The Tag keeps the browser that was current when the button was made, but clicks
                // fetch a fresh one through BrowseAndConnect.
                newButton.Tag = DeviceBrowser;

                newButton.Text = Resources.BrowseConnections;

                this.GUI_BrowserPanel.Controls.Add(newButton);
            }
        }

        private void KeyDown_BrowserButton(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Space:
                    Click_BrowserButton(sender, new EventArgs());
                    break;
            }           
        }

        /// <summary>
        /// Loads the Catalog tree
        /// </summary>
        protected void LoadCatalog()
        {
            try
            {           
                // Every load rebuilds the tree and image list from scratch, so reruns after
                // CatalogUpdated do not duplicate nodes.
                TreeView_Catalog.Nodes.Clear();

                // Magenta is the transparent colour, matching the background getThumb paints
                // around each thumbnail.
                TreeView_Catalog.ImageList = new ImageList
                {
                    TransparentColor = Color.Magenta,
                    ImageSize = new Size(32, 32)
                };

                // These two must stay at indices 0 and 1, because the expand, collapse and
                // category code sets those indices directly.
                TreeView_Catalog.ImageList.Images.Add(Resources.folder_closed);
                TreeView_Catalog.ImageList.Images.Add(Resources.folder_open);

                List<IDeviceCatalogItem> items = this.hostDeviceCatalogService.GetCatalogItems();

                Dictionary<string, TreeNode> catagoryNodes = new Dictionary<string, TreeNode>();

                foreach (IDeviceCatalogItem item in items)
                {
                    TreeNode categoryNode;

                    // A category seen before reuses its node; a new one is built level by level
                    // from the root.
                    if (catagoryNodes.ContainsKey(item.Category))
                    {
                        categoryNode = catagoryNodes[item.Category];
                    }
                    else
                    {
                        string[] splits = item.Category.Split(CategorySeparator);
                        TreeNodeCollection nodeCollection = TreeView_Catalog.Nodes;

                        for (int i = 0; i < splits.Length; i++)
                        {
                            if (i != 0)
                            {
                                // Each split is turned into its full prefix path. Example: "A/B/C"
                                // gives "A", "A/B", "A/B/C", and each is created or found under
                                // the previous level's nodes.
                                splits[i] = splits[i - 1] + CategorySeparator + splits[i];
                            }
                            
                            nodeCollection = CreateCategoryNode(splits[i], nodeCollection, catagoryNodes).Nodes;
                        }

                        // The last prefix equals the whole category, so its node is the one this
                        // loop just created or found.
                        categoryNode = catagoryNodes[item.Category];

                        if (categoryNode == null)
                        {
                            throw new Exception("Failed to create tree node.");
                        }
                    }

                    if (item.Image != null)
                    {
                        // Each item image is scaled to a 32x32 thumbnail and appended, so Count -
                        // 1 below points at it.
                        TreeView_Catalog.ImageList.Images.Add(getThumb(item.Image));
                    }
                    // An item without an image still uses index Count - 1, so it shows whatever
                    // image was appended last: the previous item's thumbnail, or folder_open if
                    // none was added.
                    TreeNode bottomTreeNode = new TreeNode()
                    {
                        Text = item.Name.Contains("LC20") ? item.Name + "(R)" : item.Name,
                        ImageIndex = TreeView_Catalog.ImageList.Images.Count - 1,
                        SelectedImageIndex = TreeView_Catalog.ImageList.Images.Count - 1,
                        Tag = item
                    };

                    IDeviceCatalogDependencyItem catalogDependencyItem =
                        item as IDeviceCatalogDependencyItem;
                    // Only the first dependency per key is kept; items that repeat a key are
                    // skipped instead of causing Add to throw.
                    if ((catalogDependencyItem != null) &&
                        !catalogItemDependency.ContainsKey(catalogDependencyItem.ItemDependencyKey))
                    {
                        catalogItemDependency.Add(
                            catalogDependencyItem.ItemDependencyKey,
                            catalogDependencyItem.BrowserItemDependency);
                    }

                    categoryNode.Nodes.Add(bottomTreeNode);
                }

                // Reached only if every item was added; on an exception the flag keeps its old
                // value.
                this.isCatalogLoaded = true;
            }
            catch (Exception exception)
            {
                // Any error is shown and logged, and the tree keeps whatever nodes were added
                // before the failure.
                System.Windows.Forms.MessageBox.Show(
                    this.TopLevelControl, "Error loading Catalog");
                Logger.ErrorFormat(
                    "Error loading Catalog", exception);
            }
        }

        private void ObjectCatalog_CatalogUpdated(Object sender, EventArgs e)
        {
            // The catalog-updated event may fire off the UI thread, so the reload is queued
            // through mainInvoker.
            mainInvoker.BeginThreadInvoke(LoadCatalog);
        }

        protected void AddOnlineNode(Response<CommConnection> response)
        {
            // A cancelled browse ends quietly. A failure shows the result header as both message
            // and caption. Only success continues.
            if (response.Result.IsCancel())
            {
                return;
            }
            if (!response.Result.IsSuccess())
            {
                System.Windows.Forms.MessageBox.Show(response.Result.Header, response.Result.Header,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return;
            }

            // Set up for the one, and only, successful connection.
            MRUItemsUtil.AddToRecentConnectionsList(
                response.Data.ConnectionPath);
            // The connection path is added to the recent list before the host service builds the
            // device from the connection data.
            AddOnlineNode2(response);
        }

        private void AddOnlineNode2(Response<CommConnection> response)
        {
            hostDeviceCatalogService.CreateFromCommResponse(
                response.Data);
        }
        #endregion

        /// <summary>
        /// Fits an image into a 32x32 tile keeping its aspect ratio. Landscape example: 64x32 gives
        /// ratio 2, width 32, height 32/2-2 = 14, offset (0, 9). Portrait example: 20x40 gives
        /// ratio 0.5, height 30, width 15, offset (8, 1).
        /// </summary>
        public System.Drawing.Image getThumb(System.Drawing.Image image)
        {
            int widthThumb, heightThumb;
            int imgWidth = image.Width;
            int imgHeight = image.Height;
            double ratio = (double)imgWidth / (double)imgHeight;

            if (image.Width >= image.Height)
            {
                // landscape orientation
                widthThumb = 32;
                heightThumb = (int)((double)widthThumb / ratio) - 2;
            }
            else
            {
                // portrait orientation
                heightThumb = 30;
                widthThumb = (int)((double)heightThumb * ratio);
            }

            // Offsets centre the scaled image in the tile; the Magenta left around it becomes
            // transparent in the tree's image list.
            int deltaX = (32 - widthThumb) / 2;
            int deltaY = (32 - heightThumb) / 2;

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            g.Clear(Color.Magenta);
            // Nearest-neighbour scaling keeps hard pixel edges and does not blend with the Magenta
            // background.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.DrawImage(image, new System.Drawing.Rectangle(deltaX, deltaY, widthThumb, heightThumb), new System.Drawing.Rectangle(0, 0, imgWidth, imgHeight), System.Drawing.GraphicsUnit.Pixel);
            return bmp;
        }

        #region Properties

        /// <summary>
        /// Gets Device Browser based on current Resource.
        /// </summary>
        private CommBrowser DeviceBrowser
        {
            // Asks DeviceBrowserUtil on each access. If that throws, the error is logged and the
            // last browser obtained is returned, which is null if none was ever obtained.
            get
            {
                try
                {
                    browser = DeviceBrowserUtil.GetDeviceBrowser();							
                }
                catch (Exception exception)
                {
                    Logger.ErrorFormat("Unable to get RSLinx Browser. Reason: {0}", exception.Message);
                }
                
                return browser;
            }
        }

        public bool IsCatalogLoaded
        {
            get { return this.isCatalogLoaded; }
        }

        /// <summary>
        /// Gets or sets the selection context.
        /// </summary>
        public IVsUserContext SelectionContext
        {
            get
            {
                return selectionContext;
            }
            set
            {
                selectionContext = value;
                // A new context gets the catalog F1 keyword only while the catalog section is
                // open; the online keyword is set only by Panel_Online_Click.
                if (this.Panel_Catalog.Open && selectionContext != null)
                {
                    selectionContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1, "keyword",
                        "ccw_device_toolbox_catalog");
                }
            }
        }

        #endregion

        #region Expose controls state
        public bool ToolBoxControlsEnabled
        {
            get
            {
                return this.mBControlsEnabled;
            }
            set
            {
                // Acts only on a real change, so setting the same value twice does not collapse
                // the tree again.
                if (value != mBControlsEnabled)
                {
                    ChangeControlsEnabledState(value);
                    mBControlsEnabled = value;
                }
            }
        }

        private void ChangeControlsEnabledState(bool enable)
        {
            if (enable)
            {
                TreeView_Catalog.Enabled = true;
                foreach (Control c in GUI_BrowserPanel.Controls)
                {
                    c.Enabled = true;
                }
            }
            else
            {
                // Disabling collapses the whole tree before disabling it and every control in the
                // browser panel; enabling turns them back on but does not re-expand any nodes.
                TreeView_Catalog.CollapseAll();
                TreeView_Catalog.Enabled = false;
                foreach (Control c in GUI_BrowserPanel.Controls)
                {
                    c.Enabled = false;
                }
            }
        }

        #endregion

        private void TreeView_Catalog_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // should select node for right click
            if (this.TreeView_Catalog.SelectedNode != e.Node)
            {
                // A right click does not select by default, so the node under the mouse is
                // selected first and later actions use the clicked node.
                this.TreeView_Catalog.SelectedNode = this.TreeView_Catalog.GetNodeAt(e.X, e.Y);
            }
        }

        private TreeNode CreateCategoryNode(
            string category, 
            TreeNodeCollection parentNodesCollection,
            Dictionary<string, TreeNode> catagoryNodes)
        {
            // Existing paths are reused, so shared prefixes such as "A" in "A/B" and "A/C" create
            // one folder.
            if (catagoryNodes.ContainsKey(category))
            {
                return catagoryNodes[category];
            }

            string[] categoryHierarchy = category.Split(CategorySeparator);
            // The node shows only the last path segment, while the dictionary key stays the full
            // path so equal names under different parents stay separate.
            string displayText = categoryHierarchy[categoryHierarchy.Length - 1];
            TreeNode categoryNode = new TreeNode() { Text = displayText, };

            // A node not yet in a tree is never expanded, so new category nodes get the
            // closed-folder image 0; BeforeExpand and BeforeCollapse switch it later.
            if (categoryNode.IsExpanded)
            {
                categoryNode.ImageIndex = 1;
                categoryNode.SelectedImageIndex = 1;
            }
            else
            {
                categoryNode.ImageIndex = 0;
                categoryNode.SelectedImageIndex = 0;
            }

            parentNodesCollection.Add(categoryNode);
            catagoryNodes.Add(category, categoryNode);

            return categoryNode;
        }
    }
}
