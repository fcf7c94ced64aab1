/*
 * Hosts four settings editors (communication, settings, security, languages) stacked in one panel
 * and shows one of them at a time, switched by the toolbar buttons. The constructor builds the
 * editors, and the communication and settings editors receive the same ApplicationConfigService
 * field by reference. InitializeEditor must run before the control is useful. It sets the title,
 * fills the shared configuration from the bridge service, initializes every editor, then shows the
 * communication page. Edit-menu callbacks act only while the languages page is current. The help
 * and report buttons hand off to application-level services.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;


namespace JALROTIX.PVcSettingsPackage
{
    public class SettingsControl : UserControl
    {
        #region Members
        /// <summary>
        /// Null when the global bridge service is missing or does not implement this interface, so
        /// every use is guarded by a null check.
        /// </summary>
        private readonly global::PVcBridgePackage.Interfaces.IPVcSettingsManager m_Service = null;
        /// <summary>
        /// Not readonly because InitializeEditor passes it by ref to GetRuntimeProperties, which
        /// may assign a different instance to this field.
        /// </summary>
        private ApplicationConfigService m_AppConfigService = null;

        private readonly CommunicationEditor m_CommEditor;
        private readonly SettingsEditor m_SettingsEditor;
        private readonly SecurityEditor m_SecurityEditor;
        private readonly LanguagesEditor m_LanguagesEditor;

        /// <summary>
        /// UNKNOWN is only the starting value, and no button or call selects it.
        /// </summary>
        private enum SettingPageEnum
        {
            UNKNOWN = 0,
            COMMUNICATION = 1, 
            SETTING = 2,
            SECURITY = 3,
            LANGUAGES = 4
                   
        }
        /// <summary>
        /// Starts as UNKNOWN so the first ShowSettingPage call, whatever page it asks for, is not
        /// skipped by its "same page" early return.
        /// </summary>
        SettingPageEnum m_CurrentPage = SettingPageEnum.UNKNOWN;

        /// <summary>
        /// Stays true until the user clicks any of the four page buttons. While it is true,
        /// m_MainPanel_Layout keeps reapplying the scroll size.
        /// </summary>
        private bool m_IsFirstLoad = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_Title;
        private System.Windows.Forms.Panel m_MainPanel;
        private System.Windows.Forms.ToolStrip m_MainToolStrip;
        private System.Windows.Forms.ToolStripButton m_CommTSBtn;
        private System.Windows.Forms.ToolStripButton m_ScreenTSBtn;
        private System.Windows.Forms.ToolStripButton m_SecurityTSBtn;
        private System.Windows.Forms.ToolStripButton m_LangTSBtn;
        private System.Windows.Forms.ToolStripButton m_HelpTSBtn;
        private System.Windows.Forms.ToolStripButton m_ReportTSBtn;

        #endregion
         
        #region Construct/Destruct
        public SettingsControl()
        {
            InitializeComponent();

            // The "as" cast yields null instead of throwing when the service cannot be obtained.
            m_Service = Package.GetGlobalService(typeof(SPVcBridgeServices)) as global::PVcBridgePackage.Interfaces.IPVcSettingsManager;
            m_AppConfigService = new ApplicationConfigService();

            // The field itself is passed by ref, so both editors are built around the same
            // configuration object that InitializeEditor later fills.
            m_CommEditor = new CommunicationEditor(ref m_AppConfigService);
            m_SettingsEditor = new SettingsEditor(ref m_AppConfigService);
            m_SecurityEditor = new SecurityEditor();
            m_LanguagesEditor = new LanguagesEditor();

            // load images
            m_CommTSBtn.Image = Resources.communication;
            m_ScreenTSBtn.Image = Resources.screen;
            m_SecurityTSBtn.Image = Resources.security;
            m_LangTSBtn.Image = Resources.languages;
            m_HelpTSBtn.Image = Resources.help;
            m_ReportTSBtn.Image = Resources.report;

            // All four editors fill the same panel and overlap. ShowSettingPage decides which one
            // is seen by toggling Visible.
            m_MainPanel.Controls.Add(m_CommEditor);
            m_CommEditor.Dock = DockStyle.Fill;
            m_MainPanel.Controls.Add(m_SettingsEditor);
            m_SettingsEditor.Dock = DockStyle.Fill;
            m_MainPanel.Controls.Add(m_SecurityEditor);
            m_SecurityEditor.Dock = DockStyle.Fill;
            m_MainPanel.Controls.Add(m_LanguagesEditor);
            m_LanguagesEditor.Dock = DockStyle.Fill;

            // Couples two editors: a change in the settings editor makes the communication editor
            // refresh its USB/Ethernet controls.
            m_SettingsEditor.IsSetTerminalOnFirstLoadValueChanged += new EventHandler(m_SettingsEditor_IsSetTerminalOnFirstLoadValueChanged);

        }

        private void m_SettingsEditor_IsSetTerminalOnFirstLoadValueChanged(object sender, EventArgs e)
        {
            m_CommEditor.UpdateUSBEthernetSettingUI();
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public functions
         delegate void EnableWindowDelegate(bool bEnable);
        /// <summary>
        /// When called off the UI thread, it posts itself back with BeginInvoke and returns at
        /// once. Enabled therefore changes later, on the UI thread.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow), bEnable);
                return;
            }

            this.Enabled = bEnable;
        }
        
        /// <summary>
        /// Order matters: the title comes first, runtime properties are loaded next, then each
        /// editor is initialized from them, and only then is the first page shown.
        /// </summary>
        public void InitializeEditor()
        {
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != service)
            {
                ApplicationInfo info = null;
                service.GetCurrentApplicationInfo(out info);
                // Returns before loading properties, initializing editors or showing any page. If
                // the project service itself is null, the steps still run and only the title stays
                // unchanged.
                if (null == info)
                {
                    return;
                }

                m_Title.Text = info.PlatformDisplayName;
            }




            // show setting from the services
            if (null != m_Service)
            {
                // Must precede the editors' InitializeEditor calls so that they display the loaded
                // values rather than defaults.
                m_Service.GetRuntimeProperties(ref m_AppConfigService);
            }

       
            // The settings editor is initialized before the communication editor. Its change
            // event, wired in the constructor, may already ask the communication editor to
            // refresh.
            m_SettingsEditor.InitializeEditor();
            m_CommEditor.InitializeEditor();
            m_SecurityEditor.InitializeEditor();
            m_LanguagesEditor.InitializeEditor();

            // show communication page by default
            ShowSettingPage(SettingPageEnum.COMMUNICATION);
        }



        #endregion

        #region Private functions
        /// <summary>
        /// Shows the setting page defined by page
        /// </summary>
        void ShowSettingPage(SettingPageEnum page)
        {
            // nothing to do
            if (m_CurrentPage == page)
            {
                return;
            }
            // Layout is suspended while every editor is hidden and every page button unchecked,
            // then exactly one is shown and checked. A page outside the switch would leave all
            // hidden and AutoScrollMinSize unchanged.
            this.SuspendLayout();
            m_CommEditor.Visible = false;
            m_SettingsEditor.Visible = false;
            m_SecurityEditor.Visible = false;
            m_LanguagesEditor.Visible = false;

            // refresh the toggle button check states
            m_CommTSBtn.Checked = false;
            m_ScreenTSBtn.Checked = false;
            m_SecurityTSBtn.Checked = false;
            m_LangTSBtn.Checked = false;

            switch (page)
            {
                case SettingPageEnum.COMMUNICATION:
                    m_CommEditor.Visible = true;
                    m_CommTSBtn.Checked = true;
                    // Setting the scroll minimum to the editor's MinimumSize makes the panel show
                    // scrollbars when it is smaller than the editor instead of clipping it.
                    m_MainPanel.AutoScrollMinSize = m_CommEditor.MinimumSize;
                    break;

                case SettingPageEnum.SETTING:
                    m_SettingsEditor.Visible = true;
                    m_ScreenTSBtn.Checked = true;
                    m_MainPanel.AutoScrollMinSize = m_SettingsEditor.MinimumSize;
                    break;

                case SettingPageEnum.SECURITY:
                    m_SecurityEditor.Visible = true;
                    m_SecurityTSBtn.Checked = true;
                    m_MainPanel.AutoScrollMinSize = m_SecurityEditor.MinimumSize;
                    break;

                case SettingPageEnum.LANGUAGES:
                    m_LanguagesEditor.Visible = true;
                    m_LangTSBtn.Checked = true;
                    m_MainPanel.AutoScrollMinSize = m_LanguagesEditor.MinimumSize;
                    break;
            }
            // Recorded before the shell refresh, because CanCut, CanCopy and CanPaste read
            // m_CurrentPage when the shell re-queries command state.
            m_CurrentPage = page;
            this.ResumeLayout(true);
            IVsUIShell vsShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (null != vsShell)
            {
                // Asks the shell to refresh command status, so Edit-menu items follow the newly
                // shown page.
                vsShell.UpdateCommandUI(0);
            }
        }

        /// <summary>
        /// Builds the toolbar and panels, with sizes, text and layout applied from the control's
        /// resources. Images are set later, in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_Title = new System.Windows.Forms.Label();
            this.m_MainPanel = new System.Windows.Forms.Panel();
            this.m_MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_CommTSBtn = new System.Windows.Forms.ToolStripButton();
            this.m_ScreenTSBtn = new System.Windows.Forms.ToolStripButton();
            this.m_SecurityTSBtn = new System.Windows.Forms.ToolStripButton();
            this.m_LangTSBtn = new System.Windows.Forms.ToolStripButton();
            this.m_HelpTSBtn = new System.Windows.Forms.ToolStripButton();
            this.m_ReportTSBtn = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.m_MainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_Title);
            this.panel1.Controls.Add(this.m_MainPanel);
            this.panel1.Controls.Add(this.m_MainToolStrip);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_Title
            // 
            resources.ApplyResources(this.m_Title, "m_Title");
            this.m_Title.Name = "m_Title";
            // 
            // m_MainPanel
            // 
            resources.ApplyResources(this.m_MainPanel, "m_MainPanel");
            this.m_MainPanel.Name = "m_MainPanel";
            this.m_MainPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.m_MainPanel_Layout);
            // 
            // m_MainToolStrip
            // 
            resources.ApplyResources(this.m_MainToolStrip, "m_MainToolStrip");
            this.m_MainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CommTSBtn,
            this.m_ScreenTSBtn,
            this.m_SecurityTSBtn,
            this.m_LangTSBtn,
            this.m_HelpTSBtn,
            this.m_ReportTSBtn});
            this.m_MainToolStrip.Name = "m_MainToolStrip";
            this.m_MainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // m_CommTSBtn
            // 
            resources.ApplyResources(this.m_CommTSBtn, "m_CommTSBtn");
            this.m_CommTSBtn.AutoToolTip = false;
            this.m_CommTSBtn.Name = "m_CommTSBtn";
            this.m_CommTSBtn.Click += new System.EventHandler(this.m_CommTSBtn_Click);
            // 
            // m_ScreenTSBtn
            // 
            resources.ApplyResources(this.m_ScreenTSBtn, "m_ScreenTSBtn");
            this.m_ScreenTSBtn.AutoToolTip = false;
            this.m_ScreenTSBtn.Name = "m_ScreenTSBtn";
            this.m_ScreenTSBtn.Click += new System.EventHandler(this.m_ScreenTSBtn_Click);
            // 
            // m_SecurityTSBtn
            // 
            resources.ApplyResources(this.m_SecurityTSBtn, "m_SecurityTSBtn");
            this.m_SecurityTSBtn.AutoToolTip = false;
            this.m_SecurityTSBtn.Name = "m_SecurityTSBtn";
            this.m_SecurityTSBtn.Click += new System.EventHandler(this.m_SecurityTSBtn_Click);
            // 
            // m_LangTSBtn
            // 
            resources.ApplyResources(this.m_LangTSBtn, "m_LangTSBtn");
            this.m_LangTSBtn.AutoToolTip = false;
            this.m_LangTSBtn.Name = "m_LangTSBtn";
            this.m_LangTSBtn.Click += new System.EventHandler(this.m_LangTSBtn_Click);
            // 
            // m_HelpTSBtn
            // 
            this.m_HelpTSBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.m_HelpTSBtn, "m_HelpTSBtn");
            this.m_HelpTSBtn.AutoToolTip = false;
            this.m_HelpTSBtn.Name = "m_HelpTSBtn";
            this.m_HelpTSBtn.Click += new System.EventHandler(this.m_HelpTSBtn_Click);
            // 
            // m_ReportTSBtn
            // 
            this.m_ReportTSBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.m_ReportTSBtn, "m_ReportTSBtn");
            this.m_ReportTSBtn.AutoToolTip = false;
            this.m_ReportTSBtn.Name = "m_ReportTSBtn";
            this.m_ReportTSBtn.Click += new System.EventHandler(this.m_ReportTSBtn_Click);
            // 
            // SettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "SettingsControl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_MainToolStrip.ResumeLayout(false);
            this.m_MainToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region UI Control Events
        private void m_CommTSBtn_Click(object sender, EventArgs e)
        {
            // Clearing the flag stops the layout handler from overriding the scroll size that
            // ShowSettingPage sets from now on.
            m_IsFirstLoad = false;
            ShowSettingPage(SettingPageEnum.COMMUNICATION);
        }

        private void m_ScreenTSBtn_Click(object sender, EventArgs e)
        {
            m_IsFirstLoad = false;
            ShowSettingPage(SettingPageEnum.SETTING);
        }

        private void m_SecurityTSBtn_Click(object sender, EventArgs e)
        {
            m_IsFirstLoad = false;
            ShowSettingPage(SettingPageEnum.SECURITY);
        }

        private void m_LangTSBtn_Click(object sender, EventArgs e)
        {
            m_IsFirstLoad = false;            
            ShowSettingPage(SettingPageEnum.LANGUAGES);
        }


       

          private void m_HelpTSBtn_Click(object sender, EventArgs e)
        {
            // Opens help for the application and does not depend on the current page.
            PVcApplication.InvokeHelp();
        }

        private void m_ReportTSBtn_Click(object sender, EventArgs e)
        {
            // Does nothing when the project organization service is unavailable.
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != service)
            {
                service.GenerateApplicationReport();
            }
        }



        /// <summary>
        /// On every layout pass before the first button click, it reapplies the current editor's
        /// MinimumSize as the scroll minimum. This corrects the wrong scroll size seen on the first
        /// displayed page. With UNKNOWN it changes nothing.
        /// </summary>
        private void m_MainPanel_Layout(object sender, LayoutEventArgs e)
        {
            // this is a work around to solve the ugly setting page display issues. Because the scroll bar size is not correct for the first displayed control(depending on which control is suitable for the first display)
            if (m_IsFirstLoad == true)
            {
                switch (m_CurrentPage)
                {
                    case SettingPageEnum.COMMUNICATION:
                        m_MainPanel.AutoScrollMinSize = m_CommEditor.MinimumSize;
                        break;
                    case SettingPageEnum.SETTING:
                        m_MainPanel.AutoScrollMinSize = m_SettingsEditor.MinimumSize;
                        break;
                    case SettingPageEnum.SECURITY:
                        m_MainPanel.AutoScrollMinSize = m_SecurityEditor.MinimumSize;
                        break;
                    case SettingPageEnum.LANGUAGES:
                        m_MainPanel.AutoScrollMinSize = m_LanguagesEditor.MinimumSize;
                        break;
                    default:
                        break;
                }                
            }
        }
        #endregion

        /// <summary>
        ///  A method to get data sets
        /// </summary>
        public void GetCommDataSets(out System.Data.DataTable pvcCommSettingsDs,
                                    out System.Data.DataTable controllerSettingsDs,
                                    out string protocol,
                                    out string connection,
                                    ref ReportSettings pvcReportSettings,
                                    ref ReportSettings contReportSettings)
        {
            // Always reads from the communication editor, whichever page is currently shown.
            m_CommEditor.GetCommDataSets(out pvcCommSettingsDs,
                                         out controllerSettingsDs,
                                         out protocol,
                                         out connection,
                                         ref pvcReportSettings,
                                         ref contReportSettings);
        }



        //Callback methods to be plugged under "Edit" menu 
        public bool CanCut()
        {
            // False on any other page, even if the languages editor itself could cut. For example,
            // with the security page shown this returns false without asking the editor.
            return m_CurrentPage == SettingPageEnum.LANGUAGES && m_LanguagesEditor.CanCut();
        }


        public bool CanCopy()
        {
            // Same rule as CanCut: only the languages page can enable Copy.
            return m_CurrentPage == SettingPageEnum.LANGUAGES && m_LanguagesEditor.CanCopy();
        }


        public bool CanPaste()
        {
            // Same rule as CanCut: only the languages page can enable Paste.
            return m_CurrentPage == SettingPageEnum.LANGUAGES && m_LanguagesEditor.CanPaste();
        }


        public void Cut()
        {
            // Silently ignored on other pages, matching CanCut returning false there.
            if (m_CurrentPage == SettingPageEnum.LANGUAGES)
                m_LanguagesEditor.Cut();

        }



        public void Copy()
        {
            // Silently ignored unless the languages page is current.
            if (m_CurrentPage == SettingPageEnum.LANGUAGES)
                m_LanguagesEditor.Copy();

        }



        public void Paste()
        {
            // Silently ignored unless the languages page is current.
            if (m_CurrentPage == SettingPageEnum.LANGUAGES)
                m_LanguagesEditor.Paste();

        }




    }
}
