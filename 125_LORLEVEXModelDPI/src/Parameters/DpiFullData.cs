/*
 * Holds the full description of one DPI parameter: its descriptor flags, current value, name,
 * units, limits, default and scaling fields. It is a serializable abstract base for the online and
 * offline records. Equality and hashing cover all twelve properties.
 */
using System;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    [Serializable]
    public abstract class DpiFullData
    {
        #region Properties

        public DpiParameterDescriptor DpiDescriptor { get; set; }
        public DpiParameterExtendedDescriptor DpiExtendedDescriptor { get; set; }
        public uint ParameterValue { get; set; }
        public string ParameterName { get; set; }
        public string Units { get; set; }
        public uint Minimum { get; set; }
        public uint Maximum { get; set; }
        public uint Default { get; set; }
        public ushort Multiplier { get; set; }
        public ushort Divisor { get; set; }
        public ushort Base { get; set; }
        public short Offset { get; set; }
        #endregion

        protected DpiFullData() { }

        #region Overrides

        /// <summary>
        /// Combines all twelve properties in the order Equals compares them, so equal instances
        /// hash alike. Derived classes fold their extra fields into this value.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(new object[] { DpiDescriptor, DpiExtendedDescriptor, ParameterValue, ParameterName, Units, Minimum, Maximum, Default, Multiplier, Divisor, Base, Offset });
        }

        /// <summary>
        /// Equality requires the exact same runtime type, so an online record never equals an
        /// offline one even when every shared field matches. A null or unrelated argument becomes
        /// null through the as-cast and fails the IsNotNull check. Strings compare by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            DpiFullData data = obj as DpiFullData;
            return (this.RefEquals(data) ||
                    (data.IsNotNull()
                     && (GetType() == data.GetType())
                     && DpiDescriptor == data.DpiDescriptor
                     && DpiExtendedDescriptor == data.DpiExtendedDescriptor
                     && ParameterValue == data.ParameterValue
                     && ParameterName == data.ParameterName
                     && Units == data.Units
                     && Minimum == data.Minimum
                     && Maximum == data.Maximum
                     && Default == data.Default
                     && Multiplier == data.Multiplier
                     && Divisor == data.Divisor
                     && Base == data.Base
                     && Offset == data.Offset
                   ));
        }
        #endregion
    }
}
