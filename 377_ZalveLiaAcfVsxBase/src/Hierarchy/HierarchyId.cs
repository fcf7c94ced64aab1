namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using Microsoft.VisualStudio;

    /// <summary>The item id of a node in its hierarchy (VSITEMID), convertible to and from uint.</summary>
    public struct HierarchyId : IEquatable<HierarchyId>
    {
        public static readonly HierarchyId Root = new HierarchyId(VSConstants.VSITEMID_ROOT);
        public static readonly HierarchyId Nil = new HierarchyId(VSConstants.VSITEMID_NIL);

        private readonly uint _value;

        public HierarchyId(uint value)
        {
            _value = value;
        }

        /// <summary>An item id as the shell hands it in a VARIANT (int or uint).</summary>
        public static uint FromVariant(object value)
        {
            if (value is uint)
            {
                return (uint)value;
            }
            return value == null ? VSConstants.VSITEMID_NIL : unchecked((uint)Convert.ToInt64(value));
        }

        public bool IsRoot
        {
            get { return _value == VSConstants.VSITEMID_ROOT; }
        }

        public bool IsNil
        {
            get { return _value == VSConstants.VSITEMID_NIL; }
        }

        public static implicit operator HierarchyId(uint value)
        {
            return new HierarchyId(value);
        }

        public static explicit operator uint(HierarchyId id)
        {
            return id._value;
        }

        public static bool operator ==(HierarchyId a, HierarchyId b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(HierarchyId a, HierarchyId b)
        {
            return a._value != b._value;
        }

        public bool Equals(HierarchyId other)
        {
            return _value == other._value;
        }

        public override bool Equals(object obj)
        {
            return obj is HierarchyId && Equals((HierarchyId)obj);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
