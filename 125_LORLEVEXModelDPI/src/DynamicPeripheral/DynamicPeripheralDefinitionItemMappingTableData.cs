/*
 * Holds one entry of a mapping table as four byte values: two selection parameter values plus a
 * family code and config code pair. Every setter calls FailIfImmutable before writing, and
 * CloneUnfrozen gives a new copy built through those same setters. Equality and hashing both use
 * all four bytes and require the same runtime type, and an entry counts as disabled when both
 * codes are zero.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralDefinitionItemMappingTableData : FreezableBase, IEquatable<DynamicPeripheralDefinitionItemMappingTableData>
    {
        #region Properties

        public byte FirstSelectionParameterValue
        {
            get => m_firstSelectionParameterValue;
            set
            {
                // Each setter runs the mutability check before storing, so the field is written
                // only once that check returns.
                FailIfImmutable();
                m_firstSelectionParameterValue = value;
            }
        }
        private byte m_firstSelectionParameterValue;

        public byte SecondSelectionParameterValue
        {
            get => m_secondSelectionParameterValue;
            set
            {
                FailIfImmutable();
                m_secondSelectionParameterValue = value;
            }
        }
        private byte m_secondSelectionParameterValue;

        public byte FamilyCode
        {
            get => m_familyCode;
            set
            {
                FailIfImmutable();
                m_familyCode = value;
            }
        }
        private byte m_familyCode;

        public byte ConfigCode
        {
            get => m_configCode;
            set
            {
                FailIfImmutable();
                m_configCode = value;
            }
        }
        private byte m_configCode;

        /// <summary>
        /// The selection values play no part here: FamilyCode 0 with ConfigCode 0 gives true, while
        /// FamilyCode 0 with ConfigCode 3 gives false.
        /// </summary>
        public bool IsDisabled => FamilyCode == 0 && ConfigCode == 0;

        #endregion Properties

        #region FreezableBase Implementation

        public override IFreezable CloneUnfrozen()
        {
            // The setters run on a new, never-frozen instance, so their mutability checks apply to
            // the copy, not to this object.
            return new DynamicPeripheralDefinitionItemMappingTableData
            {
                FirstSelectionParameterValue = FirstSelectionParameterValue,
                SecondSelectionParameterValue = SecondSelectionParameterValue,
                FamilyCode = FamilyCode,
                ConfigCode = ConfigCode
            };
        }

        #endregion

        #region Equality

        public static bool operator ==(DynamicPeripheralDefinitionItemMappingTableData first, DynamicPeripheralDefinitionItemMappingTableData second)
        {
            // The static object.Equals returns true for two nulls and false when only one is null;
            // otherwise it calls the overridden Equals(object).
            return object.Equals(first, second);
        }

        public static bool operator !=(DynamicPeripheralDefinitionItemMappingTableData first, DynamicPeripheralDefinitionItemMappingTableData second)
        {
            return !object.Equals(first, second);
        }

        /// <summary>
        ///   Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to the current
        ///   object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as DynamicPeripheralDefinitionItemMappingTableData);
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields that Equals compares, so equal entries produce equal
            // hash codes.
            return IntHashAlgorithm.GetHashCode(FirstSelectionParameterValue, SecondSelectionParameterValue, FamilyCode, ConfigCode);
        }

        public virtual bool Equals(DynamicPeripheralDefinitionItemMappingTableData other)
        {
            // The exact type check means a derived instance never equals a base instance, even
            // with identical bytes.
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }

            return FirstSelectionParameterValue == other.FirstSelectionParameterValue
                && SecondSelectionParameterValue == other.SecondSelectionParameterValue
                && FamilyCode == other.FamilyCode
                && ConfigCode == other.ConfigCode;
        }

        #endregion Equality
    }
}
