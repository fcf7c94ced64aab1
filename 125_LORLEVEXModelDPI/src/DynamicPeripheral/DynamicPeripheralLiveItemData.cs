/*
 * Carries six optional unsigned values for one live item: a first selection value, a second
 * selection value and a selector value, each with an Actual counterpart. Setters call
 * FailIfImmutable before writing, and CloneUnfrozen copies all six into a new instance. The
 * record-type Equals compares the plain three under ConfigNvsData and the Actual three under
 * VolatileData. The object-level Equals and the operators pass AllData, and the hash covers all
 * six.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralLiveItemData : FreezableBase
    {
        #region Properties

        public uint? FirstSelectionParameterValue
        {
            get => m_firstSelectionParameterValue;
            set
            {
                // As in every setter here, the mutability check precedes the write, so nothing is
                // stored until it returns.
                FailIfImmutable();
                m_firstSelectionParameterValue = value;
            }
        }
        private uint? m_firstSelectionParameterValue;

        public uint? SecondSelectionParameterValue
        {
            get => m_secondSelectionParameterValue;
            set
            {
                FailIfImmutable();
                m_secondSelectionParameterValue = value;
            }
        }
        private uint? m_secondSelectionParameterValue;

        public uint? SelectorParameterValue
        {
            get => m_selectorParameterValue;
            set
            {
                FailIfImmutable();
                m_selectorParameterValue = value;
            }
        }
        private uint? m_selectorParameterValue;

        /// <summary>
        /// The Actual values form a separate group: they count in the record-type comparison only
        /// when VolatileData is requested, while the plain three need ConfigNvsData.
        /// </summary>
        public uint? FirstSelectionParameterValueActual
        {
            get => m_firstSelectionParameterValueActual;
            set
            {
                FailIfImmutable();
                m_firstSelectionParameterValueActual = value;
            }
        }
        private uint? m_firstSelectionParameterValueActual;

        public uint? SecondSelectionParameterValueActual
        {
            get => m_secondSelectionParameterValueActual;
            set
            {
                FailIfImmutable();
                m_secondSelectionParameterValueActual = value;
            }
        }
        private uint? m_secondSelectionParameterValueActual;

        public uint? SelectorParameterValueActual
        {
            get => m_selectorParameterValueActual;
            set
            {
                FailIfImmutable();
                m_selectorParameterValueActual = value;
            }
        }
        private uint? m_selectorParameterValueActual;

        #endregion Properties

        #region FreezableBase Implementation

        public override IFreezable CloneUnfrozen()
        {
            return new DynamicPeripheralLiveItemData
            {
                FirstSelectionParameterValue = FirstSelectionParameterValue,
                SecondSelectionParameterValue = SecondSelectionParameterValue,
                SelectorParameterValue = SelectorParameterValue,
                FirstSelectionParameterValueActual = FirstSelectionParameterValueActual,
                SecondSelectionParameterValueActual = SecondSelectionParameterValueActual,
                SelectorParameterValueActual = SelectorParameterValueActual
            };
        }

        #endregion

        #region Equality

        public bool Equals(DynamicPeripheralLiveItemData other, RecordTypes recordTypes)
        {
            // Unlike Equals(DynamicPeripheralLiveItemData), which returns false for null, this
            // overload goes through Guard.ArgumentNotNull, so callers must pass an instance.
            Guard.ArgumentNotNull(other, nameof(other));

            bool result = true;

            // The groups are checked independently. With ConfigNvsData alone only the first three
            // pairs count, so two items differing only in SelectorParameterValueActual compare
            // equal. With neither flag set, result stays true for any two items.
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // Lifted == on uint? treats two nulls as equal and a null against a value such as
                // 5 as unequal.
                result &= FirstSelectionParameterValue  == other.FirstSelectionParameterValue;
                result &= SecondSelectionParameterValue == other.SecondSelectionParameterValue;
                result &= SelectorParameterValue        == other.SelectorParameterValue;
            }

            if (recordTypes.HasFlag(RecordTypes.VolatileData))
            {
                result &= FirstSelectionParameterValueActual  == other.FirstSelectionParameterValueActual;
                result &= SecondSelectionParameterValueActual == other.SecondSelectionParameterValueActual;
                result &= SelectorParameterValueActual        == other.SelectorParameterValueActual;
            }

            return result;
        }

        /// <summary>
        /// Both operators go through object.Equals, which settles the null cases and otherwise
        /// reaches Equals(object) and then the typed overload below.
        /// </summary>
        public static bool operator ==(DynamicPeripheralLiveItemData first, DynamicPeripheralLiveItemData second) => object.Equals(first, second);
        public static bool operator !=(DynamicPeripheralLiveItemData first, DynamicPeripheralLiveItemData second) => !object.Equals(first, second);

        public override bool Equals(object obj) => Equals(obj as DynamicPeripheralLiveItemData);

        public override int GetHashCode()
        {
            // All six values feed the hash, plain and Actual alike.
            return IntHashAlgorithm.GetHashCode(
                FirstSelectionParameterValue, SecondSelectionParameterValue, SelectorParameterValue,
                FirstSelectionParameterValueActual, SecondSelectionParameterValueActual, SelectorParameterValueActual);
        }

        public virtual bool Equals(DynamicPeripheralLiveItemData other)
        {
            // Requires the exact same runtime type, then defers to the flagged comparison with
            // RecordTypes.AllData.
            if (other.IsNull() || GetType() != other.GetType())
                return false;

            return Equals(other, RecordTypes.AllData);
        }

        #endregion Equality
    }
}
