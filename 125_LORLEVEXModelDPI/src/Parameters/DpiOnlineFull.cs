/*
 * Adds navigation to neighboring parameters (next, previous) and a link instance to the shared
 * parameter record. It also exposes a static default record. Equality and hashing extend the base
 * versions with these three fields. ToString prints the scaling and limits in invariant culture.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    [Serializable]
    public class DpiOnlineFull : DpiFullData
    {
        #region Properties

        /// <summary>
        /// The default record has identity scaling (multiplier 1, divisor 1, base 1, offset 0), all
        /// values and limits at zero, and empty text.
        /// </summary>
        private static DpiOnlineFull m_defaultValue =
            new DpiOnlineFull()
            {
                DpiDescriptor = (DpiParameterDescriptor)0,
                DpiLink = 0,
                NextParameter = 0,
                Base = 0x0000001,
                Default = 0x00000000,
                Divisor = 0x00000001,
                Maximum = 0x00000000,
                Minimum = 0x00000000,
                Multiplier = 0x00000001,
                Offset = 0x00000000,
                Units = string.Empty,
                ParameterName = string.Empty,
                ParameterValue = 0x00000000,
                PreviousParameter = 0,
                DpiExtendedDescriptor = (DpiParameterExtendedDescriptor)0,
            };

        /// <summary>
        /// Every caller receives the same instance, and its properties remain settable.
        /// </summary>
        public static DpiOnlineFull DefaultValue { get { return m_defaultValue; } }

        public ushort NextParameter { get; set; }
        public ushort PreviousParameter { get; set; }
        public ushort DpiLink { get; set; }
        #endregion

        public DpiOnlineFull() { }

        #region Override
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetNextHashCode(base.GetHashCode(), NextParameter, PreviousParameter, DpiLink);
        }

        public override bool Equals(object obj)
        {
            DpiOnlineFull data = obj as DpiOnlineFull;
            return (this.RefEquals(data) ||
                    (data.IsNotNull()
                     && base.Equals(obj)
                     && NextParameter == data.NextParameter
                     && PreviousParameter == data.PreviousParameter
                     && DpiLink == data.DpiLink
                   ));

        }

        /// <summary>
        /// For example, value 100, base 1, multiplier 1, divisor 10, offset 0, minimum 0, maximum
        /// 500 and default 50 prints "Online Full: 100:1*1/10+0; 0.500.50". Invariant culture keeps
        /// the output the same on every locale.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Online Full: {0}:{1}*{2}/{3}+{4}; {5}.{6}.{7}", ParameterValue, Base, Multiplier, Divisor, Offset, Minimum, Maximum, Default);
        }
        #endregion
    }
}
