/*
 * Supplies the shared behaviour of this package's tool window panes. On Initialize it finds the
 * first solution project backed by a GSRLibrary and makes the tree node of that project's first
 * configuration the current shell selection. Derived panes get the device data manager and the
 * active configuration and metadata, implement SetCaption, and call SetUserContext once created.
 * SetUserContext creates an empty selection sub-context under the frame's user context, and OnShow
 * hands it to the context helper whenever the pane is shown or its tab activated. The remaining
 * frame notifications do nothing and return S_OK.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using TORLELIX.ModelInterface;
using Microsoft.VisualStudio.Shell;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using System.Runtime.InteropServices;
using TORLELIX.ContextHelper;
using Microsoft.VisualStudio;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Iec61131;

namespace TORLELIX.Vsx
{
    public abstract class GSRToolWindowBase : ToolWindowPane, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Cached by DeviceDataManager after the first successful lookup.
        /// </summary>
        protected IDeviceDataManager deviceMgr_ = null;

        protected IVsUserContext selectionContext_ = null;

        /// <summary>
        /// Static and looked up on every access, unlike the cached DeviceDataManager.
        /// </summary>
        protected static IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        protected abstract void SetCaption(string name);

        public GSRToolWindowBase(IServiceProvider provider)
            : base(provider)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            IAcfTreeNode configurationNode = GetGSRAcfTreeNode();
            if (configurationNode != null)
            {
                SelectAndTrack(configurationNode);
            }
        }

        /// <summary>
        /// Returns null when there is no ACF solution service or when no project wraps a
        /// GSRLibrary. The tree node found for the first configuration is preferred, with the
        /// configuration itself used when it is a tree node.
        /// </summary>
        private IAcfTreeNode GetGSRAcfTreeNode()
        {
            var service = this.GetService(typeof(IAcfSolution));
            IAcfSolution acfSolution = service as IAcfSolution;

            if (acfSolution == null)
                return null;

            var gsrProject = acfSolution.Projects.FirstOrDefault(p => p.CamProject is GSRLibrary);
            if (null != gsrProject)
            {
                IAcfConfigurationCollectionProvider configurationCollectionProvider = gsrProject.CamProject as IAcfConfigurationCollectionProvider;
                var configuration = configurationCollectionProvider.Configurations.FirstOrDefault();
                var configurationNode = gsrProject.FindTreeNode(configuration) ?? configuration as IAcfTreeNode;
                return configurationNode;
            }

            return null;
        }

        /// <summary>
        /// Makes the node the current selection within its hierarchy. Does nothing when the node,
        /// its IVsHierarchy or the selection tracking service is missing.
        /// </summary>
        private void SelectAndTrack(IAcfTreeNode node)
        {
            if (node == null)
                return;

            IVsHierarchy configHierarchy = node.Hierarchy as IVsHierarchy;
            if (configHierarchy == null)
                return;

            IVsTrackSelectionEx ts = GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
            if (ts == null)
                return;

            IntPtr ptr = IntPtr.Zero;
            try
            {
                // GetComInterfaceForObject returns a pointer with an added reference, so the
                // finally block releases it even if the selection call throws.
                ptr = Marshal.GetComInterfaceForObject(configHierarchy, typeof(IVsHierarchy));
                ts.OnSelectChangeEx(ptr, node.ItemId, null, VSConstants.SELCONTAINER_DONTPROPAGATE);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    Marshal.Release(ptr);
            }
        }

        protected IDeviceDataManager DeviceDataManager
        {
            get
            {
                // A failed lookup leaves the field null, and the lookup is retried on the next
                // access.
                if (deviceMgr_ == null)
                {
                    deviceMgr_ = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
                }

                return deviceMgr_;
            }
        }

        /// <summary>
        /// This property and ActiveMetaData both dereference DeviceDataManager, so the device data
        /// manager service must be registered before they are used.
        /// </summary>
        protected IDeviceConfiguration ActiveDeviceConfig
        {
            get
            {
                return DeviceDataManager.ActiveDeviceConfiguration;
            }
        }

        protected IDeviceMetaData ActiveMetaData
        {
            get
            {
                return DeviceDataManager.ActiveDeviceMetaData;
            }
        }


        #region IVsWindowFrameNotify3 Members

        public virtual int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Restores this pane's selection context on the help context helper, so help follows the
        /// visible pane; derived OnShow overrides call this first.
        /// </summary>
        public virtual int OnShow(int fShow)
        {
            if ((__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_WinShown
                || (__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_TabActivated)
            {
                if (ContextHelper != null)
                {
                    ContextHelper.SelectionContext = selectionContext_;
                }
            }

            return VSConstants.S_OK;
        }

        public virtual int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        #endregion

        protected GSRContextHelper ContextHelper
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(GSRContextHelper)) as GSRContextHelper;
            }
        }

        /// <summary>
        /// Throws through ErrorHandler on any failed HRESULT and needs the pane's frame from
        /// GetService. The new context is added with the ProductContext id and its cookie is not
        /// kept. It is stored in selectionContext_ only when a context helper exists; otherwise
        /// OnShow later passes a null context.
        /// </summary>
        protected void SetUserContext()
        {
            Object ptrv;
            IVsWindowFrame windowFrame = this.GetService(typeof(IVsWindowFrame)) as IVsWindowFrame;

            ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_UserContext, out ptrv));

            IVsUserContext toolUserContext = (IVsUserContext)ptrv;

            // Creates a new empty user context for the selections of this tool window
            // and adds it as a sub context of the tool user context.
            IVsMonitorUserContext monitorSelection = (IVsMonitorUserContext)GetService(typeof(SVsMonitorUserContext));

            IVsUserContext toolSelectionContext;
            ErrorHandler.ThrowOnFailure(monitorSelection.CreateEmptyContext(out toolSelectionContext));

            uint ctxCookie;

            ErrorHandler.ThrowOnFailure(toolUserContext.AddSubcontext(toolSelectionContext, (int)ToolContextId.ProductContext, out ctxCookie));

            if (ContextHelper != null)
            {
                selectionContext_ = toolSelectionContext;
                ContextHelper.SelectionContext = toolSelectionContext;
            }
        }
    }

}
