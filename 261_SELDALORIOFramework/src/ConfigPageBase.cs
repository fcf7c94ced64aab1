/*
 * Provides the abstract WinForms base for module configuration pages: it binds a page to its
 * IModuleConfigPageMgr, exposes the page's config bytes, ID, name and help topic, and tracks
 * whether the page has unsaved edits. The constructor that takes a manager checks the manager and
 * its data accessor, then calls the abstract initializers for config data, page ID and page name,
 * then sets the help topic from the manager. Derived pages report each edit through an
 * OnIsDirtyChanged overload, which raises IsDirtyChanged and sets IsDirty unless
 * suspendIsDirtyChangedEvent is set. Online and Rmd notifications, and OnLoad, all go through
 * UpdateCtrlEnableState, which disables editable child controls while the controller is online or
 * IsInRmd reports true.
 */
using System;
using System.Windows.Forms;
using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using log4net;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// The base class for all config pages.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.ComponentModel.Designer("System.Windows.Forms.Design.ControlDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.DesignerCategory(@"UserControl")]
    [System.ComponentModel.Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.ComponentModel.Design.IRootDesigner))]
    [System.ComponentModel.DefaultEvent("Load")]
    public abstract class ConfigPageBase : UserControl, IConfigPage, IModuleEvent
    {
        private static readonly ILog logger_ = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected IModuleConfigPageMgr mgr_;
        protected byte[] configData_;
        protected Guid pageID_;
        protected bool isDirty_;
        protected string pageName_;
        /// <summary>
        /// When true, the OnIsDirtyChanged overloads neither raise the event nor set isDirty_, so
        /// derived pages can set it while filling controls from config data.
        /// </summary>
        protected bool suspendIsDirtyChangedEvent;
        protected string helpTopic_;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Runs inside the base constructor, before any derived constructor body, so overrides can
        /// rely only on the accessor passed in and not on state that the derived constructor sets.
        /// </summary>
        protected abstract void InitializeConfigData(IConfigDataAccessor dataAccessor);

        protected abstract Guid InitializePageID();

        protected abstract string InitializedPageName();

        /// <summary>
        /// Leaves mgr_ null, skips InitializeConfigData so configData_ stays null, and leaves
        /// helpTopic_ null.
        /// </summary>
        public ConfigPageBase()
        {
            InitializeComponent();
            ModulePageMgr = null;
            this.pageID_ = this.InitializePageID();
            this.pageName_ = this.InitializedPageName();
            suspendIsDirtyChangedEvent = false;
            InitializedHelpTopic();
        }

        public ConfigPageBase(IModuleConfigPageMgr mgr)
        {
            InitializeComponent();
            ModulePageMgr = mgr;
            // Fails before any initializer runs, so InitializeConfigData never receives a null
            // accessor.
            if (ModulePageMgr == null || ModulePageMgr.DataAccessor == null)
            {
                string msg = "null reference for pageMgr or data aceessor.";
                logger_.Error(msg);
                throw new Exception(msg);
            }

            InitializeConfigData(mgr.DataAccessor);
            this.pageID_ = this.InitializePageID();
            this.pageName_ = this.InitializedPageName();
            suspendIsDirtyChangedEvent = false;
            InitializedHelpTopic();
        }

        /// <summary>
        /// Returns the current helpTopic_ unchanged when no manager is set.
        /// </summary>
        protected virtual string InitializedHelpTopic()
        {
            if (mgr_ != null)
            {
                helpTopic_ = mgr_.HelpFileName;
            }
            return helpTopic_;
        }

        #region IsDirtyChanged

        public event EventHandler<PageConfigChangedEventArgs> IsDirtyChanged;

        /// <summary>
        /// The event is raised before isDirty_ becomes true, so a handler that reads IsDirty still
        /// sees the previous value; dataValue must not be null because its runtime type is read.
        /// </summary>
        protected void OnIsDirtyChanged(int byteOffset, object dataValue, string name)
        {
            if (suspendIsDirtyChangedEvent) return;

            // Exchanging the field with itself only reads a snapshot of the delegate into a local
            // before it is tested and invoked.
            var handler = System.Threading.Interlocked.Exchange(ref IsDirtyChanged, IsDirtyChanged);
            if (handler != null)
            {
                handler(this, new PageConfigChangedEventArgs(dataValue.GetType(), byteOffset, dataValue, name));
            }
            isDirty_ = true;
        }

        /// <summary>
        /// Same as the named overload, but passes a fixed constant string in place of a
        /// caller-supplied name.
        /// </summary>
        protected void OnIsDirtyChanged(int byteOffset, object dataValue)
        {
            if (suspendIsDirtyChangedEvent) return;

            var handler = System.Threading.Interlocked.Exchange(ref IsDirtyChanged, IsDirtyChanged);
            if (handler != null)
            {
                handler(this, new PageConfigChangedEventArgs(dataValue.GetType(), byteOffset, dataValue, "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED"));
            }
            isDirty_ = true;
        }

        /// <summary>
        /// Typed variant that also carries a mask, for changes that touch only some bits of the
        /// value at byteOffset.
        /// </summary>
        protected void OnIsDirtyChanged<T>(int byteOffset, T mask, T dataValue, string name) where T : struct
        {
            if (suspendIsDirtyChangedEvent) return;

            var handler = System.Threading.Interlocked.Exchange(ref IsDirtyChanged, IsDirtyChanged);
            if (handler != null)
            {
                handler(this, new PageConfigChangedEventArgs<T>(byteOffset, mask, dataValue, name));
            }
            isDirty_ = true;
        }

        /// <summary>
        /// Same as the typed overload, but with the same fixed constant name used by the untyped
        /// overload without a name.
        /// </summary>
        protected void OnIsDirtyChanged<T>(int byteOffset, T mask, T dataValue) where T : struct
        {
            if (suspendIsDirtyChangedEvent) return;

            var handler = System.Threading.Interlocked.Exchange(ref IsDirtyChanged, IsDirtyChanged);
            if (handler != null)
            {
                handler(this, new PageConfigChangedEventArgs<T>(byteOffset, mask, dataValue, "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED"));
            }
            isDirty_ = true;
        }

        #endregion

        #region Manager Event Handlers

        protected virtual void ModulePageMgr_ConfigDataRefreshed(object sender, EventArgs e)
        {
        }

        protected virtual void ModulePageMgr_ControllerStateChanged(object sender, EventArgs e)
        {
        }

        protected virtual void ModulePageMgr_OnlineStateChanged(object sender, EventArgs e)
        {
        }

        protected virtual void ModulePageMgr_StartBuild(object sender, EventArgs e)
        {
        }

        #endregion

        #region IConfigPage

        /// <summary>
        /// The setter is private, so the manager can be set only in a constructor.
        /// </summary>
        public IModuleConfigPageMgr ModulePageMgr
        {
            get { return mgr_; }
            private set { mgr_ = value; }
        }

        public UInt16 ConfigDataOffset
        {
            get;
            protected set;
        }

        public byte[] ConfigData
        {
            get
            {
                return configData_;
            }
        }

        public Guid PageID
        {
            get { return this.pageID_; }
        }

        public string PageName
        {
            get { return this.pageName_; }
        }

        public string GetHelpTopic()
        {
            return helpTopic_;
        }

        public bool IsDirty
        {
            get { return this.isDirty_; }
            protected set { this.isDirty_ = value; }
        }

        /// <summary>
        /// Always permits closing, whatever the IsDirty state.
        /// </summary>
        public bool CanClose()
        {
            return true;
        }

        #endregion



        #region IModuleEvent

        public virtual void OnProjectOpen(EventArgs e)
        {
        }

        public virtual void OnProjectClosed(EventArgs e)
        {
        }

        public virtual void OnProjectImproted(EventArgs e)
        {
        }

        public virtual void OnProjectExported(EventArgs e)
        {
        }

        public virtual void OnBeforeDownload(EventArgs e)
        {
        }

        public virtual void OnAfterDownload(EventArgs e)
        {
        }

        public virtual void OnBeforeUpload(EventArgs e)
        {
        }

        public virtual void OnAfterUpload(EventArgs e)
        {
        }

        public virtual void OnStartBuild(EventArgs e)
        {
        }

        /// <summary>
        /// A null argument leaves the enable state unchanged; Rmd mode still locks the controls
        /// when the new state is offline.
        /// </summary>
        public virtual void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            UpdateCtrlEnableState(e.IsOnline || RunModeDownload.RmdFacade.GetRmdStatusQuerier().IsInRmd());
        }

        /// <summary>
        /// Ignores the event arguments and queries both the online and the Rmd state again from the
        /// facade.
        /// </summary>
        public virtual void OnRmdModeChanged(RmdModeChangedEventArgs e)
        {
            UpdateCtrlEnableState(RunModeDownload.RmdFacade.GetRmdStatusQuerier().IsOnline() || RunModeDownload.RmdFacade.GetRmdStatusQuerier().IsInRmd());
        }

        /// <summary>
        /// The flag is inverted: for example, an online value of true makes enable false, so the
        /// editable controls are disabled.
        /// </summary>
        protected virtual void UpdateCtrlEnableState(bool isOnline)
        {
            ChangeCtrlEnableState(this, !isOnline);
        }

        /// <summary>
        /// Walks the whole control tree depth-first, handling each child's descendants before the
        /// child itself.
        /// </summary>
        protected void ChangeCtrlEnableState(Control parent, bool enable)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.Controls.Count > 0)
                {
                    ChangeCtrlEnableState(c, enable);
                }
                // Labels, scroll bars and table layout panels stay enabled in every state, so text
                // stays readable and scrolled content stays reachable while the input controls are
                // locked.
                if (c is Label || c is ScrollBar || c is System.Windows.Forms.TableLayoutPanel) {
                   c.Enabled=true;
                }
                else {
                   c.Enabled = enable;
                }
            }
        }

        public virtual void OnControllerStateChanged(ControllerStateChangedEventArgs e)
        {
        }

        public virtual void OnConfigDataRefreshed(EventArgs e)
        {
        }

        #endregion

        public virtual void OnCIPObjectDataChanged(EventArgs e)
        {

        }

        /// <summary>
        /// Hovering over the page makes its help topic the current keyword for context help.
        /// </summary>
        private void ConfigPageBase_MouseEnter(object sender, EventArgs e)
        {
            CCWHelpContextProvider.Instance.SetKeyword(helpTopic_);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies the lock state when the page first loads, because online or Rmd changes that
            // happened earlier produced no call on this page.
            UpdateCtrlEnableState(mgr_.IsOnline || RunModeDownload.RmdFacade.GetRmdStatusQuerier().IsInRmd());
        }

        protected override void Dispose(bool disposing)
        {
            // Drops all IsDirtyChanged subscribers only when a manager is attached.
            if (disposing && (this.ModulePageMgr != null))
            {
                this.IsDirtyChanged = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ConfigPageBase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigPageBase";
            this.MouseEnter += new EventHandler(this.ConfigPageBase_MouseEnter);
            this.ResumeLayout(false);

        }
    }
}
