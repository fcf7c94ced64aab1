/*
 * Provides two static lookup tables for operator keys. Families maps each operator symbol or name
 * to a category label. Comments maps the same keys to a description read from the resource
 * manager. Both tables are built once, when the type is initialized, and the culture for Comments
 * is chosen by a setting read at that moment. Both hold the same 34 keys, so an operator found in
 * one also has an entry in the other.
 */
using Resources = ZalveLia.ObviFen.Globalization.Control;
using System.Collections.Generic;
using System.Globalization;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Lookups use the default string comparer, which is case-sensitive, so callers must pass
    /// upper-case keys such as "AND" or "ANY_TO_INT". The key "and" finds nothing: the indexer
    /// throws KeyNotFoundException and TryGetValue returns false. Keys mix symbols like "&lt;&gt;"
    /// with names, and "1 GAIN" contains a space. Families' values are fixed English labels and are
    /// not localized. Collection initializers call Add, so a repeated key would make the type
    /// initializer throw.
    /// </summary>
    public class Isa5OperatorRelevantData
    {
        /// <summary>
		/// Keys should be upper case
		/// </summary>
		public static readonly Dictionary<string, string> Families = new Dictionary<string, string>
        {
            { "*", "Arithmetic" },
            { "+", "Arithmetic" },
            { "-", "Arithmetic" },
            { "/", "Arithmetic" },
            { "1 GAIN", "Arithmetic" },

            { "AND", "Boolean operations" },

            { "ANY_TO_BOOL", "Data conversion" },
            { "ANY_TO_SINT", "Data conversion" },
            { "ANY_TO_USINT", "Data conversion" },
            { "ANY_TO_BYTE", "Data conversion" },
            { "ANY_TO_INT", "Data conversion" },
            { "ANY_TO_UINT", "Data conversion" },
            { "ANY_TO_WORD", "Data conversion" },
            { "ANY_TO_DINT", "Data conversion" },
            { "ANY_TO_UDINT", "Data conversion" },
            { "ANY_TO_DWORD", "Data conversion" },
            { "ANY_TO_LINT", "Data conversion" },
            { "ANY_TO_ULINT", "Data conversion" },
            { "ANY_TO_LWORD", "Data conversion" },
            { "ANY_TO_REAL", "Data conversion" },
            { "ANY_TO_LREAL", "Data conversion" },
            { "ANY_TO_TIME", "Data conversion" },
            { "ANY_TO_DATE", "Data conversion" },
            { "ANY_TO_STRING", "Data conversion" },

            { "=", "Comparators" },
            { ">=", "Comparators" },
            { ">", "Comparators" },
            { "<=", "Comparators" },
            { "<", "Comparators" },

            { "NEG", "Arithmetic" },
            { "NOT", "Boolean operations" },
            { "<>", "Comparators" },
            { "OR", "Boolean operations" },
            { "XOR", "Boolean operations" },
        };

        /// <summary>
        /// This reads Isa5Settings.Current.TranslateOperator on first use and caches it, so later
        /// changes to the setting are not seen by this type.
        /// </summary>
        private static bool TranslateOperator
        {
            get
            {
                // HasValue is false only before the first read, because the getter stores a value
                // and nothing resets the field.
                if (!_translateOperator.HasValue)
                {
                    _translateOperator = Isa5Settings.Current.TranslateOperator;
                }
                // When true, Comments uses the CurrentUICulture of the thread that initializes the
                // type; when false, every entry is read for the fixed culture with identifier
                // 1033. The choice is made once per entry during type initialization, so a later
                // UI culture change does not refresh the texts. GetString returns null when a name
                // has no resource in that culture or its fallbacks, so such a key maps to null
                // rather than failing.
                return _translateOperator.Value;
            }
        }
        /// <summary>
        /// The null initializer sits before Comments, and static initializers run in text order.
        /// The field is therefore already null when Comments calls TranslateOperator, and the
        /// cached value is not overwritten afterwards. Moving it below Comments would reset the
        /// cache to null after Comments was built, and the next read would query the setting again.
        /// </summary>
        private static bool? _translateOperator = null;

        /// <summary>
		/// Keys should be upper case.
		/// </summary>
		public static readonly Dictionary<string, string> Comments = new Dictionary<string, string>
        {
            { "*", Resources.ResourceManager.GetString("MultiplicationComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "+", Resources.ResourceManager.GetString("AdditionComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "-", Resources.ResourceManager.GetString("SubstractionComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "/", Resources.ResourceManager.GetString("DivisionComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "1 GAIN", Resources.ResourceManager.GetString("OneGainComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },

            { "AND", Resources.ResourceManager.GetString("AndComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },

            { "ANY_TO_BOOL", Resources.ResourceManager.GetString("AnyToBoolComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_SINT", Resources.ResourceManager.GetString("AnyToSIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_USINT", Resources.ResourceManager.GetString("AnyToUSIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_BYTE", Resources.ResourceManager.GetString("AnyToByteComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_INT", Resources.ResourceManager.GetString("AnyToIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_UINT", Resources.ResourceManager.GetString("AnyToUIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_WORD", Resources.ResourceManager.GetString("AnyToWordComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_DINT", Resources.ResourceManager.GetString("AnyToDIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_UDINT", Resources.ResourceManager.GetString("AnyToUDIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_DWORD", Resources.ResourceManager.GetString("AnyToDWordComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_LINT", Resources.ResourceManager.GetString("AnyToLIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_ULINT", Resources.ResourceManager.GetString("AnyToULIntComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_LWORD", Resources.ResourceManager.GetString("AnyToLWordComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_REAL", Resources.ResourceManager.GetString("AnyToRealComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_LREAL", Resources.ResourceManager.GetString("AnyToLRealComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_TIME", Resources.ResourceManager.GetString("AnyToTimeComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_DATE", Resources.ResourceManager.GetString("AnyToDateComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "ANY_TO_STRING", Resources.ResourceManager.GetString("AnyToStringComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },

            { "=", Resources.ResourceManager.GetString("EqualComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { ">=", Resources.ResourceManager.GetString("GreaterEqualComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { ">", Resources.ResourceManager.GetString("GreaterComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "<=", Resources.ResourceManager.GetString("LessEqualComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "<", Resources.ResourceManager.GetString("LessComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },

            { "NEG", Resources.ResourceManager.GetString("NegationIntegerComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "NOT", Resources.ResourceManager.GetString("NegationBoolComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "<>", Resources.ResourceManager.GetString("NotEqualComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "OR", Resources.ResourceManager.GetString("OrComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) },
            { "XOR", Resources.ResourceManager.GetString("ExclusiveOrComment", TranslateOperator ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(1033)) }
        }; 
        
    }
}
