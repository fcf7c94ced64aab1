namespace LORLEVEX.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Maps a set of strings to their applicable languages
    /// </summary>
    public class LocalizedString : FreezableBase, IEquatable<LocalizedString>
    {
        /// <summary>
        /// The element and attribute names read from XML: a Text element with an LCID attribute.
        /// </summary>
        private const string TextString = "Text";
        private const string LcidString = "LCID";

        #region Auto Properties

        /// <summary>
        /// Maps the LCID to the localized string.
        /// </summary>
        public IDictionary<Int32, String> Strings
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_strings;
            }
        }

        /// <summary>
        /// From here on Strings returns the AsReadOnly wrapper instead of the mutable dictionary.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            this.m_strings = this.m_strings.AsReadOnly();
        }

        /// <summary>
        /// Copies every entry into a new instance that is not frozen. The string values are shared,
        /// not duplicated.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            LocalizedString retVal = new LocalizedString();
            retVal.Strings.AddRange(this.m_strings);
            return retVal;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an empty instance of this class.
        /// </summary>
        public LocalizedString()
        {
        }

        /// <summary>
        /// Constructs an instance of this class with multiple language childs (strings)
        /// </summary>
        /// <param name="stringsNode">An XmlNode containing strings in multiple languages</param>
        public LocalizedString(XmlNode stringsNode)
        {
            // A null node gives an empty instance.
            if (stringsNode == null)
                return;

            foreach (XmlNode node in stringsNode.ChildNodes)
            {
                if (node is XmlComment)
                    continue;

                // Only Text children are read. Entries without a parsable LCID are dropped, and
                // for a repeated LCID the last one wins.
                if (node.Name != TextString)
                    continue;

                // read from updated XML
                XmlAttribute a = node.Attributes[LcidString];

                Int32 lcid;
                if (a != null && Math2.TryParseInteger(a.Value, out lcid))
                {
                    this.Strings[lcid] = node.InnerText;
                }
            }
        }

        /// <summary>
        /// Same rules as the XmlNode constructor: only Text elements with a parsable LCID are kept,
        /// and the last duplicate wins.
        /// </summary>
        public LocalizedString(XmlReaderEx stringsNode)
        {
            if (stringsNode == null)
                return;

            foreach (string name in stringsNode.ChildNodes)
            {
                if (name != TextString)
                    continue;

                // read from updated XML
                string strVal = stringsNode.GetAttribute(LcidString);

                int lcid;
                if (!String.IsNullOrEmpty(strVal) && Math2.TryParseInteger(strVal, out lcid))
                {
                    this.Strings[lcid] = stringsNode.ReadElementContentAsString();
                }
            }
        }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            return this.Equals(obj as LocalizedString);
        }

        public override int GetHashCode()
        {
            // Sorting by LCID makes the hash independent of dictionary order, so equal instances
            // hash equally.
            SortedList<int, string> sorter = new SortedList<int, string>(this.m_strings);

            Int32 hash = 0;
            foreach (var pair in sorter)
            {
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Key);
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Value);
            }

            return hash;
        }

        public override string ToString()
        {
            return "Loc Str: " + this.BestUIString;
        }

        #endregion

        #region IEquatable<LocalizedString> Members

        /// <summary>
        /// Equal when both hold the same LCIDs with ordinally equal strings. Order does not matter.
        /// </summary>
        public bool Equals(LocalizedString other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (this.m_strings.Count != other.m_strings.Count)
                return false;

            foreach (var pair in this.m_strings)
            {
                String otherStr;
                if (!other.m_strings.TryGetValue(pair.Key, out otherStr))
                    return false;

                if (pair.Value != otherStr)
                    return false;
            }

            return true;
        }

        #endregion

        #region Instance Data

        private IDictionary<Int32, String> m_strings = new Dictionary<Int32, String>();

        #endregion

        /// <summary>
        /// Lookup order: the exact UI culture LCID, then its neutral culture, then any English
        /// entry, then any entry, then the empty string.
        /// </summary>
        public string BestUIString
        {
            get
            {
                string stringValue;
                CultureInfo culture = CultureInfo.CurrentUICulture;

                //exact match of the UI culture first
                if (this.Strings.TryGetValue(culture.LCID, out stringValue))
                    return stringValue;

                //try neutral
                culture = CultureExtensions.GetNeutralCulture(culture);
                if (this.Strings.TryGetValue(culture.LCID, out stringValue))
                    return stringValue;

                // if we did NOT find the language fall back to English, neutral or any English variant.
                // Not doing this before finding the language because we may have that language available
                // in the LocalizedString which is preferable over the 'default' option
                foreach (KeyValuePair<int, string> pair in this.Strings)
                {
                    int lcidKey = pair.Key;
                    // The dictionary is enumerated in no set order, so with several English
                    // variants it is not defined which one is returned.
                    if (lcidKey == 9
                        || CultureExtensions.GetNeutralLcid(lcidKey) == 9)
                    {
                        return pair.Value;
                    }
                }

                //grab the first one, it's better than null
                stringValue = this.Strings.Values.FirstOrDefault();
                // Only an empty dictionary reaches the empty string.
                return (ReferenceEquals(null, stringValue)) ? string.Empty : stringValue;
            }
        }
    }
}
