/*
 * Holds the fields shared by full diagnostic records (descriptors, raw value, range, default,
 * name, units and scaling) and gives them value-based equality and hashing.
 */
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    [Serializable]
    public abstract class DpiDiagnosticFullData
    {
        public DpiDiagnosticDescriptor DpiDiagnosticDescriptor { get; set; }
        public DpiDiagnosticExtendedDescriptor DpiDiagnosticExtendedDescriptor { get; set; }
        public UInt32 DiagnosticValue { get; set; }
        public String DiagnosticName { get; set; }
        public String Units { get; set; }
        public UInt32 Minimum { get; set; }
        public UInt32 Maximum { get; set; }
        public UInt32 Default { get; set; }
        public UInt16 Multiplier { get; set; }
        public UInt16 Divisor { get; set; }
        public UInt16 Base { get; set; }
        public Int16 Offset { get; set; }
        
        protected DpiDiagnosticFullData() { }

        /// <summary>
        /// Hashes the same twelve properties that Equals compares, so equal records produce equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(this.DpiDiagnosticDescriptor,
                this.DpiDiagnosticExtendedDescriptor,
                DiagnosticValue,
                DiagnosticName,
                Units,
                Minimum,
                Maximum,
                Default,
                Multiplier,
                Divisor,
                Base,
                Offset);
        }
        public override bool Equals(object obj)
        {
            DpiDiagnosticFullData o = obj as DpiDiagnosticFullData;
            if (ReferenceEquals(this, o))
                return true;
            if (o == null)
                return false;

            // Requires the exact same runtime type, so records of different subclasses never
            // compare equal even when all shared fields match. Strings compare by value, and two
            // null names count as equal.
            return GetType() == o.GetType() &&
                DpiDiagnosticDescriptor == o.DpiDiagnosticDescriptor &&
                DpiDiagnosticExtendedDescriptor == o.DpiDiagnosticExtendedDescriptor &&
                DiagnosticValue == o.DiagnosticValue &&
                DiagnosticName == o.DiagnosticName &&
                Units == o.Units &&
                Minimum == o.Minimum &&
                Maximum == o.Maximum &&
                Default == o.Default &&
                Multiplier == o.Multiplier &&
                Divisor == o.Divisor &&
                Base == o.Base &&
                Offset == o.Offset;
        }
    }
}
