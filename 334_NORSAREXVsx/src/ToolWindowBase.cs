/*
 * Base class for the device tool windows. The constructor binds each window to the node selected
 * in the devices data manager at creation time. That window id then keys the device configuration,
 * the online session and the node lookup. On Initialize the window finds its node in the light
 * curtain project and pushes it to the shell's selection tracking. Help context works in two
 * steps: SetUserContext creates a subcontext under the frame's user context and stores it. OnShow
 * then hands that stored subcontext to the shared context helper whenever the window is shown or
 * activated.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using NORSAREX.Vsx.Nodes;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using NORSAREX.Base;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.ContextHelper;

namespace NORSAREX.Vsx
{
    /// <summary>
    /// Subclasses must implement OnDeviceNameChanged, and any OnClose override must call
    /// base.OnClose so that the name handler is removed.
    /// </summary>
    public abstract class ToolWindowBase : ToolWindowPane, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Stays null until SetUserContext runs with a context helper present; OnShow then passes
        /// null to the helper.
        /// </summary>
        protected IVsUserContext SelectionContext;

        public ToolWindowBase()
        {
            IDevicesDataManager dataMgr = ServiceProxy.DevicesDataMgr;
            // The cast below throws InvalidOperationException when no node is selected, so these
            // windows can only be created with a selection.
            int? selectedId = dataMgr.SelectedNodeWindowId;
            LcLogger.InfoFormat(typeof(DeviceDetailsWindow).ToString(),
                "Enter into constructor, and selected node window Id is {0}", selectedId);

            // device id is node window id
            this.WindowId = (int)selectedId;

            // Subscribed on the configuration that is current for this id and removed in OnClose
            // through the same lookup.
            ActiveDeviceConfig.DeviceNameChanged += OnDeviceNameChanged;
        }

        protected abstract void OnDeviceNameChanged(object sender, EventArgs args);

        protected int WindowId { get; set; }

        /// <summary>
        /// Looked up again on every access rather than cached.
        /// </summary>
        protected IDeviceConfiguration ActiveDeviceConfig { get { return ServiceProxy.DevicesDataMgr.GetDeviceConfiguration(WindowId); } }

        protected override void Initialize()
        {
            base.Initialize();

            // Looks up the node whose DeviceId equals WindowId, taking the first match. Nothing is
            // selected when the project, library or node is missing.
            var project = GetLcProject();
            if (project != null)
            {
                LcLibrary lcLib = project.CamProject as LcLibrary;
                LcNode thisLcNode = null;
                if (lcLib != null)
                {
                    foreach (LcNode node in lcLib.LightCurtainNodes)
                    {
                        // device id is node window id
                        if (node.DeviceId == this.WindowId)
                        {
                            thisLcNode = node;
                            break;
                        }
                    }
                }

                if (thisLcNode != null)
                {
                    var node = (ZalveLia.Acf.Core.Authoring.IAcfTreeNode)thisLcNode;
                    SelectAndTrack(node);
                }
            }
        }

        /// <summary>
        /// Returns the first project in the solution whose CamProject is exactly of type LcLibrary;
        /// a subclass does not match. Returns null when there is no solution service or no match.
        /// </summary>
        private IAcfProject GetLcProject()
        {
            object abc = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfSolution));
            IAcfSolution sln = abc as IAcfSolution;
            IList<IAcfProject> projs = null;
            if (sln != null)
            {
                projs = ((IAcfProjectCollectionProvider)sln).Projects;
            }
            IAcfProject lcProj = null;
            if (projs != null)
            {
                foreach (IAcfProject proj in projs)
                {
                    if (proj.CamProject?.GetType() == typeof(LcLibrary))
                    {
                        lcProj = proj;
                        break;
                    }
                }
            }
            return lcProj;
        }

        private void SelectAndTrack(IAcfTreeNode node)
        {
            // Each missing piece (node, hierarchy, selection service) ends the method silently,
            // with nothing selected.
            if (node == null)
                return;

            // First need to notify the containing hierarchy that the item should be selected
            IVsHierarchy hier = node.Hierarchy as IVsHierarchy;
            if (hier == null)
            {
                return;
            }

            UInt32 itemId = node.ItemId;

            // Select the item
            IVsTrackSelectionEx trackSelEx = this.GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
            if (trackSelEx == null)
            {
                return;
            }

            IntPtr hierPtr = IntPtr.Zero;
            try
            {
                // Get the IUnknown for the hierarchy
                hierPtr = Marshal.GetComInterfaceForObject(hier, typeof(IVsHierarchy));

                // Now call track selection passing the hierarchy and the itemId
                trackSelEx.OnSelectChangeEx(hierPtr, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
            }
            finally
            {
                if (hierPtr != IntPtr.Zero)
                {
                    Marshal.Release(hierPtr);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
        }

        protected LcContextHelper ContextHelper
        {
            get
            {
                return ServiceProxy.ContextHelper;
            }
        }

        /// <summary>
        /// ThrowOnFailure turns any failing HRESULT into an exception, so a failure at any step
        /// aborts before the context is stored.
        /// </summary>
        protected void SetUserContext()
        {
            object o;

            IVsWindowFrame windowFrame = GetService(typeof(IVsWindowFrame)) as IVsWindowFrame;

            // Get the values of the IVsUserContext
            ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_UserContext, out o));
            IVsUserContext referenceContext = (IVsUserContext)o;

            // Get an empty context
            IVsMonitorUserContext userContextMonitor = (IVsMonitorUserContext)this.GetService(typeof(SVsMonitorUserContext));
            IVsUserContext emptyContext;
            ErrorHandler.ThrowOnFailure(userContextMonitor.CreateEmptyContext(out emptyContext));

            // Create the window context
            uint added;
            // The empty context is added at tool-window-selection priority beneath the frame's own
            // context, which lets help keywords set on it apply to this window.
            ErrorHandler.ThrowOnFailure(referenceContext.AddSubcontext(emptyContext, (int)VSUSERCONTEXTPRIORITY.VSUC_Priority_ToolWndSel, out added));

            // The subcontext is stored only when a context helper exists; otherwise it has been
            // added to the frame but is not kept.
            if (ContextHelper != null)
            {
                SelectionContext = emptyContext;
                ContextHelper.SelectionContext = emptyContext;
            }
        }

        #region IVsWindowFrameNotify3 Members

        public virtual int OnShow(int fShow)
        {
            // Only showing or tab activation switches the helper to this window's context. Other
            // show states leave it as it is.
            if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown || fShow == (int)__FRAMESHOW.FRAMESHOW_TabActivated)
            {
                if (ContextHelper != null)
                {
                    ContextHelper.SelectionContext = SelectionContext;
                }
            }
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returning S_OK without touching pgrfSaveOptions lets the frame close with the options
        /// the shell chose.
        /// </summary>
        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
