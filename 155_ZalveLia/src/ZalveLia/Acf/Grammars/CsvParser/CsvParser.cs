// Parser of comma separated text: fields, quoted fields (two quotes inside stand for one) and
// lines ended by CR LF, LF or CR. The two tables are the generated LALR(1) table and lexer of
// this grammar, in the int-stream form that Oblelin.Parser's InitDfaTable and InitLexer read:
//     1  File   -> Lines
//     2  Lines  -> Line
//     3  Lines  -> Lines NEWLINE Line
//     4  Line   -> Fields
//     5  Fields -> Field
//     6  Fields -> Fields COMMA Field
//     7  Field  -> TEXT          (any run of characters but , CR LF, not starting with a quote)
//     8  Field  -> QUOTED        ("..." with "" for a quote)
//     9  Field  -> (empty)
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
    /// The fields of a line read so far, in column order.
    /// </summary>
    internal class FieldListStackData : StackData
    {
        public readonly List<FieldStackData> Fields = new List<FieldStackData>();
    }

    /// <summary>
    /// Parses comma separated text (set through Text) and hands each line's fields to OnNewLine.
    /// Empty lines are not handed on.
    /// </summary>
    public class CsvParser : ParserBase
    {
        public CsvParser()
        {
            InitDfaTable(DfaTable);
            InitLexer(LexTable);
        }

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

        protected override StackData OnReduce(int nProductionIndex)
        {
            switch (nProductionIndex)
            {
                case 4:
                    // Line -> Fields: a line of no characters at all is no row.
                    if (GetItemText(0).Length > 0)
                    {
                        OnNewLine(((FieldListStackData)GetProductionItemData(0)).Fields);
                    }
                    return null;
                case 5:
                    var line = new FieldListStackData();
                    line.Fields.Add((FieldStackData)GetProductionItemData(0));
                    return line;
                case 6:
                    var fields = (FieldListStackData)GetProductionItemData(0);
                    fields.Fields.Add((FieldStackData)GetProductionItemData(2));
                    return fields;
                case 7:
                    return new FieldStackData(GetItemText(0));
                case 8:
                    var quoted = GetItemText(0);
                    return new FieldStackData(quoted.Substring(1, quoted.Length - 2).Replace("\"\"", "\""));
                case 9:
                    return new FieldStackData(string.Empty);
                default:
                    return null;
            }
        }

        private string GetItemText(int index)
        {
            var ti = new TextInfo();
            GetProductionItemInfo(index, ti);
            return Text.Substring(ti.startPos.nOffs, ti.nLength);
        }

        private static readonly int[] DfaTable =
        {
            4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 12, 0, 5, 5, 5, -1, -1, 2, 0, 9, 0, 10, 0, 2, 1, 9, 0, 10, 0, 2,
            2, 9, 0, 10, 0, 1, 3, 3, 0, 1, 4, 1, 0, 1, 6, 7, 0, 1, 7, 4, 0, 1, 8, 5, 0, 1, 9, 2, 0, 1, 10, 6,
            0, 0, 3, 5, 0, -1, -1, 2, 0, 7, 1, 10, 0, 2, 1, 7, 1, 10, 0, 2, 2, 7, 1, 10, 0, 0, 3, 5, 0, -1,
            -1, 2, 0, 4, 1, 8, 0, 1, 1, 10, 0, 2, 2, 4, 1, 8, 0, 0, 3, 5, 0, -1, -1, 2, 0, 8, 1, 10, 0, 2, 1,
            8, 1, 10, 0, 2, 2, 8, 1, 10, 0, 0, 2, 5, 0, -1, -1, 2, 0, 1, 1, 6, 0, 1, 2, 8, 0, 0, 2, 5, 0, -1,
            -1, 2, 0, 2, 1, 7, 0, 2, 2, 2, 1, 7, 0, 0, 3, 5, 0, -1, -1, 2, 0, 5, 1, 9, 0, 2, 1, 5, 1, 9, 0,
            2, 2, 5, 1, 9, 0, 0, 1, 5, 0, -1, -1, 3, 0, 0, 1, 6, 0, 0, 5, 7, 3, -1, -1, 2, 0, 9, 0, 10, 0, 2,
            1, 9, 0, 10, 0, 2, 2, 9, 0, 10, 0, 1, 3, 3, 0, 1, 4, 1, 0, 1, 8, 9, 0, 1, 9, 2, 0, 1, 10, 6, 0,
            0, 2, 5, 0, -1, -1, 2, 0, 3, 3, 7, 0, 2, 2, 3, 3, 7, 0, 0, 5, 9, 1, -1, -1, 2, 0, 9, 0, 10, 0, 2,
            1, 9, 0, 10, 0, 2, 2, 9, 0, 10, 0, 1, 3, 3, 0, 1, 4, 1, 0, 1, 10, 11, 0, 0, 3, 5, 0, -1, -1, 2,
            0, 6, 3, 9, 0, 2, 1, 6, 3, 9, 0, 2, 2, 6, 3, 9, 0
        };

        private static readonly int[] LexTable =
        {
            4, 0, 0, 0, 0, 0, 0, 0, 0, 1, 5, 0, 24, 1, 2, 0, 44, 2, 7, 0, 3, 9, 0, 2, 13, 10, 2, 0, 10, 2, 0,
            13, 3, 6, 0, 3, 2, 0, 34, 5, 0, 0, 2147483647, 7, 0, 2, 8, 0, 1, 1, 2, 0, 34, 9, 0, 2, 34, 34, 2,
            0, 34, 4, 6, 0, 2, 8, 0, 4, 1, 2, 0, 44, 2, 0, 13, 2, 0, 10, 2, 0, 34, 5, 0, 0, 2147483647, 8, 0,
            3, 1, 2, 0, 44, 2, 0, 13, 2, 0, 10, 0, 0, 0, 0
        };
    }
}
