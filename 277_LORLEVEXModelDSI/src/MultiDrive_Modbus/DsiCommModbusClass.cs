/*
 * Models a multi-drive Modbus communication module on a drive node. It reports support only
 * outside boot mode, sets up its upload, download and live adapters, and finds the host Modbus
 * master. The master comes either from the owner's data or, when the catalog data overrides the
 * master port, from the module at that port on the node. In the override case, a subscription to
 * the node's port management finds the master again whenever a port change touches that port
 * number, and disposal closes it. LoadRequiredMultidriveValues then writes the drive count and
 * multidrive flags to the master and to each slave on other ports, under one shared UpdatedDataSet
 * and timestamp.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;
using System;
using System.Linq;
using System.Collections.Generic;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    internal class DsiCommModbusClass : DsiModuleData, IDsiCommModbusClass
    {
        internal const string IDsiCommModbusGuid = "9752259A-3DDD-4DDC-BE1F-B7E5F9EFB559";

        #region IDsiModule
        /// <summary>
        /// Requires both that the device isn't in boot mode and that its parameters are supported;
        /// when false, Initialize returns Version0 and leaves the adapters and the master unset.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                return (!DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode)
                        && Parameters.IsSupported);
            }
        }
        #endregion

        /// <summary>
        /// Stays null until Initialize resolves it, and becomes null again if the module at the
        /// override port has no host Modbus data.
        /// </summary>
        private DsiHostModbusClass m_modbusMaster;

        /// <summary>
        /// The socket - negative mean this hasn't been loaded yet.
        /// </summary>
        public int ModbusMasterPort { get; private set; }

        public CommModbusCatalogData CatalogData
        {
            get
            {
                return m_catalogData;
            }
            set
            {
                // Null is rejected so MasterType and Initialize can read the catalog data without
                // a null check; the field starts with a default instance.
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_catalogData = value;
            }
        }

        private CommModbusCatalogData m_catalogData = new CommModbusCatalogData();

        /// <summary>
        /// Runs once per type, so the catalog adapter is registered before any instance is created.
        /// </summary>
        static DsiCommModbusClass()
        {
            Adapters.CatalogAdapters[typeof(DsiCommModbusClass)] = new CommModbusCatalogAdapter();
        }

        private SingleSync m_portSync;

        public DsiCommModbusClass()
            : base(new Guid(IDsiCommModbusGuid))
        {
            // -1 means no override port has been loaded; only Initialize replaces it, and only
            // when the catalog data supplies a port.
            ModbusMasterPort = -1;
        }

        protected override Version Initialize(TaskToken token)
        {
            if (!IsSupported)
            {
                return Math2.Version0;
            }
            // One object serves as both the download and the upload adapter for each pair.
            var addressAdapter = new CommModbusAddressUploadDownloadAdapter(this);
            ModbusAddressDownloadAdapter = addressAdapter;
            ModbusAddressUploadAdapter = addressAdapter;
            var requiredAdapter = new CommModbusRequiredUploadDownloadAdapter(this);
            ModbusRequiredDownloadAdapter = requiredAdapter;
            ModbusRequiredUploadAdapter = requiredAdapter;
            ModbusAddressLiveAdapter = new CommModbusLiveCacheAdapter(this);

            // The port subscription is created before the port is set and resolved once right
            // away, because the callback only reacts to later port changes.
            if (CatalogData.ModbusMasterPort.HasValue)
            {
                // The Port for Modbus Master is overridden
                m_portSync = SingleSync.Create(Node.PortManagement, Node_PortsChanged);
                ModbusMasterPort = CatalogData.ModbusMasterPort.Value;
                RefreshMasterPort();
            }
            else
            {
                // The cast throws InvalidCastException if the owner's host Modbus data is some
                // other implementation.
                m_modbusMaster = (DsiHostModbusClass)Owner.Data.GetValue<IDsiHostModbusClass>();
            }

            return ObjectVersion;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Only managed disposal closes the subscription, which exists only when the catalog
            // overrides the port.
            if (disposing)
            {
                if (m_portSync.IsNotNull())
                {
                    m_portSync.Close();
                }
            }
        }

        /// <summary>
        /// Adapts the subscription callback to the change-list overload below.
        /// </summary>
        private void Node_PortsChanged(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            UpdateInfo portmanagementUpdatedInfo;
            updater.TryGetValue(this.Node.PortManagement, out portmanagementUpdatedInfo);
            Node_PortsChanged(data.Value.Changes);
        }

        /// <summary>
        /// Any time the Node has a change to the Port arrangement, check for changes
        /// </summary>
        private void Node_PortsChanged(IEnumerable<PortChange> changedPorts)
        {
            // Changes are ignored after disposal and whenever initialization has not succeeded.
            if (IsDisposed) return;
            if (InitResult.InitAmount != InitializedAmount.Succeeded)
            {
                return;
            }
            var refreshNeeded = false;
            // A port counts as changed if it is either the old or the new port of a change; e.g.
            // with master port 3, changes 2→3 and 3→4 both match, but only one refresh runs.
            foreach (var change in changedPorts)
            {
                if ((change.OriginalPort == ModbusMasterPort) ||
                    (change.NewPort == ModbusMasterPort))
                {
                    refreshNeeded = true;
                }
            }
            if (refreshNeeded)
            {
                RefreshMasterPort();
            }
        }

        private void RefreshMasterPort()
        {
            IDsiModule dsiMaster;
            // If no module sits at that port, the earlier master reference is kept.
            if (!Node.Ports.TryGetValue((byte)ModbusMasterPort, out dsiMaster))
                return;

            IDsiHostModbusClass dsiModbusMaster;
            // When the module has no host Modbus data the out value is null, so the master becomes
            // null.
            dsiMaster.Data.TryGetValue(out dsiModbusMaster);
            m_modbusMaster = (DsiHostModbusClass)dsiModbusMaster;
        }
        /// <summary>
        /// The clone gets default catalog data and port -1, and has no adapters or master until it
        /// is initialized.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiCommModbusClass();
        }

        public IDsiHostModbusClass ModbusMaster
        {
            get
            {
                return m_modbusMaster;
            }
        }

        public ICommModbusDownloadAdapter ModbusRequiredDownloadAdapter { get; private set; }
        public ICommModbusUploadAdapter ModbusRequiredUploadAdapter { get; private set; }

        public ICommModbusDownloadAdapter ModbusAddressDownloadAdapter { get; private set; }
        public ICommModbusUploadAdapter ModbusAddressUploadAdapter { get; private set; }
        public ILiveCacheAdapter ModbusAddressLiveAdapter { get; private set; }
        public MultiDriveMaster MasterType
        {
            get { return CatalogData.MasterType; }
        }

        /// <summary>
        /// Whenever we do a download of ALL PARAMETERS.
        /// Must be run prior to writing the Drive count.
        /// However, also needs to run prior to writing All Parameters
        /// Because writing drive to port 2 requires drive 1 doesn't have those parameters written
        /// Only runs on download (not on startup)
        /// </summary>
        public void LoadRequiredMultidriveValues()
        {
            // Every write below shares this updater and one timestamp, so the master and all
            // slaves change as a single update set.
            using (var updater = new UpdatedDataSet(this.Node))
            {
                var nextTimeStamp = DateTime.UtcNow;
                if (ModbusMaster.IsNotNull())
                {
                    // Update Drive count for the master if we can
                    if (m_modbusMaster.DriveCount.Parameter.IsNotNull())
                    {
                        // The count is computed from the node's current port arrangement; the cast
                        // requires the concrete DsiCommDriveCount type.
                        var driveCount = (DsiCommDriveCount)m_modbusMaster.DriveCount;
                        m_modbusMaster.DriveCount.SetData(driveCount.GetDriveCountForCurrentPorts(), nextTimeStamp, updater);
                    }

                    // Mimic what the PC65 does - we will almost never change this, so don't bother sync-ing it.
                    if (m_modbusMaster.Pf520Multidrive.IsNotNull() && m_modbusMaster.Pf520Multidrive.Parameter.IsNotNull())
                    {
                        // Setting true makes the WritableBool write its TrueValue into the
                        // underlying parameter.
                        var value = (WritableBool)m_modbusMaster.Pf520Multidrive;
                        value.SetData(true, nextTimeStamp, updater);
                    }
                }

                // Update the slaves
                IDsiSlaveModbusClass drvModbus = null;
                // Select reads drvModbus, which the Where lambda's TryGetValue has just assigned;
                // this works only because LINQ evaluates Where then Select one element at a time.
                foreach (DsiSlaveModbusClass slave in this.Node.Ports.Values.Where(m => m.Data.TryGetValue<IDsiSlaveModbusClass>(out drvModbus))
                                                                .Select(m => drvModbus))
                {
                    // The master's port and this module's own port are skipped, so only other
                    // drives get the slave settings.
                    if (slave.Port == this.ModbusMasterPort || slave.Port == this.Port) continue;
                    // Original Application doesn't check isSync
                    if (slave.CommDataRate.Parameter.IsNotNull())
                    {
                        slave.CommDataRate.SetData(true, nextTimeStamp, updater);
                    }
                    if (slave.CommFormat.Parameter.IsNotNull())
                    {
                        slave.CommFormat.SetData(true, nextTimeStamp, updater);
                    }
                    if (slave.Pf520Multidrive.IsNotNull() && slave.Pf520Multidrive.Parameter.IsNotNull())
                    {
                        slave.Pf520Multidrive.SetData(true, nextTimeStamp, updater);
                    }
                }
            }
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // No changing data is exposed by path: it always returns false with a null result.
            changingData = null;
            return changingData.IsNotNull();
        }

        public override string Description
        {
            get { return Resources.Modbus_Description; }
        }
    }
}
