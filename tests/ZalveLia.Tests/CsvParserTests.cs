using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalveLia.Acf.Grammars.CsvParser;

namespace ZalveLia.Tests
{
    public class CsvParserTests
    {
        // A reader as the monitoring manager and the system variable list write them: OnNewLine
        // gets each line's fields.
        private sealed class RowReader : CsvParser
        {
            public readonly List<string[]> Rows = new List<string[]>();

            protected override void OnNewLine(List<FieldStackData> fields)
            {
                Rows.Add(fields.Select(GetValue).ToArray());
            }
        }

        // Job: the output-argument types of an FBD body (.fmo: name,type per line) are read row by
        // row; a quoted field keeps its comma and "" stands for one quote, an empty field is
        // empty, empty lines give no row, and a quote left open refuses the text.
        [Fact]
        public void FieldsQuotedFieldsAndLinesAreRead()
        {
            var reader = new RowReader { Text = "__MO_1,BOOL\r\n__MO_2,\"MY,\"\"T\"\"\"\r\n\r\n__MO_3,,x\n__MO_4,INT" };

            Assert.True(reader.Parse());

            Assert.Equal(new[] { "__MO_1", "BOOL" }, reader.Rows[0]);
            Assert.Equal(new[] { "__MO_2", "MY,\"T\"" }, reader.Rows[1]);
            Assert.Equal(new[] { "__MO_3", "", "x" }, reader.Rows[2]);
            Assert.Equal(new[] { "__MO_4", "INT" }, reader.Rows[3]);
            Assert.Equal(4, reader.Rows.Count);

            Assert.False(new RowReader { Text = "__MO_1,\"BOOL\r\n" }.Parse());
        }
    }
}
