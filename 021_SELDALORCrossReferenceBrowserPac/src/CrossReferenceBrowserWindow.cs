/*
 * Hosts a CrossReferenceBrowserControl as the content of a single shell tool window and passes
 * context and lifecycle calls through to it. When the shell creates the window, it records the
 * window's frame in the package's CrossReferenceService, so the package can later show, hide or
 * query the window, and then initializes the control with the package. The package calls
 * SetContext after showing the window, to point the browser at a chosen element. While F1 is held,
 * messages open a help topic instead of being processed normally.
 */
using ZalveLia.Acf;
using SELDALOR.Core.Globalization;
using SELDALOR.CrossReferenceBrowserPackage.View;
using System;
using System.Runtime.InteropServices;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Windows.Input;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    /// <summary>
    /// Same value as GuidList.GuidToolWindowPersistanceString.
    /// </summary>
    [Guid("06612b4b-9420-4027-a78d-d69cc3965fb3")]
    public class CrossReferenceBrowserWindow : ToolWindowPane
    {
        private CrossReferenceBrowserControl _control;

        public CrossReferenceBrowserWindow() : base(null)
        {
            this.Caption = CrossReferenceBrowser.ToolWindowTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 2;
            _control = new CrossReferenceBrowserControl();
            this.Content = _control;
        }

        public void SetContext(IAcfSymbolicElement element, string contextAccessName)
        {
            _control.SetContext(element, contextAccessName);
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            RA_CCW_CrossReferenceBrowserPackage package = this.Package as RA_CCW_CrossReferenceBrowserPackage;
            // The frame is recorded only when the package's data service already exists; otherwise
            // the package's show handler sets it later.
            if ((package != null) && (package.CrossReferenceService != null))
            {
                package.CrossReferenceService.CrossReferenceWindowFrame = (IVsWindowFrame)this.Frame;
            }

            _control.Initialize(this.Package as Package);
        }

        protected override void Dispose(bool disposing)
        {
            // The control is notified before the base pane is disposed.
            _control.OnToolWindowDispose();
            base.Dispose(disposing);
        }

        protected override bool PreProcessMessage(ref System.Windows.Forms.Message m)
        {
            // This reads the live key state rather than the message itself, so any message handled
            // while F1 is down is consumed and not passed on.
            if (Keyboard.IsKeyDown(Key.F1))
            {
                Utility.DisplayF1HelpTopic("CrossReferenceBrowser");
                return true;
            }

            return base.PreProcessMessage(ref m);
        }
    }
}
