using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcRecipePackage
{
    /// <summary>
    /// The recipe editor's tool window: hosts the editor container, which picks the editor for the
    /// terminal's platform, reloads it for each new application and routes the clipboard
    /// commands to it.
    /// </summary>
    [Guid(GuidList.guidToolWindowPersistanceString)]
    public class RecipeToolWindow : ToolWindowPane, IOleCommandTarget
    {
        private readonly UserControlWPFContainer control;

        public RecipeToolWindow()
            : base(null)
        {
            this.Caption = PVcRecipePkgStrRes.WindowTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;
            control = new UserControlWPFContainer();
        }

        public override System.Windows.Forms.IWin32Window Window
        {
            get { return control; }
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            IPVcPrjOrgService prjOrgSvc = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgSvc != null)
            {
                prjOrgSvc.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, OnApplicationCreated);
                if (prjOrgSvc.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
                {
                    this.Caption = PVcRecipePkgStrRes.WindowTitleCCW;
                }
            }

        }

        protected override void OnClose()
        {
            base.OnClose();

            IPVcPrjOrgService prjOrgSvc = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgSvc != null)
            {
                prjOrgSvc.UnsubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, OnApplicationCreated);
            }

        }

        private void OnApplicationCreated(object sender, EventArgs args)
        {
            control.InitializeEditor();
        }

        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.Copy:
                        control.Copy();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Cut:
                        control.Cut();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Paste:
                        control.Paste();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Delete:
                        control.Delete();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.SelectAll:
                        control.SelectAll();
                        return VSConstants.S_OK;
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                bool enabled;
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {
                    case VSConstants.VSStd97CmdID.Cut: enabled = control.CanCut(); break;
                    case VSConstants.VSStd97CmdID.Copy: enabled = control.CanCopy(); break;
                    case VSConstants.VSStd97CmdID.Paste: enabled = control.CanPaste(); break;
                    case VSConstants.VSStd97CmdID.Delete: enabled = control.CanDelete(); break;
                    case VSConstants.VSStd97CmdID.SelectAll: enabled = control.CanSelectAll(); break;
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                if (enabled)
                {
                    prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                }
                return VSConstants.S_OK;
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// Makes the given hierarchy item the shell's current selection, so the editor's commands
        /// act on the application node.
        /// </summary>
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy == null)
            {
                return;
            }
            IVsTrackSelectionEx trackSel = GetService(typeof(STrackSelection)) as IVsTrackSelectionEx;
            if (trackSel != null)
            {
                IntPtr punkHier = IntPtr.Zero;
                try
                {
                    punkHier = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                    trackSel.OnSelectChangeEx(punkHier, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                }
                finally
                {
                    if (punkHier != IntPtr.Zero)
                    {
                        Marshal.Release(punkHier);
                    }
                }
            }
        }
    }
}
