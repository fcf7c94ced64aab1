/*
 * Hosts the diagnostic control for the device whose node was selected when the window opened, but
 * only while that device's online session is connected. The window listens to the session and
 * closes itself on a manual disconnect or a lost connection. A lost connection shows a warning
 * first. Closing resets the diagnostic state of the device's configure view, releases the
 * diagnostic control and detaches the session handlers.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Base;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Logger;
using NORSAREX.Globalization;
using NORSAREX.ContextHelper;
using SELDALOR.ControlFlash;

namespace NORSAREX.Vsx
{
    [Guid("1D870997-C9C2-4FE1-B382-08711F5E997C")]
    public class DeviceDiagnosticWindow : ToolWindowBase
    {
        #region Private fields
        private const string ConnectChars = " - ";
        #endregion

        public DeviceDiagnosticWindow() : base()
        {
            this.BitmapResourceID = 301;
            this.BitmapIndex = 1;

            IOnlineSession session = ServiceProxy.DevicesDataMgr.GetOnlineSession(WindowId);
            if (session == null)
            {
                // A missing session is fatal, so the window is never created without one.
                throw new LcException(typeof(DeviceDiagnosticWindow).ToString(),
                    string.Format("Failed to get the online session instance for device {0}", WindowId));
            }
            if (!session.IsOnline)
            {
                // When the device is offline the window is left with no content, no caption and no
                // session handlers.
                return;
            }
            session.DisconnectedByManually += OnlineSession__DisconnectedByManually;
            session.ConnectionLost += OnlineSession_ConnectionLost;
            // Content is only created after both handlers are attached, so a drop in the
            // connection after this point closes the window.
            this.Content = ServiceProxy.CreateDiagnosticCtrlInstance(WindowId);

            this.Caption = WindowCap;
        }

        
        /// <summary>
        /// handle loss connection caused by external reason
        /// </summary>
        private void OnlineSession_ConnectionLost(object sender, EventArgs e)
        {
            // Message text is the device's warning name, a line break, then the localized close
            // hint.
            string messageInfo = ServiceProxy.GetWarningDeviceName(WindowId) + System.Environment.NewLine;
            ServiceProxy.ShowLcMessageBox(messageInfo + GeneralRes.DiagnoseWndCloseHitMsg,
        MessageBoxButton.OK, MessageBoxImage.Hand);

            // Closes the diagnostic tool window for this same window id, which ends in OnClose
            // below.
            ServiceProxy.CloseToolWindow(Guids.DiagnosticWindowGuid, WindowId);
        }

       
        private void OnlineSession__DisconnectedByManually(object sender, EventArgs e)
        {
            // Manual disconnects close the window without any message.
            ServiceProxy.CloseToolWindow(Guids.DiagnosticWindowGuid, WindowId);
        }

        /// <summary>
        /// For example, a device named "LC1" gives "LC1 - " followed by the localized diagnose
        /// caption. It is rebuilt on each read, so renames appear through OnDeviceNameChanged.
        /// </summary>
        private string WindowCap
        {
            get
            {
                string windowCap = ActiveDeviceConfig.DeviceName
                                   + ConnectChars
                                   + DeviceDetailsViewRes.DiagnoseToolbarCaption;
                return windowCap;
            }
        }

        protected override void OnDeviceNameChanged(object sender, EventArgs args)
        {
            this.Caption = WindowCap;
        }

        protected override void OnClose()
        {
            //reset viewmodel properti for seems problem in diagnose
            var cm = ServiceProxy.DevicesDataMgr;
        
            // Clears the diagnostic state kept on the details view model for this device, provided
            // its control, configure view and view model all exist.
            var detaicl = cm.GetDeviceDetailsCtrl(WindowId);
            if (detaicl!=null)
            {
                var devicecfgview = detaicl .ConfigureView;
                if (devicecfgview != null)
                {
                        if (devicecfgview.ViewModel != null)
                            devicecfgview.ViewModel.ResetDiagnostic();
                }
            }

            //end reset
            var ctrl = Content;
            // The control is handed back for cleanup before base.OnClose runs.
            ServiceProxy.CleanDiagnosticCtrlInstance(ctrl);
            base.OnClose();

            //unRegister diagnostic events
            var  session  =   ServiceProxy.DevicesDataMgr.GetOnlineSession(WindowId);
            // Removing a handler that was never added (the offline case) has no effect on a
            // standard event, so this runs the same way either way.
            if (session != null)
                {
                    session.DisconnectedByManually -= OnlineSession__DisconnectedByManually;
                    session.ConnectionLost -= OnlineSession_ConnectionLost;
                }
             
        }

        // This is called when the corresponding tool window is created
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            // Sets up the help subcontext that the base OnShow restores.
            SetUserContext();
        }


        public override int OnShow(int fShow)
        {
            base.OnShow(fShow);

            #region Context help

            if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown
              || fShow == (int)__FRAMESHOW.FRAMESHOW_TabActivated)
            {

                // detail caption
                if (ContextHelper != null)
                {
                    // A fixed keyword is used, unlike the details window, which follows the
                    // current page.
                    ContextHelper.SetHelpContextKeyword("450L_DiagnoseWindow");
                }
            }
             #endregion
             return VSConstants.S_OK;
            }
    }
}
