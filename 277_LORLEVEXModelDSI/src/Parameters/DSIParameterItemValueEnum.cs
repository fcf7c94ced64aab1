/*
 * Maps byte keys to localized names for a value-enumerated parameter, so a scaled value is shown
 * as its name and a typed name parses back to its key. ReloadLanguageData rebuilds the private
 * dictionary and list under the item lock. GetFullScaledData uses the dictionary to replace the
 * display string. TryParseScaled tries the names first and falls back to the base parser.
 * EnumValues and EnumList wrap those same private collections, so each reload shows through them
 * without the wrappers being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DSI.Parameters
{
    internal class DsiParameterItemValueEnum
        : DsiParameterItem,
        IDsiParameterItemEnum
    {
        /// <summary>
        /// Keyed lookup used for both display and parsing; m_enumList holds the same pairs in the
        /// order the language data enumerates them.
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

        protected internal DsiParameterItemValueEnum(IDsiParametersClass owner, ushort parameter, ParametersDefinitionItemData definitionData)
            : base(owner, parameter, definitionData)
        {
            // The wrappers are made once over the private fields, so callers holding EnumValues or
            // EnumList see every later reload; assigning new collections to the fields would leave
            // these views on the old ones.
            EnumValues = new ReadOnlyDictionary<byte, string>(m_enumValues);
            EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_enumList);
        }

        internal override void ReloadLanguageData(ParametersLanguageItemData langData)
        {
            lock (ItemSyncRoot)
            {
                var enumLangData = langData as ParametersLanguageItemEnumData;
                // Both collections are cleared even when langData is not enum data, so such an
                // item ends with no names and shows plain numbers.
                m_enumList.Clear();
                m_enumValues.Clear();
                if (enumLangData.IsNotNull())
                {
                    foreach (var kvp in enumLangData.Enumerations)
                    {
                        var trimmed = kvp.Value;
                        m_enumList.Add(new KeyValuePair<byte, string>(kvp.Key, trimmed));
                        m_enumValues.Add(kvp.Key, trimmed);
                    }
                }
                // The base reload runs after the names are in place and inside the same lock.
                base.ReloadLanguageData(langData);
            }
        }

        public override Datum<DsiScaledValue> GetFullScaledData(DsiScaledValue scaledValue, bool isMinMax, DateTime utcTime)
        {
            var scaled = base.GetFullScaledData(scaledValue, isMinMax, utcTime);
            // Only ValueEnum values get a name; any other type keeps the base string.
            if (scaled.Value.DataType != DsiParameterType.ValueEnum)
            {
                return scaled;
            }
            // only change the string representation if the value is within the (0..255) range; otherwise, just leave the number as is
            if (scaled.Value.Value < 0 || scaled.Value.Value > (double)byte.MaxValue)
            {
                return scaled;
            }
            
            // Minimum and maximum data keep their numeric text, so limits never show as names.
            if (isMinMax)
            {
                return scaled;
            }

            // The cast drops any fraction, e.g. 3.7 becomes key 3 and shows that key's name.
            var bitValue = (byte)scaled.Value.Value;
            string bitString;
            // A value without a name keeps the base string, e.g. 7 when only keys 0 to 5 are
            // defined.
            if (m_enumValues.TryGetValue(bitValue, out bitString))
            {
                scaled = new Datum<DsiScaledValue>(scaled.Value, bitString, scaled.TrendValue, scaled.UtcTimeStamp);
            }

            return scaled;
        }

        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DsiScaledValue> scaledData)
        {
            var descriptor = Descriptor.Data.Value;

            // Names are matched case-insensitively with ordinal comparison and the input is not
            // trimmed, so " Off" does not match "Off" and goes on to the base parser.
            foreach (var kvp in m_enumValues)
            {
                if (string.Equals(kvp.Value, scaledString, StringComparison.OrdinalIgnoreCase))
                {
                    // The key found becomes the scaled value with the descriptor's type and
                    // divisor, then goes through GetFullScaledData so the result carries the name
                    // as its display string.
                    var value = new DsiScaledValue(kvp.Key, descriptor.ParameterType, descriptor.ScaleDivisor);
                    scaledData = GetFullScaledData(value, false, utcTimeStamp);

                    return Result.GetSuccessResult();
                }
            }
            // Text matching no name, such as "3", is left to the base parser.
            return base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);
        }
    }
}
