using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Controls.BlockLibrary;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.WpfUtilities;

using NodeTypes = ZalveLia.Acf.ProjectType.NodeTypes;

namespace ZalveLia.Workbench.BlockLibrary
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid( "06ca447a-3a20-4242-908f-2d4d7a5eaa84" )]
    public class BlockLibraryToolWindow : AcfToolWindowPane, IVsSelectionEvents, IVsWindowFrameNotify3
    {
        #region Fields

        /// <summary>
        /// Routes the shell's command queries to the hosted control, because GetService hands this
        /// translator out as the pane's IOleCommandTarget.
        /// </summary>
        readonly OleCommandTargetTranslator _translator;
        readonly BlockLibraryUC _control;
        /// <summary>
        /// Holds the selection-events cookie. VSCOOKIE_NIL means the window is not currently
        /// advised, and OnShow relies on that to decide whether to advise or unadvise.
        /// </summary>
        uint _myCookie;
        private IHelpService _helpservice;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public BlockLibraryToolWindow() : base(null)
        {
            // Set the window title reading it from the resources.
            this.Caption = ResBlockLibrary.ToolWindowTitle;

            // Set the image that will appear on the tab of the window frame when docked with an other windows
            // The resource ID correspond to the one defined in the resx file while the Index is the offset in the bitmap strip.
            BitmapResourceID = 301;
            BitmapIndex = 0;

            // The control must exist before the translator is built, since the translator wraps
            // it.
            _control = new BlockLibraryUC();
            this.Content = _control;
            _translator = new OleCommandTargetTranslator(_control, true);
        }
        #endregion

        /// <summary>
        /// Registers the F1 help keyword of the block library once the tool window has been created.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();

            // Looked up only after base creation, since the frame and its services are not
            // available while the constructor runs.
            _helpservice = (IHelpService)GetService(typeof(IHelpService));
            if (_helpservice != null)
            {
                // Without a help service the keyword is silently skipped, and F1 then falls back
                // to whatever context the shell has.
                _helpservice.AddContextAttribute("keyword", "Coll_ACP_Help.bkl.block_library", HelpKeywordType.F1Keyword);
            }
        }

        protected override object GetService(Type serviceType)
        {
            // Intercepting this service type makes command routing go through the translator
            // rather than the base pane's default target.
            if (serviceType == typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget))
            {
                return _translator;
            }
            return base.GetService(serviceType);

        }

        #region IVsSelectionEvents Members
        public int OnCmdUIContextChanged( uint dwCmdUICookie, int fActive )
        {
            // Command UI context changes do not affect the block list, so they are left
            // unimplemented.
            return VSConstants.E_NOTIMPL;
        }

        public int OnElementValueChanged( uint elementid, object varValueOld, object varValueNew )
        {
            // Only a change of the active window frame matters here. Other selection elements are
            // ignored but still acknowledged with S_OK.
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
            {
                UpdateSelection(varValueNew as IVsWindowFrame);
            }
            return VSConstants.S_OK;
        }

        public int OnSelectionChanged( IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTORVODEXOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTORVODEXNew, ISelectionContainer pSCNew )
        {
            // No frame is passed, so the block list follows the current document only when that
            // document is on screen.
            UpdateSelection(null);
            return VSConstants.S_OK;
        }

        private void UpdateSelection(IVsWindowFrame frame)
        {
            IVsWindowFrame currentDocument = Utilities.GetCurrentDocument();
            if (currentDocument != null)
            {
                int docVisible;
                currentDocument.IsOnScreen(out docVisible);
                // A document that is not yet on screen still counts when it is the frame that just
                // became active, because IsOnScreen can lag behind activation.
                if (docVisible == 1 || currentDocument == frame)
                {
                    AcfMultiSelection multiSelection = AcfMultiSelection.GetWindowFrameSelection(currentDocument);
                    OnSelectionChanged(currentDocument, multiSelection);
                    return;
                }
            }
            // With no visible document the list is refreshed with an empty selection, but the
            // current document's view is still passed so the block list can match its type.
            OnSelectionChanged(currentDocument, new AcfMultiSelection());
        }

        private void OnSelectionChanged(IVsWindowFrame frame, AcfMultiSelection selection)
        {
            List<object> selectedObjects = new List<object>(selection.NewSelection);
            // The language container is only inferred when exactly one hierarchy node is selected.
            // Zero or several nodes leave the selection as it is.
            if (selection.NewHierarchy != null && selection.NewHierarchy.Count == 1)
            {
                IAcfSelection hierSelection = selection.NewHierarchy.First();
                IAcfPou pou;
                // If the selection already holds a language container, none is added, which
                // prevents a duplicate.
                if ((pou = hierSelection.Element as IAcfPou) != null && !selectedObjects.OfType<IAcfLanguageContainer>().Any())
                {
                    Guid nodeType = hierSelection.Node.NodeType.Guid;
                    // Only programs, functions and function blocks carry a language container
                    // worth listing blocks for. Other POU node types are skipped.
                    if (nodeType == NodeTypes.Program || nodeType == NodeTypes.Function || nodeType == NodeTypes.FunctionBlock)
                    {
                        // Only the first container is used. A POU with no containers adds nothing.
                        IAcfLanguageContainer container = pou.LangageContainers.FirstOrDefault();
                        if (container != null)
                        {
                            selectedObjects.Add(container);
                        }
                    }
                }
            }

            object docView = null;
            if (frame != null)
            {
                // docView stays null when no frame is given, and UpdateBlockList then receives
                // null.
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out docView);
            }
            _control.Context.UpdateBlockList(docView, selectedObjects);
        }
        #endregion

        #region IVsWindowFrameNotify3 Members
        public int OnShow( int fShow )
        {
            __FRAMESHOW state = (__FRAMESHOW)fShow;

            // Tab deactivation always unadvises, even when the cookie is already NIL. Hiding the
            // window only unadvises when it is currently advised.
            if ((state == __FRAMESHOW.FRAMESHOW_WinHidden && _myCookie != (uint)VSConstants.VSCOOKIE_NIL) || state == __FRAMESHOW.FRAMESHOW_TabDeactivated)
            {
                // UnRegister the Selection Events

                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)AcfShell.Shell.GetService(typeof(SVsShellMonitorSelection));
                monitorSelection.UnadviseSelectionEvents(_myCookie);
                // Resetting to NIL lets the next show advise again instead of being skipped.
                _myCookie = (uint)VSConstants.VSCOOKIE_NIL;
            }
            else if ((state == __FRAMESHOW.FRAMESHOW_WinShown && _myCookie == (uint)VSConstants.VSCOOKIE_NIL) || state == __FRAMESHOW.FRAMESHOW_TabActivated)
            {
                // Register the Selection Events
                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)AcfShell.Shell.GetService(typeof(SVsShellMonitorSelection));
                monitorSelection.AdviseSelectionEvents(this, out _myCookie);
                // The list is refreshed right away, because selection changes made while the
                // window was hidden were not observed.
                UpdateSelection(null);
            }

            return VSConstants.S_OK;
        }

        public int OnClose( ref uint pgrfSaveOptions )
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange( int fDockable, int x, int y, int w, int h )
        {
            return VSConstants.S_OK;
        }

        public int OnMove( int x, int y, int w, int h )
        {
            return VSConstants.S_OK;
        }

        public int OnSize( int x, int y, int w, int h )
        {
            return VSConstants.S_OK;
        }
        #endregion

    }
}
