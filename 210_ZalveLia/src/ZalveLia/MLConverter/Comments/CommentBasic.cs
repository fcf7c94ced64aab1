/*
 * Base for rows read from the comment CSV files: subclasses fill Description, Line, Column and
 * NeedToEscape from a row, then use the shared helpers to drop empty description cells, escape or
 * quote text as an IEC 61131 string, and check the slot of a MicroLogix I/O address. Escaping and
 * quoting act only when NeedToEscape is set; otherwise each helper returns its input as is.
 * Rejected slots are logged to the conversion report with the given file name and the variable's
 * line and column.
 */
using Microsoft.Build.Framework;

using ZalveLia.MLConverter.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using CsvHelper;

namespace ZalveLia.MLConverter.Comments
{
    public class CommentBasic
    {
        public string Description { get; protected set; }

        private int _line;

        public int Line
        {
            get { return _line; }
            protected set { _line = value; }
        }

        private int _column;

        public int Column
        {
            get { return _column; }
            protected set { _column = value; }
        }

        public bool IsDescriptionEmpty { get; protected set; }

        /// <summary>
        /// Defaults to false; subclasses set it after parsing the address, and while it is false
        /// the escaping and quoting helpers return their input unchanged.
        /// </summary>
        protected bool NeedToEscape { get; set; }

        public string GetDescriptionToDisplayInConversionReport()
        {
            // Passes false to undo the escaping applied when the description was built, so the
            // report shows the plain text.
            return EscapingSpecialCharacterIec61131String(Description, false);
        }

        public string EscapingSpecialCharacterIec61131String(string comment, bool escaping = true)
        {
            if (!NeedToEscape)
            {
                return comment;
            }

            var unescaped = new StringBuilder();
            unescaped.Append(comment);
            // Dollar signs are doubled before quotes are escaped, so the '$' put in front of a
            // quote is not doubled again: "it's $5" becomes "it$'s $$5". Unescaping runs the same
            // two steps in reverse order.
            unescaped = escaping ? unescaped.Replace("$", "$$") : unescaped.Replace("$$", "$");
            unescaped = escaping ? unescaped.Replace("'", "$'") : unescaped.Replace("$'", "'");
            return unescaped.ToString();
        }

        public string SingleQuoting(string comment, bool add = true)
        {
            if (!NeedToEscape)
            {
                return comment;
            }

            var commentQuoted = comment;

            if (add)
            {
                commentQuoted = "'" + comment + "'";
            }
            else
            {
                // FirstOrDefault and LastOrDefault yield '\0' on an empty string, so empty input
                // passes through; at most one quote is removed from each end.
                if (commentQuoted.FirstOrDefault() == '\'')
                {
                    commentQuoted = commentQuoted.Remove(0, 1);
                }

                if (commentQuoted.LastOrDefault() == '\'')
                {
                    commentQuoted = commentQuoted.Remove(commentQuoted.Length - 1, 1);
                }
            }

            return commentQuoted;
        }

        /// <summary>
        /// Works on the given builder in place and returns that same instance, so the caller's
        /// builder is changed too.
        /// </summary>
        public StringBuilder SingleQuoting(StringBuilder comment, bool add = true)
        {
            if (!NeedToEscape)
            {
                return comment;
            }

            if (add)
            {
                comment.Insert(0, '\'');
                comment.Append('\'');
            }
            else
            {
                if (comment.Length > 0 && comment[0] == '\'')
                {
                    comment.Remove(0, 1);
                }

                if (comment.Length > 0 && comment[comment.Length - 1] == '\'')
                {
                    comment.Remove(comment.Length - 1, 1);
                }
            }

            return comment;
        }

        /// <summary>
        /// Return equal Description from CEA file.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Description;
        }

        protected IEnumerable<string> FilterOutEmptyEntries(IEnumerable<string> strings)
        {
            var filteredStrings = new List<string>();
            // Reset on each call, so the flag reflects only the last sequence filtered; it stays
            // true when every entry is null or empty, including an empty sequence. Whitespace-only
            // entries count as content.
            IsDescriptionEmpty = true;
            foreach (var s in strings)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    filteredStrings.Add(s);
                    IsDescriptionEmpty = false;
                }
            }

            return filteredStrings;
        }

        /// <summary>
        /// Check slot number. 
        /// If slot number greater than 0 - log warning and return false.
        /// </summary>
        /// <returns>
        /// True - if slot number valid.
        /// False - if slot number not valid.</returns>
        protected bool IsSupportedSlotNumber(MicroLogixVariable microLogixVariable, string fileName)
        {
            if (microLogixVariable == null)
            {
                return true;
            }

            // Only input and output addresses are checked, with a case-sensitive comparison; every
            // other file type is accepted.
            if (string.Compare(microLogixVariable.SplittedParts[VariableNamePart.FileType], "O", StringComparison.InvariantCulture) == 0 ||
                  string.Compare(microLogixVariable.SplittedParts[VariableNamePart.FileType], "I", StringComparison.InvariantCulture) == 0)
            {
                int slotNum;
                // If the slot text does not parse, slotNum stays 0 and the address is accepted.
                int.TryParse(microLogixVariable.SplittedParts[VariableNamePart.SlotNumber], out slotNum);
                if (0 < slotNum)
                {
                    string message = string.Format(ConversionReportResource.IgnoringVariableWithIncorrectSlotNumber,
                        microLogixVariable.NameOrigine, slotNum);
                    Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null,
                        fileName,
                        microLogixVariable.Line, microLogixVariable.Column, 0, 0, message, null, ConversionReportResource.IgnoringVariableWithIncorrectSlotNumber, MessageImportance.Normal));

                    return false;
                }
            }
            return true;
        }
    }
}
