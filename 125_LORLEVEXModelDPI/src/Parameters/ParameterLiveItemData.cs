/*
 * One live parameter entry holding an optional 32-bit value and an optional 16-bit link, both
 * settable only while unfrozen. Equality needs the exact same runtime type and matching Value and
 * Link, where two nulls match. The == and != operators go through object.Equals, so null operands
 * are handled. The hash combines Value and Link in the same way equality compares them.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParameterLiveItemData : FreezableBase, IEquatable<ParameterLiveItemData>
    {
        private uint? m_value;
        public uint? Value
        {
            get { return m_value; }
            set
            {
                FailIfImmutable();
                m_value = value;
            }
        }

        private ushort? m_link;
        public ushort? Link
        {
            get { return m_link; }
            set
            {
                FailIfImmutable();
                m_link = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new ParameterLiveItemData()
            {
                Value = Value,
                Link = Link
            };
        }

        public static bool operator ==(ParameterLiveItemData first, ParameterLiveItemData second)
        {
            // object.Equals returns true for two nulls and false when only one is null; otherwise
            // it calls the virtual Equals.
            return object.Equals(first, second);
        }

        public static bool operator !=(ParameterLiveItemData first, ParameterLiveItemData second)
        {
            return !object.Equals(first, second);
        }

        public override bool Equals(object obj)
        {
            // A non-matching type becomes null through as, which the typed Equals rejects.
            return Equals(obj as ParameterLiveItemData);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Value, Link);
        }

        public virtual bool Equals(ParameterLiveItemData other)
        {
            if (other.IsNull())
                return false;

            // The exact type check keeps a derived instance from ever equaling a base instance
            // with the same values.
            if (this.GetType() != other.GetType())
                return false;

            // Lifted comparison: null equals null, and null never equals a number.
            if (Value != other.Value)
                return false;

            if (Link != other.Link)
                return false;

            return true;
        }
    }
}
