using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Parameter item whose enumeration text names single bits, so a value is shown as a 16-digit
    /// bit pattern and typed text may combine several names.
    /// </summary>
    internal class DsiParameterItemBitEnum
        : DsiParameterItem,
        IDsiParameterItemEnum
    {
        /// <summary>
        /// Lookup by bit value, used for parsing; m_enumList keeps the language data's order for
        /// display.
        /// </summary>
        private Dictionary<byte, string> m_enumValues = new Dictionary<byte, string>();

        /// <summary>
        /// The enumeration values mapping.
        /// </summary>
        public ReadOnlyDictionary<byte, string> EnumValues { get; private set; }
        private List<KeyValuePair<byte, string>> m_enumList = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// The enumeration values mapping.
        /// </summary>
        public ReadOnlyCollection<KeyValuePair<byte, string>> EnumList { get; private set; }

        protected internal DsiParameterItemBitEnum(IDsiParametersClass owner, ushort parameter, ParametersDefinitionItemData definitionData)
            : base(owner, parameter, definitionData)
        {
            // The read-only wrappers are views over the private collections, so a language reload
            // shows through them without replacing the properties.
            EnumValues = new ReadOnlyDictionary<byte, string>(m_enumValues);
            EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_enumList);
        }

        internal override void ReloadLanguageData(ParametersLanguageItemData langData)
        {
            // Both collections are cleared and refilled under the item lock so readers never see
            // one updated and the other stale.
            lock (ItemSyncRoot)
            {
                var enumLangData = langData as ParametersLanguageItemEnumData;
                m_enumList.Clear();
                m_enumValues.Clear();
                // Without enumeration language data both collections stay empty, and only bit
                // patterns or the base parsing can succeed.
                if (enumLangData.IsNotNull())
                {
                    foreach (var kvp in enumLangData.Enumerations)
                    {
                        var trimmed = kvp.Value;
                        m_enumList.Add(new KeyValuePair<byte, string>(kvp.Key, trimmed));
                        // A duplicate key in the language data throws here, after the list has
                        // already taken the entry.
                        m_enumValues.Add(kvp.Key, trimmed);
                    }
                }
                base.ReloadLanguageData(langData);
            }
        }

        /// <summary>
        /// Replaces the display text with a bit pattern, high bit first, with a space after the
        /// upper byte; for example 5 shows as "00000000 00000101".
        /// </summary>
        public override Datum<DsiScaledValue> GetFullScaledData(DsiScaledValue scaledValue, bool isMinMax, DateTime utcTime)
        {
            var scaled = base.GetFullScaledData(scaledValue, isMinMax, utcTime);
            // only change the string representation if the value is one of the bit enum or boolean types (in other words, even for a value enum, bit enum should show numeric values)
            if (scaled.Value.DataType != DsiParameterType.BitEnum && scaled.Value.DataType != DsiParameterType.Boolean)
            {
                return scaled;
            }
            // only change the string representation if the value is within (0..65_535); otherwise, just report the number instead of forcing it into a bit string
            if (scaled.Value.Value < 0 || scaled.Value.Value > (double)ushort.MaxValue)
            {
                return scaled;
            }
            // Minimum and maximum keep the plain number, since a bit pattern means nothing as a
            // limit.
            if (isMinMax)
            {
                return scaled;
            }
            
            // Sixteen digits plus the one separating space.
            var bitEnumString = new StringBuilder(sizeof(ushort) * 8 + 1);

            var intValue = (int)scaled.Value.Value;
            for (var i = sizeof(ushort) * 8 - 1; i >= 0; --i)
            {
                bitEnumString.Append((intValue & (1 << i)) == 0 ? '0' : '1');
                if (i == 8)
                {
                    bitEnumString.Append(' ');
                }
            }

            scaled = new Datum<DsiScaledValue>(scaled.Value, bitEnumString.ToString(), scaled.TrendValue, scaled.UtcTimeStamp);

            return scaled;
        }

        /// <summary>
        /// Tries three forms in order: a string of only 0s and 1s, the base parsing, then names
        /// joined by spaces, commas or bars.
        /// </summary>
        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DsiScaledValue> scaledData)
        {
            scaledData = null;
            try
            {
                // Throws on null input, which the catch below returns as a failed result.
                scaledString = scaledString.Trim();

                ushort value;
                DsiScaledValue scaledValue;

                var descriptor = Descriptor.Data.Value;

                // 1) see if the bit string is entered as a series of 1s and 0s

                if (scaledString.IndexNotOfAny(new[] { '0', '1' }, StringComparison.CurrentCulture) == -1)
                {
                    // Converting a base-2 string longer than 16 digits throws an overflow, which
                    // the catch returns as a failure.
                    value = Convert.ToUInt16(scaledString, 2);
                    scaledValue = new DsiScaledValue(value, descriptor.ParameterType, descriptor.ScaleDivisor);
                    scaledData = GetFullScaledData(scaledValue, false, utcTimeStamp);

                    return Result.GetSuccessResult();
                }

                // 2) try to parse it as a language enumeration value

                // special case the enumeration check since enumerations are localized
                var enumOverallResult = base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);
                if (!enumOverallResult.IsSuccess())
                {
                    // 3) try to parse it as an enumeration language string against a Bit where the values are combined with an implicit or operation

                    var scaledStrings = scaledString.Split(new[] { ' ', ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
                    // Each name found ORs its key's bit in, so "A|B" and "B A" give the same value and a
                    // repeated name changes nothing.
                    value = 0;
                    foreach (var s in scaledStrings)
                    {
                        var foundString = false;
                        foreach (var kvp in m_enumValues)
                        {
                            // Names are matched ignoring case, but a name that itself contains a
                            // space, comma or bar can never match after splitting.
                            if (string.Equals(s, kvp.Value, StringComparison.OrdinalIgnoreCase))
                            {
                                value |= (ushort)(1 << kvp.Key);
                                foundString = true;
                                break;
                            }
                        }
                        if (!foundString)
                        {
                            var message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.InvalidBitString, scaledString, s);
                            // just include the first error
                            return new Result
                            (
                                "bit string not found",
                                DescriptionHelper.InvalidValueHeader(ScaledValue),
                                message
                            );
                        }
                    }
                    scaledValue = new DsiScaledValue(value, descriptor.ParameterType, descriptor.ScaleDivisor);
                    scaledData = GetFullScaledData(scaledValue, false, utcTimeStamp);
                }

                return Result.GetSuccessResult();
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
        }
    }
}
