/*
 * Hosts a details area in a tool window whose caption follows the active device's name and shows
 * whether its working configuration is dirty. The constructor hooks two ActiveDeviceConfig events,
 * and both handlers route through SetCaption, which runs the caption update on the UI dispatcher.
 * OnClose unhooks both events again. OnShow sets the help keyword whenever the window is shown or
 * its tab is activated.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using TORLELIX.Utility;
using EnvDTE;
using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsView;
using TORLELIX.ServicesProvider;
using TORLELIX.ModuleExtensionInterface;

namespace TORLELIX.Vsx
{  
    [Guid("5e7929be-9c67-4c67-ae02-efb72bc587e0")]
    public class GSRComponentWindow : GSRToolWindowBase
    {
        public GSRComponentWindow()
            : base(null)
        {
            // Use the standard logo.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 1;
            // Set the content of this tool window
            base.Content = new GSRDetailsArea();

            // Each handler is removed before it is added, so this window holds at most one
            // subscription per event.
            ActiveDeviceConfig.WorkingConfigDirtyChanged -= ActiveDeviceConfiguration_ConfigDirtyChanged;
            ActiveDeviceConfig.WorkingConfigDirtyChanged += ActiveDeviceConfiguration_ConfigDirtyChanged;
            
            // The caption starts as the plain device name; SetCaption then adds or removes the
            // dirty mark. If no dispatcher is registered, the caption stays unmarked.
            this.Caption = ActiveDeviceConfig.DeviceName;
            ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
            ActiveDeviceConfig.DeviceNameChanged += OnDeviceNameChanged;
            
            SetCaption(this.Caption);
        }

        /// <summary>
        /// Looked up on every access; the "as" cast gives null when no Dispatcher is registered.
        /// </summary>
        public System.Windows.Threading.Dispatcher UIDispatcher
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(System.Windows.Threading.Dispatcher)) as System.Windows.Threading.Dispatcher;
            }
        }

        /// <summary>
        /// Invoke is synchronous. The dirty state is read when the delegate runs, not taken from
        /// the event, so the caption matches the configuration at that moment.
        /// </summary>
        protected override void SetCaption (string name)
        {
            System.Windows.Threading.Dispatcher uiDispatcher = UIDispatcher;
            if (uiDispatcher == null)
            {
                return;
            }
            uiDispatcher.Invoke(new Action(() =>
            {
                if (ActiveDeviceConfig.IsWorkingConfigDirty)
                {
                    this.Caption = DirtyFlagHelper.AddDirtyFlag(name);
                }
                else
                {
                    this.Caption = DirtyFlagHelper.RemoveDirtyFlag(name);
                }
            }));
        }

        /// <summary>
        /// The current caption, which may already carry the dirty mark, is passed back in. The flag
        /// comes from ActiveDeviceConfig, and e is ignored.
        /// </summary>
        void ActiveDeviceConfiguration_ConfigDirtyChanged(object sender, BoolEventArgs e)
        {
            // Set the correct caption
            SetCaption(this.Caption);
        }

        /// <summary>
        /// The name is read fresh from ActiveDeviceConfig rather than from the event arguments.
        /// </summary>
        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            // Set the correct caption
            SetCaption(ActiveDeviceConfig.DeviceName);
        }

        /// <summary>
        /// Unhooking stops configuration events from updating a closed window. S_OK is returned
        /// whatever the base call returns.
        /// </summary>
        public override int OnClose(ref uint pgrfSaveOptions)
        {
            base.OnClose(ref pgrfSaveOptions);

            ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
            ActiveDeviceConfig.WorkingConfigDirtyChanged -= ActiveDeviceConfiguration_ConfigDirtyChanged;
            return VSConstants.S_OK;
        }

        public override int OnShow(int fShow)
        {
            base.OnShow(fShow);

            // Only tab activation and window show set the help keyword; other show states leave
            // the help context unchanged.
            if (fShow == (int)__FRAMESHOW.FRAMESHOW_TabActivated ||
                fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown)
            {
                if (ContextHelper != null)
                {
                    ContextHelper.SetHelpContextKeyword(HelpKeywords.SafetyController);
                }
            }

            return VSConstants.S_OK;
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            this.SetUserContext();
        }
    }
}
