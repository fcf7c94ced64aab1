/*
 * Builds an instruction comment from a 7-column CSV row: data file, instruction, then five
 * description parts. Non-empty parts are joined with spaces into "(DataFile, Instruction): parts;
 * ", which is escaped only when the data file matches the MicroLogix variable pattern and does not
 * convert to a simple data type.
 */
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;
using System.Collections.Generic;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using CsvHelper;
namespace ZalveLia.MLConverter.Comments
{
    /// <summary>
    /// Instruction comment 
    /// </summary>
    public class CommentEic : CommentBasic
    {
        public const int FieldCount = 7;

        public CommentEic(ICsvReaderRow csv, int currrentRowInCommentFile)
        {
            Descriptions = new List<string>();
            Line = currrentRowInCommentFile;
            Column = 1;
            DataFile = csv.GetField(0);
            Instruction = csv.GetField(1);

            for (int i = 2; i < FieldCount; i++)
            {
                Descriptions.Add(csv.GetField(i));
            }

            var nonEmptyDescriptions = FilterOutEmptyEntries(Descriptions);

            // When all five parts are null or empty, Description is left unset. Example: "N7:0",
            // "MOV", "Copy", "", "value" gives "(N7:0, MOV): Copy value; ".
            if (!IsDescriptionEmpty)
            {
                Description = "(" + DataFile + ", " + Instruction + "): " + string.Join(" ", nonEmptyDescriptions) + "; ";

                if (MicroLogixConverterRegularExpressions.Variable.IsMatch(DataFile))
                {
                    var variable = new MicroLogixVariable(DataFile, Line, Column);
                    NeedToEscape = !variable.NeedToConvertToSimpleDataType;
                }

                Description = EscapingSpecialCharacterIec61131String(Description);
            }
        }

        public string Instruction { get; private set; }

        public List<string> Descriptions { get; private set; }

        public string DataFile { get; private set; }

        /// <summary>
        /// Check slot number. 
        /// If slot number greater than 0 - log warning and return false.
        /// </summary>
        /// <returns>
        /// True - if slot number valid.
        /// False - if slot number not valid.</returns>
        public bool IsSupportedSlotNumber()
        {
            // Parses DataFile on each call, whether or not it matched the variable pattern in the
            // constructor.
            var microLogixVariable = new MicroLogixVariable(DataFile, Line, Column);

            return IsSupportedSlotNumber(microLogixVariable,
                Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath);
        }
    }
}
