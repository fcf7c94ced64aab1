/*
 * Looks up an instruction's palette category and search keywords in resource tables.
 * GetInstructionResourceName first turns operator symbols and a few special names into resource
 * keys; every other name is used unchanged. The category can be read in US English or in the
 * current UI culture, while keywords always come from the current UI culture. Lookup exceptions
 * are swallowed: category lookups fall back to a shared unknown-category name, and keyword lookups
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GenericDefinition.TargetCAM5.Globalization;
using ZalveLia.ObviFen.Globalization;

namespace SELDALOR.Micro800.InstructionLibrary
{
    internal static class InstructionResourceCategory
    {
        /// <summary>
        /// Windows locale identifier for English (United States).
        /// </summary>
        private const int UsEnglishLcid = 1033;

        /// <summary>
        /// Built again on every enumeration; keys match exactly and case-sensitively, so "Neg" maps
        /// to NEG but "neg" does not.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> SpecialInstructionNameToResourceNameMap
        {
            get
            {
                yield return new KeyValuePair<string, string>("*", "_MULTIPLY");
                yield return new KeyValuePair<string, string>("+", "_ADD");
                yield return new KeyValuePair<string, string>("-", "_MINUS");
                yield return new KeyValuePair<string, string>("/", "_DIVIDE");
                yield return new KeyValuePair<string, string>("1 gain", "_1GAIN");
                // MOV shares the resource key of "1 gain", so both names get the same category and
                // keywords.
                yield return new KeyValuePair<string, string>("MOV", "_1GAIN");
                yield return new KeyValuePair<string, string>("=", "_EQ");
                yield return new KeyValuePair<string, string>(">=", "_GTE");
                yield return new KeyValuePair<string, string>(">", "_GT");
                yield return new KeyValuePair<string, string>("<=", "_LTE");
                yield return new KeyValuePair<string, string>("<", "_LT");
                yield return new KeyValuePair<string, string>("<>", "_NEQ");
                yield return new KeyValuePair<string, string>("Neg", "NEG");
            }
        }

        private static string GetInstructionResourceName(string name)
        {
            // For an unmapped name the default pair has a null Value, so the name becomes its own
            // key; for example "+" becomes "_ADD" while "TON" stays "TON".
            return SpecialInstructionNameToResourceNameMap.FirstOrDefault(kv => kv.Key.Equals(name, StringComparison.Ordinal)).Value ?? name;
        }

        public static string GetInstructionEngCategoryName(string instructionName)
        {
            return GetInstructionCategoryName(instructionName, CultureInfo.GetCultureInfo(UsEnglishLcid));
        }

        public static string GetInstructionLocalizedCategoryName(string instructionName)
        {
            return GetInstructionCategoryName(instructionName, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// The search keywords of an instruction, listed comma-separated in its keyword resource;
        /// null when it has none or the lookup fails.
        /// </summary>
        public static string[] GetInstructionSearchKeywords(string instructionName)
        {
            try
            {
                string keywords = PouSearchKeywords.ResourceManager.GetString(GetInstructionResourceName(instructionName), CultureInfo.CurrentUICulture);
                // The resource text is split on commas, empty entries are dropped and each part is
                // trimmed, so "add, sum" gives ["add", "sum"].
                return keywords == null ? null : keywords.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()).ToArray();
            }
            catch
            {
                return null;
            }
        }

        private static string GetInstructionCategoryName(string instructionName, CultureInfo culture)
        {
            try
            {
                string name = GetInstructionResourceName(instructionName);
                // ResourceManager.GetString returns null for a missing key, so an unknown
                // instruction yields null here; the unknown-category name covers only thrown
                // exceptions.
                return POUGroupName.ResourceManager.GetString(name, culture);
            }
            catch
            {
                return SharedResources.UnknownCategoryName;
            }
        }
    }
}
