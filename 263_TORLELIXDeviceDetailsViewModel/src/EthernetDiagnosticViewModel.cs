/*
 * Presents Ethernet link diagnostics for the online device: port state, speed, duplex, MAC and IP
 * address, and traffic and error counters. Each TaskActions event from the Ethernet monitor task
 * copies the task's link and TCP/IP objects into LinkObj and TCPIPObj. It then raises
 * PropertyChanged for every public property, so bindings re-read them. Each getter reads its field
 * from the cached object on demand and falls back to a default while offline or before the first
 * object arrives. Reset runs a session operation on the link object for the interface and media
 * counter attributes, then refreshes the view.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.View;
using TORLELIX.UIFramework;
using TORLELIX.UIFramework.ScannerTask;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDetailsViewModel
{
    public class EthernetDiagnosticViewModel : ViewModelBase, IResetable
    {
        /// <summary>
        /// Number of MAC address bytes; each byte is read as its own field.
        /// </summary>
        private const int MACAddrLength = 6;
        /// <summary>
        /// Filled once by PropertyInfos and reused by every Refresh.
        /// </summary>
        private IEnumerable<PropertyInfo> propertyInfos_;

        public EthernetDiagnosticViewModel(IDeviceConfiguration configuration, IDeviceMetaData metaData)
            : base(configuration, metaData)
        {
            Initialize();
        }

        /// <summary>
        /// Copied from the monitor task. These stay null until the first update while online, and
        /// they are left unchanged when going offline.
        /// </summary>
        private IConfigObject LinkObj { get; set; }
        private IConfigObject TCPIPObj { get; set; }

        private MonitorEthernetTask EthernetTask { get; set; }

        #region public Properties

        public string PortState
        {
            get
            {
                // The state is read as an int, and the fallback is 0x2 rather than the type
                // default. The value is then cast to AdminState and turned into its display
                // string.
                var portStateInObj = (AdminState)GetDiagnosticObjectValue<int>(EthernetLinkObjectFullNames.AdminState, 0x2);
                return EnumUtil<AdminState>.GetEnumDisplayString(portStateInObj, null, null);
            }
        }

        public string PortSpeed
        {
            get
            {
                return GetDiagnosticObjectValue<string>(EthernetLinkObjectFullNames.InterfaceSpeed);
            }
        }

        public string MACAddress
        {
            get
            {
                return GetMACAddress();
            }
        }

        public string DuplexMode
        {
        get
        {
                // Read as a byte and cast to DuplexMode, so offline it is 0 cast to the enum.
                var duplexInObj = (TORLELIX.ModelInterface.Common.DuplexMode)GetDiagnosticObjectValue<byte>(EthernetLinkObjectFullNames.DuplexMode);
            return EnumUtil<TORLELIX.ModelInterface.Common.DuplexMode>.GetEnumDisplayString(duplexInObj, null, null);
        }
        }

        public string IPAddress
        {
            get
            {
                // Only checks that TCPIPObj is set. The address is read as a uint and converted by
                // ConvertUINTToIPString.
                if (TCPIPObj != null)
                {
                    var IPAddressInObj = CIPUtil.GetCIPObjectValue<uint>(TCPIPObj, TCPIPObjectFullNames.IPAddress);
                    return ConvertUtil.ConvertUINTToIPString(IPAddressInObj);
                }
                return string.Empty;
            }
        }

        public uint InOctets
        {
            get
            {
                // This counter and the ones below return 0 while offline or before a link object
                // is cached, because GetDiagnosticObjectValue then returns default(uint).
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InOctets);
            }
        }

        public uint OutOctets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.OutOctets);
            }
        }

        public uint InUnitcastPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InUcastPackets);
            }
        }

        public uint OutUnitcastPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.OutUcastPackets);
            }
        }

        public uint InNonunitcastPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InNUcastPackets);
            }
        }

        public uint OutNonunitcastPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.OutNUcastPackets);
            }
        }

        public uint InDiscardedPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InDiscards);
            }
        }

        public uint OutDiscardedPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.OutDiscards);
            }
        }

        public uint InErrorPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InErrors);
            }
        }

        public uint OutErrorPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.OutErrors);

            }
        }

        public uint InUnknowProtocolPackets
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.InUnknownProtos);
            }
        }

        public uint AlignmentErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.AlignmentErrors);
            }
        }

        public uint LateCollisions
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.LateCollisions);
            }
        }

        public uint FCSErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.FCSErrors);
            }
        }

        public uint ExcessiveCollisions
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.ExcessiveCollisions);
            }
        }

        public uint SingleCollisions
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.SingleCollisions);

            }
        }

        public uint MACTransmitErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.MACTransmitErrors);
            }
        }

        public uint MultipleCollisions
        {
            get
            {
                return 0;
            }
        }

        public uint MACReceiveErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.MACReceiveErrors);
            }
        }

        public uint SQETestErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.SQETestErrors);
            }
        }

        public uint CarrierSenseErrors
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.CarrierSenseErrors);
            }
        }

        public uint DeferredTransmissions
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.DeferredTransmits);
            }
        }

        public uint FrameTooLong
        {
            get
            {
                return GetDiagnosticObjectValue<uint>(EthernetLinkObjectFullNames.FrameTooLong);
            }
        }

        #endregion

        #region private Properties

        /// <summary>
        /// Caches the public instance properties of the runtime type, so Refresh also covers
        /// properties that a derived class adds.
        /// </summary>
        private IEnumerable<PropertyInfo> PropertyInfos
        {
            get
            {
                if (propertyInfos_ == null)
                {
                    var viewType = GetType();
                    propertyInfos_ = viewType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                }
                return propertyInfos_;
            }
        }

        #endregion

        #region private Method
        private void Initialize()
        {
            // Looked up once. If the manager has no such task, no updates arrive and the getters
            // keep returning their defaults.
            EthernetTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorEthernetTask>();
            if (EthernetTask != null)
            {
                EthernetTask.TaskActions += UpdateEthernetObj;
            }
        }

        /// <summary>
        /// Handles each task cycle: takes the latest objects, then notifies every public property.
        /// </summary>
        private void UpdateEthernetObj(object sender, EventArgs e)
        {
            UpdateEthernetObj();
            Refresh();
        }

        private void UpdateEthernetObj()
        {
            // When offline the previous objects are kept, but getters that go through
            // GetDiagnosticObjectValue ignore them because it checks IsOnline.
            if (IsOnline && EthernetTask != null)
            {
                LinkObj = EthernetTask.LinkObj;
                TCPIPObj = EthernetTask.TCPIPObj;
            }
        }

        /// <summary>
        /// Issues the same session operation on the link object twice, first with the interface
        /// counter attribute and then with the media counter attribute. It then notifies all
        /// properties so the counters are read again.
        /// </summary>
        public void Reset()
        {
            OnlineSession.ExecuteOperation(76, LinkObj, null, EthernetDiagnoseCounterAttributes.InterfaceCounterAttribute);
            OnlineSession.ExecuteOperation(76, LinkObj, null, EthernetDiagnoseCounterAttributes.MediaCounterAttribute);
            Refresh();
        }

        /// <summary>
        /// Raises PropertyChanged by name for each cached property, so each binding calls its
        /// getter against the current link object.
        /// </summary>
        private void Refresh()
        {
            foreach (var pInfo in PropertyInfos)
            {
                OnPropertyChanged(pInfo.Name);
            }
        }
        #endregion

        #region VMBase method and properties.

        protected override void OnOnlinePropertyChanged()
        {
            base.OnOnlinePropertyChanged();
            // Re-pulls the task's objects whenever online status changes.
            UpdateEthernetObj();
        }

        /// <summary>
        /// Gate for link-object reads: returns defaultValue unless the session is online and a link
        /// object is cached.
        /// </summary>
        private T GetDiagnosticObjectValue<T>(string fullname, T defaultValue = default(T))
        {
            var result = defaultValue;
            if (IsOnline && LinkObj != null)
            {
                result = CIPUtil.GetCIPObjectValue<T>(LinkObj, fullname);
            }
            return result;
        }

        private string GetMACAddress()
        {
            if (IsOnline)
            {
                // Builds the six bytes by formatting each index from 0 to 5 into MacAddressFormat
                // to get the field name, then passes the array to ConvertBytesToMacAdrress.
                // Offline gives an empty string.
                var addr = new byte[MACAddrLength];
                for (int i = 0; i < addr.Length; i++)
                {
                    var item = string.Format(EthernetLinkObjectFullNames.MacAddressFormat, i);
                    byte value = CIPUtil.GetCIPObjectValue<byte>(LinkObj, item);
                    addr[i] = value;
                }

                return ConvertUtil.ConvertBytesToMacAdrress(addr);
            }
            return string.Empty;
    }

        protected override void Cleanup()
        {
            // Detaches from the task so it no longer calls into this view model after cleanup.
            if (EthernetTask != null)
            {
                EthernetTask.TaskActions -= UpdateEthernetObj;
            }
            base.Cleanup();
        }
        #endregion
    }
}
