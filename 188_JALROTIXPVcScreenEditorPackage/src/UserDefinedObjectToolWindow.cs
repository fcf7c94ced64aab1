using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using IServiceProvider = System.IServiceProvider;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcBridgePackage.Interfaces;
using PVcEventPublisher = JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcScreenEditorPackage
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
    [Guid("75A74BB5-4972-4f30-ADFB-22B122299DED")]
    public class UserDefinedObjectToolWindow : ToolWindowPane, Microsoft.VisualStudio.Shell.Interop.IVsWindowFrameNotify3
    {
        /// <summary>
        /// Flag passed to IVsUIShell.FindToolWindow so that an existing frame is only looked up and
        /// no new window is created.
        /// </summary>
        private const uint FindFirstToolWindowFlag = 0x01000000;

        // This is the user control hosted by the tool window; it is exposed to the base class 
        // using the Window property. Note that, even if this class implements IDispose, we are
        // not calling Dispose on this object. This is because ToolWindowPane calls Dispose on 
        // the object returned by the Window property.
        private UDOWindowControl m_Control;
        /// <summary>
        /// Set while a background close is pending, so repeated OnShow calls start no second
        /// closing thread.
        /// </summary>
        private bool m_IsClosing = false;

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public UserDefinedObjectToolWindow() :
            base(null)
        {
            // Set the window title reading it from the resources.
            this.Caption = PVcScreenEditorPkgStrRes.UDOWindowTitle;
            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            // The control is created in the constructor, before OnCreate, because the Window
            // property may be read first.
            m_Control = new UDOWindowControl(this);
        }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            get
            {
                return m_Control;
            }
        }
        
        internal object GetVsService(Type service)
        {
            return base.GetService(service);
        }

        #region ToolWindowPane Overrides

        /// <summary>
        /// Subscribes to screen manager and project organizer events. If an application is already
        /// open, the list is filled at once, since its Opened event has passed.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            // Subscribe to the Project Organizer start and stop application events.
            EventHandler<System.EventArgs> startApplicationEventHandler = new EventHandler<System.EventArgs>(OnApplicationCreated);
            EventHandler<System.EventArgs> stopApplicationEventHandler = new EventHandler<System.EventArgs>(OnApplicationClosed);
            EventHandler<NameEventArgs> addConnectionEventHandler = new EventHandler<NameEventArgs>(OnUDOAdded);
            EventHandler<NameEventArgs> deleteConnectionEventHandler = new EventHandler<NameEventArgs>(OnUDODeleted);
            // The bridge service is queried for the event publisher interface. A null result skips
            // the add and delete subscriptions without raising an error.
            PVcEventPublisher.IPVcEventPublisher eventPublisher = GetService(typeof(SPVcBridgeServices)) as PVcEventPublisher.IPVcEventPublisher;
            if (eventPublisher != null)
            {
                eventPublisher.SubscribePVcScreenManagerEvent<NameEventArgs>(PVcEventPublisher.PVcScreenManagerEventType.UDOAdded, addConnectionEventHandler);
                eventPublisher.SubscribePVcScreenManagerEvent<NameEventArgs>(PVcEventPublisher.PVcScreenManagerEventType.UDODeleted, deleteConnectionEventHandler);
            }

            IPVcPrjOrgService prjOrgService = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.SubscribePVcProjectOrganizerEvent<System.EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, startApplicationEventHandler);
                prjOrgService.SubscribePVcProjectOrganizerEvent<System.EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, stopApplicationEventHandler);
                if (prjOrgService.IsApplicationOpen())
                    m_Control.InitializeEditor();
            }
        }

        /// <summary>
        /// Unsubscribes using new delegate instances. Removal works only if the publisher compares
        /// delegates by target and method, as standard delegate equality does.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            // Unsubscirbe to the Project Organizer start and stop application events.
            EventHandler<System.EventArgs> startApplicationEventHandler = new EventHandler<System.EventArgs>(OnApplicationCreated);
            EventHandler<System.EventArgs> stopApplicationEventHandler = new EventHandler<System.EventArgs>(OnApplicationClosed);

            IPVcPrjOrgService prjOrgService = base.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.UnsubscribePVcProjectOrganizerEvent<System.EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, startApplicationEventHandler);
                prjOrgService.UnsubscribePVcProjectOrganizerEvent<System.EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, stopApplicationEventHandler);
            }

            EventHandler<NameEventArgs> addConnectionEventHandler = new EventHandler<NameEventArgs>(OnUDOAdded);
            EventHandler<NameEventArgs> deleteConnectionEventHandler = new EventHandler<NameEventArgs>(OnUDODeleted);
            PVcEventPublisher.IPVcEventPublisher eventPublisher = base.GetService(typeof(SPVcBridgeServices)) as PVcEventPublisher.IPVcEventPublisher;
            if (eventPublisher != null)
            {
                eventPublisher.UnsubscribePVcScreenManagerEvent<NameEventArgs>(PVcEventPublisher.PVcScreenManagerEventType.UDOAdded, addConnectionEventHandler);
                eventPublisher.UnsubscribePVcScreenManagerEvent<NameEventArgs>(PVcEventPublisher.PVcScreenManagerEventType.UDODeleted, deleteConnectionEventHandler);
            }
        }

        private void OnApplicationCreated(object sender, System.EventArgs args)
        {
            InitializeEditor();
        }

        /// <summary>
        /// Intentionally empty: closing the application leaves the list contents as they are.
        /// </summary>
        private void OnApplicationClosed(object sender, System.EventArgs args)
        {

        }

        private void OnUDOAdded(object sender, NameEventArgs args)
        {
            m_Control.OnNewUDOAdded(args.Id, args.Name);
        }

        private void OnUDODeleted(object sender, NameEventArgs args)
        {
            m_Control.OnUDODeleted(args.Id, args.Name);
        }

        #endregion

        private void InitializeEditor()
        {
            m_Control.InitializeEditor();
        }

        /// <summary>
        /// Publishes the given hierarchy node as the current shell selection. A null hierarchy does
        /// nothing.
        /// </summary>
        public void TrackNodeSelection(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy != null)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsTrackSelectionEx trackSelectionEx = GetService(typeof(Microsoft.VisualStudio.Shell.Interop.ITrackSelection)) as Microsoft.VisualStudio.Shell.Interop.IVsTrackSelectionEx;
                if (trackSelectionEx != null)
                {
                    IntPtr ptrHier = System.IntPtr.Zero;
                    try
                    {
                        // GetComInterfaceForObject adds a reference to the returned pointer. The
                        // finally block releases it even if OnSelectChangeEx throws.
                        ptrHier = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(hierarchy, typeof(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy));
                        // SELCONTAINER_DONTCHANGE keeps the current selection container and passes
                        // no container object.
                        trackSelectionEx.OnSelectChangeEx(ptrHier, (uint)itemId, null, Microsoft.VisualStudio.VSConstants.SELCONTAINER_DONTCHANGE);
                    }
                    finally
                    {
                        if (ptrHier != System.IntPtr.Zero)
                        {
                            System.Runtime.InteropServices.Marshal.Release(ptrHier);

                        }
                    }
                }
            }
        }

        #region IVsWindowFrameNotify3 Interface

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

        /// <summary>
        /// When the window is shown with no application open, a hide is queued on the UI thread
        /// instead of hiding the frame inside its own show notification. With an application open,
        /// the User Defined Objects group node is selected.
        /// </summary>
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
                        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = null;
                        Guid windowGuid = new Guid("75A74BB5-4972-4f30-ADFB-22B122299DED");
                        shellService.FindToolWindow(FindFirstToolWindowFlag, ref windowGuid, out frame);

                        // m_IsClosing stops a second hide from being queued while an earlier
                        // one has not yet run.
                        if (frame != null && !m_IsClosing)
                        {
                            m_IsClosing = true;
                            ThreadHelper.Generic.BeginInvoke(new Action(CloseToolWindow));
                        }
                    }
                }
                else
                {
                    Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hier = null;
                    uint itemId = 0;
                    // hier stays null if the node is not found, and TrackNodeSelection then does
                    // nothing.
                    prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcScreenNodeHierarchy, out hier, out itemId);
                    TrackNodeSelection(hier, itemId);
                }
            }
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Runs on the UI thread. Any exception is swallowed, which leaves m_IsClosing set, so
        /// later shows start no further close attempts.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {
            IVsUIShell shellService = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (shellService != null)
            {
                    Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = null;
                    Guid windowGuid = new Guid("75A74BB5-4972-4f30-ADFB-22B122299DED");
                    shellService.FindToolWindow(FindFirstToolWindowFlag, ref windowGuid, out frame);
                    if (frame != null)
                    {
                        frame.Hide();
                    }
                }
                // Reset only after a successful lookup, so another show can close the window
                // again.
                m_IsClosing = false;
            }
            catch (Exception)
            {
                //ignore
            }

        }
    }
}
