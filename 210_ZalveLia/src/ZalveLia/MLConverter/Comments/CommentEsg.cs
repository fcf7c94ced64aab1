/*
 * Holds a two-column CSV row as group name and description, with its row number as Line;
 * NeedToEscape stays false, so the inherited escaping and quoting helpers return text unchanged.
 */
using ZalveLia.MLConverter.Globalization;
using CsvHelper;
namespace ZalveLia.MLConverter.Comments
{
    internal class CommentEsg : CommentBasic
    {
        public const int FieldCount = 2; // Count columm in one row in csv file

        public string GroupName { get; private set; }

        public CommentEsg(ICsvReaderRow csv, int iLineCount)
        {
            this.Line = iLineCount;
            GroupName = csv.GetField(0);
            Description = csv.GetField(1);           
        }

        public override string ToString()
        {
            throw new System.NotImplementedException("Class 'CommentEsg' does not have 'public override string ToString()' implemented.");
        }        
    }
}
