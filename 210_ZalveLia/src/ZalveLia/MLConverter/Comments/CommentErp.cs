using Microsoft.Build.Framework;

using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;

using System;
using System.Text;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using CsvHelper;

namespace ZalveLia.MLConverter.Comments
{
    /// <summary>
    /// One rung comment row with three fields: id, title page and a description that may span
    /// several lines.
    /// </summary>
    public class CommentErp : CommentBasic
    {
        private string _titlePage;

        private string _id;

        public string Id
        {
            get { return _id; }
            private set { _id = value; }
        }

        public string TitlePage
        {
            get { return _titlePage; }
            private set { _titlePage = value; }
        }

        private readonly string _escapedNewLine = @"\" + Environment.NewLine;

        public const int FieldCount = 3;

        /// <summary>
        /// The row counter is passed by reference and moved on by the number of lines in the
        /// description, so later rows get correct line numbers.
        /// </summary>
        public CommentErp(ICsvReaderRow csv, ref int currentRowInCommentFile)
        {
            Id = csv.GetField(0);
            TitlePage = csv.GetField(1);

            var rawDescription = csv.GetField(2);
            Description = RemoveEscapeCharactersFromDescription(rawDescription);
            Line = currentRowInCommentFile;
            Column = 1;

            // Counts the lines after unescaping; a description with no newline still moves the
            // counter on by 1.
            currentRowInCommentFile += Description.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Length;
        }

        /// <summary>
        /// Remove escape character(s) from rawComment.
        /// In CSV file description represent by one column.
        /// If it contains a comma - description must be inclosed by double quote:
        /// [EXA000491284  ERP    SEQUENCE 5,
        ///                       EXAMPLE                                                               \  ~\
        ///                       This exampfile is part of the BLANK default file`blanklvawith        ~\
        ///                       a lot of characters to size it up to 480 spaces so that the ERP       ~\
        ///                       has to separate them into multiple lines of the CEA.                  ~\
        ///                       9/9/10\n\n\n\n\n\nThis example file is ~not~
        ///                       ~part~ of the BLANK default file.\n]
        /// "EXA000491284  ERP    SEQUENCE 5,\n                      EXAMPLE                                                               \\  ~\\\nThis exampfile is part of the BLANK default file`blanklvawith        ~\\\na lot of characters to size it up to 480 spaces so that the ERP       ~\\\nhas to separate them into multiple lines of the CEA.        ~\\\n9/9/10\\n\\n\\n\\n\\n\\nThis example file is ~not~\\n~part~ of the BLANK default file.\\n"
        /// 
        /// In rawComment sequence "\\\r\n" - is escape sequence. This sequence must be removed. 
        /// rawComment contain sequence '~' followed by escape sequence, followed by new line sequence '\r\n'.
        /// "...part of the BLANK default file`blanklvawith~\\\na lot of ..." - sequence == "'~'+'\\'+'\n'":
        ///                                                                           '~'   '\'  '\r'  '\n'
        /// In result escape characters not removed.        
        /// 
        /// </summary>
        /// <param name="rawDescription">Raw description with escape characters.</param>
        /// <returns>Description without escape characters.</returns>
        private string RemoveEscapeCharactersFromDescription(string rawDescription)
        {
            var builder = new StringBuilder();

            // The index is moved forward inside the loop whenever a multi-character sequence is
            // consumed.
            for (var i = 0; i < rawDescription.Length; i++)
            {
                char c = rawDescription[i];
                bool isNotRemove = true;
                switch (c)
                {
                    case '\\':
                        // A backslash followed by a newline becomes a plain newline, so the
                        // backslash is dropped.
                        if (IsStringMatchSpecifiedValue(GetSubstring(rawDescription, i), _escapedNewLine))
                        {
                            isNotRemove = false;
                            builder.Append(Environment.NewLine);
                            // The loop's own increment supplies the last step, hence the minus
                            // one.
                            i += _escapedNewLine.Length - 1;
                        }
                        break;
                    case '\r':
                        // A newline that is not preceded by a backslash is dropped, so only
                        // escaped newlines remain as line breaks.
                        if (IsStringMatchSpecifiedValue(GetSubstring(rawDescription, i), Environment.NewLine))
                        {
                            isNotRemove = false;
                            i += Environment.NewLine.Length - 1;
                        }
                        break;
                    case '~':
                        var nextChar = GetSubChar(rawDescription, i + 1);
                        // "~\" not followed by a newline becomes a single backslash; "~" before an
                        // escaped newline is kept as it is.
                        if (nextChar == '\\' && !IsStringMatchSpecifiedValue(GetSubstring(rawDescription, i + 1), _escapedNewLine))
                        {
                            isNotRemove = false;
                            builder.Append(nextChar);
                            i++;
                        }
                        break;
                }

                if (isNotRemove)
                {
                    builder.Append(c);
                }

            }

            return builder.ToString();
        }


        private bool IsStringMatchSpecifiedValue(string nextString, string value)
        {
            return nextString.StartsWith(value);
        }

        private string GetSubstring(string inputValue, int startIndex)
        {
            var sub = string.Empty;
            // Returns empty instead of throwing when the start is at or past the end.
            if (inputValue.Length > startIndex)
            {
                sub = inputValue.Substring(startIndex);
            }

            return sub;
        }

        private char GetSubChar(string inputValue, int startIndex)
        {
            // Past the end this returns '\0', which never matches the backslash test.
            char sub = '\0';
            if (inputValue.Length > startIndex)
            {
                sub = inputValue[startIndex];
            }

            return sub;
        }

        public bool IsSupportedSlotNumber()
        {
            var microLogixVariable = new MicroLogixVariable(Id, Line, Column);

            return IsSupportedSlotNumber(microLogixVariable,
                Singleton<ParameterProvider>.Instance.Parameter.ErpSourceProjectRungDescriptionFilePath);
        }
    }
}
