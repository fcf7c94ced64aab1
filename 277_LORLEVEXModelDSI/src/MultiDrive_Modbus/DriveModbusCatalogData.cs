/*
 * Catalog settings for a drive's Modbus slave side. They hold parameter numbers for the node
 * address, data rate, comm format and an optional PF520 multi-drive setting. They also hold the
 * true values for the data-rate and comm-format booleans. DsiSlaveModbusClass reads them in
 * Initialize to bind each setting to a parameter item. Setters fail once the object is frozen,
 * cloning yields an editable copy, and equality compares all six fields.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    internal class DriveModbusCatalogData : FreezableBase
    {
        /// <summary>
        /// Each *Param value is used by DsiSlaveModbusClass as the key into Parameters.Items.
        /// </summary>
        private ushort m_nodeAddrParam = 0;
        public ushort NodeAddrParam
        {
            [DebuggerStepThrough]
            get { return m_nodeAddrParam; }
            set
            {
                FailIfImmutable();
                m_nodeAddrParam = value;
            }
        }

        private ushort m_datarateParam = 0;
        public ushort DataRateParam
        {
            [DebuggerStepThrough]
            get { return m_datarateParam; }
            set
            {
                FailIfImmutable();
                m_datarateParam = value;
            }
        }
        /// <summary>
        /// Passed as the value that the data-rate WritableBool treats as true.
        /// </summary>
        private ushort m_dataRateValidVal = 0;
        public ushort DataRateValidVal
        {
            [DebuggerStepThrough]
            get { return m_dataRateValidVal; }
            set
            {
                FailIfImmutable();
                m_dataRateValidVal = value;
            }
        }

        private ushort m_commFormatParam = 0;
        public ushort CommFormatParam
        {
            [DebuggerStepThrough]
            get { return m_commFormatParam; }
            set
            {
                FailIfImmutable();
                m_commFormatParam = value;
            }
        }

        /// <summary>
        /// Passed as the value that the comm-format WritableBool treats as true.
        /// </summary>
        private ushort m_commFormatValidVal = 0;
        public ushort CommFormatValidVal
        {
            [DebuggerStepThrough]
            get { return m_commFormatValidVal; }
            set
            {
                FailIfImmutable();
                m_commFormatValidVal = value;
            }
        }

        /// <summary>
        /// Zero means the drive has no PF520 multi-drive parameter, and DsiSlaveModbusClass then
        /// skips creating that setting.
        /// </summary>
        private ushort m_pf520MultiDriveParam = 0;
        public ushort Pf520MultiDriveParam
        {
            [DebuggerStepThrough]
            get { return m_pf520MultiDriveParam; }
            set
            {
                FailIfImmutable();
                m_pf520MultiDriveParam = value;
            }
        }
        

        public override IFreezable CloneUnfrozen()
        {
            return new DriveModbusCatalogData()
            {
                CommFormatParam = CommFormatParam,
                CommFormatValidVal = CommFormatValidVal,
                DataRateParam = DataRateParam,
                DataRateValidVal = DataRateValidVal,
                NodeAddrParam = NodeAddrParam,
                Pf520MultiDriveParam = Pf520MultiDriveParam
            };
        }

        /// <summary>
        /// Null or another type gives false; otherwise all six fields must match.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var equalsee = obj as DriveModbusCatalogData;

            if (equalsee.IsNull())
            {
                return false;
            }

            return ((equalsee.CommFormatParam == CommFormatParam) &&
                     (equalsee.CommFormatValidVal == CommFormatValidVal) &&
                     (equalsee.DataRateParam == DataRateParam) &&
                     (equalsee.DataRateValidVal == DataRateValidVal) &&
                     (equalsee.NodeAddrParam == NodeAddrParam) &&
                     (equalsee.Pf520MultiDriveParam == Pf520MultiDriveParam));
        }

        /// <summary>
        /// Hashes five of the six compared fields and leaves out CommFormatParam. Equal objects
        /// still get equal hashes, because equality checks every field hashed here.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(CommFormatValidVal, DataRateParam, DataRateValidVal, NodeAddrParam, Pf520MultiDriveParam);
        }
    }
}
