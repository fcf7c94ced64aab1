// Stand-in for the CsvHelper 2.x CsvWriter: only the members that 210_ZalveLia calls. A field is quoted
// when it holds the delimiter, a quote, a line break, or leading/trailing spaces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CsvHelper
{
    public class CsvWriter : IDisposable
    {
        private readonly TextWriter _writer;
        private readonly List<string> _record = new List<string>();

        public CsvWriter(TextWriter writer)
        {
            _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        public void WriteField(string field)
        {
            field = field ?? string.Empty;
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 || (field.Length > 0 && (field[0] == ' ' || field[field.Length - 1] == ' ')))
                field = "\"" + field.Replace("\"", "\"\"") + "\"";
            _record.Add(field);
        }

        public void WriteField<T>(T field)
        {
            WriteField(Convert.ToString(field, CultureInfo.CurrentCulture));
        }

        /// <summary>Writes the fields given so far as one line.</summary>
        public void NextRecord()
        {
            _writer.WriteLine(string.Join(",", _record));
            _record.Clear();
        }

        public void Dispose() { _writer.Flush(); }
    }
}
