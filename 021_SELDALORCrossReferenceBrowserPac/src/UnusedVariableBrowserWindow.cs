/*
 * Hosts an UnusedVariableControl as the content of the single-instance unused variable tool
 * window. On creation, it stores its frame as UnusedVariableWindowFrame in the package's data
 * service, so the package can show or hide the window and tell whether it is on screen. It then
 * initializes the control with the package. When the window is disposed, it notifies the control,
 * and F1 opens this window's help topic.
 */
using SELDALOR.CrossReferenceBrowserPackage.View;
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf;
using SELDALOR.Core.Globalization;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Windows.Input;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    /// <summary>
    /// The package passes this type to FindToolWindow, and its Guid identifies this pane apart from
    /// the cross reference window.
    /// </summary>
    [Guid("AA145D81-07B7-4200-AD1E-5D0683B70D72")]
    public class UnusedVariableBrowserWindow : ToolWindowPane
    {
        private UnusedVariableControl _control;

        public UnusedVariableBrowserWindow() : base(null)
        {
            this.Caption = CrossReferenceBrowser.ToolWindowUnusedVariableTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 2;

            _control = new UnusedVariableControl();

            this.Content = _control;
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            RA_CCW_CrossReferenceBrowserPackage package = this.Package as RA_CCW_CrossReferenceBrowserPackage;
            // If the package isn't this package type or has no data service yet, the frame isn't
            // stored here.
            if ((package != null) && (package.CrossReferenceService != null))
            {
                package.CrossReferenceService.UnusedVariableWindowFrame = (IVsWindowFrame)this.Frame;
            }

            _control.Initialize(this.Package as Package);
        }

        protected override void Dispose(bool disposing)
        {
            _control.OnToolWindowDisposed();
            base.Dispose(disposing);
        }

        protected override bool PreProcessMessage(ref System.Windows.Forms.Message m)
        {
            // Any message handled while F1 is held is consumed here.
            if (Keyboard.IsKeyDown(Key.F1))
            {
                Utility.DisplayF1HelpTopic("UnusedVariableBrowser");
                return true;
            }

            return base.PreProcessMessage(ref m);
        }
    }
}
