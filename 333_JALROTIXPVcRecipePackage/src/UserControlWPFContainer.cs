/*
 * Hosts the recipe editor in a WinForms user control. The three 2711R T-series platform types get
 * a WPF editor inside an ElementHost, and any other platform type gets a WinForms RecipeControl.
 * InitializeEditor runs at the end of InitializeComponent during construction and rebuilds the
 * child only when the application's platform type differs from the stored one; otherwise it just
 * reloads data. Language and tag-list events only set flags, and the refresh waits until a frame
 * showing the recipe tool window becomes active. Edit, refresh, save and close handlers switch on
 * the stored platform type to reach the matching child.
 */
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcRecipePackage.ViewModel;

namespace JALROTIX.PVcRecipePackage
{
    public class UserControlWPFContainer : UserControl, IVsSelectionEvents
    {
        #region bridge to WPF control

        /// <summary>
        /// Win32 message sent before a window's size, position or Z order changes; WndProc uses it
        /// to resync the WPF background colour.
        /// </summary>
        protected const int WM_WINDOWPOSCHANGING = 0x0046;

        /// <summary>
        /// Starts at UNKNOWN so the first InitializeEditor always builds a child editor.
        /// </summary>
        private PlatformTypeEnum CurrentPlatformType = PlatformTypeEnum.UNKNOWN;

        /// <summary>
        /// View model of the WPF child, assigned only in the WPF branch of
        /// CreateChildEditorControl, so it stays null on other platforms.
        /// </summary>
        RecipeViewModel _ViewModel;

        /// <summary>
        /// The switch statements pick between these two children using CurrentPlatformType, so the
        /// one they touch is the one created for that platform.
        /// </summary>
        public RecipeControl RecipeControlWinform { get; set; }
        public RecipeUserControl RecipeControlWpf { get; set; }
        #endregion

        /// <summary>
        /// Pending-refresh flags: event handlers set them and OnElementValueChanged consumes them
        /// when the recipe window becomes active.
        /// </summary>
        bool m_AppLanguageTextChanged;
        bool m_TagListChanged;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost wpfElementHost;

        public UserControlWPFContainer()
        {
            // InitializeComponent ends by calling InitializeEditor, so the child editor is built
            // before any of the subscriptions below exist.
            this.InitializeComponent();

            IVsMonitorSelection svc = Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (svc != null)
            {
                uint sel;
                // Registers this control for shell selection events; these drive the deferred
                // refresh in OnElementValueChanged.
                svc.AdviseSelectionEvents(this, out sel);
            }

            // Subscribe for application language text changed event
            var bridgeEventPublisher = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
            if (bridgeEventPublisher != null)
            {
                EventHandler<EventArgs> OnAppLanguageChange = new EventHandler<EventArgs>(this.OnAppLanguageTextChanged);
                // Both bridge subscriptions only set flags, so repeated language or tag changes
                // before activation cause a single refresh.
                bridgeEventPublisher.SubscribePVcLocaleManagerEvent<EventArgs>(PVcLocaleManagerEventType.AppLanguageTextChanged, OnAppLanguageChange);

                EventHandler<EventArgs> onTagListChange = new EventHandler<EventArgs>(this.OnTagListChanged);
                bridgeEventPublisher.SubscribePVcTagManagerEvent<EventArgs>(PVcTagManagerEventType.TagListChanged, onTagListChange);
            }

            // subscribe for the project org events
            var vcProjectOrg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (vcProjectOrg != null)
            {
                // Both the closed and the saved event end up calling CleanupDirtyGridData on
                // WinForms platforms and do nothing on WPF platforms.
                EventHandler<EventArgs> OnApplicationSaveFinished = new EventHandler<EventArgs>(this.OnApplicationClosed);
                EventHandler<EventArgs> OnApplicationSaved = new EventHandler<EventArgs>(this.OnApplicationSaved);
                vcProjectOrg.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, OnApplicationSaveFinished);
                vcProjectOrg.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationSaved, OnApplicationSaved);
            }
        }

        public void ClearIngredientList()
        {
            if (RecipeControlWpf != null)
                RecipeControlWpf.ClearIngredientList();
        }

        #region UI properties

        protected override void OnSizeChanged(EventArgs e)
        {
            // BeginInvoke needs a window handle, so in design mode or before the handle exists the
            // base resize runs at once; otherwise it is queued to the message loop.
            if (this.DesignMode == false && this.IsHandleCreated == true)
            {
                this.BeginInvoke(new Action(() => { this.UpdateSize(e); }));
            }
            else
            {
                this.UpdateSize(e);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        [System.Security.SecuritySafeCritical]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_WINDOWPOSCHANGING)
            {
                System.Drawing.Color c = System.Drawing.SystemColors.Control;
                if (this.wpfElementHost != null && this.wpfElementHost.Child != null)
                {
                    System.Windows.Controls.UserControl u = this.wpfElementHost.Child as System.Windows.Controls.UserControl;
                    if (u != null)
                    {
                        // Copies the current WinForms system Control colour, channel by channel,
                        // into a WPF brush on each position change, so the WPF child matches the
                        // surrounding window.
                        u.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
                    }
                }
            }
            base.WndProc(ref m);
        }

        private void UpdateSize(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        public void EnableWindow(bool flag)
        {
        }

        #endregion

        private PlatformTypeEnum GetCurrentPlatformType()
        {
            // Stays UNKNOWN when the project organizer service is unavailable.
            PlatformTypeEnum retPlatType = PlatformTypeEnum.UNKNOWN;

            IPVcPrjOrgService vcProjectOrg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (vcProjectOrg == null)
                return retPlatType;

            JALROTIX.CommonLibrary.Runtime.ApplicationManager.PVcApplication vcApp =
                vcProjectOrg.GetCurrentApplicationInfo();

            // Assumes the organizer returns application info with a non-null Platform.
            retPlatType = vcApp.Platform.PlatformType;
            return retPlatType;
        }

        private Control CreateChildEditorControl()
        {
            Control c = null;
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    RecipeControlWpf = new RecipeUserControl();
                    _ViewModel = new RecipeViewModel();
                    // Reading Handle creates this control's window handle if it does not exist
                    // yet; the view model keeps it as its owner window.
                    _ViewModel.OwnerHandle = this.Handle;
                    RecipeControlWpf.DataContext = _ViewModel;
                    wpfElementHost = new System.Windows.Forms.Integration.ElementHost();
                    wpfElementHost.Child = RecipeControlWpf;
                    c = wpfElementHost;
                    break;

                // The other terminals (2711C)
                default:
                    // Every other platform value, including UNKNOWN after a change away from a
                    // T-series type, gets the WinForms editor.
                    RecipeControlWinform = new RecipeControl();
                    this.AutoSize = true;
                    RecipeControlWinform.InitializeEditor();
                    c = RecipeControlWinform;
                    break;
            }
            return c;
        }

        public void InitializeEditor()
        {
            PlatformTypeEnum currentPlatformType = GetCurrentPlatformType();
            // Example: the first call with platform T7T differs from UNKNOWN, so it builds the WPF
            // child; a later call still on T7T only reloads runtime data. If the service is
            // missing, UNKNOWN equals the start value, so no child is built.
            if (CurrentPlatformType == currentPlatformType)
            {
                InitializeViewModel();
                return;
            }

            CurrentPlatformType = currentPlatformType;

            Control control = CreateChildEditorControl();

            // Removes the previous child from the control collection before the new one is added;
            // Controls.Clear does not dispose the removed control.
            this.Controls.Clear();
            this.SuspendLayout();

            // 
            // RecipeEditorControl
            // 
            control.Location = new System.Drawing.Point(0, 0);
            control.Name = "RecipeEditorControl";
            control.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            // Dock Fill makes the child fill the container inside its padding, so the Location and
            // Size above are only starting values.
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            control.Size = new System.Drawing.Size(361, 307);
            control.TabIndex = 0;
            control.Text = "RecipeEditorControl";
            // 
            // RecipeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(control);
            this.Name = "RecipeEditorControl";
            this.ResumeLayout(false);
        }

        public void InitializeViewModel()
        {
            // Reloads data into the existing child without rebuilding it; does nothing when
            // neither child was created.
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    if (_ViewModel != null)
                        _ViewModel.LoadRuntimeData();
                    break;

                default:
                    if (RecipeControlWinform != null)
                        RecipeControlWinform.InitializeEditor();
                    break;
            }

        }

        public void InvalidateText(bool refresh)
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    if( _ViewModel != null)
                        _ViewModel.RefreshText();
                    break;
                default:
                    // Unlike the WPF branch, this one requires the WinForms child to exist.
                    RecipeControlWinform.InvalidateText(true);
                    break;
            }
           
        }

        public void Copy()
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    var viewModel = RecipeControlWpf.DataContext as RecipeViewModel;

                    break;
                default:
                    RecipeControlWinform.Copy();
                    break;
            }
        }

        public void Cut()
        {
        }

        public void Paste()
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    var viewModel = RecipeControlWpf.DataContext as RecipeViewModel;
                    break;
                default:
                    RecipeControlWinform.Paste();
                    break;
            }
        }

        public void Delete()
        {
        }

        public void SelectAll()
        {
        }


        public bool CanCopy()
        {
            return true;
        }

        public bool CanCut()
        {
            return true;
        }

        public bool CanPaste()
        {
            return true;
        }

        public bool CanDelete()
        {
            return true;
        }

        public bool CanSelectAll()
        {
            return true;
        }

        private void OnAppLanguageTextChanged(object sender, EventArgs args)
        {
            m_AppLanguageTextChanged = true;
        }

        private void OnTagListChanged(object sender, EventArgs args)
        {
            m_TagListChanged = true;
        }

        private void OnApplicationClosed(object sender, EventArgs args)
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    break;
                default:
                    // Requires the WinForms child; on WPF platforms closing the application leaves
                    // the editor untouched.
                    RecipeControlWinform.CleanupDirtyGridData();
                    break;
            }
        }

        private void OnApplicationSaved(object sender, EventArgs args)
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    break;
       
                default:
                    RecipeControlWinform.CleanupDirtyGridData();
                      break;
            }
        }

        private void RefreshText()
        {
            // Reached only from OnElementValueChanged when the language flag is set.
            this.InvalidateText(true);
        }

        private void RefreshTagCollection()
        {
            switch (CurrentPlatformType)
            {
                case PlatformTypeEnum.PVc_2711R_T4T:
                case PlatformTypeEnum.PVc_2711R_T7T:
                case PlatformTypeEnum.PVc_2711R_T10T:
                    // Reloads tag names into whichever child matches the platform, skipping a
                    // child that was never created.
                    if (_ViewModel != null)
                        _ViewModel.RefreshRecipesTagList();
                    break;
                default:
                    if (RecipeControlWinform != null)
                        RecipeControlWinform.RefreshTagName();
                    break;
            }
        }

        #region IVsSelectionEvents Members

        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            // Only window-frame and document-frame changes matter; all other selection elements
            // return S_OK immediately.
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame
                || elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame)
            {
                IVsWindowFrame oldWindowFrame = varValueOld as IVsWindowFrame;
                IVsWindowFrame newWindowFrame = varValueNew as IVsWindowFrame;

                // We only need to check the newly selected window frame
                if (newWindowFrame != null)
                {
                    object currentFrame;
                    // The frame's DocView tells whether the newly active frame is the recipe tool
                    // window; only then do pending refreshes run.
                    int hr = newWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out currentFrame);
                    if (!ErrorHandler.Failed(hr))
                    {
                        RecipeToolWindow _window = currentFrame as RecipeToolWindow;
                        if (_window != null)
                        {
                            if (m_AppLanguageTextChanged == true)
                            {
                                this.RefreshText();
                                // Each flag is cleared only after its refresh returns, so a
                                // refresh that throws stays pending for the next activation.
                                m_AppLanguageTextChanged = false;
                            }

                            if (m_TagListChanged == true)
                            {
                                this.RefreshTagCollection();
                                m_TagListChanged = false;
                            }
                        }
                    }
                }
            }

            return VSConstants.S_OK;
        }

        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTORVODEXOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTORVODEXNew, ISelectionContainer pSCNew)
        {
            return VSConstants.S_OK;
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Only the designer component container is disposed here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlWPFContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "UserControlWPFContainer";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(793, 614);
            this.ResumeLayout(false);
            InitializeEditor();
        }

        #endregion

    }

}
