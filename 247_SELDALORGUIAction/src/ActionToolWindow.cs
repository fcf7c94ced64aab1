namespace SELDALOR.GUI.Action
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using LORLEVEX.Utilities;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    /// <para>
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </para>
    /// </summary>
    [Guid("c4c3bd91-043f-4e49-a853-2866e7c4b95b")]
    public class ActionToolWindow : ToolWindowPane
    {
        private ActionWindowEventHandler m_actionWindowEventHandler;
        private UserControl m_baseControl;
        private string m_oldValue;

        /// <summary>
        /// The shell embeds this wrapper control, which stays the same while the hosted control is
        /// swapped in.
        /// </summary>
        public override IWin32Window Window => m_baseControl;

        internal UserControl ActionUserControl { get; private set; }

        private string m_strDeviceName = string.Empty;

        /// <summary>
        /// Initialize the tool window: Create an instance of the user control.        
        /// Initialize the ToolWindowPane.
        /// </summary>
        public ActionToolWindow() : base(null)
        {
            this.Caption = SELDALOR.GUI.Action.Resources.ToolWindowTitle;

            m_strDeviceName = string.Empty;
            m_baseControl = new UserControl();
            // No autoscaling on the wrapper, so restored pixel sizes are applied as stored.
            m_baseControl.AutoScaleMode = AutoScaleMode.None;
            // The handler is created here but attached to the frame only in SetupToolWindow, when
            // Frame exists.
            m_actionWindowEventHandler = new ActionWindowEventHandler(this);
        }

        public void SetupToolWindow(Type typeOfUserControl)
        {
            // A null type leaves the window empty, and the layout callbacks are not registered.
            if (typeOfUserControl == null)
                return;
            // The type needs a public parameterless constructor and must derive from UserControl,
            // otherwise the cast throws.
            this.ActionUserControl = (UserControl)Activator.CreateInstance(typeOfUserControl);
            m_baseControl.Controls.Add(this.ActionUserControl);
            m_baseControl.BackColor = Color.White;
            m_baseControl.Dock = DockStyle.Fill;
            this.ActionUserControl.BackColor = Color.White;
            this.ActionUserControl.Dock = DockStyle.Fill;
            ((IVsWindowFrame)Frame).SetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, m_actionWindowEventHandler);
        }

        private void ActionToolWindow_OnHelpContextChanged(object sender, EventArgs e)
        {
        }

        public void UpdateCurrentModule()
        {
            // The caption is only updated once a control is hosted.
            if (this.ActionUserControl == null)
                return;
            // Update the window titlebar
            if (m_strDeviceName.Length > 0)
            {
                this.Caption = SELDALOR.GUI.Action.Resources.ToolWindowTitle + " - " + m_strDeviceName;
            }
        }

        /// <summary>
        /// Set the name of the device that we are displaying
        /// </summary>
        /// <param name="newDeviceName"></param>
        public void SetDeviceName(string newDeviceName)
        {
            Guard.ArgumentNotNull(newDeviceName, "newDeviceName");
            m_strDeviceName = newDeviceName;
            // Update the window titlebar
            if (m_strDeviceName.Length > 0)
            {
                this.Caption = SELDALOR.GUI.Action.Resources.ToolWindowTitle + " - " + m_strDeviceName;
            }
        }

        /// <summary>
        /// Sets the help topic code to use with the toolwindow.
        /// </summary>
        /// <param name="helpTopic">Help topic code.</param>
        private void SetUserContext(string helpTopic)
        {
            if (helpTopic == null)
            {
                return;
            }

            object data;
            HandleCOMerror(((IVsWindowFrame)this.Frame).GetProperty((int)__VSFPROPID.VSFPROPID_UserContext, out data));

            IVsUserContext highPriorityContext = (IVsUserContext)data;
            // The previous keyword is removed first so F1 lookup uses only the newest topic.
            if (null != m_oldValue)
            {
                HandleCOMerror(highPriorityContext.RemoveAttributeIncludeChildren("keyword", m_oldValue));
            }

            m_oldValue = helpTopic;
            HandleCOMerror(highPriorityContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1, "keyword", helpTopic));

            IVsUserContext userContext;
            HandleCOMerror(((IVsMonitorUserContext)GetService(typeof(SVsMonitorUserContext))).CreateEmptyContext(out userContext));
            uint contextValue;
            // An empty subcontext is attached with priority 1000.
            HandleCOMerror(highPriorityContext.AddSubcontext(userContext, 1000, out contextValue));
        }

        /// <summary>
        /// Thows an exception if an error occurred.
        /// </summary>
        /// <param name="errorCode">COM error code.</param>
        private static void HandleCOMerror(int errorCode)
        {
            // Any code other than S_OK throws, including success codes such as S_FALSE.
            if (errorCode != VSConstants.S_OK)
            {
                Exception exception = Marshal.GetExceptionForHR(errorCode);
                Logger.Instance.Debug("Exception thrown when attempting to show window", exception);
                throw exception;
            }
        }

        public object GetHostedControl()
        {
            return this.ActionUserControl;
        }

        internal bool IsOKToClose()
        {
            if (IgnoreChanges) return true;

            return true;
        }

        public bool IgnoreChanges { get; set; }
    }
}
