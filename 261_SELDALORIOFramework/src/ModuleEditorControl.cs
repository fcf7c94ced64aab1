/*
 * Hosts one module's configuration page inside a WinForms user control and relays editor-wide
 * events to it. The constructor that takes a module looks up the page through the module manager.
 * It docks that page, or a DefaultControl naming the module when no page or no UserControl is
 * found, into a single-cell table, and attaches to the page's manager through the
 * ModuleConfigPageMgr setter. Dirty and revision notifications from that manager become this
 * control's own ModuleConfigChanged and ModuleRevisionChanged events, while the IModuleEvent
 * methods pass host events down to the manager and then the page. ShowEditor swaps pages later,
 * and Dispose tears down the manager and raises EditorClosed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using log4net;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.RunModeDownload;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Holds at most one config page and one page manager at a time; UpdateModuleConfigPage
    /// replaces both together, and whenever the manager is non-null the page is too, which the
    /// event-forwarding methods rely on.
    /// </summary>
    public class ModuleEditorControl : UserControl, IModuleEditorContainer, IModuleEvent
    {
        private static readonly ILog logger_ = LogManager.GetLogger(typeof(DefaultControl));

        /// <summary>
        /// Mirrors the page manager's IsDirty as of its last IsDirtyChanged notification; stays
        /// false until one arrives.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Last online state read from the module manager; it starts false, so only a manager that
        /// is already online produces an initial change event.
        /// </summary>
        private bool isOnline;

        /// <summary>
        /// Page currently shown, or null when none was found; compared by reference so the same
        /// page is not rebuilt.
        /// </summary>
        private IConfigPage configPage_;

        /// <summary>
        /// DefaultControl created by this class when the page is missing or is not a UserControl;
        /// it is disposed before any new page is shown.
        /// </summary>
        private UserControl fallbackControl_;

        private IModuleConfigPageMgr configPageMgr;

        private IIOModuleManager ModuleMgr;

        /// <summary>
        /// Module given to the second constructor; stays null with the first constructor and is not
        /// changed by ShowEditor.
        /// </summary>
        private IIOModule editingModule;

        /// <summary>
        /// Builds an editor with no module and no page, so the initial online and RMD notifications
        /// below reach nothing until a page manager exists.
        /// </summary>
        public ModuleEditorControl(IIOModuleManager moduleManager)
        {
            InitializeComponent();

            isDirty = false;
            ModuleMgr = moduleManager;

            if (null == ModuleMgr)
            {
                logger_.ErrorFormat("ModuleEditorControl.ctor: null parameter(IIOModuleManager)");
                throw new System.ArgumentException("ModuleEditorControl.ctor: second parameter is invalid");
            }

            isOnline = false;
            UpdateOnlineStatusControl();
            UpdateRMDModeStatusControl();
        }

        /// <summary>
        /// Cretor of ModuleEditorControl
        /// 
        /// This is used to construct a editor for toplevel node
        /// </summary>
        /// <param name="module">module definition for the target node</param>
        /// <param name="moduleManager">Manager of IOModule instance</param>
        /// <param name="pageIdentifier">Identifier of general config page</param>
        public ModuleEditorControl(IIOModule module, IIOModuleManager moduleManager, Guid pageIdentifier)
        {
            InitializeComponent();

            isDirty = false;

            editingModule = module;

            if (null == editingModule)
            {
                logger_.ErrorFormat("ModuleEditorControl.ctor: Invalid IIOModule parameter, IIOModuleEx type expected");
                throw new System.ArgumentException("ModuleEditorControl.ctor: first parameter is invalid");
            }

            ModuleMgr = moduleManager;

            if (null == ModuleMgr)
            {
                logger_.ErrorFormat("ModuleEditorControl.ctor: null parameter(IIOModuleManager)");
                throw new System.ArgumentException("ModuleEditorControl.ctor: second parameter is invalid");
            }

            // The page is set up before the status updates below because OnIsOnlineChanged and
            // OnRmdModeChanged forward only when a page manager is attached; in the reverse order
            // the initial state would be dropped.
            UpdateModuleConfigPage(module, pageIdentifier);
            if (null != this.editingModule)
            {
                // The catalog name becomes the control text, which WindowTitle returns.
                this.Text = editingModule.CatalogName;
            }

            isOnline = false;
            UpdateOnlineStatusControl();
            UpdateRMDModeStatusControl();
        }

        private void UpdateModuleConfigPage(IIOModule module, Guid pageIdentifier)
        {
            if (null == ModuleMgr)
            {
                logger_.ErrorFormat("ModuleEditorControl.UpdateModuleConfigPage: null reference of IIOModuleManager");
                return;
            }

            // The lookup may return null, a new page, or the page already shown.
            IConfigPage newConfigPage = ModuleMgr.FindConfigPage(module, pageIdentifier);
            // No need to recreate the config page manager.
            if ((null != configPage_) && configPage_ == newConfigPage)
            {
                return;
            }

            UserControl configPageControl;

            // The old fallback is disposed whether or not the new page needs one, so at most one
            // DefaultControl exists at a time.
            if (null != fallbackControl_)
            {
                fallbackControl_.Dispose();
                fallbackControl_ = null;
            }

            if (null != configPage_)
            {
                // Only a page that is itself a UserControl is disposed here; its manager is
                // disposed by the ModuleConfigPageMgr setter below.
                UserControl oldControl = configPage_ as UserControl;
                if (null != oldControl)
                {
                    oldControl.Dispose();
                }
            }

            // With no page found, configPage_ and the page manager are cleared, so events are not
            // forwarded to the earlier page.
            if (null == newConfigPage)
            {
                configPage_ = null;
                // Going through the property setter detaches this control's handlers from the old
                // manager and disposes it.
                ModuleConfigPageMgr = null;
                configPageControl = fallbackControl_ = new DefaultControl(module.CatalogName);
            }
            else
            {
                configPage_ = newConfigPage;
                // Assigning the page's manager through the setter swaps event subscriptions; if
                // the page reports a null manager, forwarding stops even though the page is shown.
                ModuleConfigPageMgr = configPage_.ModulePageMgr;

                configPageControl = configPage_ as UserControl;

                if (null == configPageControl)
                {
                    // A page that is not a UserControl keeps its manager and event forwarding, but
                    // the DefaultControl is displayed in its place.
                    configPageControl = fallbackControl_ = new DefaultControl(module.CatalogName);
                }
            }

            // The chosen control fills the table's single cell.
            this.tlpModuleControl.Controls.Add(configPageControl);

            configPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        private void UpdateOnlineStatusControl()
        {
            // Raises only on a change from the cached value: with the cache false and the manager
            // online, isOnline becomes true and an event carrying true is forwarded, while a
            // second call with no change does nothing.
            if ((null != ModuleMgr) && (isOnline != ModuleMgr.IsOnline))
            {
                isOnline = ModuleMgr.IsOnline;
                OnlineStateChangeEventArgs oscea = new OnlineStateChangeEventArgs(ModuleMgr.IsOnline);
                OnIsOnlineChanged(oscea);
            }
        }

        private void UpdateRMDModeStatusControl()
        {
            // Unlike the online state, the current RMD mode is forwarded on every call without
            // comparing it to a previous value.
            RmdModeChangedEventArgs rmdArgs = new RmdModeChangedEventArgs(RmdFacade.GetRmdStatusQuerier().GetCurrentMode());
            OnRmdModeChanged(rmdArgs);
        }

        private void ModuleConfigPageMgr_DirtyFlagChanged(object sender, EventArgs e)
        {
            // Senders that are not page managers are ignored, leaving isDirty unchanged.
            IModuleConfigPageMgr moduleConfigPageMgr = sender as IModuleConfigPageMgr;
            if (null != moduleConfigPageMgr)
            {
                isDirty = moduleConfigPageMgr.IsDirty;

                // The event carries editingModule, which is null for an editor built by the first
                // constructor.
                ModuleConfigChangedEventArgs configChangeArg = new ModuleConfigChangedEventArgs(this.editingModule);
                OnModuleConfigChanged(configChangeArg);
            }
        }

        private void GeneralPage_ModuleRevisionChanged(object sender, ModuleSelectedEventArgs e)
        {
            ModuleSelectedEventArgs e2 = null;

            // A null argument or null module raises an exception instead of being passed on;
            // otherwise the same args go out unchanged.
            if (null != e && null != e.Module)
            {
                e2 = e;
            }
            else
            {
                throw new Exception("ModuleEditorControl.GeneralPage_ModuleRevisionChanged: null reference");
            }

            OnModuleRevisionChanged(e2);
        }

        public event EventHandler<ModuleConfigChangedEventArgs> ModuleConfigChanged;

        private void OnModuleConfigChanged(ModuleConfigChangedEventArgs e)
        {
            EventHandler<ModuleConfigChangedEventArgs> tempHandler = null;
            // Copying the delegate into a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            Interlocked.Exchange(ref tempHandler, ModuleConfigChanged);
            if (null != tempHandler)
            {
                tempHandler(this, e);
            }
        }

        public event EventHandler EditorClosed;

        private void OnEditorClosed()
        {
            EventHandler tempHandler = null;
            // Same copy-then-invoke pattern; raised from Dispose with a fresh empty EventArgs.
            Interlocked.Exchange(ref tempHandler, EditorClosed);
            if (null != tempHandler)
            {
                tempHandler(this, new System.EventArgs());
            }
        }

        public event EventHandler<ModuleSelectedEventArgs> ModuleRevisionChanged;

        private void OnModuleRevisionChanged(ModuleSelectedEventArgs e)
        {
            EventHandler<ModuleSelectedEventArgs> tempHandler = null;
            Interlocked.Exchange(ref tempHandler, ModuleRevisionChanged);
            if (null != tempHandler)
            {
                tempHandler(this, e);
            }
        }

        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
        }

        public bool IsOnline
        {
            get
            {
                return this.isOnline;
            }
        }

        public string WindowTitle
        {
            get
            {
                return this.Text;
            }
        }

        public IIOModule ModuleObj
        {
            get 
            {
                return this.editingModule;
            }
        }

        /// <summary>
        /// Called by Host to reuse this editor for a sub node
        /// </summary>
        /// <param name="module">The definition of the IO module for the sub node</param>
        /// <param name="pageID">The identifier of config page to be shown presented</param>
        public void ShowEditor(IIOModule module, Guid pageID)
        {
            // Only the page is replaced; editingModule and the window title keep their values from
            // construction, and passing the page already shown leaves everything as it is.
            UpdateModuleConfigPage(module, pageID);
        }

        public void ForceToClose()
        {
            // Disposes only the page manager; the field, its event subscriptions and the displayed
            // page stay in place.
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.Dispose();
            }
        }

        private void ModuleEditorControl_MouseEnter(object sender, EventArgs e)
        {
            UpdateHelpTopic();
        }

        private void UpdateHelpTopic()
        {
            if (null != configPage_)
            {
                string helpTopic = configPage_.GetHelpTopic();
                // An empty help topic leaves the current help keyword unchanged.
                if (helpTopic.Length > 0)
                {
                    CCWHelpContextProvider.Instance.SetKeyword(helpTopic);
                }
            }
        }

        public IIOModuleManager IOModuleManager
        {
            get { return ModuleMgr; }
        }

        public IModuleConfigPageMgr ModuleConfigPageMgr
        {
            get { return this.configPageMgr; }
            private set
            {
                // The equality check stops a repeat assignment of the same manager from disposing
                // the one in use.
                if (this.configPageMgr != value)
                {
                    // Detach event handler from old config page mgr
                    if (null != this.configPageMgr)
                    {
                        this.configPageMgr.IsDirtyChanged -= ModuleConfigPageMgr_DirtyFlagChanged;
                        this.configPageMgr.ModuleRevisionChanged -= GeneralPage_ModuleRevisionChanged;

                        // The outgoing manager is disposed as part of replacement, after its
                        // handlers are removed.
                        this.configPageMgr.Dispose();
                    }

                    this.configPageMgr = value;

                    // Attach event handler from new config page mgr
                    if (null != this.configPageMgr)
                    {
                        this.configPageMgr.IsDirtyChanged += ModuleConfigPageMgr_DirtyFlagChanged;
                        this.configPageMgr.ModuleRevisionChanged += GeneralPage_ModuleRevisionChanged;
                    }
                }
            }
        }

        public IIOModule GetEditingModuleType()
        {
            return this.editingModule;
        }


        /// <summary>
        /// Approach for module event subscription
        /// Hosting ModuleEditor will route the events to corresponding ModuleEditorControl
        /// ModuleEditorControl will then route it to ModulePageMgr and ConfigPage
        /// </summary>
        public void OnProjectOpen(System.EventArgs e)
        {
            // Each forwarding method checks only the manager; the page is non-null whenever the
            // manager is, since both come from the same lookup. The manager is notified before the
            // page.
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnProjectOpen(e);
                this.configPage_.OnProjectOpen(e);
            }
        }

        public void OnProjectClosed(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnProjectClosed(e);
                this.configPage_.OnProjectClosed(e);
            }
        }

        public void OnProjectImproted(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnProjectImproted(e);
                this.configPage_.OnProjectImproted(e);
            }
        }

        public void OnProjectExported(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnProjectExported(e);
                this.configPage_.OnProjectExported(e);
            }
        }

        public void OnBeforeDownload(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnBeforeDownload(e);
                this.configPage_.OnBeforeDownload(e);
            }
        }

        public void OnAfterDownload(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnAfterDownload(e);
                this.configPage_.OnAfterDownload(e);
            }
        }

        public void OnBeforeUpload(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnBeforeUpload(e);
                this.configPage_.OnBeforeUpload(e);
            }
        }

        public void OnAfterUpload(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnAfterUpload(e);
                this.configPage_.OnAfterUpload(e);
            }
        }

        public void OnStartBuild(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnStartBuild(e);
                this.configPage_.OnStartBuild(e);
            }
        }

        /// <summary>
        /// Also called by UpdateOnlineStatusControl when the module manager's online state differs
        /// from the cached one.
        /// </summary>
        public void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnIsOnlineChanged(e);
                this.configPage_.OnIsOnlineChanged(e);
            }
        }

        public void OnControllerStateChanged(ControllerStateChangedEventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnControllerStateChanged(e);
                this.configPage_.OnControllerStateChanged(e);
            }
        }

        public void OnConfigDataRefreshed(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnConfigDataRefreshed(e);
                this.configPage_.OnConfigDataRefreshed(e);
            }
        }

        public void OnCIPObjectDataChanged(System.EventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnCIPObjectDataChanged(e);
                this.configPage_.OnCIPObjectDataChanged(e);
            }
        }

        /// <summary>
        /// Also called by UpdateRMDModeStatusControl during construction with the mode current at
        /// that moment.
        /// </summary>
        public void OnRmdModeChanged(RmdModeChangedEventArgs e)
        {
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.OnRmdModeChanged(e);
                this.configPage_.OnRmdModeChanged(e);
            }
        }

        /// <summary>
        /// Cleaning up any outstanding resources
        /// </summary>
        /// <param name="disposing">True if the caller is Dispose call</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The page manager is disposed even when disposing is false, and EditorClosed is
            // raised before the base class disposes the control.
            if (null != ModuleConfigPageMgr)
            {
                ModuleConfigPageMgr.Dispose();
            }

            this.OnEditorClosed();
            
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Single-cell table that hosts either the config page or the DefaultControl.
        /// </summary>
        private TableLayoutPanel tlpModuleControl;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpModuleControl = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tlpModuleControl
            // 
            this.tlpModuleControl.AutoSize = true;
            this.tlpModuleControl.ColumnCount = 1;
            this.tlpModuleControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpModuleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpModuleControl.Location = new System.Drawing.Point(0, 0);
            this.tlpModuleControl.Name = "tlpModuleControl";
            this.tlpModuleControl.RowCount = 1;
            this.tlpModuleControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpModuleControl.Size = new System.Drawing.Size(577, 509);
            this.tlpModuleControl.TabIndex = 2;
            // 
            // ModuleEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpModuleControl);
            this.Name = "ModuleEditorControl";
            this.Size = new System.Drawing.Size(577, 509);
            this.MouseEnter += new System.EventHandler(this.ModuleEditorControl_MouseEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
