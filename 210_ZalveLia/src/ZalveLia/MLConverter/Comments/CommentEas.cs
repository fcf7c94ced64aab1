/*
 * Builds an address description from a 13-column CSV row: columns 3 to 7 hold description parts, 8
 * to 11 are stored but not used here, and 12 is a group name. When column 0 matches the MicroLogix
 * variable pattern, the parts are joined with spaces, a bit address outside I/O gets its data file
 * prefixed, and the text is escaped unless the variable converts to a simple data type. Otherwise
 * the parts are joined with no separator and left unescaped. The parsed variable is kept for the
 * slot check.
 */
using Microsoft.Build.Framework;

using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using CsvHelper;
namespace ZalveLia.MLConverter.Comments
{
    public class CommentEas : CommentBasic
    {
        public const int FieldCount = 13;

        private readonly string separator;
        private readonly MicroLogixVariable microLogixVariable;

        private string UndefinedPos9;

        private string UndefinedPos10;

        private string UndefinedPos11;

        private string UndefinedPos12;

        public CommentEas(ICsvReaderRow records, int lineCount)
        {
            this.Descriptions = new List<string>();

            this.DataFile = records.GetField(0);
            this.ScopeGlobalLocal = records.GetField(1);
            this.Symbol = records.GetField(2);
            this.Descriptions.Add(records.GetField(3));
            this.Descriptions.Add(records.GetField(4));
            this.Descriptions.Add(records.GetField(5));
            this.Descriptions.Add(records.GetField(6));
            this.Descriptions.Add(records.GetField(7));
            this.UndefinedPos9 = records.GetField(8);
            this.UndefinedPos10 = records.GetField(9);
            this.UndefinedPos11 = records.GetField(10);
            this.UndefinedPos12 = records.GetField(11);
            this.GroupName = records.GetField(12);

            Line = lineCount;
            Column = 1; // Constant value : 1 is set to column 

            // The variable object is created only in this branch, so microLogixVariable stays null
            // for other data files and the slot check then accepts them.
            if (MicroLogixConverterRegularExpressions.Variable.IsMatch(DataFile))
            {
                this.separator = " ";
                this.microLogixVariable = new MicroLogixVariable(DataFile, Line, Column);
                this.NeedToEscape = !microLogixVariable.NeedToConvertToSimpleDataType;
            }
            else
            {
                this.separator = string.Empty;
            }

            // Must run after separator, microLogixVariable and NeedToEscape are set, because it
            // reads all three.
            this.InitDescription();
        }

        public string DataFile { get; private set; }

        public string ScopeGlobalLocal { get; private set; }

        public string Symbol { get; set; }

        public List<string> Descriptions { get; private set; }

        private string GroupName { get; set; }  

        private void InitDescription()
        {
            var nonEmptyDescriptions = this.FilterOutEmptyEntries(this.Descriptions);
            string description = string.Join(this.separator, nonEmptyDescriptions);

            if (this.microLogixVariable != null)
            {
                bool bitNumber =
                    !string.IsNullOrEmpty(this.microLogixVariable.SplittedParts[VariableNamePart.BitNumber]);

                string fileType = this.microLogixVariable.SplittedParts[VariableNamePart.FileType];

                bool inputOrOutput = fileType == "I" || fileType == "O";

                // Example: for a bit address D outside I/O with parts "Pump", "", "On", the
                // description becomes D + ":Pump On"; an empty description gets no prefix.
                if (!this.IsDescriptionEmpty && bitNumber && !inputOrOutput)
                {
                    description = this.DataFile + ":" + description;
                }
            }

            description = this.EscapingSpecialCharacterIec61131String(description);

            this.Description = description;
        }

        /// <summary>
        /// Check slot number. 
        /// If slot number greater than 0 - log warning and return false.
        /// </summary>
        /// <returns>
        /// True - if slot number valid.
        /// False - if slot number not valid.</returns>
        public bool IsSupportedSlotNumber()
        {
            // Slot problems are reported against the address descriptions file path taken from the
            // shared parameters.
            return IsSupportedSlotNumber(this.microLogixVariable,
                Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath);
        }
    }
}
