/*
 * Stores catalog text keyed by a pair of strings and, within each pair, by a numeric culture
 * identifier. TryGetText finds the pair, then falls back through broader cultures until some text
 * is found, so a string entered in only one language is still returned. Freezing turns both
 * dictionary levels read-only; CloneUnfrozen rebuilds them as writable.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeCatalogLocalizedStrings : FreezableBase
    {
        public class ForAndId
        {
            public String For { get; private set; }
            public String Id { get; private set; }

            public override int GetHashCode()
            {
                // The hash combines both strings, in step with Equals, so two separately built
                // keys with equal text find the same dictionary entry.
                return IntHashAlgorithm.GetHashCode(this.For, this.Id);
            }

            public override bool Equals(object obj)
            {
                var fii = obj as ForAndId;
                // Null and objects of other types are never equal.
                if (fii.IsNull())
                {
                    return false;
                }
                return (this.For == fii.For && this.Id == fii.Id);
            }

            public ForAndId(String isFor, String id)
            {
                this.For = isFor;
                this.Id = id;
            }
        }

        private IDictionary<ForAndId, IDictionary<uint, string>> m_strings = new Dictionary<ForAndId, IDictionary<uint, string>>();

        public IDictionary<ForAndId, IDictionary<uint, string>> Strings => this.m_strings;

        public bool TryGetText(String forText, String idText, out String text)
        {
            // The UI culture is used, not the formatting culture.
            var lcid = CultureInfo.CurrentUICulture.LCID;
            return TryGetText(forText, idText, lcid, out text);
        }

        public bool TryGetText(String forText, String idText, int lcid, out String text)
        {
            text = String.Empty;
            IDictionary<uint, string> outMap;
            // If the inputted couplet is a match
            var forAndId = new ForAndId(forText, idText);
            if (!this.m_strings.TryGetValue(forAndId, out outMap))
            {
                return false;
            }

            // Try the exact culture.
            if (outMap.TryGetValue((uint)lcid, out text))
            {
                return true;
            }

            // Try the neutral culture.
            if (outMap.TryGetValue((uint)lcid.GetNeutralLcid(), out text))
            {
                return true;
            }

            // Try the neutral English culture.
            if (outMap.TryGetValue(9u, out text))
            {
                return true;
            }

            // Get the first entry in the collection.
            if (outMap.Count > 0)
            {
                // Which entry comes first depends on the dictionary's enumeration order, not on
                // any culture preference.
                text = outMap.Values.First();
                return true;
            }

            // Not found.  Return the FALSE state.
            return false;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // The keys are copied to an array first, because replacing values while enumerating
            // the live key collection would invalidate the enumerator; inner maps are wrapped
            // before the outer one is made read-only.
            foreach (var item in this.m_strings.Keys.ToArray())
            {
                this.m_strings[item] = this.m_strings[item].AsReadOnly<uint, String>();
            }
            this.m_strings = this.m_strings.AsReadOnly<ForAndId, IDictionary<uint, string>>();
        }

        public override IFreezable CloneUnfrozen()
        {
            var answer = new NodeCatalogLocalizedStrings();
            foreach (var item in this.m_strings)
            {
                // Inner maps are copied into new writable dictionaries; the keys are reused, since
                // their properties cannot be set from outside.
                answer.m_strings.Add(item.Key, new Dictionary<uint, String>(item.Value));
            }
            return answer;
        }
    }
}
