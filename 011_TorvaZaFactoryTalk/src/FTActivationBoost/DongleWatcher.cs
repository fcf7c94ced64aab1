/*
 * Detects dongle insertion and removal and raises DongleEvent for each change. FlexNet dongles are
 * recognised from WMI USB controller events whose Dependent device path contains one of a list of
 * ID fragments: one built-in fragment plus any read from the registry. CodeMeter dongles are
 * reported by a background loop that polls the CodeMeter API. Start sets up the WMI watcher first,
 * then two CodeMeter loops: one reacts to device events and one periodically refreshes the
 * containers' certified time. OnDongleChange is the single funnel that traces each change and, for
 * FlexNet, waits a configurable delay before notifying subscribers.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Management;
    using System.Text;
    using System.Threading;
    using System.Diagnostics;

    public class DongleWatcher
    {
        public event EventHandler<DongleEventArgs> DongleEvent;

        public enum DongleTech
        {
            FlexNet,
            CodeMeter
        };

        private ManagementEventWatcher watcher;
        private ITrace tracer;
        private IRegistryOp regOp;

        /// <summary>
        /// This HKLM key holds both the extra FlexNet device ID fragments and the notification
        /// delay.
        /// </summary>
        private const string DongleDeviceIdPathKey = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";
        private const string FlexNetDevIdValueName = @"FlexNetDongleDevIds";
        private const string DelayTimeKey = @"Dongle Notification Delay";
        /// <summary>
        /// Appends the semicolon-separated fragments from the registry value to dest and skips
        /// empty pieces, so "A;;B;" adds A and B. A missing or non-string value adds nothing.
        /// </summary>
        private void LoadAdditionalDeviceIds(string valueName, List<string> dest)
        {
            string raw = regOp.HKLMRead(DongleDeviceIdPathKey, valueName) as string;
            if (!string.IsNullOrEmpty(raw))
            {
                string[] ids = raw.Split(';');
                foreach (string id in ids)
                {
                    if (!string.IsNullOrEmpty(id))
                    {
                        dest.Add(id);
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the 5000 ms default only when the registry value comes back boxed as an int. A
        /// value of any other type leaves the default in place.
        /// </summary>
        private void LoadDelayNotificationTime()
        {
            int? time = regOp.HKLMRead(DongleDeviceIdPathKey, DelayTimeKey) as int?;
            if (time.HasValue)
            {
                delayNotificationTime = time.Value;
            }
        }

        /// <summary>
        /// The C# literal holds doubled backslashes, because backslashes appear escaped in the WMI
        /// object path that UsbEventArrived compares against these fragments.
        /// </summary>
        List<string> flexNetDongleDevices = new List<string> { "DeviceID=\"USB\\\\HASP\\\\" };
        CodeMeter.Api cmApi;
        int delayNotificationTime = 5000;

        public DongleWatcher(ITrace tracer, IRegistryOp regOp)
        {
            this.tracer = tracer;
            this.cmApi = new CodeMeter.Api();
            this.regOp = regOp;
            // regOp is assigned before this call because both loaders read the registry through
            // it.
            this.LoadAdditionalDeviceIds(FlexNetDevIdValueName, flexNetDongleDevices);
            this.LoadDelayNotificationTime();
        }

        public void Start()
        {
            // Mono has no WMI: its ManagementEventWatcher throws, even from its finalizer, which
            // ends the process. Without it, neither dongle technology is watched.
            if (Type.GetType("Mono.Runtime") != null)
            {
                tracer.Trace( "Dongle watcher not started: no WMI under Mono" );
                return;
            }
            ManagementScope scope = new ManagementScope( "root\\CIMV2" );
            scope.Options.EnablePrivileges = true;
            try
            {
                WqlEventQuery udiQuery = new WqlEventQuery();
                udiQuery.EventClassName = "__InstanceOperationEvent";
                // WMI polls for USB controller device instances every 3 seconds, so an event can
                // arrive up to that long after a dongle is plugged in or pulled out.
                udiQuery.WithinInterval = new TimeSpan( 0, 0, 3 );
                udiQuery.Condition = "TargetInstance ISA 'Win32_USBControllerDevice' ";
                watcher = new ManagementEventWatcher( udiQuery );
                watcher.EventArrived += new EventArrivedEventHandler( UsbEventArrived );
                watcher.Start();
                // The CodeMeter loops start only after the WMI watcher has started. If anything
                // above throws, neither CodeMeter loop runs.
                CodeMeterBackgroundWorker();
                tracer.Trace( "Dongle watcher started" );
            }
            catch ( Exception e )
            {
                tracer.Trace( "Dongle watcher start exception: {0}", e.Message );
            }
        }

        public void Stop()
        {
            // The watcher is null when Start did not create it. The CodeMeter worker loops never end and
            // keep running after Stop.
            watcher?.Stop();
            tracer.Trace( "Dongle watcher stopped" );
        }



        // This is the method that responds to the EventArrived event.You supply your own method so that you can 
        //decide what you want the event listener to do when the event raises. 
        private void UsbEventArrived( object sender, EventArrivedEventArgs e )
        { 
            // Runs on a WMI callback thread. When a fragment matches, OnDongleChange's delay
            // blocks this thread.
            bool deviceChange = false;
            DongleTech dongleTech = DongleTech.FlexNet;
            ManagementBaseObject targetInstance = null; 
            // FlexNet                 
            targetInstance = e.NewEvent;             
            if (targetInstance == null)
            {
                return;
            }

            //the event class is either __InstanceCreationEvent or __InstanceDeletionEvent
            bool isInsertion = (targetInstance.ClassPath.ClassName == "__InstanceCreationEvent");
            // TargetInstance is the Win32_USBControllerDevice association, and its Dependent
            // property is the USB device path that the ID fragments are matched against. Any event
            // class other than creation is reported as a removal.
            ManagementBaseObject hasNewUsbDevice = targetInstance.Properties["TargetInstance"].Value as ManagementBaseObject;
            if (hasNewUsbDevice != null)
            {
                string deviceId = hasNewUsbDevice.Properties["Dependent"].Value as string;
                if (deviceId != null)
                {
                    // The first matching fragment wins. Only FlexNet can be detected on this path.
                    foreach (string flexNetDevice in flexNetDongleDevices)
                    {
                        if (deviceId.Contains(flexNetDevice))
                        {
                            deviceChange = true;
                            dongleTech = DongleTech.FlexNet;
                            break;
                        }
                    }
                }
            }

            if (deviceChange)
            {
                //Trace static events info and log to file/trace
                OnDongleChange(isInsertion, dongleTech);
            }
        }


        /// <summary>
        /// Opens a system handle with certified time enabled and lists the containers chosen by
        /// getBoxesOption. For each container it opens that container's own handle, asks for a
        /// certified-time update and, on failure, traces the error code with the container's mask
        /// and serial. Each container handle is released inside the loop, and the system handle
        /// after it.
        /// </summary>
        private void SetCodeMeterCertifiedTimes(CodeMeter.CmGetBoxesOption getBoxesOption)
        {
            CodeMeter.CmAccess2 cmAccess2 = new CodeMeter.CmAccess2();
            cmAccess2.Ctrl = CodeMeter.CmAccess.Option.CmAccessDefault | CodeMeter.CmAccess.Option.CmAccessWithCertifiedTime;
            CodeMeter.CmAccessOption cmAccessOption = CodeMeter.CmAccessOption.FirstContainer; // Ignored, slac = 0
            CodeMeter.HCMSysEntry slac = cmApi.CmAccess2(cmAccessOption, cmAccess2);
            CodeMeter.CmBoxInfo[] cm_info = cmApi.CmGetBoxes(slac, getBoxesOption);
            if (cm_info != null)
            {
                foreach (CodeMeter.CmBoxInfo info in cm_info)
                {
                    CodeMeter.HCMSysEntry cmEntityHandle = GetHCMSysForContainer(cmApi, info.BoxMask, info.SerialNumber);
                    // The cast to object makes this a plain reference null test that bypasses any
                    // == operator HCMSysEntry may define.
                    if ((object)cmEntityHandle != null)
                    {
                        if (!cmApi.CmSetCertifiedTimeUpdate(cmEntityHandle, null))
                        {
                            CodeMeter.ErrorCodes2 err = cmApi.CmGetLastErrorCode2();
                            StringBuilder log = new StringBuilder();
                            log.Append("CodeMeter set certified time failed with error: ");
                            log.Append(err);
                            log.Append("to container: ");
                            log.Append(info.BoxMask);
                            log.Append("-");
                            log.Append(info.SerialNumber);
                            tracer.Trace(log.ToString());
                        }
                        cmApi.CmRelease(cmEntityHandle);
                    }
                }
            }
            cmApi.CmRelease(slac);
        }

        private void CodeMeterBackgroundWorker()
        {
            BackgroundWorker worker = new BackgroundWorker();
            // This loop never ends. Only arrival and removal results raise an event, and an
            // arrival also refreshes the certified time of every listed container.
            worker.DoWork += (object o, DoWorkEventArgs args) =>
            {
                while (true)
                {
                    CodeMeter.CmCheckEventsOption ret = cmApi.CmCheckEvents(CodeMeter.CmCheckEventsOption.DeviceArrival | CodeMeter.CmCheckEventsOption.DeviceRemoval | CodeMeter.CmCheckEventsOption.DeviceListExpired | CodeMeter.CmCheckEventsOption.DeviceListChecked);
                    if (ret == CodeMeter.CmCheckEventsOption.DeviceArrival || ret == CodeMeter.CmCheckEventsOption.DeviceRemoval)
                    {
                        OnDongleChange(ret == CodeMeter.CmCheckEventsOption.DeviceArrival, DongleTech.CodeMeter);
                        if (ret == CodeMeter.CmCheckEventsOption.DeviceArrival)
                        {
                            SetCodeMeterCertifiedTimes(CodeMeter.CmGetBoxesOption.CmGetBoxesFirst | CodeMeter.CmGetBoxesOption.CmGetBoxesNext);
                        }
                    }
                    else if (ret == CodeMeter.CmCheckEventsOption.ServiceQuit)
                    {
                        // On ServiceQuit, the loop waits 5 seconds and restarts CodeMeter only if
                        // no process named CodeMeter exists by then.
                        Thread.Sleep(5000);
                        if (Process.GetProcessesByName("CodeMeter").Length == 0)
                        {

                            CommandProcessor.CodeMeterController.RestartAsync();
                        }
                    }
                }
            };
            worker.RunWorkerAsync();

            BackgroundWorker cmTimeWorker = new BackgroundWorker();
            cmTimeWorker.DoWork += (object o, DoWorkEventArgs args) =>
            {
                while (true)
                {
                    // The first refresh comes 15 minutes after start, then one every 8 hours 15
                    // minutes, because each pass sleeps 900000 ms and then 28800000 ms.
                    Thread.Sleep(900000);//15 minutes
                    SetCodeMeterCertifiedTimes(CodeMeter.CmGetBoxesOption.CmGetBoxesFirst);                
                    Thread.Sleep(28800000);//8 hours
                };
            };
            cmTimeWorker.RunWorkerAsync();
        }

        /// <summary>
        /// CmAccessUniqueTest, together with the box mask and serial number, selects one specific
        /// container. The caller gets its handle and must release it.
        /// </summary>
        private CodeMeter.HCMSysEntry GetHCMSysForContainer( CodeMeter.Api api, ushort boxMask, uint serialNumber )
        {
            CodeMeter.CmAccess2 cmAccess2 = new CodeMeter.CmAccess2();
            CodeMeter.CmAccessOption cmAccessOption = CodeMeter.CmAccessOption.FirstContainer; // Ignored
            cmAccess2.Ctrl = CodeMeter.CmAccess.Option.CmAccessUniqueTest;
            cmAccess2.FirmCode = 0;  // not relevant for access container with CmAccessUniqueTest and not for configured activation.
            cmAccess2.ProductCode = 0;    // not relevant for access container with CmAccessUniqueTest and not for configured activation.
            cmAccess2.BoxMask = boxMask;
            cmAccess2.SerialNumber = serialNumber;
            return api.CmAccess2( cmAccessOption, cmAccess2 );
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. The FlexNet delay applies only when a handler
        /// is subscribed, and it holds up the WMI or CodeMeter thread for that long.
        /// </summary>
        private void OnDongleChange(bool isInsertion, DongleTech tech)
        {
            StringBuilder log = new StringBuilder();
            log.Append(tech.ToString());
            log.Append(isInsertion ? " dongle insertion detected" : " dongle removal detected");
            tracer.Trace(log.ToString());
            if (DongleEvent != null)
	        {
                if (tech == DongleTech.FlexNet)
                {
                    // a short pause after the message fixes a delay with a dongle being treated as a stored activation
                    Thread.Sleep(delayNotificationTime);
                }

                DongleEventArgs eventArgs = new DongleEventArgs(isInsertion, tech);
                DongleEvent(this, eventArgs);
            }
        }
    }

    /// <summary>
    /// Carries the insertion flag and the dongle technology to DongleEvent handlers. Both values
    /// are set only by the constructor.
    /// </summary>
    public class DongleEventArgs : System.EventArgs
    {
        private bool isInsertion;
        public DongleWatcher.DongleTech Tech { get; private set; }

        public bool IsInsertion
        {
            get
            {
                return isInsertion;
            }
        }

        public DongleEventArgs(bool isInsertion, DongleWatcher.DongleTech tech)
        {
            this.isInsertion = isInsertion;
            this.Tech = tech;
        }
    }
}
