/*
 * A full diagnostic record as read online: it adds next, previous and link item numbers to the
 * shared fields and offers one shared default instance.
 */
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    [System.Serializable]
    public class DpiDiagnosticOnlineFull : DpiDiagnosticFullData
    {
        /// <summary>
        /// Returns a single static instance. Its properties have public setters, so any change made
        /// through it is seen by every caller.
        /// </summary>
        public static DpiDiagnosticOnlineFull DefaultValue
        {
            get { return m_defaultValue; }
        }

        /// <summary>
        /// The online parser does not fill these three properties, so parsed records keep them at
        /// 0.
        /// </summary>
        public UInt16 NextDiagnostic { get; set; }
        public UInt16 PreviousDiagnostic { get; set; }
        public UInt16 DpiLink { get; set; }
        public DpiDiagnosticOnlineFull() { }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                base.GetHashCode(),
                this.NextDiagnostic,
                this.PreviousDiagnostic,
                this.DpiLink);
        }
        /// <summary>
        /// Builds on the base comparison, which already checks the runtime type, and adds the three
        /// link fields; GetHashCode combines the same fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            DpiDiagnosticOnlineFull o = obj as DpiDiagnosticOnlineFull;
            if (ReferenceEquals(this, o))
                return true;
            return o != null &&
                base.Equals(obj) &&
                NextDiagnostic == o.NextDiagnostic &&
                PreviousDiagnostic == o.PreviousDiagnostic &&
                DpiLink == o.DpiLink;
        }

        /// <summary>
        /// Multiplier, Divisor and Base start at 1 rather than 0, and the two strings are empty
        /// rather than null.
        /// </summary>
        static DpiDiagnosticOnlineFull m_defaultValue = new DpiDiagnosticOnlineFull()
        {
            DpiDiagnosticDescriptor = 0,
            DpiLink = 0,
            NextDiagnostic = 0,
            Base = 1,
            Default = 0,
            Divisor = 1,
            Maximum = 0,
            Minimum = 0,
            Multiplier = 1,
            Offset = 0,
            Units = string.Empty,
            DiagnosticName = string.Empty,
            DiagnosticValue = 0,
            PreviousDiagnostic = 0,
            DpiDiagnosticExtendedDescriptor = 0
        };
    }
}
