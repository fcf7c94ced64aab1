/*
 * Freezable definition of one parameter: a descriptor, ushort minimum, maximum and default values,
 * and a units string. Every setter checks immutability, so values can change only before freezing.
 * CloneUnfrozen copies all five values, cloning the descriptor, into an editable instance, and
 * equality and hashing cover the same five.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.Parameters
{
    public class ParametersDefinitionItemData : FreezableBase
    {
        private DsiParameterDescriptor m_descriptor = new DsiParameterDescriptor();
        public DsiParameterDescriptor Descriptor
        {
            [DebuggerStepThrough]
            get
            {
                return m_descriptor;
            }
            set
            {
                // Null is rejected before the immutability check, so assigning null on a frozen
                // item throws ArgumentNullException rather than failing the immutability check.
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                FailIfImmutable();
                m_descriptor = value;
            }
        }

        private ushort m_minimum = 0;
        public ushort Minimum
        {
            [DebuggerStepThrough]
            get
            {
                return m_minimum;
            }
            set
            {
                FailIfImmutable();
                m_minimum = value;
            }
        }

        private ushort m_maximum = 0;
        public ushort Maximum
        {
            [DebuggerStepThrough]
            get
            {
                return m_maximum;
            }
            set
            {
                FailIfImmutable();
                m_maximum = value;
            }
        }

        private ushort m_default = 0;
        public ushort Default
        {
            [DebuggerStepThrough]
            get
            {
                return m_default;
            }
            set
            {
                FailIfImmutable();
                m_default = value;
            }
        }

        private string m_units = string.Empty;
        public string Units
        {
            [DebuggerStepThrough]
            get
            {
                return m_units;
            }
            set
            {
                // The null check comes first, then immutability; the stored value is
                // value.TrimEndNullWhite(), so reading Units back can differ from the string
                // assigned.
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_units = value.TrimEndNullWhite();
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            // The descriptor is cloned unfrozen, so the copy's descriptor can change without
            // affecting this one.
            return new ParametersDefinitionItemData
            {
                Descriptor = (DsiParameterDescriptor)Descriptor.CloneUnfrozen(),
                Minimum = Minimum,
                Maximum = Maximum,
                Default = Default,
                Units = Units
            };
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParametersDefinitionItemData;
            if (other.IsNull())
            {
                return false;
            }
            
            // The descriptor is compared with its own Equals and Units with ordinal string
            // equality.
            return
                Descriptor.Equals(other.Descriptor) &&
                Minimum == other.Minimum &&
                Maximum == other.Maximum &&
                Default == other.Default &&
                Units == other.Units;
        }

        public override int GetHashCode()
        {
            // The hash combines the same five values Equals compares, so equal items always hash
            // alike.
            return IntHashAlgorithm.GetHashCode(Descriptor, Minimum, Maximum, Default, Units);
        }
    }

}
