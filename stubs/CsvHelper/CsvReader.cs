// Stand-in for the CsvHelper 2.x library (CsvReader, ICsvReaderRow, CsvParser, CsvConfiguration,
// CsvBadDataException): only the members that 210_ZalveLia calls. It reads RFC 4180 CSV (quoted fields,
// doubled quotes, line breaks inside quotes) from a TextReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CsvHelper.Configuration;

namespace CsvHelper
{
    /// <summary>A row of a CSV file, read by field index.</summary>
    public interface ICsvReaderRow
    {
        string[] CurrentRecord { get; }
        string GetField(int index);
    }

    /// <summary>Raised when the data does not fit the configuration (e.g. a changed column count).</summary>
    public class CsvBadDataException : Exception
    {
        public CsvBadDataException() { }
        public CsvBadDataException(string message) : base(message) { }
    }

    /// <summary>Splits the text into records.</summary>
    public class CsvParser
    {
        private readonly TextReader _reader;

        public CsvParser(TextReader reader) { _reader = reader; }

        /// <summary>The physical line that the parser has reached (1-based).</summary>
        public int Row { get; private set; }

        /// <summary>The next record, or null at the end of the text. A blank line gives an empty array.</summary>
        public string[] Read(char delimiter)
        {
            if (_reader.Peek() < 0) return null;
            Row++;
            var fields = new List<string>();
            var field = new StringBuilder();
            bool inQuotes = false, any = false;
            while (true)
            {
                int c = _reader.Read();
                if (c < 0) break;
                any = true;
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        if (_reader.Peek() == '"') { _reader.Read(); field.Append('"'); }
                        else inQuotes = false;
                    }
                    else
                    {
                        if (c == '\n') Row++;
                        field.Append((char)c);
                    }
                }
                else if (c == '"') inQuotes = true;
                else if (c == delimiter) { fields.Add(field.ToString()); field.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
                    if (fields.Count == 0 && field.Length == 0) return new string[0];
                    break;
                }
                else field.Append((char)c);
            }
            if (!any) return null;
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }

    /// <summary>Reads records one by one; with a header record the first record is skipped.</summary>
    public class CsvReader : ICsvReaderRow, IDisposable
    {
        private readonly TextReader _reader;
        private bool _headerRead;
        private int _columnCount = -1;

        public CsvReader(TextReader reader)
        {
            _reader = reader ?? throw new ArgumentNullException(nameof(reader));
            Parser = new CsvParser(reader);
        }

        public CsvConfiguration Configuration { get; } = new CsvConfiguration();

        public CsvParser Parser { get; }

        public string[] CurrentRecord { get; private set; }

        public bool Read()
        {
            while (true)
            {
                var record = NextRecord();
                if (record == null) { CurrentRecord = null; return false; }
                if (Configuration.HasHeaderRecord && !_headerRead) { _headerRead = true; continue; }
                CurrentRecord = record;
                return true;
            }
        }

        private string[] NextRecord()
        {
            while (true)
            {
                var record = Parser.Read(Configuration.Delimiter);
                if (record == null) return null;
                if (record.Length == 0 && Configuration.IgnoreBlankLines) continue;
                if (Configuration.DetectColumnCountChanges)
                {
                    if (_columnCount < 0) _columnCount = record.Length;
                    else if (_columnCount != record.Length)
                        throw new CsvBadDataException("An inconsistent number of columns has been detected at row " + Parser.Row + ".");
                }
                return record;
            }
        }

        public string GetField(int index)
        {
            if (CurrentRecord == null) throw new InvalidOperationException("No record has been read.");
            if (index < 0 || index >= CurrentRecord.Length)
                throw new CsvMissingFieldException("Field at index " + index + " does not exist.");
            return CurrentRecord[index];
        }

        public void Dispose() { _reader.Dispose(); }
    }

    /// <summary>Raised when a field index is past the end of the record.</summary>
    public class CsvMissingFieldException : CsvBadDataException
    {
        public CsvMissingFieldException(string message) : base(message) { }
    }
}

namespace CsvHelper.Configuration
{
    /// <summary>Reading settings, with the 2.x defaults.</summary>
    public class CsvConfiguration
    {
        public bool HasHeaderRecord { get; set; } = true;
        public bool DetectColumnCountChanges { get; set; }
        public bool IgnoreBlankLines { get; set; } = true;
        public char Delimiter { get; set; } = ',';
    }
}
