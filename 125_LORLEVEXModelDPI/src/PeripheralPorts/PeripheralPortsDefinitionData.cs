/*
 * Holds a peripheral ports definition record: port availability masks, required virtual devices,
 * selection instances, several ushort lists and the definition records of individual port items.
 * Scalar setters pass through FailIfImmutable before assigning. The lists have no setters and are
 * filled in place, as CloneUnfrozenOverride does. Freezing swaps each list for its AsReadOnly
 * result and freezes every item record. Equality compares the fields only for the Database record
 * type, while the hash always covers every field.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsDefinitionData : RecordInfo
    {
        public uint AccessLevelSelectionInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_accessLevelSelectionInstance; }
            set
            {
                // The base immutability check runs before the assignment; every scalar setter in
                // this record follows the same order.
                FailIfImmutable();
                m_accessLevelSelectionInstance = value;
            }
        }
        /// <summary>
        /// Callers add to the list returned here. It is the mutable List until the record is
        /// frozen, and the AsReadOnly result afterwards.
        /// </summary>
        public IList<ushort> AccessLevelSelections
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_accessLevelSelections; }
        }
        public PortBitFlags AvailablePeripheralPorts
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_availablePeripheralPorts; }
            set
            {
                FailIfImmutable();
                m_availablePeripheralPorts = value;
            }
        }
        public PortBitFlags AvailablePorts
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_availablePorts; }
            set
            {
                FailIfImmutable();
                m_availablePorts = value;
            }
        }
        public IList<ushort> ControlSourceSelectParameterList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_controlSourceSelectParameterList; }
        }
        public RequiredVirtualDevices RequiredVirtualDevs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_requiredVirtualDevs; }
            set
            {
                FailIfImmutable();
                m_requiredVirtualDevs = value;
            }
        }
        public IList<ushort> SmartParameterList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_smartParameterList; }
        }
        public IList<ushort> StatusParameterList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_statusParameterList; }
        }
        public uint UserSetSelectionInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_userSetSelectionInstance; }
            set
            {
                FailIfImmutable();
                m_userSetSelectionInstance = value;
            }
        }
        public IList<ushort> UserSetSelections
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_userSetSelections; }
        }
        /// <summary>
        /// These are child records; this record clones and freezes them together with itself.
        /// </summary>
        public IList<PeripheralPortsDefinitionItemData> PeripheralPortItems
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_peripheralPortItems; }
        }

        #region RecordInfo Members

        /// <summary>
        /// Returns false when obj is not a PeripheralPortsDefinitionData. Fields are compared only
        /// if recordType includes Database; for any other record type, two records of this type
        /// compare equal.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var info = obj as PeripheralPortsDefinitionData;
            if (info.IsNull())
            {
                return false;
            }
            var result = true;
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Scalars are compared with == and lists with SequenceEqual2; all eleven fields
                // must match.
                result &= (AccessLevelSelectionInstance == info.AccessLevelSelectionInstance) && AccessLevelSelections.SequenceEqual2(info.AccessLevelSelections) && (AvailablePeripheralPorts == info.AvailablePeripheralPorts) && (AvailablePorts == info.AvailablePorts) && ControlSourceSelectParameterList.SequenceEqual2(info.ControlSourceSelectParameterList) && (RequiredVirtualDevs == info.RequiredVirtualDevs) && SmartParameterList.SequenceEqual2(info.SmartParameterList) && StatusParameterList.SequenceEqual2(info.StatusParameterList) && (UserSetSelectionInstance == info.UserSetSelectionInstance) && UserSetSelections.SequenceEqual2(info.UserSetSelections) && PeripheralPortItems.SequenceEqual2(info.PeripheralPortItems);
            }
            return result;
        }

        public override int GetHashCode()
        {
            // The same eleven fields are hashed regardless of record type, lists through their
            // sequence hash, so records equal under Database also hash alike.
            return IntHashAlgorithm.GetHashCode(AccessLevelSelectionInstance, AccessLevelSelections.GetSequenceHash(), AvailablePeripheralPorts, AvailablePorts, ControlSourceSelectParameterList.GetSequenceHash(), RequiredVirtualDevs, SmartParameterList.GetSequenceHash(), StatusParameterList.GetSequenceHash(), UserSetSelectionInstance, UserSetSelections.GetSequenceHash(), PeripheralPortItems.GetSequenceHash());
        }

        #endregion
        #region ICloneable Members

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The copy's scalars go through the initializer's setters on the new record. Its lists
            // start empty, so AddRange fills them with this record's values. Each item is cloned
            // unfrozen, so the copy holds no child of the source.
            var pData = new PeripheralPortsDefinitionData
            {
                AccessLevelSelectionInstance = AccessLevelSelectionInstance,
                AvailablePeripheralPorts = AvailablePeripheralPorts,
                AvailablePorts = AvailablePorts,
                RequiredVirtualDevs = RequiredVirtualDevs,
                UserSetSelectionInstance = UserSetSelectionInstance
            };
            pData.AccessLevelSelections.AddRange(AccessLevelSelections);
            pData.ControlSourceSelectParameterList.AddRange(ControlSourceSelectParameterList);
            pData.SmartParameterList.AddRange(SmartParameterList);
            pData.StatusParameterList.AddRange(StatusParameterList);
            pData.UserSetSelections.AddRange(UserSetSelections);
            foreach (var pItem in PeripheralPortItems)
            {
                pData.PeripheralPortItems.Add((PeripheralPortsDefinitionItemData)pItem.CloneUnfrozen());
            }
            return pData;
        }

        #endregion
        #region RecordInfo Members

        /// <summary>
        /// Calls base first, then replaces each list field with its AsReadOnly result so the
        /// getters return that from now on, and finally freezes every child item.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Update children and self item lists
            m_accessLevelSelections = m_accessLevelSelections.AsReadOnly();
            m_controlSourceSelectParameterList = m_controlSourceSelectParameterList.AsReadOnly();
            m_smartParameterList = m_smartParameterList.AsReadOnly();
            m_statusParameterList = m_statusParameterList.AsReadOnly();
            m_userSetSelections = m_userSetSelections.AsReadOnly();
            m_peripheralPortItems = m_peripheralPortItems.AsReadOnly();
            // The items are reached through the newly replaced list, which the loop only reads.
            foreach (var item in m_peripheralPortItems)
            {
                item.Freeze();
            }
        }

        #endregion
        private uint m_accessLevelSelectionInstance;
        private PortBitFlags m_availablePeripheralPorts;
        private PortBitFlags m_availablePorts;
        private RequiredVirtualDevices m_requiredVirtualDevs;
        private uint m_userSetSelectionInstance;
        /// <summary>
        /// Each list starts empty, so a new record's lists can be filled through the getters
        /// without setup.
        /// </summary>
        private IList<ushort> m_accessLevelSelections = new List<ushort>();
        private IList<ushort> m_controlSourceSelectParameterList = new List<ushort>();
        private IList<ushort> m_smartParameterList = new List<ushort>();
        private IList<ushort> m_statusParameterList = new List<ushort>();
        private IList<ushort> m_userSetSelections = new List<ushort>();
        private IList<PeripheralPortsDefinitionItemData> m_peripheralPortItems = new List<PeripheralPortsDefinitionItemData>();
    }
}
