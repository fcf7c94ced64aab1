/*
 * Shows the diagrams of one device in a wizard window, with a device tree on the left, a diagram
 * viewer on the right and a loading panel over them. The constructor reads saved window and
 * splitter sizes, and OnLoad queues DoLoad, which either adds the device to the tree or starts
 * adding its diagram roots. Each DiagramsAdded event raises a counter and queues SelectDiagram on
 * the form's thread. Each InitializeFinished event lowers the counter and hides the panel when it
 * reaches zero. When hidden or closed, the form posts a message to the window passed to Show, and
 * on close it saves its sizes.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using ZenmeTro;
using DALMELIO.DrvAPI;
using My.Resources;
using RADrvWizardControls;
using ValnoZa;
using GalroLia;
using System.Configuration;

namespace DiagramWizard
{
    /// <summary>
    /// NOTE: Originally the copies of the diagrams drawn on the device where recycled at the end
    /// of the tool, but because of the implementing the GalroLia.ICOMCompatibleWizard
    /// interface, the WizardCanLaunch functionality defined on that interface meant that the
    /// copies of the diagrams had to each be made as they are requested, and therefore the
    /// diagram recycling could not occur.
    /// </summary>
    [
    ZenmeTro.WizardType(WizardTypes.Diagnostic),
    ZenmeTro.SupportedProtocols(ZenmeTro.ProtocolFlags.All),
    ZenmeTro.SupportedClientVersion("-2,-2,-2,-2"),
    ZenmeTro.SupportedClientLevels(ClientLevelFlags.All),
    ZenmeTro.WizardDescTip("DiagramWizard.Properties.Resources", typeof(DiagramForm)),
    ZenmeTro.SupportedPlatforms(ZenmeTro.PlatformFlags.WinPC),
    ComVisible(false)
    ]
    public partial class DiagramForm : RADrvAPIForm, GalroLia.ICOMCompatibleWizard
    {
        #region Event/Delagate Stuff
        /// <summary>
        /// PostMessage queues the message and returns at once, so the parent is notified without
        /// this form waiting on it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("USER32.dll")]
        static extern IntPtr PostMessage(IntPtr hWnd, int msg, int wp, int lp);

        /// <summary>
        /// Message ids in the WM_APP range, which Windows leaves for application-defined messages;
        /// the receiving window must use the same values.
        /// </summary>
        enum messages
        {
            WM_APP = 0x8000,
            WM_PARAMETERLISTCLOSED = WM_APP + 789,
            WM_DIAGRAMSCLOSED = WM_APP + 790
        }

        
        #endregion
        /// <summary>
        /// Captured on the thread that builds the form, so the loading panel is later hidden on
        /// that thread.
        /// </summary>
        ThreadInvoker m_mainInvoker;
        private string m_TitleSuffix = "";
        private string m_TitleBase = "";
        /// <summary>
        /// Counts DiagramsAdded events not yet matched by InitializeFinished, changed only through
        /// Interlocked; after two adds and two finishes it is back to 0 and the panel hides.
        /// </summary>
        private int m_AddedDiagrams;
        /// <summary>
        /// Stays zero until Show(IWin32Window) is called; OnVisibleChanged checks for zero before
        /// posting.
        /// </summary>
        private IntPtr m_parentHwnd = IntPtr.Zero;

        /// <summary>
        /// Simple accessor to provide a description for this wizard
        /// </summary>
        public string WizardDescription
        {
            [DebuggerStepThrough()]
            get
            {
                return My.Resources.Resources.WizardDescription;
            }
        }
        public string WizardToolTips
        {
            [DebuggerStepThrough()]
            get
            {
                return My.Resources.Resources.WizardToolTips;
            }
        }


        System.Windows.Forms.Control AsyncControl = new System.Windows.Forms.Control();
        int m_nActivePort;

        /// <summary>
        /// Takes no DeviceAccess and, unlike the public constructor, does not apply the sizes saved
        /// in the configuration file.
        /// </summary>
        private DiagramForm()
        {
            m_mainInvoker = ThreadInvoker.Current;

            this.InitializeComponent();

            // The designer title is kept separately so SetTitle can add a new suffix without
            // piling up old ones.
            m_TitleBase = Text;

            AsyncControl.CreateControl();
        }

        public DiagramForm( DeviceAccess da ):base(da)
        {
            m_mainInvoker = ThreadInvoker.Current;
            
            this.InitializeComponent();

            m_TitleBase = Text;

            // Runs after InitializeComponent so the split container exists when its splitter
            // distance is set.
            UpdateFormSizes();

            AsyncControl.CreateControl();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // User experience
            BeginInvoke(new ThreadStart(DoLoad));
        }

        /// <summary>
        /// DoEvents lets the loading panel paint before the tree or diagram work starts.
        /// </summary>
        private void DoLoad()
        {
            LoadingPanel.Visible = true;

            // make sure the display updates
            Application.DoEvents();
            if (!driveTreeView1.Nodes.Contains(DeviceAccessObj))
            { 
                driveTreeView1.Nodes.Add(DeviceAccessObj);
            }
            else
            {
                diagramSet1.DiagramRoots.BeginAdd(DeviceAccessObj);

                diagramViewer1.InitializeAll();

                SelectDiagram();
            }
        }

        /// <summary>
        /// Records the owner's handle so hide and close notifications go to that window.
        /// </summary>
        public void Show(IWin32Window window)
        {
            m_parentHwnd = window.Handle;

            base.Show(window);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            diagramSet1.SetUpdateParameters(Visible);

            // Posted each time the form is hidden after Show with an owner, so the owner can treat
            // the wizard like a modal dialog that has ended.
            if (m_parentHwnd != IntPtr.Zero && Visible == false)
            {
                // This allows us to simulate a common modal dialog.  
                PostMessage(m_parentHwnd, (int)messages.WM_DIAGRAMSCLOSED, 0, 0);
            }
        }

        /// <summary>
        /// This method is not a wizard interface method.  It is used to set the initially selected
        /// diagram in the viewer
        /// </summary>
        /// <param name="nPortNumber"></param>
        public void SetActivePort(int nPortNumber)
        {
            m_nActivePort = nPortNumber;
        }

        /// <summary>
        /// Setting it rebuilds the title at once: a base of "Diagrams" and a suffix of "Port 3"
        /// give "Diagrams - Port 3", and an empty suffix gives the base alone.
        /// </summary>
        public string TitleSuffix { get { return m_TitleSuffix; } set { m_TitleSuffix = value; SetTitle(); } }

        private void SetTitle()
        {
            string title = m_TitleBase;

            if (!string.IsNullOrEmpty(m_TitleSuffix))
            {
                title += " - " + m_TitleSuffix;
            }

            this.Text = title;
        }

        /// <summary>
        /// Set to false by CoCOMDiagramWizard when it creates the form and to true just before it
        /// closes it.
        /// </summary>
        public bool CanClose;
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Raised after close so diagram adding and viewer initialization still under way are
            // asked to stop.
            diagramSet1.CancelDiagramAdd = true;
            diagramViewer1.CancelInitialization = true;

            // Sizes are written before the parent is told the form has closed.
            UpdateConfigFileSizes();
            // Now lets reassure ourselves that we can unload this assembly from the calling thread.
            PostMessage(m_parentHwnd, (int)messages.WM_DIAGRAMSCLOSED, 0, 0);
            GC.Collect();
            GC.Collect();
        }
        
        ~DiagramForm()
        {
            // Only a form not yet disposed is disposed here.
            if (!this.IsDisposed)
            {
                Dispose(false);
            }
        }

        #region Configuration File calls
        /// <summary>
        /// A missing key or one whose value is not an unsigned number leaves the designer size in
        /// place; width and height are capped at 1000, so "1280" gives 1000.
        /// </summary>
        private void UpdateFormSizes()
        {
            //Used to set the size of the diagram viewer based on the configuration settings

            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);

            uint uValueOut;
            string sKey = "FormWidth";
            if (config.AppSettings.Settings[sKey] != null && uint.TryParse(config.AppSettings.Settings[sKey].Value, out uValueOut))
            {
                Width = Math.Min((int)uValueOut, 1000);
            }
            sKey = "FormHeight";
            if (config.AppSettings.Settings[sKey] != null && uint.TryParse(config.AppSettings.Settings[sKey].Value, out uValueOut))
            {
                Height = Math.Min((int)uValueOut, 1000);
            }
            // The splitter cap is the container width less Panel2MinSize and SplitterWidth; with
            // 800, 25 and 4 a saved 900 becomes 771.
            sKey = "SplitPanel1Width";
            if (config.AppSettings.Settings[sKey] != null && uint.TryParse(config.AppSettings.Settings[sKey].Value, out uValueOut))
            {
                // Kept within the split container's valid range, so the splitter stays inside the
                // window.
                splitContainer1.SplitterDistance = Math.Min((int)uValueOut, splitContainer1.Width - splitContainer1.Panel2MinSize - splitContainer1.SplitterWidth);
            }
        }

        /// <summary>
        /// Writes the keys that UpdateFormSizes reads, so the next form opens at the sizes this one
        /// closed with.
        /// </summary>
        private void UpdateConfigFileSizes()
        {
            //Used to update the configuration settings with the current form sizes

            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string sKey = "FormWidth";

            SaveSetting(config, sKey, Width.ToString());

            sKey = "FormHeight";
            SaveSetting(config, sKey, Height.ToString());

            sKey = "SplitPanel1Width";
            SaveSetting(config, sKey, splitContainer1.SplitterDistance.ToString());
     
            config.Save();

        }

        /// <summary>
        /// Adds the key when absent, otherwise overwrites its value.
        /// </summary>
        private void SaveSetting(Configuration config, string setting, string value)
        {
            if (config.AppSettings.Settings[setting] == null)
            {
                config.AppSettings.Settings.Add(new KeyValueConfigurationElement(setting, value));
            }
            else
            {
                config.AppSettings.Settings[setting].Value = value;
            }
        }
        #endregion

        public bool DiagramExists(int port)
        {
            return diagramSet1.DiagramExists(DeviceAccessObj, port);

        }

        #region ToolStrip Stuff
        private void zoomInToolStripButton_Click(object sender, EventArgs e)
        {
            diagramViewer1.ZoomIn();
            UpdateZoomButtons();
        }

        private void zoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            diagramViewer1.ZoomOut();
            UpdateZoomButtons();
        }

        /// <summary>
        /// Run after each zoom so each button is enabled only while the viewer reports it can zoom
        /// further that way.
        /// </summary>
        void UpdateZoomButtons()
        {
            zoomInToolStripButton.Enabled = diagramViewer1.CanZoomIn();
            zoomOutToolStripButton.Enabled = diagramViewer1.CanZoomOut();
        }

        #endregion

        /// <summary>
        /// The counter is raised even before the window handle exists, but SelectDiagram is only
        /// queued once it does.
        /// </summary>
        private void diagramSet1_DiagramsAdded(object sender, ZenmeTro.DiagramSetCollectionChange e)
        {
            Interlocked.Increment(ref m_AddedDiagrams);
            if (IsHandleCreated)
                this.BeginInvoke(new SelectDiagram_del(SelectDiagram));
        }
        delegate void SelectDiagram_del();
        private void SelectDiagram()
        {
            // Leaves the user's choice alone when a node with a diagram (Diagram of 0 or more) is
            // already selected; otherwise selects the node for the active port, with -1 as the
            // third DiagramID argument.
            if (driveTreeView1.SelectedNode == null || driveTreeView1.SelectedNode.TreeNodeID.Diagram < 0)
            {
                bool addedNew;
                driveTreeView1.SelectNode(new TreeNodeID(new DiagramID(DeviceAccessObj, m_nActivePort, -1)), out addedNew);
            }
        }

        private void diagramViewer1_InitializeFinished(object sender, EventArgs e)
        {
            // Only the finish that brings the counter back to zero hides the panel, on the
            // creating thread, with a three-minute TimeSpan passed to TryThreadInvoke.
            if (Interlocked.Decrement(ref m_AddedDiagrams) == 0)
            {
                // User experience
                m_mainInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), 
                    new ThreadStart(() =>
                        {
                            LoadingPanel.Visible = false;
                        }), null);
            }
        }

        #region ICOMCompatibleWizard Members

        /// <summary>
        /// A form can be launched only while it is undisposed and no dialog result has been set.
        /// </summary>
        public bool WizardCanLaunch
        {
            [DebuggerStepThrough()]
            get { return !IsDisposed && DialogResult == DialogResult.None;}
        }

        /// <summary>
        /// Both explicit interface members forward to the ShowDialog overloads of the form.
        /// </summary>
        DialogResult GalroLia.ICOMCompatibleWizard.ShowDialog()
        {
            return ShowDialog();
        }

        DialogResult GalroLia.ICOMCompatibleWizard.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }
        #endregion
    }
}
