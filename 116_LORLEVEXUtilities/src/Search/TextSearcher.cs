
/*
 * Turns a user's free-text search pattern into a filter in two passes. Scan walks SearchPattern
 * character by character and emits a flat list of typed tokens: words, quoted text, colons, range
 * hyphens, not signs, operators and parentheses. The nested Parser walks that list by recursive
 * descent and calls an ISearchTreeBuilder to build identifiers, terms and conditions. The
 * GetFilter overloads differ only in which builder they supply. Quote, parenthesis and
 * list-separator handling depends on the current culture, and a "name:text" prefix is looked up in
 * Filters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace LORLEVEX.Utilities.Search
{
    public class TextSearcher
    {
        /// <summary>
        /// Token kinds produced by Scan. Each token also carries its text, and for an OpenParen
        /// that text is the matching close character rather than the open one.
        /// </summary>
        private enum StringType { NormalString, Colon, Hyphen, And, Or, ListSeparator, OpenParen, CloseParen, Not }

        #region Constructors
        public TextSearcher(string searchPattern, IEnumerable<FilterItem> filters = null)
        {
            SearchPattern = searchPattern;
            // Pairs of (open, close) quote characters for the UI culture; GetEndQuoteIndex accepts
            // every closer listed for an opener.
            m_quoteSet = StringExtensions.GetQuoteSet(null, CultureInfo.CurrentUICulture);
            // Kept in the same order as m_quoteSet, so an index returned by IsOpenQuote points
            // into both lists.
            m_openQuotes = m_quoteSet.Select(t => t.Item1).ToList();
            // The filters are copied into a new list, so later changes to the caller's sequence do
            // not reach Filters; null yields an empty list.
            if (filters.IsNotNull())
            {
                Filters = new List<FilterItem>(filters);
            }
            else
            {
                Filters = new List<FilterItem>();
            }
        }
        #endregion // Constructors

        #region Properties
        public string SearchPattern { get; }

        public IReadOnlyList<FilterItem> Filters { get; }
        #endregion // Properties

        #region Methods

        public Func<T, bool> GetFilter<T>(Func<FilterItem, string, ICollection<T>> containsTest)
        {
            // containsTest runs each time this adapter is invoked, and the collection it returns
            // is reused for every item tested; an item maps to 0 when the collection holds it and
            // to null otherwise.
            Func<FilterItem, string, Func<T, int?>> preStringParse = (f, s) =>
            {
                var test = containsTest(f, s);
                return t => test.Contains(t) ? 0 : (int?)null;
            };

            return GetFilter(preStringParse);
        }

        public Func<T, bool> GetFilter<T>(Func<T, FilterItem, string, int?> comparison)
        {
            // Rearranges the three-argument comparison into the (filter, text) => item form the
            // overload below expects; comparison itself is called only when an item is tested.
            return GetFilter<T>(new Func<FilterItem, string, Func<T, int?>>((id, text) => other => comparison(other, id, text)));
        }

        public Func<T, bool> GetFilter<T>(Func<FilterItem, string, Func<T, int?>> preParseToComparison)
        {
            // SearchPattern is scanned again on every call, so the list separator of the culture
            // current at that moment applies.
            var criteria = Scan();
            BooleanSearchTreeBuilder<T> searchBuilder = new BooleanSearchTreeBuilder<T>(preParseToComparison);
            // Identifiers, terms and conditions are all Expression nodes here; only the final
            // result is a Func<T, bool>.
            Parser<Expression, Expression, Expression, Func<T, bool>> parser = new Parser<Expression, Expression, Expression, Func<T, bool>>(this, criteria, searchBuilder);
            Func<T, bool> filter = parser.Parse();

            return filter;
        }

        /// <summary>
        /// Lets a caller supply its own builder, producing any result type from the same tokens and
        /// grammar.
        /// </summary>
        public TFinalRet GetFilter<TData, TIdentifierRet, TTermRet, TConditionRet, TFinalRet>(ISearchTreeBuilder<TIdentifierRet, TTermRet, TConditionRet, TFinalRet> searchBuilder)
        {
            var data = Scan();
            var parser = new Parser<TIdentifierRet, TTermRet, TConditionRet, TFinalRet>(this, data, searchBuilder);
            var filter = parser.Parse();

            return filter;
        }

        /// <summary>
        /// The order of the checks decides how ambiguous characters are read: a quote wins over
        /// everything, a hyphen is tried as a range marker before it is tried as a not sign, and
        /// the word operators come after separators and parentheses. Example: name:abc 1-5 -foo
        /// gives NormalString name, Colon, NormalString abc, NormalString 1, Hyphen, NormalString
        /// 5, Not, NormalString foo.
        /// </summary>
        private List<Tuple<StringType, string>> Scan()
        {
            List<Tuple<StringType, string>> retData = new List<Tuple<StringType, string>>();
            int index_Data = 0;
            //In India the list separator is a space, but we still use a comma as a means for a pseudo Or.
            string listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            while (index_Data < SearchPattern.Length)
            {
                //If the character we are evaluating is a quote (' or ")
                int quoteIndex;
                string userString;
                char valueAt = SearchPattern[index_Data];
                // Quoted text becomes one NormalString without its quotes, so operators and colons
                // inside it lose their meaning. With no closing quote, index_Data moves past the
                // end and the loop stops.
                if ((quoteIndex = IsOpenQuote(index_Data)) >= 0)
                {
                    int endQuoteIndex = GetEndQuoteIndex(index_Data, quoteIndex);
                    string quotedString = SearchPattern.Substring(index_Data + 1, endQuoteIndex - index_Data - 1);
                    retData.Add(new Tuple<StringType, string>(StringType.NormalString, quotedString));
                    index_Data = endQuoteIndex + 1;
                }
                else if (valueAt == ':')
                {
                    retData.Add(new Tuple<StringType, string>(StringType.Colon, ":"));
                    index_Data++;
                }
                else if (IsHyphen(index_Data, retData.LastOrDefault()))
                {
                    // Reached only for dashes that IsHyphen accepts as a range marker; a dash at
                    // the front of a word falls through to IsNot.
                    retData.Add(new Tuple<StringType, string>(StringType.Hyphen, valueAt.ToString()));
                    index_Data++;
                }
                else if (IsNot(index_Data))
                {
                    //two minus signs cancel each other out.
                    if (retData.LastOrDefault()?.Item1 != StringType.Not)
                    {
                        // Skipped when the previous token is already Not, so --foo scans as a
                        // single Not followed by foo.
                        retData.Add(new Tuple<StringType, string>(StringType.Not, valueAt.ToString()));
                    }
                    index_Data++;
                }
                else if (char.IsWhiteSpace(valueAt))
                {
                    // Whitespace is never emitted, and the parser joins two adjacent words with
                    // AND.
                    index_Data++;
                }
                else if (IsListSeparator(index_Data))
                {
                    //This culture uses a bigger list separator, such as ', '
                    retData.Add(new Tuple<StringType, string>(StringType.ListSeparator, listSeparator));
                    index_Data += listSeparator.Length;
                }
                else if ((quoteIndex = IsOpenParen(index_Data)) >= 0)
                {
                    // Stores the matching close character, so ParseCondition can find the group's
                    // end by comparing token text.
                    retData.Add(new Tuple<StringType, string>(StringType.OpenParen, s_CloseParen[quoteIndex].ToString()));
                    index_Data++;
                }
                else if ((quoteIndex = IsCloseParen(index_Data)) >= 0)
                {
                    retData.Add(new Tuple<StringType, string>(StringType.CloseParen, s_CloseParen[quoteIndex].ToString()));
                    index_Data++;
                }
                else if ((userString = GetIfAndString(index_Data)).IsNotNull())
                {
                    // Advances by the length matched: 1 or 2 for & and &&, 3 for AND.
                    retData.Add(new Tuple<StringType, string>(StringType.And, userString));
                    index_Data += userString.Length;
                }
                else if ((userString = GetIfOrString(index_Data)).IsNotNull())
                {
                    retData.Add(new Tuple<StringType, string>(StringType.Or, userString));
                    index_Data += userString.Length;
                }
                else
                {
                    // Anything else starts a plain word that runs up to a character that could
                    // begin another token.
                    Tuple<StringType, string> tup = ScanUnquotedString(index_Data, retData.LastOrDefault());
                    retData.Add(tup);
                    index_Data += tup.Item2.Length;
                    //if ScanNormalString has walked behind the index and has now returned a blank string.
                    //Prevent an infinite loop by forcibly returning the rest of the string
                    if (tup.Item2.Length == 0)
                    {
                        // An empty word means no character was consumed. Breaking here stops the
                        // scan and drops the remaining text, leaving an empty NormalString as the
                        // last token.
                        break;
                    }
                }
            }
            return retData;
        }

        /// <summary>
        /// Decides whether a '-' or an en dash marks a range, as in 1-5, rather than a not sign or
        /// part of a word. Examples: a - b and a-b give a range hyphen, while a -b does not.
        /// </summary>
        private bool IsHyphen(int index, Tuple<StringType, string> previousEntry)
        {
            char expected = SearchPattern[index];
            switch (expected)
            {
                case '-':
                case '–':
                    // At the very start a dash counts only when whitespace follows it, so -x is
                    // left for IsNot.
                    if (index == 0)
                    {
                        if (SearchPattern.Length > (index + 1)
                            && char.IsWhiteSpace(SearchPattern[index + 1]))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (index == SearchPattern.Length - 1)
                    {
                        // A trailing dash is always a range marker; ParseTerm then falls back to a
                        // plain term.
                        return true;
                    }
                    else if (previousEntry.IsNotNull())
                    {
                        // A range can only follow a word or a closing parenthesis, so after a
                        // colon, operator, open parenthesis, hyphen or Not the dash is not a range
                        // marker.
                        switch (previousEntry.Item1)
                        {
                            case StringType.NormalString:
                            case StringType.CloseParen:
                                break;
                            default:
                                return false;
                        }
                    }
                    // Whitespace before the dash and a word right after it, as in a -b, reads as a
                    // not sign on b. Both neighbours exist because the first and last positions
                    // were handled above.
                    if (char.IsWhiteSpace(SearchPattern[index - 1]) && !char.IsWhiteSpace(SearchPattern[index + 1]))
                    {
                        return false;
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A not sign is a '-' that is not followed by whitespace and stands at the start, after
        /// whitespace or after another '-'. An en dash never qualifies.
        /// </summary>
        private bool IsNot(int index)
        {
            if (SearchPattern[index] != '-')
                return false;

            if (SearchPattern.Length > (index + 1) && char.IsWhiteSpace(SearchPattern[index + 1]))
                return false;

            //Don't allow the user to use the 'not' operator in the middle of a string.  They should put the not operator at the begining of the string
            if (index > 0 && !char.IsWhiteSpace(SearchPattern[index - 1]) && SearchPattern[index - 1] != '-')
                return false;

            return true;
        }

        /// <summary>
        /// Returns the position in s_OpenParen, or -1. Outside CJK neutral cultures a '(' opens a
        /// group only at the start or after whitespace, so one inside a word does not.
        /// </summary>
        private int IsOpenParen(int index)
        {
            int ret = s_OpenParen.IndexOf(SearchPattern[index]);
            if (ret < 0)
            {
                return -1;
            }
            if (index == 0)
            {
                return ret;
            }

            if (m_neutralCultureLcid == ChineseSimplifiedNeutralLcid ||
                m_neutralCultureLcid == ChineseTraditionalNeutralLcid ||
                m_neutralCultureLcid == JapaneseNeutralLcid ||
                m_neutralCultureLcid == KoreanNeutralLcid)
            {
                return ret;
            }
            if (char.IsWhiteSpace(SearchPattern[index - 1]))
            {
                return ret;
            }
            return -1;
        }

        /// <summary>
        /// A close parenthesis counts only at the end of the pattern or before whitespace, except
        /// in CJK neutral cultures, where no space is needed.
        /// </summary>
        private int IsCloseParen(int index)
        {
            int ret = s_CloseParen.IndexOf(SearchPattern[index]);
            if (ret < 0)
            {
                return -1;
            }
            //We end with a close paren.
            if (index == SearchPattern.Length - 1)
            {
                return ret;
            }
            //The next character is a space, so the parenthized expression is good.
            if (char.IsWhiteSpace(SearchPattern[index + 1]))
            {
                return ret;
            }
            //Chinese parens have an optional space after it.
            if (m_neutralCultureLcid == ChineseSimplifiedNeutralLcid ||
                m_neutralCultureLcid == ChineseTraditionalNeutralLcid ||
                m_neutralCultureLcid == JapaneseNeutralLcid ||
                m_neutralCultureLcid == KoreanNeutralLcid)
            {
                return ret;
            }
            return -1;
        }

        private bool IsListSeparator(int index)
        {
            //In India the list separator is a space, but we still use a comma as a means for a pseudo Or.
            string listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            // Ordinal comparison of the separator text at index. Near the end of the pattern fewer
            // characters remain than the separator has, and the comparison fails.
            if (String.Compare(SearchPattern, index, listSeparator, 0, listSeparator.Length, StringComparison.Ordinal) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the quote's position in m_openQuotes, or -1. Other quote characters always open
        /// a quote. An apostrophe opens one only at the start, after whitespace or in a CJK neutral
        /// culture, so the apostrophe in don't stays part of the word.
        /// </summary>
        private int IsOpenQuote(int index)
        {
            char valueAt = SearchPattern[index];
            int retIndex = m_openQuotes.IndexOf(valueAt);
            if (retIndex < 0)
            {
                return -1;
            }
            if (valueAt != '\'')
            {
                return retIndex;
            }

            if (m_neutralCultureLcid == ChineseSimplifiedNeutralLcid ||
                m_neutralCultureLcid == ChineseTraditionalNeutralLcid ||
                m_neutralCultureLcid == JapaneseNeutralLcid ||
                m_neutralCultureLcid == KoreanNeutralLcid)
            {
                return retIndex;
            }
            if (index == 0)
            {
                return retIndex;
            }
            if (char.IsWhiteSpace(SearchPattern[index - 1]))
            {
                return retIndex;
            }
            return -1;
        }

        /// <summary>
        /// Returns the index of the closing quote, or SearchPattern.Length when none is found.
        /// </summary>
        private int GetEndQuoteIndex(int index, int quoteIndex)
        {
            char open = m_openQuotes[quoteIndex];
            // Every closer paired with this opener in m_quoteSet is accepted.
            char[] closedQuotes = m_quoteSet.Where(c => c.Item1 == open).Select(c => c.Item2).ToArray();
            while (true)
            {
                //Find the end quote (" or '), but allow for international quote characters.
                int endQuoteIndex = SearchPattern.IndexOfAny(closedQuotes, index + 1);
                if (endQuoteIndex < 0)
                {
                    //if we didn't find the closing (" or ') return the rest of the string
                    endQuoteIndex = SearchPattern.Length;
                }
                else if (open == '\'' && endQuoteIndex < SearchPattern.Length - 1 && !char.IsWhiteSpace(SearchPattern[endQuoteIndex + 1]))
                {
                    //This is an unpaired apostrophe.  So instead we ignore it and look for more data
                    index = endQuoteIndex;
                    // If the apostrophe is its own closer, then in 'don't go' the one inside don't
                    // is passed over and the last one closes the quote.
                    continue;
                }
                return endQuoteIndex;
            }
        }

        /// <summary>
        /// Returns the and operator found at the index, or null.  A word operator is only accepted when the character
        /// after it doesn't belong to a word itself.
        /// </summary>
        private string GetIfAndString(int index)
        {
            // Unlike AND, the symbols need no whitespace after them, so a&b scans as a, And, b.
            char first = SearchPattern[index];
            if (first == '&')
            {
                if (SearchPattern.Length > (index + 1) && SearchPattern[index + 1] == '&')
                {
                    return "&&";
                }
                return "&";
            }
            if (String.Compare(SearchPattern, index, "AND", 0, 3, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                if (SearchPattern.Length > (index + 3) && !char.IsWhiteSpace(SearchPattern[index + 3]))
                {
                    return null;
                }
                // Returns the user's own text, whose length then advances the scan; the match
                // itself ignores case.
                return SearchPattern.Substring(index, 3);
            }
            return null;
        }

        private string GetIfOrString(int index)
        {
            char first = SearchPattern[index];
            if (first == '|')
            {
                if (SearchPattern.Length > (index + 1) && SearchPattern[index + 1] == '|')
                {
                    return "||";
                }
                return "|";
            }
            // Same rule as for AND: ORANGE is read as a word, while OR followed by a space or the
            // end of the pattern is an operator.
            if (String.Compare(SearchPattern, index, "OR", 0, 2, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                if (SearchPattern.Length > (index + 2) && !char.IsWhiteSpace(SearchPattern[index + 2]))
                {
                    return null;
                }
                return SearchPattern.Substring(index, 2);
            }
            return null;
        }

        /// <summary>
        /// Collects a word from index_Pattern up to the first character that could start another
        /// token, or to the end of the pattern.
        /// </summary>
        private Tuple<StringType, string> ScanUnquotedString(int index_Pattern, Tuple<StringType, string> previousEntry)
        {
            int lastIndex = index_Pattern;
            while (true)
            {
                if (index_Pattern == SearchPattern.Length)
                {
                    return new Tuple<StringType, string>(StringType.NormalString, SearchPattern.Substring(lastIndex, index_Pattern - lastIndex));
                }
                char valueAt = SearchPattern[index_Pattern];
                // For the hyphen test, the word read so far is passed as a made-up previous token,
                // so the dash in 1-5 ends the word 1. At the first character the real previous
                // token is used instead, matching Scan's own test.
                if (IsOpenQuote(index_Pattern) >= 0
                    || valueAt == ':'
                    || IsHyphen(index_Pattern, index_Pattern == lastIndex ? previousEntry : new Tuple<StringType, string>(StringType.NormalString, SearchPattern.Substring(lastIndex, index_Pattern - lastIndex)))
                    || IsNot(index_Pattern)
                    || char.IsWhiteSpace(valueAt)
                    || IsListSeparator(index_Pattern)
                    || IsOpenParen(index_Pattern) >= 0
                    || IsCloseParen(index_Pattern) >= 0
                    || valueAt == '&'
                    || valueAt == '|')
                {
                    return new Tuple<StringType, string>(StringType.NormalString, SearchPattern.Substring(lastIndex, index_Pattern - lastIndex));
                }
                index_Pattern++;
            }
        }
        #endregion // Methods

        #region Member Data
        /// <summary>
        /// Open and close characters are paired by position, so an index found in one list selects
        /// the partner in the other.
        /// </summary>
        static readonly List<char> s_OpenParen = new List<char>() { '(', '[', '{', '（', '︵', '﴾' };
        static readonly List<char> s_CloseParen = new List<char>() { ')', ']', '}', '）', '︶', '﴿' };

        private const int ChineseSimplifiedNeutralLcid = 4;
        private const int ChineseTraditionalNeutralLcid = 31748;
        private const int JapaneseNeutralLcid = 17;
        private const int KoreanNeutralLcid = 18;

        //Data used to parse out numbers and text that the user indicates by encasing it in quotes.
        private readonly List<Tuple<char, char>> m_quoteSet;
        private readonly List<char> m_openQuotes;
        /// <summary>
        /// Read once per instance from CurrentCulture, unlike the list separator, which is read
        /// again on every check.
        /// </summary>
        private int m_neutralCultureLcid = CultureInfo.CurrentCulture.GetNeutralCulture().LCID;
        #endregion // Member Data

        #region Nested Objects
        /// <summary>
        /// Recursive-descent parser over the scanned tokens. Every parse method returns the default
        /// of its result type to mean nothing was parsed, so a builder result equal to that default
        /// is treated as missing.
        /// </summary>
        private class Parser<TIdentifierRet, TTermRet, TConditionRet, TFinalRet>
        {
            TextSearcher m_owner;
            ISearchTreeBuilder<TIdentifierRet, TTermRet, TConditionRet, TFinalRet> m_searchBuilder;
            List<Tuple<StringType, string>> m_scannedData;

            public Parser(TextSearcher owner, List<Tuple<StringType, string>> scanned, ISearchTreeBuilder<TIdentifierRet, TTermRet, TConditionRet, TFinalRet> searchBuilder)
            {
                m_owner = owner;
                m_scannedData = scanned;
                m_searchBuilder = searchBuilder;
            }

            /// <summary>
            /// Parses one condition, then keeps joining further conditions onto it until all tokens
            /// are used.
            /// </summary>
            public TFinalRet Parse()
            {
                int index = 0;
                TConditionRet ret = ParseCondition(ref index);
                while (index < m_scannedData.Count)
                {
                    int oldIndex = index;
                    ret = ParseNextCondition(ret, ref index);
                    // A token that no rule accepts, such as a stray colon or close parenthesis, is
                    // skipped so the loop always moves forward.
                    if (oldIndex == index)
                    {
                        index++;
                    }
                }
                return m_searchBuilder.GenerateFinalRet(ret);
            }

            #region GrammarParse
            /// <summary>
            /// Convert one of the following grammar rules
            /// 1.  Condition -> NormalString | Term Condition
            /// 2.  Condition -> '(' Condition ')' Condition
            /// </summary>
            private TConditionRet ParseCondition(ref int index)
            {
                if (index >= m_scannedData.Count)
                {
                    return default(TConditionRet);
                }

                Tuple<TextSearcher.StringType, string> valueAt = m_scannedData[index];
                TConditionRet queryRet;
                switch (valueAt.Item1)
                {
                    case StringType.NormalString:
                    case StringType.Not:
                        TTermRet termRet = ParseTerm(ref index);
                        queryRet = m_searchBuilder.ParseCondition(termRet);
                        break;

                    //Recurse as many times as needed to read in the parenthized data
                    case StringType.OpenParen:
                        ++index;
                        queryRet = ParseCondition(ref index);
                        while (true)
                        {
                            // An unclosed group ends with the tokens and is returned as it is.
                            if (index >= m_scannedData.Count)
                            {
                                return queryRet;
                            }
                            Tuple<TextSearcher.StringType, string> result = m_scannedData[index];

                            // Compares against the group's own close character, so ( is closed by
                            // ) and not by ].
                            if (valueAt.Item2 == result.Item2)
                            {
                                ++index;
                                break;
                            }
                            // Any other token that stopped the group body is skipped, and the
                            // tokens after it are joined to the group built so far.
                            ++index;
                            queryRet = ParseNextCondition(queryRet, ref index);
                        }
                        break;

                    // A condition cannot start with a colon, hyphen, operator or close
                    // parenthesis.
                    default:
                        return default(TConditionRet);
                }
                // Because of this recursion, chains group to the right with no precedence: a | b c
                // parses as a OR (b AND c), and a b | c as a AND (b OR c).
                return ParseNextCondition(queryRet, ref index);
            }

            /// <summary>
            /// Parses the next condition.  The next condition is optionally
            ///    `empty`,
            /// or
            ///    from 1. as described in ParseCondition, or
            ///    <whitespace> and <Condition>
            ///    ',' and <Condition>
            /// </summary>
            private TConditionRet ParseNextCondition(TConditionRet firstTerm, ref int index)
            {
                if (index >= m_scannedData.Count)
                {
                    return firstTerm;
                }

                // A following word or not sign means an implied AND and stays in place for
                // ParseCondition; explicit operator tokens are consumed here.
                ExpressionType operation = ExpressionType.AndAlso;
                switch (m_scannedData[index].Item1)
                {
                    case StringType.NormalString:
                    case StringType.Not:
                        operation = ExpressionType.AndAlso;
                        break;
                    case StringType.And:
                    case StringType.OpenParen:
                        operation = ExpressionType.AndAlso;
                        ++index;
                        break;
                    case StringType.Or:
                    case StringType.ListSeparator:
                        operation = ExpressionType.OrElse;
                        ++index;
                        break;
                    default:
                        return firstTerm;
                }
                TConditionRet lastCondition = ParseCondition(ref index);
                // If either side failed to parse, the other side is returned alone, so a | with
                // nothing after it reduces to a.
                if (object.Equals(firstTerm, default(TConditionRet)))
                {
                    return lastCondition;
                }
                if (object.Equals(lastCondition, default(TConditionRet)))
                {
                    return firstTerm;
                }

                if (operation == ExpressionType.AndAlso)
                {
                    return m_searchBuilder.ParseAndCondition(firstTerm, lastCondition);
                }
                return m_searchBuilder.ParseOrCondition(firstTerm, lastCondition);
            }

            /// <summary>
            /// Parses a term as so,
            ///      1.  '-' Identifier
            /// or   2.  Identifier ':' Identifier
            /// or   3.  Identifier ':' Identifier '-' Identifier
            /// or   4.  Identifier '-' Identifier
            /// or   5.  Identifier
            /// </summary>
            private TTermRet ParseTerm(ref int index)
            {
                if (index >= m_scannedData.Count)
                {
                    return default(TTermRet);
                }
                // A not sign applies to a single identifier. If none follows, the Not token is
                // consumed and no term is returned.
                if (m_scannedData[index].Item1 == StringType.Not)
                {
                    ++index;
                    TIdentifierRet notIdentRet = ParseIdentifier(ref index);
                    if (object.Equals(notIdentRet, default(TIdentifierRet)))
                    {
                        return default(TTermRet);
                    }
                    return m_searchBuilder.ParseNotTerm(notIdentRet);
                }

                TIdentifierRet identifierRet = ParseIdentifier(ref index);
                if (identifierRet == null)
                {
                    return default(TTermRet);
                }
                if (index == m_scannedData.Count)
                {
                    return m_searchBuilder.ParseTerm(identifierRet);
                }
                if (m_scannedData[index].Item1 != StringType.Hyphen)
                {
                    return m_searchBuilder.ParseTerm(identifierRet);
                }

                // A hyphen after an identifier starts a range. If nothing usable follows, the
                // hyphen stays consumed and a plain term is returned.
                ++index;
                if (index == m_scannedData.Count)
                {
                    return m_searchBuilder.ParseTerm(identifierRet);
                }
                TIdentifierRet identifierRet2 = ParseIdentifier(ref index);
                if (object.Equals(identifierRet2, default(TIdentifierRet)))
                {
                    return m_searchBuilder.ParseTerm(identifierRet);
                }
                // For example, 1-5 becomes ParseRangeTerm(1, 5), and name:1-5 gives a first end
                // filtered by name.
                return m_searchBuilder.ParseRangeTerm(identifierRet, identifierRet2);
            }

            /// <summary>
            /// Parses a ident as so,
            ///      1.  String ':' String
            /// or   2.  String
            /// </summary>
            private TIdentifierRet ParseIdentifier(ref int index)
            {
                if (index >= m_scannedData.Count)
                {
                    return default(TIdentifierRet);
                }
                Tuple<TextSearcher.StringType, string> userId = m_scannedData[index];
                if (userId.Item1 != TextSearcher.StringType.NormalString)
                {
                    return default(TIdentifierRet);
                }

                ++index;
                if (index == m_scannedData.Count)
                {
                    // A word with no colon after it gets a null filter.
                    return GetComparer(null, userId.Item2);
                }
                if (m_scannedData[index].Item1 != TextSearcher.StringType.Colon)
                {
                    return GetComparer(null, userId.Item2);
                }

                ++index;
                if (index == m_scannedData.Count)
                {
                    // A name with a colon and no word after it, as in a trailing name:, yields
                    // nothing, and the colon stays consumed.
                    return default(TIdentifierRet);
                }
                Tuple<TextSearcher.StringType, string> userText = m_scannedData[index];
                if (userText.Item1 != TextSearcher.StringType.NormalString)
                {
                    return default(TIdentifierRet);
                }
                ++index;
                return GetComparer(userId.Item2, userText.Item2);
            }

            /// <summary>
            /// An unknown name and no name both give a null filter: string.Equals with a null
            /// argument returns false, so no filter matches when userId is null.
            /// </summary>
            private TIdentifierRet GetComparer(string userId, string userText)
            {
                // Names are matched against DisplayTextWithoutSpaces ignoring case, and the first
                // match wins.
                var selectedFilter = m_owner.Filters.FirstOrDefault(f => f.DisplayTextWithoutSpaces.Equals(userId, StringComparison.CurrentCultureIgnoreCase));
                return m_searchBuilder.ParseIdentifier(selectedFilter, userText);
            }

            #endregion // GrammarParse
        }
        #endregion // Nested Objects
    }
}
