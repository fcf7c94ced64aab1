/*
 * Hosts the validation control in a single tabbed Visual Studio tool window and links it to the
 * shell. Each time the frame is shown, OnShow asks the project organization service whether an
 * application is open. If no application is open, it starts a background thread that hides the
 * frame, and m_IsClosing stops it from starting a second one. If an application is open, it makes
 * the settings node the shell's current selection. The window also handles the standard Copy
 * command by forwarding it to the control, and it refreshes the control's print button on every
 * show.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcValidationUIPackage
{
	[Guid(GuidList.guidToolWindowPersistanceString)]
    public class ValidationToolWindow : ToolWindowPane, IVsWindowFrameNotify3, IOleCommandTarget
    {
		#region Private members

        private ValidationControl control;
        /// <summary>
        /// Set before the hiding thread starts and cleared after that thread hides the frame, so
        /// repeated show notifications don't start another thread while one is pending.
        /// </summary>
        private bool m_IsClosing = false;

		#endregion

		#region Initialization

        public ValidationToolWindow() : base(null)
        {
			Caption = Resources.ToolWindowTitle;
			BitmapResourceID = 301;
			BitmapIndex = 0;

			// The control is created once for each pane, and Window returns it to the shell.
			control = new ValidationControl();
        }

		public override System.Windows.Forms.IWin32Window Window { get { return control; } }

		#endregion

		#region Selection tracking

        /// <summary>
        /// Passes the given hierarchy item to the shell's selection tracker without changing the
        /// selection container; a null hierarchy or a missing tracker does nothing.
        /// </summary>
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
			if (hierarchy != null)
			{
				var trackSelection = GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;

                if (trackSelection != null)
                {
					IntPtr hierarchyPtr = IntPtr.Zero;

                    try
                    {
                        // The tracker takes a raw COM pointer, so an IVsHierarchy interface
                        // pointer is obtained here and released in finally whether or not the call
                        // succeeds.
                        hierarchyPtr = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                        trackSelection.OnSelectChangeEx(hierarchyPtr, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                    }
                    finally
                    {
                        if (hierarchyPtr != IntPtr.Zero)
							Marshal.Release(hierarchyPtr);
                    }
                }
            }
        }

		#endregion

		#region IVsWindowFrameNotify3 Members

        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnShow(int fShow)
        {
            IPVcPrjOrgService prjOrgService = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (prjOrgService != null)
            {
                if (!prjOrgService.IsApplicationOpen())
                {
                    IVsUIShell shellService = GetService(typeof(SVsUIShell)) as IVsUIShell;

                    if (shellService != null)
                    {
                        IVsWindowFrame singleFrame;
                        Guid guidPersistanceSlot = new Guid(GuidList.guidToolWindowPersistanceString);
                        // Only the frame's existence is checked here; the new thread does the
                        // hiding.
                        shellService.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guidPersistanceSlot, out singleFrame);

                        if (singleFrame != null && !m_IsClosing)
                        {
                            m_IsClosing = true;
                            Thread thread = new Thread(new ThreadStart(CloseToolWindow));
                            thread.Start();
                        }
                    }
                }
                else
                {
                    IVsHierarchy hierarchy;
                    uint itemId;
                    // While the window is shown, the settings node of the project organization
                    // hierarchy becomes the tracked selection.
                    prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcSettingsNodeHierarchy, out hierarchy, out itemId);
                    TrackNodeSelection(hierarchy, itemId);
                }
            }

            // Runs on every show, whether or not an application is open and whether or not the
            // service was found.
            control.RefreshPrintButton();

            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

		#endregion

		#region Private implementation

        /// <summary>
        /// Finds the frame again by its persistence slot and hides it, then clears m_IsClosing; any
        /// exception is swallowed.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {
                IVsUIShell shellService = GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (shellService != null)
                {
                    IVsWindowFrame singleFrame;
                    Guid guidPersistanceSlot = new Guid(GuidList.guidToolWindowPersistanceString);
                    shellService.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guidPersistanceSlot, out singleFrame);

                    if (singleFrame != null)
                        singleFrame.Hide();
                }

                m_IsClosing = false;
            }
            catch (Exception)
            {}
        }

		#endregion

		#region Copying

        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Only the standard Copy command is handled; other groups are reported as unknown and
            // other commands as not supported.
            if (pguidCmdGroup != VSConstants.GUID_VSStandardCommandSet97)
                return (int)(Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP);

            if (nCmdID != (uint)VSConstants.VSStd97CmdID.Copy)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;

            control.Copy();

            return VSConstants.S_OK;
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
				return VSConstants.E_INVALIDARG;

            if (pguidCmdGroup != VSConstants.GUID_VSStandardCommandSet97)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;

			// Only the first entry of prgCmds is examined, whatever cCmds says.
			if(prgCmds[0].cmdID != (uint)VSConstants.VSStd97CmdID.Copy)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;

			// Copy is always reported as supported, and it is enabled only when the control says
			// something can be copied.
			prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;

			if(control.CanCopy())
				prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;

            return VSConstants.S_OK;
        }

		#endregion
    }
}
