using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Threading;

namespace JALROTIX.PVcSettingsPackage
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
    [Guid("8899D693-7F1E-431B-89F5-5A84F0837A99")]
	public class ScreenSettingsToolWindow : ToolWindowPane, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Passed as the flags to IVsUIShell.FindToolWindow in both lookups below.
        /// </summary>
        private const uint FindToolWindowFlags = 0x01000000;

		private readonly ScreenSettingsContainerWPF ScreenSettingControl;
        private bool m_IsClosing;
        
      public ScreenSettingsToolWindow() : base(null)
        {
            this.Caption = PVcSettingsPkgStrRes.ScreenSettings;
           
            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            // This was created without a service provider so it does now know how to query for 
            // one.  Update it with the proper service provider.
           ScreenSettingControl = new ScreenSettingsContainerWPF(this);
           // The settings object takes the caption as its name, which is the name the property
           // grid shows for it.
           ScreenSettingControl.ObjectName = this.Caption;

        }

       protected override void OnCreate()
       {
           base.OnCreate();

           // The handlers are wrapped in new delegates here and again in OnClose. Unsubscribing
           // depends on delegate equality for the same target and method, not on the same
           // instance.
           EventHandler<EventArgs> appCreated = OnApplicationCreated;
           EventHandler<EventArgs> appClosed = OnApplicationClosed;
           IPVcPrjOrgService prjOrgService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
           if (prjOrgService != null)
           {
               prjOrgService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, appCreated);
               prjOrgService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, appClosed);

               if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
               {
                   this.Caption = PVcSettingsPkgStrRes.ScreenSettings;
               }
           }

           IValidationUIService validationService = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
           if (validationService != null)
           {
               EventHandler<EventArgs> evtValStarted = OnValidationStarted;
               // The window is disabled while validation runs and enabled again when it completes,
               // so settings cannot change mid-validation.
               validationService.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, evtValStarted);

               EventHandler<EventArgs> evtValComplete = OnValidationComplete;
               validationService.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, evtValComplete);
           }

            // Loads the settings once at creation; OnApplicationCreated reloads them each time an
            // application is created.
            InitializeEditor();
       }

       protected override void OnClose()
       {
           base.OnClose();

           EventHandler<EventArgs> appCreated = OnApplicationCreated;
           EventHandler<EventArgs> appClosed = OnApplicationClosed;
           IPVcPrjOrgService prjOrgService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
           if (prjOrgService != null)
           {
               prjOrgService.UnsubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, appCreated);
               prjOrgService.UnsubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, appClosed);
           }

           IValidationUIService validationService = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
           if (validationService != null)
           {
               EventHandler<EventArgs> evtValStarted = OnValidationStarted;
               validationService.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, evtValStarted);

               EventHandler<EventArgs> evtValComplete = OnValidationComplete;
               validationService.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, evtValComplete);
           }
       }

       #region Events
       void OnValidationStarted(object sender, EventArgs args)
       {
           this.ScreenSettingControl.EnableWindow(false);
       }

       void OnValidationComplete(object sender, EventArgs args)
       {
           this.ScreenSettingControl.EnableWindow(true);
       }

       void OnApplicationCreated(object sender, EventArgs args)
       {
           InitializeEditor();
       }

       void OnApplicationClosed(object sender, EventArgs args)
       {
           //Update the comm channel to use local default value
           Communication.CommsConfigWriter.ResetComms();
       }
       #endregion

       private void InitializeEditor()
       {
           ScreenSettingControl.InitializeEditor();
       }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return this.ScreenSettingControl;
            }
        }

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

            //This handle the case where when the app is closed manully (via Xclose), we need the tool window to hide
            //otherwise invariant "VS must not show till app is also shown" which cause mulitple issues
            var poService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // The window must not stay visible while no application is open, so showing it in that
            // state schedules a hide.
            if (poService != null && poService.IsApplicationOpen() == false)
            {
                IVsUIShell shellService = this.GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (shellService != null)
                {
                    IVsWindowFrame windowFrame = null;
                    Guid toolWindowId = this.GetType().GUID;
                    shellService.FindToolWindow(FindToolWindowFlags, ref toolWindowId, out windowFrame);
                    // m_IsClosing stops repeated OnShow calls from queuing several hides before the
                    // first one runs.
                    if (windowFrame != null && m_IsClosing == false)
                    {
                        m_IsClosing = true;
                        // The hide is queued on the UI thread rather than run inside this notification
                        ThreadHelper.Generic.BeginInvoke(new Action(CloseToolWindow));
                    }
                }
            }
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Any exception is swallowed. When that happens m_IsClosing stays true, so later OnShow
        /// calls will not schedule another hide.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {
                IVsUIShell shellService = this.GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (shellService != null)
                {
                    IVsWindowFrame windowFrame = null;
                    Guid toolWindowId = this.GetType().GUID;
                    shellService.FindToolWindow(FindToolWindowFlags, ref toolWindowId, out windowFrame);
                    if (windowFrame != null)
                    {
                        windowFrame.Hide();
                    }
                }
                m_IsClosing = false;
            }
            catch (Exception) { }

        }

        #endregion IVsWindowFrameNotify3 Members

        #region Autoload support
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy == null)
                return;

            // Asks for the service by the ITrackSelection type and casts it to
            // IVsTrackSelectionEx; if the service does not support that interface, the call
            // returns without doing anything.
            IVsTrackSelectionEx selectionTracker = this.GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
            if (selectionTracker == null)
                return;

            IntPtr hierarchyPtr = IntPtr.Zero;

            try
            {
                // We are using selection Container, so no multi-selection is needed. So passing "null" for "pIVsMultiItemSelect"
                // we can avoid unnecessary COM costing of calling QI for IVsMultiItemSelect
                hierarchyPtr = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                // SELCONTAINER_DONTCHANGE leaves the current selection container (the settings
                // object) as it is and only changes the hierarchy selection.
                selectionTracker.OnSelectChangeEx(hierarchyPtr, itemId, null, Microsoft.VisualStudio.VSConstants.SELCONTAINER_DONTCHANGE);
            }
            finally
            {
                // GetComInterfaceForObject adds a reference, so it must be released here, even
                // when OnSelectChangeEx throws.
                if (hierarchyPtr != IntPtr.Zero)
                {
                    Marshal.Release(hierarchyPtr);
                }
            }
        }

        public void TrackSelection()
        {
            ScreenSettingControl.TrackSelection();
        }
        #endregion
    }
}
