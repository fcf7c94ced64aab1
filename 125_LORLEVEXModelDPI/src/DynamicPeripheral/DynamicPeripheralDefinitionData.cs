/*
 * Holds the freezable definition of the dynamic peripheral module: a list of item definitions,
 * each with a port number, parameter numbers, a selector enumeration value and a mapping table.
 * Both levels follow one pattern: setters guard with FailIfImmutable, OnFrozen swaps lists for
 * read-only wrappers and freezes the children, and cloning builds a deep, editable copy. Equality
 * and hashing cover every field and the mapping table in order, so definitions can be compared
 * element by element.
 */
using LORLEVEX.Model.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralDefinitionData : RecordInfo
    {
        public IList<DynamicPeripheralDefinitionItemData> Items
        {
            get { return m_items; }
            set
            {
                FailIfImmutable();
                m_items = value;
            }
        }

        private IList<DynamicPeripheralDefinitionItemData> m_items = new List<DynamicPeripheralDefinitionItemData>();

        /// <summary>
        /// Only record types with a Database flag compare the item lists; for any other record type
        /// two DynamicPeripheralDefinitionData instances are equal whatever their content, and any
        /// other RecordInfo type is unequal.
        /// </summary>
        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as DynamicPeripheralDefinitionData;

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (other.IsNull())
            {
                return false;
            }

            var same = true;

            if (recordType.HasAnyFlag(RecordTypes.Database))
            {
                // SequenceEqual uses the items' Equals and respects order: the same two items in
                // swapped order compare unequal.
                same &= Items.SequenceEqual(other.Items);
            }
            return same;
        }

        /// <summary>
        /// Hashes the items in order, independent of record type, over the same items that Equals
        /// compares for Database records.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetSequenceHash(m_items);
        }

        /// <summary>
        /// The clone starts unfrozen and receives unfrozen copies of each item, so editing it
        /// leaves this instance unchanged.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            var result = new DynamicPeripheralDefinitionData();

            result.m_items.AddRange(m_items.Select(a => (DynamicPeripheralDefinitionItemData)a.CloneUnfrozen()));

            return result;
        }

        /// <summary>
        /// The list is swapped for a read-only wrapper before the items are frozen and
        /// base.OnFrozen runs.
        /// </summary>
        protected override void OnFrozen()
        {
            m_items = m_items.AsReadOnly();
            foreach (var i in m_items)
            {
                i.Freeze();
            }
            base.OnFrozen();
        }
    }

    /// <summary>
    /// One port's definition: parameter numbers are UInt16, while the port number and selector
    /// enumeration value are bytes.
    /// </summary>
    public class DynamicPeripheralDefinitionItemData : FreezableBase, IEquatable<DynamicPeripheralDefinitionItemData>
    {
        public DynamicPeripheralDefinitionItemData()
        {
        }

        private Byte m_portNumber;
        private UInt16 m_firstSelectionParameterNumber;
        private UInt16 m_secondSelectionParameterNumber;
        private UInt16 m_firstActualParameterNumber;
        private UInt16 m_secondActualParameterNumber;
        private UInt16 m_selectorParmeterNumberConfig;
        private UInt16 m_selectorParameterNumberActual;
        private Byte m_selectorEnumerationValue;

        public Byte PortNumber
        {
            get { return m_portNumber; }
            set
            {
                FailIfImmutable();
                m_portNumber = value;
            }
        }

        public UInt16 FirstSelectionParameterNumber
        {
            get { return m_firstSelectionParameterNumber; }
            set
            {
                FailIfImmutable();
                m_firstSelectionParameterNumber = value;
            }
        }

        public UInt16 SecondSelectionParameterNumber
        {
            get { return m_secondSelectionParameterNumber; }
            set
            {
                FailIfImmutable();
                m_secondSelectionParameterNumber = value;
            }
        }

        public UInt16 FirstActualParameterNumber
        {
            get { return m_firstActualParameterNumber; }
            set
            {
                FailIfImmutable();
                m_firstActualParameterNumber = value;
            }
        }

        public UInt16 SecondActualParameterNumber
        {
            get { return m_secondActualParameterNumber; }
            set
            {
                FailIfImmutable();
                m_secondActualParameterNumber = value;
            }
        }

        public UInt16 SelectorParmeterNumberConfig
        {
            get { return m_selectorParmeterNumberConfig; }
            set
            {
                FailIfImmutable();
                m_selectorParmeterNumberConfig = value;
            }
        }

        public UInt16 SelectorParameterNumberActual
        {
            get { return m_selectorParameterNumberActual; }
            set
            {
                FailIfImmutable();
                m_selectorParameterNumberActual = value;
            }
        }

        public Byte SelectorEnumerationValue
        {
            get { return m_selectorEnumerationValue; }
            set
            {
                FailIfImmutable();
                m_selectorEnumerationValue = value;
            }
        }

        /// <summary>
        /// The property has no setter, but the list itself can be filled until the item is frozen,
        /// when OnFrozen replaces it with a read-only wrapper.
        /// </summary>
        public IList<DynamicPeripheralDefinitionItemMappingTableData> MappingTable
        {
            get { return m_mappingTable; }
        }

        private IList<DynamicPeripheralDefinitionItemMappingTableData> m_mappingTable = new List<DynamicPeripheralDefinitionItemMappingTableData>();

        protected override void OnFrozen()
        {
            m_mappingTable = m_mappingTable.AsReadOnly();
            foreach (var i in m_mappingTable)
            {
                i.Freeze();
            }
            base.OnFrozen();
        }

        /// <summary>
        /// The object initializer runs on a new, unfrozen instance, so the guarded setters accept
        /// the copied values; mapping entries are cloned unfrozen as well.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            var result = new DynamicPeripheralDefinitionItemData()
            {
                FirstSelectionParameterNumber = FirstSelectionParameterNumber,
                FirstActualParameterNumber = FirstActualParameterNumber,
                PortNumber = PortNumber,
                SecondActualParameterNumber = SecondActualParameterNumber,
                SecondSelectionParameterNumber = SecondSelectionParameterNumber,
                SelectorEnumerationValue = SelectorEnumerationValue,
                SelectorParameterNumberActual = SelectorParameterNumberActual,
                SelectorParmeterNumberConfig = SelectorParmeterNumberConfig
            };

            result.m_mappingTable.AddRange(m_mappingTable.Select(a =>(DynamicPeripheralDefinitionItemMappingTableData)a.CloneUnfrozen()));

            return result;
        }

        /// <summary>
        /// object.Equals treats two nulls as equal and one null as unequal, and otherwise calls the
        /// overridden Equals(object).
        /// </summary>
        public static Boolean operator ==(DynamicPeripheralDefinitionItemData first, DynamicPeripheralDefinitionItemData second)
        {
            return object.Equals(first, second);
        }

        public static Boolean operator !=(DynamicPeripheralDefinitionItemData first, DynamicPeripheralDefinitionItemData second)
        {
            return !object.Equals(first, second);
        }

        public override Boolean Equals(object obj)
        {
            var other = obj as DynamicPeripheralDefinitionItemData;
            return Equals(other);
        }


        /// <summary>
        /// Combines every field that Equals compares, with the mapping table folded in as an
        /// ordered sequence hash, so equal items hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(FirstSelectionParameterNumber, FirstActualParameterNumber, PortNumber, SecondSelectionParameterNumber, SecondActualParameterNumber, SelectorEnumerationValue, SelectorParameterNumberActual, SelectorParmeterNumberConfig, IntHashAlgorithm.GetSequenceHash(MappingTable));
        }


        /// <summary>
        /// Requires the exact same runtime type, so a derived instance never equals a base one; all
        /// scalar fields and the mapping table, in order, must match.
        /// </summary>
        public virtual Boolean Equals(DynamicPeripheralDefinitionItemData other)
        {
            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }

            return (this.FirstSelectionParameterNumber == other.FirstSelectionParameterNumber)
                && (this.FirstActualParameterNumber == other.FirstActualParameterNumber)
                && (this.PortNumber == other.PortNumber)
                && (this.SecondSelectionParameterNumber == other.SecondSelectionParameterNumber)
                && (this.SecondActualParameterNumber == other.SecondActualParameterNumber)
                && (this.SelectorEnumerationValue == other.SelectorEnumerationValue)
                && (this.SelectorParameterNumberActual == other.SelectorParameterNumberActual)
                && (this.SelectorParmeterNumberConfig == other.SelectorParmeterNumberConfig)
                && (this.MappingTable.SequenceEqual(other.MappingTable));
        }
    }

}
