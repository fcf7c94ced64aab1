/*
 * Hosts one WPF element inside a WinForms configuration page through a docked ElementHost, and
 * adjusts WinForms behaviour that does not reach the hosted element on its own: the background
 * color when the window position changes, Alt access keys, scroll offsets and resizing. The page's
 * config data is read from the data accessor or copied from the manager's defaults. Visibility,
 * online state and Rmd mode changes are passed on to whoever has assigned the public delegate
 * fields at the end of the class.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.Windows;
using System.Windows.Media;
using System.Drawing;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Class allows hosting user controls in a configuration page.
    /// as we have a single user control per container. We are forcing only one possible child at any one time
    /// </summary>
    public class WPFControlContainer : ConfigPageBase
    {
        public WPFControlContainer(IModuleConfigPageMgr mgr, Guid pageID, String pageName)
            : base(mgr)
        {
            // InitializeComponent runs before the IDs are stored, so the host exists before any
            // AddUserControl call can reach it.
            InitializeComponent();

            pageID_ = pageID;
            pageName_ = pageName;
        }

        public void AddUserControl(UIElement element)
        {
            // Setting Child replaces any element already hosted, which keeps the container at a
            // single child.
            this.elementHostWPFInfo.Child = element;
        }

        public void ClearControl()
        {
            this.elementHostWPFInfo.Child = null;
        }

        protected const int WM_WINDOWPOSCHANGING = 0x0046;
        protected override void WndProc(ref Message m)
        {
            // On each WM_WINDOWPOSCHANGING, and before the default handling, the hosted element's
            // background is reset to the WinForms ControlLightLight system color. The color is
            // copied channel by channel into a WPF color. A child that is not a UserControl is
            // left untouched.
            if (m.Msg == WM_WINDOWPOSCHANGING)
            {
                System.Drawing.Color newColor = System.Drawing.SystemColors.ControlLightLight;

                if (this.elementHostWPFInfo.Child != null)
                {
                    System.Windows.Controls.UserControl userControl = this.elementHostWPFInfo.Child as System.Windows.Controls.UserControl;

                    if (userControl != null)
                    {
                        userControl.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(newColor.A, newColor.R, newColor.G, newColor.B));
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// When Size of container changed, WPF user control need to relayout so that it can fit into the view correctly.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Outside the designer once the handle exists, or when called off the UI thread, the
            // base size handling is queued with BeginInvoke so it runs later on the UI thread.
            // Otherwise it runs at once.
            if ((DesignMode == false && IsHandleCreated == true) ||
                InvokeRequired == true)
            {
                BeginInvoke(new System.Action(() => UpdateSize(e)));
            }
            else
            {
                UpdateSize(e);
            }
        }

        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            // Alt plus a key from D0 through Z is offered to the hosted element's WPF access keys.
            // XOR clears the Alt bit, which is known to be set here. Any other modifier stays, so
            // Alt+Shift+S gives S|Shift, which lies above Z and goes to base handling.
            if ((keyData & Keys.Alt) == Keys.Alt)
            {
                Keys newKeyData = keyData ^ Keys.Alt;
                if (newKeyData >= Keys.D0 && newKeyData <= Keys.Z)
                {
                    // Example: for Alt+S, keyData.ToString() gives "S, Alt", and the part before
                    // the comma, "S", is the access key name passed to WPF.
                    string accessKey = keyData.ToString().Split(',')[0];
                    if (System.Windows.Input.AccessKeyManager.IsKeyRegistered(this.elementHostWPFInfo.Child, accessKey))
                    {
                        System.Windows.Input.AccessKeyManager.ProcessKey(this.elementHostWPFInfo.Child, accessKey, false);
                        // Returning true marks the key as handled, so the base command-key
                        // processing is skipped.
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref m, keyData);
        }

        private void UpdateSize(EventArgs e)
        {
            // This is the target of the deferred call in OnSizeChanged; the base handler does the
            // actual relayout.
            base.OnSizeChanged(e);
        }

        public override void Refresh()
        {
            // The host is refreshed before the container itself.
            this.elementHostWPFInfo.Refresh();
            base.Refresh();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            //workaround to avoid WPF elements being misplaced during scroll.
            //when a WPF control within a WindowsFormsHost and the main form is scrolled, its position needs manual adjusted.
            this.elementHostWPFInfo.AutoScrollOffset = this.AutoScrollPosition;

            // base.OnScroll raises Scroll, and that event's handler refreshes the host after the
            // offset above has been set.
            base.OnScroll(se);
        }

        public void VisibilityChanged(bool isVisible)
        {
            // Does nothing when no delegate has been assigned.
            VisibilityChangedEventArgs eventArgs = new VisibilityChangedEventArgs(isVisible);
            if (OnVisibilityChanged != null)
            {
                OnVisibilityChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Set once from AutoScaleFactor in InitializeComponent, after AutoScaleMode is set.
        /// Nothing else in this class changes it.
        /// </summary>
        public SizeF ContainerScaleFactor { get; set; }

        protected override void Dispose(bool isDisposing)
        {
            // The designer components are disposed only on an explicit dispose of a container that
            // is not already disposed.
            if (isDisposing && !IsDisposed)
            {
                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose(isDisposing);
        }

        protected override void InitializeConfigData(IConfigDataAccessor dataAccessor)
        {
            byte[] pageData = null;

            if (dataAccessor != null)
            {
                // The config item key is fixed. The stored value must be a byte array, or the cast
                // throws InvalidCastException.
                pageData = (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            }

            if (pageData != null)
            {
                // The array is cloned so configData_ never shares storage with the accessor's
                // array.
                configData_ = (byte[])pageData.Clone();
            }
            else
            {
                // Used when the accessor is null or holds no value for the key; the default array
                // is cloned as well.
                configData_ = (byte[])mgr_.DefaultConfigData.Clone();
            }
        }

        protected override Guid InitializePageID()
        {
            return Guid.Empty;
        }

        protected override string InitializedPageName()
        {
            return string.Empty;
        }

        private void WPFControlContainer_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            this.elementHostWPFInfo.Refresh();
        }

        public override void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
            // Forwards the online state change unchanged to the OnlineStatusChanged delegate, if
            // one is assigned.
            if (OnlineStatusChanged != null)
            {
                OnlineStatusChanged(this, e);
            }
        }

        public override void OnRmdModeChanged(RmdModeChangedEventArgs e)
        {
            // Forwards the mode change unchanged to the RmdModeChanged delegate, if one is
            // assigned.
            if (RmdModeChanged != null)
            {
                RmdModeChanged(this, e);
            }
        }

        protected override void UpdateCtrlEnableState(bool isOnline)
        {
        }

        #region Windows Forms Designer generated code

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single host for the WPF child. It is docked to fill the container, and every
        /// WPF-facing member works through it.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHostWPFInfo;

        /// <summary> Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            elementHostWPFInfo = new ElementHost();
            this.SuspendLayout();
            // 
            // elementHostWPFInfo
            // 
            this.elementHostWPFInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostWPFInfo.Location = new System.Drawing.Point(0, 0);
            this.elementHostWPFInfo.Name = "elementHostWPFInfo";
            this.elementHostWPFInfo.Size = new System.Drawing.Size(0, 0);
            this.elementHostWPFInfo.TabIndex = 0;
            this.elementHostWPFInfo.Text = "elementHost1";
            this.elementHostWPFInfo.Child = null;
            // 
            // WPFControlContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ContainerScaleFactor = this.AutoScaleFactor;
            this.Controls.Add(this.elementHostWPFInfo);
            this.Name = "WPFControlContainer";
            this.Size = new System.Drawing.Size(0, 0);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.WPFControlContainer_Scroll);
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// These are public delegate fields rather than events, so outside code may invoke them or
        /// overwrite them. Assigning with = drops any earlier subscribers.
        /// </summary>
        public System.EventHandler<VisibilityChangedEventArgs> OnVisibilityChanged;
        public System.EventHandler<OnlineStateChangeEventArgs> OnlineStatusChanged;
        public System.EventHandler<RmdModeChangedEventArgs> RmdModeChanged;
    }

    /// <summary>
    /// Carries the flag passed to WPFControlContainer.VisibilityChanged. The setter lets a receiver
    /// change it after construction.
    /// </summary>
    public class VisibilityChangedEventArgs : EventArgs
    {
        private bool isVisible;

        public VisibilityChangedEventArgs(bool isVisible)
        {
            this.isVisible = isVisible;
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }
    }
}
