/*
 * Runs a BoostController as a Windows service and passes it device events from the service control
 * manager. The constructor builds the controller and polls drives once. OnStart initializes
 * Win32Service with the service handle and starts the controller. It then installs this class's
 * extended control handler and registers for device-interface notifications; registering with
 * DEVICE_NOTIFY_SERVICE_HANDLE delivers those notifications as device-event controls to that
 * handler. The handler stops everything on stop or shutdown, passes query-remove requests to the
 * controller, and polls drives again on arrival and on removal complete.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    public class FTActivationBoost : ServiceBase
    {
        /// <summary>
        /// Receives every drive-related call made by this class: the first poll, start, stop, eject
        /// requests and later polls.
        /// </summary>
        BoostController controller;
        /// <summary>
        /// Notification handle from RegisterDeviceNotification; the stop/shutdown branch of the
        /// handler releases it.
        /// </summary>
        IntPtr deviceEventHandle;
        /// <summary>
        /// Held in a field so the delegate stays reachable while native code keeps its function
        /// pointer; a delegate referenced only locally could be garbage-collected and the callback
        /// would then fail.
        /// </summary>
        Win32Service.ServiceControlHandlerEx serviceControlCallback;

        ITrace tracer;

        IContainer components;

        public FTActivationBoost(ITrace tracer)
        {
            InitializeComponent();

            this.tracer = tracer;

            controller = new BoostController(tracer);

            // Polling here, before OnStart, picks up drives that were already attached, since no
            // arrival event will come for them.
            controller.PollDrives();
        }

        // start of Win32 service logic
        protected override void OnStart(string[] args)
        {
            Win32Service.Init(this.ServiceHandle);
            controller.OnStart();
            RegisterServiceControlHandler();
            RegisterDeviceNotification();
        }

        private void RegisterServiceControlHandler()
        {
            this.serviceControlCallback = new Win32Service.ServiceControlHandlerEx(this.ServiceControlHandler);
            // The context is IntPtr.Zero, so the handler identifies its service only through the
            // instance that owns the delegate.
            Win32Service.RegisterServiceCtrlHandlerEx(this.ServiceName, this.serviceControlCallback, IntPtr.Zero);
            if (this.ServiceHandle == IntPtr.Zero)
            {
                throw new Exception("FTActivationBoost.RegisterServiceControlHandler failed");
            }
        }

        private void RegisterDeviceNotification()
        {
            Win32Service.DEV_BROADCAST_DEVICEINTERFACE devBroadcastDeviceInterface = new Win32Service.DEV_BROADCAST_DEVICEINTERFACE();

            // The size comes from the managed layout. It is written into dbcc_size because the API
            // reads the structure's size from that field.
            int bytes = Marshal.SizeOf(devBroadcastDeviceInterface);

            devBroadcastDeviceInterface.dbcc_size = bytes;
            devBroadcastDeviceInterface.dbcc_devicetype = Win32Service.DBT_DEVTYP_DEVICEINTERFACE;


            //Allocate memory for the buffer that stores the structure
            IntPtr devBroadcastDeviceInterfaceBuffer = new IntPtr();
            // Unmanaged memory is needed because RegisterDeviceNotification takes a raw pointer to
            // the filter.
            devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(bytes);

            try
            {
                Marshal.StructureToPtr(devBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);

                // The service handle is the recipient, and the flag tells the API that it is a
                // service status handle rather than a window handle.
                this.deviceEventHandle = Win32Service.RegisterDeviceNotification(this.ServiceHandle,
                                            devBroadcastDeviceInterfaceBuffer,
                                            Win32Service.DEVICE_NOTIFY_SERVICE_HANDLE);

                if (this.deviceEventHandle == IntPtr.Zero)
                {
                    throw new Exception("FTActivationBoost.RegisterDeviceNotification failed");
                }
            }
            finally
            {
                if (devBroadcastDeviceInterfaceBuffer != IntPtr.Zero)
                {
                    // Freed whether or not the registration succeeded; the filter buffer is needed
                    // only for the call itself.
                    Marshal.FreeHGlobal(devBroadcastDeviceInterfaceBuffer);
                }
            }
        }

        /// <summary>
        /// Returns NO_ERROR for every control code, including the ones it does not act on.
        /// </summary>
        private int ServiceControlHandler(int control, int eventType, IntPtr eventData, IntPtr context)
        {
            if ((Win32Service.ServiceControl)control == Win32Service.ServiceControl.Stop
                || (Win32Service.ServiceControl)control == Win32Service.ServiceControl.Shutdown)
            {
                tracer.Trace("FTActivationBoost.ServiceControlHandler {0}", (Win32Service.ServiceControl)control == Win32Service.ServiceControl.Stop ? "SERVICE_CONTROL_STOP" : "SERVICE_CONTROL_SHUTDOWN");
                // Unregistering comes before controller.OnStop so that no further device events
                // reach a controller that is stopping.
                Win32Service.UnregisterDeviceNotification(this.deviceEventHandle);
                controller.OnStop();
                this.Stop();
            }
            else if ((Win32Service.ServiceControl)control == Win32Service.ServiceControl.DeviceEvent)
            {
                // Exceptions from marshaling or from the controller are traced and swallowed, so a
                // device event never breaks the handler's NO_ERROR return.
                try
                {
                    switch (eventType)
                    {
                        case Win32Service.DBT_DEVICEQUERYREMOVE:
                            {
                                tracer.Trace("FTActivationBoost.ServiceController DBT_DEVICEQUERYREMOVE received");

                                // Reads only the common header first, because the full structure
                                // behind eventData depends on the device type stored in it.
                                Win32Service.DEV_BROADCAST_HDR hdr = (Win32Service.DEV_BROADCAST_HDR)Marshal.PtrToStructure(eventData, typeof(Win32Service.DEV_BROADCAST_HDR));

                                if ((Win32Service.DeviceEvent_DEV_BROADCAST_TYPE)hdr.dbcc_devicetype == Win32Service.DeviceEvent_DEV_BROADCAST_TYPE.DEV_BROADCAST_HANDLE)
                                {
                                    Win32Service.DEV_BROADCAST_HANDLE devBroadcastHandle = (Win32Service.DEV_BROADCAST_HANDLE)Marshal.PtrToStructure(eventData, typeof(Win32Service.DEV_BROADCAST_HANDLE));

                                    // Passes the notification handle from the broadcast to the
                                    // controller; query-remove events of other device types are
                                    // traced and ignored.
                                    controller.OnDriveEjectRequest(devBroadcastHandle.dbch_hdevnotify);
                                }
                            }

                            break;

                        case Win32Service.DBT_DEVICEARRIVAL:
                            tracer.Trace("FTActivationBoost.ServiceController DBT_DEVICEARRIVAL received");
                            // Arrival and remove-complete both trigger a full poll rather than
                            // using the event data.
                            controller.PollDrives();
                            break;

                        case Win32Service.DBT_DEVICEREMOVECOMPLETE:
                            tracer.Trace("FTActivationBoost.ServiceController DBT_DEVICEREMOVECOMPLETE received");
                            controller.PollDrives();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    tracer.Trace("FTActivationBoost.ServiceControlHandler SERVICE_CONTROL_DEVICEEVENT error: {0}", ex);
                }
            }
            return (int)Win32Service.ServiceReturnCodes.NO_ERROR;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName must be set before OnStart, because RegisterServiceControlHandler registers
        /// under this name.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "FTActivationBoost";
        }
    }
}
