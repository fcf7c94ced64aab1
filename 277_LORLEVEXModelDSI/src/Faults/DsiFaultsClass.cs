/*
 * Models a DSI module's fault area: a set of numbered fault entries plus commands to clear the
 * faults and the fault queue. The static constructor registers the adapters for this module's guid
 * and DpiMessage connections. Initialize sizes the fault list from DefinitionData and wires each
 * fault and command to sources from the factory registered for the primary connection type.
 * DefinitionData must therefore be set before Initialize, because it supplies the buffer size and
 * the returned version. TryGetChangingData resolves a path id to a command first, then to a fault.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Faults
{
    internal class DsiFaultsClass : DsiModuleData, IDsiFaultsClass
    {
        #region Constants
        /// <summary>
        /// The guid identifies this module data and keys every adapter registration made below.
        /// </summary>
        internal const string IDsiFaultsGuid = "ae9f14a7-f0b5-4a65-9c43-edfa9d3c329d";

        public const string PathIdClearFaults = "ClearFaults";
        public const string PathIdClearFaultQueue = "ClearFaultQueue";
        public const string PathIdResetDevice = "ResetDevice";
        #endregion

        #region Constructor
        static DsiFaultsClass()
        {
            var guid = Guid.Parse(IDsiFaultsGuid);
            // The key pairs the module guid with the DpiMessage type guid. Initialize looks it up
            // with Connection.PrimaryConnectionType, so the factory is found only when that type
            // matches.
            var readWrite = new DataToConnectionId(guid, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[readWrite] = new FaultsDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[readWrite] = new FaultsDefinitionDpiAdapter();

            IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid] = new FaultsDefinitionIuxmlAdapter();
        }

        public DsiFaultsClass()
            : base(new Guid(IDsiFaultsGuid))
        {
            m_faults = new SortedList<ushort, IDsiFault>();
            // The read-only view wraps the same sorted list, so faults added later in Initialize
            // show through Faults.
            m_readonlyFaults = new System.Collections.ObjectModel.ReadOnlyDictionary<ushort, IDsiFault>(m_faults);

            m_clearFaults = new DsiClearFaults(this, PathIdClearFaults, Resources.ClearFaultsDescription);
            m_clearFaultQueue = new DsiFaultServices(this, PathIdClearFaultQueue, Resources.ClearFaultQueueDescription);
        }

        protected override Version Initialize(TaskToken token)
        {
            var id = Owner.ModuleId;

            base.Initialize(token);

            // An unsupported module returns Version0 before any fault is created, leaving Faults
            // empty and SizeOfFaultBuffer at 0.
            if (!IsSupported)
                return Math2.Version0;

            m_sizeOfFaultBuffer = DefinitionData.SizeOfFaultBuffer;

            // Fault keys run from 1 to the buffer size inclusive. A size of 3 gives keys 1, 2 and
            // 3; a size of 0 gives none.
            for (ushort i = (ushort)1; i <= m_sizeOfFaultBuffer; ++i)
            {
                m_faults.Add(i, new DsiFault(this, i));
            }

            object readers;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType), out readers);
            var adapterFactory = readers as IFaultsDpiLiveAdapterFactory;
            // Without a matching factory, the faults and commands are left with no read or write
            // sources.
            if (adapterFactory != null)
            {
                m_clearFaults.WriteSource = adapterFactory.GetFaultCommandReaderWriter(m_clearFaults, DsiFaultService.ClearFaults);
                m_clearFaultQueue.WriteSource = adapterFactory.GetFaultCommandReaderWriter(m_clearFaults, DsiFaultService.ClearFaultQueue);

                foreach (var fault in m_faults.Values)
                {
                    ((DsiFault)fault).ReadSource = adapterFactory.GetFaultReadFullReader(fault);
                }
            } // if

            // The module version comes from the definition data, not from what was wired.
            return DefinitionData.Version;
        }
        #endregion

        protected override CacheableObject CloneWithoutData()
        {
            return new DsiFaultsClass();
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            // The command path ids are checked first. Only if neither matches are the faults
            // searched by PathId, and the first fault that matches wins.
            switch (pathId)
            {
                case PathIdClearFaults:
                    changingData = ClearFaults;
                    break;
                case PathIdClearFaultQueue:
                    changingData = ClearFaultQueue;
                    break;
            }
            if (changingData.IsNull())
            {
                foreach (var fault in Faults.Values)
                {
                    if (fault.PathId == pathId)
                    {
                        changingData = fault;
                        break;
                    }

                } // foreach
            }
            return changingData.IsNotNull();
        }

        #region Data
        FaultsDefinitionData m_definitionData = new FaultsDefinitionData();
        public FaultsDefinitionData DefinitionData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_definitionData; }
            set
            {
                // Null is rejected so that Initialize can always read SizeOfFaultBuffer and
                // Version.
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_definitionData = value;
            }
        }
        #endregion

        #region IDsiFaultsClass methods
        DsiClearFaults m_clearFaults;
        public IDsiFaultService ClearFaults
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_clearFaults; }
        }

        DsiFaultServices m_clearFaultQueue;
        public IDsiFaultService ClearFaultQueue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_clearFaultQueue; }
        }

        SortedList<ushort, IDsiFault> m_faults;
        System.Collections.ObjectModel.ReadOnlyDictionary<ushort, IDsiFault> m_readonlyFaults;
        // key is the fault index
        public System.Collections.ObjectModel.ReadOnlyDictionary<ushort, IDsiFault> Faults
        {
            get { return m_readonlyFaults; }
        }

        ushort m_sizeOfFaultBuffer;
        /// <summary>
        /// Size of the fault buffer in the network
        /// </summary>
        public int SizeOfFaultBuffer
        {
            // The value is 0 until Initialize runs on a supported module.
            get { return m_sizeOfFaultBuffer; }
        }

        #endregion

        public override string Description
        {
            get { return Resources.Faults_Description; }
        }

        public override bool IsSupported
        {
            get
            {
                // A device reporting the BootMode support bit has no fault support. Any other
                // device is treated as supported.
                if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Determines if fault text is unicode
        /// </summary>
        public bool IsUnicode
        {
            // The fault text encoding follows the device's Unicode setting.
            get { return DeviceInfo.IsUnicode; }
        }
    }
}
