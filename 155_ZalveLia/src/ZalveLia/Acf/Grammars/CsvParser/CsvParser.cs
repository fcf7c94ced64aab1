// Stand-in for the generated CSV grammar parser. The real class is the output of the parser
// generator (the DFA table and the lexer table of the CSV grammar, as int streams handed to
// Oblelin.Parser's InitDfaTable and InitLexer); the tables are not in the tree and cannot be
// rebuilt from the sources here. Without tables ParserBase.Parse() returns false and calls no
// callback, so a caller gets "not parsed" instead of rows read with a wrong table.
using System.Collections.Generic;
using Oblelin.Parser;

namespace ZalveLia.Acf.Grammars.CsvParser
{
    /// <summary>
    /// The text of one field of a CSV line.
    /// </summary>
    public class FieldStackData : StackData
    {
        public FieldStackData(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    /// <summary>
    /// Parses comma separated text (set through Text) and hands each line's fields to OnNewLine.
    /// </summary>
    public class CsvParser : ParserBase
    {
        /// <summary>
        /// Called for each line read, with its fields in column order.
        /// </summary>
        protected virtual void OnNewLine(List<FieldStackData> fields)
        {
        }

        /// <summary>
        /// The text of a field; null for no field.
        /// </summary>
        protected string GetValue(FieldStackData field)
        {
            return field == null ? null : field.Value;
        }
    }
}
