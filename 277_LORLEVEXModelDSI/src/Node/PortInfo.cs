/*
 * Holds one port record for a node edit: the port and id it started with, the port and id it is to
 * have, and peripheral data looked up when it is built. The constructors set the new values equal
 * to the original ones. The Update methods change only the new side, and IsModified compares the
 * two sides.
 */
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.DSI.PeriphInfo;

namespace LORLEVEX.Model.DSI.Node
{
    class PortInfo
    {
        public byte? OriginalPort { get; private set; }
        public DsiId OriginalId { get; private set; }
        public ModuleRecordInfo ModuleConfig { get; set; }

        /// <summary>
        /// Null means deleted, or not yet placed for a record built without a port.
        /// </summary>
        private byte? m_newPort;
        public byte? NewPort 
        {
            [DebuggerStepThrough]
            get
            {
                return m_newPort;
            }
        }

        private DsiId m_newId;
        public DsiId NewId 
        {
            get
            {
                return m_newId;
            }
        }

        public DsiDriverCode DriverCode { get; private set; }
        public string GroupCategory { get; private set; }

        public bool IsModified 
        {
            [DebuggerStepThrough]
            get
            {
                // Example: original port 2 with NewPort null after UpdatePortToDelete gives 2 !=
                // null, so the record counts as modified.
                return (int?)OriginalPort != (int?)NewPort
                    || (ModuleId)OriginalId != (ModuleId)NewId;
            }
        }

        /// <summary>
        /// ModuleConfig is shared with the copy, not cloned.
        /// </summary>
        public PortInfo Clone()
        {
            return new PortInfo()
                {
                    m_newId = NewId,
                    m_newPort = NewPort,
                    DriverCode = DriverCode,
                    OriginalId = OriginalId,
                    OriginalPort = OriginalPort,
                    GroupCategory = GroupCategory,
                    ModuleConfig = ModuleConfig,
                };
        }

        private PortInfo() 
        {
        }

        public PortInfo(byte? port, DsiId originalID)
        {
            OriginalPort = port;
            m_newPort = port;
            OriginalId = originalID;
            m_newId = OriginalId;

            var catalogData = CatalogExtensions
                .GetCatalogData(
                    ObjectCatalog.Default, 
                    m_newId, 
                    typeof(IDsiPeriphInfoClass).GUID);

            // When the catalog lookup fails, DriverCode and GroupCategory keep their default
            // values.
            if (catalogData.Result.IsSuccess())
            {
                var periphInfo = (PeriphInfoCatalogData)catalogData.Data;
                DriverCode = periphInfo.DriverCode;
                GroupCategory = periphInfo.Category;
            }
        }

        public PortInfo(byte? port, Module copyFrom)
        {
            OriginalPort = port;
            m_newPort = port;
            OriginalId = (DsiId)copyFrom.ModuleId;
            m_newId = OriginalId;

            IDsiPeriphInfoClass periphInfo;

            if (copyFrom.Data.TryGetValue<IDsiPeriphInfoClass>(out periphInfo))
            {
                DriverCode = periphInfo.DriverCode;
                GroupCategory = periphInfo.Category;
            }
        }

        public void UpdatePortToDelete()
        {
            m_newPort = null;
        }

        public void UpdatePort(byte value)
        {
            m_newPort = value;
        }

        public void UpdateId(DsiId id)
        {
            m_newId = id;
        }
    }
}
