namespace JALROTIX.PVcPrjOrgPackage
{
    using System;
    using Microsoft.VisualStudio.Shell;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Shell.Interop;
    
    using JALROTIX.PVcValidationUIPackage.Interfaces;

    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("2250d6a8-a25a-43e6-b2d3-bc501d390588")]
    public class ProjectOrganizerToolWindow : ToolWindowPane
    {
        ProjectOrganizer m_Control= null;

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public ProjectOrganizerToolWindow() :
            base(null)
        {
            // Set the window title reading it from the resources.
            this.Caption = PVcPrjOrgPkgStrRes.PVcProjectOrganizerToolWindowTitle;
            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            this.BitmapResourceID = 301;
            // Index 0 picks the first 16x16 image in the strip.
            this.BitmapIndex = 0;

            // The control is created in the constructor so Window never returns null, even before
            // OnCreate runs.
            m_Control = new ProjectOrganizer(this);
        }

        public override IWin32Window Window
        {
            get
            {
                return m_Control;
            }
        }

        /// <summary>
        /// This exposes the tool window's GetService, which can be used outside of the ProjectOrganizerToolWindow class
        /// to acquire services.
        /// </summary>
        /// <param name="service">The type of service being requested.</param>
        internal object GetVsService(Type service)
        {
            // Wraps the protected GetService so the hosted control can reach shell services.
            return this.GetService(service);
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // Listen for validation
            IValidationUIService valService = GetService(typeof(SValidationUIService)) as IValidationUIService;
            // When the validation service is unavailable the window still opens, but it is never
            // locked during validation.
            if (valService != null)
            {
                // Both handlers run on this instance and call m_Control, so subscriptions must be
                // removed in OnClose or the service keeps this pane alive and keeps toggling a
                // closed control.
                EventHandler<System.EventArgs> valStarted = OnValidationStarted;
                valService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationStarted, valStarted);
                EventHandler<System.EventArgs> valComplete = OnValidationComplete;
                valService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete, valComplete);
            }
        }

        /// <summary>
        /// Unsubscribing uses new delegates built from the same instance methods; delegate equality
        /// compares target and method, so these match the ones subscribed in OnCreate and detach
        /// the window from the service.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            // Stop listening for validation
            IValidationUIService valService = GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (valService != null)
            {
                EventHandler<System.EventArgs> valStarted = OnValidationStarted;
                valService.UnsubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationStarted, valStarted);
                EventHandler<System.EventArgs> valComplete = OnValidationComplete;
                valService.UnsubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete, valComplete);
            }
        }

        /// <summary>
        /// Disables the tree while the project is validated so the user cannot change it mid-run;
        /// OnValidationComplete re-enables it.
        /// </summary>
        private void OnValidationStarted(object sender, System.EventArgs args)
        {
            m_Control.EnableWindow(false);
        }

        private void OnValidationComplete(object sender, System.EventArgs args)
        {
            m_Control.EnableWindow(true);
        }
    }

    static class GuidList
    {
        public const string guidPVcPrjOrgPackagePkgString = "9b1025c9-9dd4-4aaf-89ba-5445e0f381a5";		// this GUID MUST match GUID in .vsct
        public const string guidPVcPrjOrgPackageCmdSetString = "5e99f3a0-ceae-498e-87ad-310a094f05ff";		// this GUID MUST match GUID in .vsct
        /// <summary>
        /// This value must equal the Guid attribute on ProjectOrganizerToolWindow; if the two
        /// differ, the shell cannot tie the persisted window to this pane.
        /// </summary>
        public const string guidToolWindowPersistanceString = "2250d6a8-a25a-43e6-b2d3-bc501d390588";		// this GUID MUST match GUID in .vsct ToolWindow entry

        public static readonly Guid guidPVcPrjOrgPackageCmdSet = new Guid(guidPVcPrjOrgPackageCmdSetString);
    };
}
