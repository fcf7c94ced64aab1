/*
 * A navigation link that opens an IEC configuration's editor and then moves the device view inside
 * it to Path with Parameters. GoToLink first runs the standard Open command on the configuration's
 * solution tree node. It then looks up the resulting document frame and hands the path to that
 * window's device view. Configuration must be set before GoToLink runs, since both steps derive
 * from it.
 */
using System;

using System.Linq.Expressions;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;

using ZalveLia.Workbench.Aam.Deployment;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DeviceView.Navigation
{

    public class DeviceViewLink : DocumentLink
    {
        #region Fields
        IAcfConfiguration _configuration;
        object[] _parameters;

        #endregion

        #region Properties

        public IAcfConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                if (_configuration != value)
                {
                    _configuration = value;
                    NotifyPropertyChanged(() => Configuration);
                }
            }
        }

        public object[] Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                if (_parameters != value)
                {
                    _parameters = value;
                    NotifyPropertyChanged(() => Parameters);
                }
            }
        }

        #endregion

        #region Methods

        public override void GoToLink()
        {
            var solution = (IAcfSolution)Configuration.GetService(typeof(IAcfSolution));
            var configTreeNode = solution.FindTreeNode(Configuration);
            IVsUIHierarchy hierarchy = configTreeNode.Hierarchy as IVsUIHierarchy;
            uint itemId = configTreeNode.ItemId;
            Guid cmdGroup = VSConstants.GUID_VSStandardCommandSet97;
            // Opens the configuration's document through its hierarchy node, so the window frame
            // queried below exists when the open succeeds.
            hierarchy.ExecCommand(itemId, ref cmdGroup, (uint)VSConstants.VSStd97CmdID.Open, 0, IntPtr.Zero, IntPtr.Zero);

            var rdtIdentifier = Utilities.GetVsRdtIdentifier(Configuration);
            IVsWindowFrame oWindowFrame;
            // Reuses hierarchy and itemId as out parameters; only the returned frame is used
            // afterwards.
            VsShellUtilities.IsDocumentOpen(
                AcfShell.Shell,
                rdtIdentifier,
                Guid.Empty,
                out hierarchy,
                out itemId,
                out oWindowFrame);
            // A null frame means the document is not open, and navigation within it is skipped.
            if (oWindowFrame != null)
            {
                object frameworkElement;
                // The frame's document view is expected to be the device view window.
                oWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out frameworkElement);
                var deviceViewWindow = (IWbDeviceViewWindow)frameworkElement;
                deviceViewWindow.DeviceView.NavigateTo(Path, Parameters);
            }
        }

        #endregion
    }
}
