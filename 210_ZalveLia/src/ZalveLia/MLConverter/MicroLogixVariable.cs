/*
 * Parses MicroLogix/RSLogix address strings such as data-file, timer, I/O and jump/subroutine
 * references into a dictionary of named parts, then renders CCW variable names from those parts.
 * Construction runs the parse right away: GetMatchFromRsLogixName picks one of several regular
 * expressions, ConvertVariableNameInSplittedParts trims leading zeros, and
 * CorrectAndExpandToStandardFormat fills in default file numbers, timer/counter/control member
 * names, slot numbers and 16-bit word splits. The name methods then read only the stored parts,
 * and some of them also use the shared synonym table, the ParameterProvider singleton and a static
 * cache of the S:24 name. Instances compare and match by their CCW names or by ConcatParts output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Mapping;
using ZalveLia.MLConverter.MicroLogix1000Parser;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// This class provides the model for parsing MicroLogix variable addresses.
    /// </summary>
    public class MicroLogixVariable : IComparable
    {
        /// <summary>
        /// Cached CCW name of S:24, shared by all instances and filled on the first GetS24CcwName
        /// call.
        /// </summary>
        private static string _S24CcwName;
        /// <summary>
        /// Stays -1 when the single-argument constructor is used, because only the three-argument
        /// constructor sets a position.
        /// </summary>
        private int _column = -1;
        private int _line = -1;

        /// <summary>
        /// A file letter's index in this list becomes the default file number when the address has
        /// none; for example 'N' is at index 7, so "N:3" is expanded as file N7.
        /// </summary>
        private static readonly List<char> DataFileSequence = new List<char>
        {
            'O', 'I', 'S', 'B', 'T', 'C', 'R', 'N', 'F'
        };

        /// <summary>
        /// Keyed by file type plus file number (after defaulting) and a bit number. A matching
        /// plain bit access on the T4, C5 or R6 files is replaced by the member name, so (T4, 15)
        /// becomes "EN".
        /// </summary>
        private static readonly IDictionary<Tuple<string, string>, string> MapStandardBitAccessOnTcr =
            new Dictionary<Tuple<string, string>, string>
            {
                { new Tuple<string, string>("T4", "15"), "EN" }
                , { new Tuple<string, string>("T4", "14"), "TT" }
                , { new Tuple<string, string>("T4", "13"), "DN" }

                , { new Tuple<string, string>("C5", "15"), "CU" }
                , { new Tuple<string, string>("C5", "14"), "CD" }
                , { new Tuple<string, string>("C5", "13"), "DN" }
                , { new Tuple<string, string>("C5", "12"), "OV" }
                , { new Tuple<string, string>("C5", "11"), "UN" }
                , { new Tuple<string, string>("C5", "10"), "UA" }
                , { new Tuple<string, string>("C5", "9"), "HP" }
                , { new Tuple<string, string>("C5", "8"), "LP" }
                , { new Tuple<string, string>("C5", "7"), "IV" }
                , { new Tuple<string, string>("C5", "6"), "IN" }
                , { new Tuple<string, string>("C5", "5"), "IH" }
                , { new Tuple<string, string>("C5", "4"), "IL" }
                , { new Tuple<string, string>("C5", "3"), "PE" }
                , { new Tuple<string, string>("C5", "2"), "LS" }
                , { new Tuple<string, string>("C5", "1"), "IE" }

                , { new Tuple<string, string>("R6", "15"), "EN" }
                , { new Tuple<string, string>("R6", "14"), "EU" }
                , { new Tuple<string, string>("R6", "13"), "DN" }
                , { new Tuple<string, string>("R6", "12"), "EM" }
                , { new Tuple<string, string>("R6", "11"), "ER" }
                , { new Tuple<string, string>("R6", "10"), "UL" }
                , { new Tuple<string, string>("R6", "9"), "IN" }
                , { new Tuple<string, string>("R6", "8"), "FD" }
            };

        /// <summary>
        /// Keyed by file type plus file number and the written member. Abbreviated or numeric
        /// members on T4, C5 and R6 are rewritten to full names, for example (C5, "A") and (C5,
        /// "2") both become "ACC".
        /// </summary>
        private static readonly IDictionary<Tuple<string, string>, string> MapStandardStructureMemberOnTcr =
            new Dictionary<Tuple<string, string>, string>
            {
                { new Tuple<string, string>("T4", "P"), "PRE" }
                , { new Tuple<string, string>("T4", "PR"), "PRE" }
                , { new Tuple<string, string>("T4", "A"), "ACC" }
                , { new Tuple<string, string>("T4", "AC"), "ACC" }
                , { new Tuple<string, string>("T4", "1"), "PRE" }
                , { new Tuple<string, string>("T4", "2"), "ACC" }

                , { new Tuple<string, string>("C5", "P"), "PRE" }
                , { new Tuple<string, string>("C5", "PR"), "PRE" }
                , { new Tuple<string, string>("C5", "A"), "ACC" }
                , { new Tuple<string, string>("C5", "AC"), "ACC" }
                , { new Tuple<string, string>("C5", "1"), "PRE" }
                , { new Tuple<string, string>("C5", "2"), "ACC" }

                , { new Tuple<string, string>("R6", "L"), "LEN" }
                , { new Tuple<string, string>("R6", "LE"), "LEN" }
                , { new Tuple<string, string>("R6", "P"), "POS" }
                , { new Tuple<string, string>("R6", "PO"), "POS" }
                , { new Tuple<string, string>("R6", "1"), "LEN" }
                , { new Tuple<string, string>("R6", "2"), "POS" }
            };

        /// <summary>
        /// Keys are ConcatParts output, so lookups must also use ConcatParts. Each key is built by
        /// parsing an address during static initialization, and that parse reads DataFileSequence
        /// and both maps above, so this field has to stay declared after them.
        /// </summary>
        public static readonly Dictionary<string, string> MapRsLogixVariableBoolToCcwSysVarSynonym =
            new Dictionary<string, string>
            {
                {
                    new MicroLogixVariable("S:1/15").ConcatParts(),
                    "__SYSVA_FIRST_SCAN"
                }
            };

        /// <summary>
        /// Holds every part of the address after correction. It is filled once in the constructor,
        /// and every name method reads from it.
        /// </summary>
        private readonly IDictionary<VariableNamePart, string> splitParts;
        /// <summary>
        /// Null until NeedToConvertToSimpleDataType is first read. After that the computed flag is
        /// reused.
        /// </summary>
        private bool? _needToConvertToSimpleDataType;

        /// <summary>
        /// Builds an address of the form Q&lt;number&gt;:&lt;identifier&gt;, for example ("2", "5")
        /// gives "Q2:5". It is parsed like any other address, and the Q type always counts as a
        /// simple data type.
        /// </summary>
        public static MicroLogixVariable CreateJmpVariable(string subRoutineNumber, string identifier)
        {
            return new MicroLogixVariable("Q" + subRoutineNumber + ":" + identifier);
        }

        /// <summary>
        /// Builds "U:&lt;identifier&gt;". The U type also always counts as a simple data type.
        /// </summary>
        public static MicroLogixVariable CreateJsrVariable(string identifier)
        {
            return new MicroLogixVariable("U:" + identifier);
        }

        #region CTOR

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nameValue"></param>
        /// <param name="lineValue">The source code line.</param>
        /// <param name="columnValue">The source code column.</param>
        public MicroLogixVariable(string nameValue, int lineValue, int columnValue)
        {
            // Kept unchanged because several name paths fall back to the raw text, for example I/O
            // addresses without a bit.
            NameOrigine = nameValue;
            Line = lineValue;
            Column = columnValue;
            // Parsing happens here, so an unrecognized address throws ArgumentException from the
            // constructor and no instance is created.
            splitParts = ConvertVariableNameInSplittedParts(NameOrigine);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"></param>
        public MicroLogixVariable(string name)
        {
            NameOrigine = name;
            // Parses the same way as the positioned constructor, so Line and Column keep their -1
            // defaults.
            splitParts = ConvertVariableNameInSplittedParts(NameOrigine);
        }

        #endregion

        /// <summary>
        /// Only stored here and never set or read by the parsing or naming code in this class.
        /// </summary>
        public MicroLogix1000Parser.MicroLogixVariableType VariableType { get; set; }

        public int Line
        {
            get { return _line; }
            private set { _line = value; }
        }

        public int Column
        {
            get { return _column; }
            private set { _column = value; }
        }

        public string NameOrigine { get; private set; }

        /// <summary>
        /// Gets the splitted parts.
        /// </summary>
        /// <value>The splitted parts.</value>
        public IDictionary<VariableNamePart, string> SplittedParts
        {
            // Returns the same dictionary the naming methods read, not a copy, so a caller who
            // edits it changes every later name this instance produces.
            get { return splitParts; }
        }

        public bool NeedToConvertToSimpleDataType
        {
            get
            {
                // The first read parses NameOrigine a second time to find the file type. The
                // cached value then answers all later reads.
                if (_needToConvertToSimpleDataType == null)
                {
                    _needToConvertToSimpleDataType = GetNeedToConvertToSimpleDataType(NameOrigine);
                }

                // ReSharper disable once ArrangeRedundantParentheses
                if ((bool)_needToConvertToSimpleDataType == true)
                {
                    return true;
                }
                return false;
            }
        }

        #region IComparable

        /// <summary>
        /// Orders variables by their CCW names with invariant-culture comparison. A null argument,
        /// or any object that is not a MicroLogixVariable, throws ArgumentNullException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as MicroLogixVariable;
            if (other == null)
                throw new ArgumentNullException("obj", "Expecting a MicroLogixVariable");

            return String.Compare(GetVariableNameAsCcw(), other.GetVariableNameAsCcw(), StringComparison.InvariantCulture);
        }

        #endregion

        #region Public Methods (for private members)

        /// <summary>
        /// Whether this variable was parsed as having an indexed addressing prefix.
        /// </summary>
        /// <returns>true iff indexed addressing, else false.</returns>
        public bool IsIndexedAddressing()
        {
            // The file indicator is the first part of ConcatParts, so a "#" here is also the
            // leading character that IsEquivalent strips.
            return String.Equals(splitParts[VariableNamePart.FileIndicator], "#", StringComparison.InvariantCulture);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Convert RsLogix to splitted parts.
        /// </summary>
        /// <param name="rsLogixName">Name of the rs logix.</param>
        /// <returns></returns>
        private IDictionary<VariableNamePart, string> ConvertVariableNameInSplittedParts(string rsLogixName)
        {
            // The loop keys come from the main Variable expression's group numbers even when a
            // different expression produced the match. Each group number is cast to a
            // VariableNamePart, so the groups of every expression must share that numbering.
            var variableNamePart = MicroLogixConverterRegularExpressions.Variable.GetGroupNumbers();
            bool isMatch;
            // isMatch is false only when even the unsupported-file expression fails, and then the
            // address is rejected below.
            Match matchResult = GetMatchFromRsLogixName(rsLogixName, out isMatch);

            IDictionary<VariableNamePart, string> myResult;

            if (isMatch)
            {
                var regexPart = new Dictionary<VariableNamePart, string>();

                foreach (int item in variableNamePart)
                {
                    string value = matchResult.Groups[item].Value;
                    // Strips leading zeros so that "006" is stored as "6". An all-zero value such
                    // as "000" would become empty, so it is reset to "0", while a group that
                    // captured nothing stays empty.
                    string shortedValue = value.TrimStart(new[] { '0' });
                    if (shortedValue.Length == 0 && value.Length != 0)
                    {
                        shortedValue = "0";
                    }
                    regexPart.Add((VariableNamePart)item, shortedValue);
                } // foreach (...) {}

                // The corrected dictionary is the same instance that was just filled. The helper
                // edits it in place and returns it.
                myResult = CorrectAndExpandToStandardFormat(regexPart);
            }
            else
            {
                throw new ArgumentException(String.Format("The token ->{0}<- is not recognized as a MicroLogix variable.", rsLogixName));
            }
            return myResult;
        }

        /// <summary>
        /// Tries the expressions in a fixed order and uses the first one that matches, running each
        /// tried expression twice, once to test and once to match. Every branch except the last
        /// reports a match. The last one reports whether the unsupported-file expression matched.
        /// </summary>
        private static Match GetMatchFromRsLogixName(string rsLogixName, out bool isMatch)
        {
            const bool chkOK = true;
            Match result;

            if (MicroLogixConverterRegularExpressions.Variable.IsMatch(rsLogixName))
            {
                result = MicroLogixConverterRegularExpressions.Variable.Match(rsLogixName);
            }
            else if (MicroLogixConverterRegularExpressions.VariableSpecialString.IsMatch(rsLogixName))
            {
                result = MicroLogixConverterRegularExpressions.VariableSpecialString.Match(rsLogixName);
            }
            else if (MicroLogixConverterRegularExpressions.VariableNewLogix.IsMatch(rsLogixName))
            {
                result = MicroLogixConverterRegularExpressions.VariableNewLogix.Match(rsLogixName);
            }
            else if (MicroLogixConverterRegularExpressions.VariableIndirectAddressing.IsMatch(rsLogixName))
            {
                result = MicroLogixConverterRegularExpressions.VariableIndirectAddressing.Match(rsLogixName);
            }
            else if (MicroLogixConverterRegularExpressions.VariableUdfNameReg.IsMatch(rsLogixName))
            {
                result = MicroLogixConverterRegularExpressions.VariableUdfNameReg.Match(rsLogixName);
            }
            else
            {
                bool chk = MicroLogixConverterRegularExpressions.VariableUnsupportFile.IsMatch(rsLogixName); //exception: S file & Q file & U file now.
                result = MicroLogixConverterRegularExpressions.VariableUnsupportFile.Match(rsLogixName);
                isMatch = chk;
                return result;
            }

            isMatch = chkOK;

            return result;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2241:Provide correct arguments to formatting methods", Justification="Using enum value for string Format.")]
        public string ConcatParts()
        {
            string result;

            if (splitParts[VariableNamePart.FileType] == "O" || splitParts[VariableNamePart.FileType] == "I")
            {
                result =
                    string.Format(
                        "{0}{1}{2}{3}{9}{5}{4}{6}{7}{8}",
                        splitParts[VariableNamePart.FileIndicator],
                        splitParts[VariableNamePart.FileType],
                        splitParts[VariableNamePart.FileNumber],
                        splitParts[VariableNamePart.FileDelimiter],
                        splitParts[VariableNamePart.WordNumber],
                        splitParts[VariableNamePart.StructDelimiter],
                        splitParts[VariableNamePart.StructMember],
                        splitParts[VariableNamePart.BitDelimiter],
                        splitParts[VariableNamePart.BitNumber],
                        splitParts[VariableNamePart.SlotNumber]
                        );
            }
            else
            {
                result =
                    string.Format(
                        "{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}",
                        splitParts[VariableNamePart.FileIndicator],
                        splitParts[VariableNamePart.FileType],
                        splitParts[VariableNamePart.FileNumber],
                        splitParts[VariableNamePart.FileDelimiter],
                        splitParts[VariableNamePart.WordNumber],
                        splitParts[VariableNamePart.StructDelimiter],
                        splitParts[VariableNamePart.StructMember],
                        splitParts[VariableNamePart.BitDelimiter],
                        splitParts[VariableNamePart.BitNumber],
                        splitParts[VariableNamePart.SlotNumber]
                        );
            }

            return result;
        }

        /// <summary>
        /// Order matters here: the file number is defaulted first, because the T4/C5/R6 lookups
        /// that follow key on type plus file number. The slot is added in every branch, because
        /// ConcatParts and the I/O naming read it unconditionally.
        /// </summary>
        private Dictionary<VariableNamePart, string> CorrectAndExpandToStandardFormat(Dictionary<VariableNamePart, string> parts)
        {
            int valueFileNumber;
            // An empty file number fails to parse and leaves 0, so in practice the defaulting
            // below runs whenever the file number is empty.
            int.TryParse(parts[VariableNamePart.FileNumber], out valueFileNumber);
            if (parts[VariableNamePart.FileNumber].Length < 1 && valueFileNumber < 8)
            {
                string type = (parts[VariableNamePart.FileType]);
                if (type != string.Empty)
                {
                    char ticker = type.ToCharArray()[0];
                    int fileNumber = DataFileSequence.IndexOf(ticker);
                    if (fileNumber > 2)
                    {
                        parts.Remove(VariableNamePart.FileNumber);
                        parts.Add(VariableNamePart.FileNumber, fileNumber.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            if (String.Equals(parts[VariableNamePart.FileType], "O", StringComparison.InvariantCulture) ||
                String.Equals(parts[VariableNamePart.FileType], "I", StringComparison.InvariantCulture) ||
                String.Equals(parts[VariableNamePart.FileType], "S", StringComparison.InvariantCulture))
            {
                // Runs after the defaulting above, so S stays without a number even though it is
                // in the sequence list.
                parts.Remove(VariableNamePart.FileNumber);	// for O,S,I file types; the file number doesn't match for CCW.
                parts.Add(VariableNamePart.FileNumber, string.Empty);
            }

            // Normalizes whatever delimiter the expression captured to ":", so ConcatParts output
            // is the same for equivalent spellings.
            parts.Remove(VariableNamePart.FileDelimiter);
            parts.Add(VariableNamePart.FileDelimiter, ":");

            // With the default file number already applied, "T:0/15" looks up (T4, 15) and its bit
            // becomes "EN". This happens only when no struct delimiter is present.
            SetStandardBitAccessOnTcr(parts);

            SetStandardStructureMemberOnTcr(parts);

            if ((parts[VariableNamePart.FileType].Equals("O", StringComparison.InvariantCultureIgnoreCase)) ||
                 parts[VariableNamePart.FileType].Equals("I", StringComparison.InvariantCultureIgnoreCase))
            {
                // The form without a member, such as O:<word>/<bit>, treats the written word as
                // the slot. It sets word 0 and adds the "." so ConcatParts prints slot.word.
                if (string.IsNullOrEmpty(parts[VariableNamePart.StructDelimiter]))
                {
                    parts.Remove(VariableNamePart.StructDelimiter);
                    parts.Add(VariableNamePart.StructDelimiter, ".");

                    string value = parts[VariableNamePart.WordNumber]; // O:<word>.<bit>
                    parts.Remove(VariableNamePart.WordNumber);
                    parts.Add(VariableNamePart.WordNumber, "0");
                    parts.Add(VariableNamePart.SlotNumber, value);
                }
                else
                {
                    // In the dotted form, the number before the dot becomes the slot and the
                    // number after it becomes the word, so the member is left empty.
                    string slotAsWord = parts[VariableNamePart.WordNumber]; // O:<word>.<bit>
                    parts.Add(VariableNamePart.SlotNumber, slotAsWord);

                    // Swap WordNumber and StructMember
                    string wordAsMember = parts[VariableNamePart.StructMember];
                    parts.Remove(VariableNamePart.StructMember);
                    parts.Add(VariableNamePart.StructMember, String.Empty);

                    parts.Remove(VariableNamePart.WordNumber);
                    parts.Add(VariableNamePart.WordNumber, wordAsMember);
                }
            }
            else
            {
                parts.Add(VariableNamePart.SlotNumber, string.Empty);
            }

            // Compute WordNumber
            string sword = parts[VariableNamePart.WordNumber];
            // A missing word defaults to "0", so later code can always parse a word number.
            if (string.IsNullOrEmpty(sword))
            {
                sword = 0.ToString(CultureInfo.InvariantCulture);
                parts.Remove(VariableNamePart.WordNumber);
                parts.Add(VariableNamePart.WordNumber, sword);
            }

            int wordNumber;
            // If the word fails to parse, it counts as 0 here, and the wrapping below only adds to
            // it.
            int.TryParse(sword, out wordNumber);

            int bitNumber;
            if (int.TryParse(parts[VariableNamePart.BitNumber], out bitNumber))
            {
                // For I, O and B files, a bit of 16 or more is carried into the word. For example,
                // word 0 with bit 35 gives word 0 + 35/16 = 2 and bit 35 % 16 = 3. Other file
                // types keep large bit numbers as written.
                if (bitNumber >= 16)
                {
                    if (string.Equals(parts[VariableNamePart.FileType].ToString(CultureInfo.InvariantCulture), "I")
                        || string.Equals(parts[VariableNamePart.FileType].ToString(CultureInfo.InvariantCulture), "O")
                        || string.Equals(parts[VariableNamePart.FileType].ToString(CultureInfo.InvariantCulture), "B"))
                    {
                        wordNumber += bitNumber / 16;
                        parts.Remove(VariableNamePart.WordNumber);
                        parts.Add(VariableNamePart.WordNumber, wordNumber.ToString(CultureInfo.InvariantCulture));
                        Math.DivRem(bitNumber, 16, out bitNumber);
                        parts.Remove(VariableNamePart.BitNumber);
                        parts.Add(VariableNamePart.BitNumber, bitNumber.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            return parts;
        }

        private bool GetNeedToConvertToSimpleDataType(string microLogixAddress)
        {
            bool result;
            // Parses the address again instead of reading splitParts, so the file type is taken
            // from the same corrected form the constructor built.
            string fileType = ConvertVariableNameInSplittedParts(microLogixAddress)[VariableNamePart.FileType];
            if (fileType == "O" || fileType == "I" || fileType == "S" || fileType == "U" || fileType == "Q")
            {
                result = true;
            }
            else
            {
                // For data files other than O, I, S, U and Q, a run-time setting decides. That
                // means this path needs the ParameterProvider singleton to hold a parameter.
                result = GetParameter().ConvertDataFilesToSimpleDataTypeVariables;
            }
            return result;
        }

        private static IMlConverterParameter GetParameter()
        {
            IMlConverterParameter parameter = Singleton<ParameterProvider>.Instance.Parameter;
            if (parameter == null)
            {
                // Fails loudly instead of defaulting, so a missing setup shows up the first time a
                // data-file address needs the setting.
                throw new InvalidOperationException("Singleton<ParameterProvider>.Instance.Parameter is null.");
            }
            return parameter;
        }

        private static void SetStandardBitAccessOnTcr(Dictionary<VariableNamePart, string> parts)
        {
            // With no bit written, there is nothing to map, and the lookup key would be
            // incomplete.
            if (parts[VariableNamePart.BitNumber].Length == 0)
            {
                return;
            }

            string resultString;
            string tagName = parts[VariableNamePart.FileType] + parts[VariableNamePart.FileNumber];
            if (MapStandardBitAccessOnTcr.TryGetValue(
                new Tuple<string, string>(tagName, parts[VariableNamePart.BitNumber]),
                out resultString)
                && parts[VariableNamePart.StructDelimiter].Length == 0)
            {
                parts.Remove(VariableNamePart.BitNumber);
                parts.Add(VariableNamePart.BitNumber, resultString);
            }
        }

        /// <summary>
        /// Rewrites a member only when type, file number and written member all match a table
        /// entry. Unknown members are kept as written.
        /// </summary>
        private static void SetStandardStructureMemberOnTcr(Dictionary<VariableNamePart, string> parts)
        {
            if (parts[VariableNamePart.StructMember].Length == 0)
            {
                return;
            }

            string resultString;
            string tagName = parts[VariableNamePart.FileType] + parts[VariableNamePart.FileNumber];
            if (MapStandardStructureMemberOnTcr.TryGetValue(
                new Tuple<string, string>(tagName, parts[VariableNamePart.StructMember]),
                out resultString))
            {
                parts.Remove(VariableNamePart.StructMember);
                parts.Add(VariableNamePart.StructMember, resultString);
            }
        }

        #endregion

        /// <summary>
        /// Get variablename for initialization(Type+FileNumber).
        /// </summary>
        /// <returns></returns>
        public string GetVariablenameAsCcwforInitialization()
        {
            // Returns only type plus file number (for example "T4") when the part stored under
            // None has length 2 or the VariableRoot expression finds a non-empty match in it.
            // Otherwise it returns the full CCW name.
            Match match = MicroLogixConverterRegularExpressions.VariableRoot.Match(SplittedParts[VariableNamePart.None]);
            bool iscounterOrTimer = SplittedParts[VariableNamePart.None].Length == 2;

            if ((iscounterOrTimer) || match.Value != string.Empty)
            {
                return (SplittedParts[VariableNamePart.FileType] + SplittedParts[VariableNamePart.FileNumber]);
            }

            return GetVariableNameAsCcw();
        }

        /// <summary>
        /// Get the variable name as ccw.
        /// </summary>
        /// <returns></returns>
        private string GetVariableNameAsCcw(out int indexDimension)
        {
            indexDimension = -1;

            string result;
            if (HasCcwSynomym(out result))
            {
                return result;
            }

            string variableName = SplittedParts[VariableNamePart.FileType] + SplittedParts[VariableNamePart.FileNumber];
            string variableIndex = SplittedParts[VariableNamePart.WordNumber];
            string fileType = SplittedParts[VariableNamePart.FileType];
            if (fileType == "O" || fileType == "I")
            {
                // Indexed and bitless I/O addresses are returned in their original text, not in a
                // generated name.
                if (IsIndexedAddressing())
                {
                    variableName = NameOrigine;
                }
                else if (string.IsNullOrEmpty(SplittedParts[VariableNamePart.BitNumber]))
                {
                    variableName = NameOrigine;
                }
                else
                {
                    int bitNumberInWordNumber = 0;

                    string variableIndexValue = null;
                    if (!string.IsNullOrEmpty(SplittedParts[VariableNamePart.WordNumber]))
                    {
                        // With word-file form, we have to change the bit addressing.
                        // eg: I:006/3 or I:6.3 (equal)
                        //    we have 6 as word number, and 3 as bit number, this will be converted to ccw bit number: 06*16 +03 = 99
                        int wordNumber;
                        if (int.TryParse(SplittedParts[VariableNamePart.WordNumber], out wordNumber)
                            && int.TryParse(SplittedParts[VariableNamePart.BitNumber], out bitNumberInWordNumber))
                        {
                            // Word 1 with bit 2 gives 1 * 16 + 2 = 18. The D2 format below pads a
                            // sum of 5 to "05".
                            bitNumberInWordNumber = (wordNumber * 16) + bitNumberInWordNumber;
                        }
                        variableIndexValue = $"{bitNumberInWordNumber:D2}";	// according to the CCW naming convention.
                    }

                    variableName = $"_IO_EM_D{variableName}_{variableIndexValue}";	// according to the CCW naming convention
                }
            }
            else if (!string.IsNullOrEmpty(variableIndex)) // Don't check SplittedParts[VariableNamePart.WordNumber].Length > 0 because this place will use to process other type like T map to TV
            {
                if (NeedToConvertToSimpleDataType)
                {
                    // With a simple data type, the word becomes a name suffix, so N7 with word 3
                    // gives "N7_3", or "#N7_3" when indexed.
                    variableName += $"_{SplittedParts[VariableNamePart.WordNumber]}";
                    if (IsIndexedAddressing())
                    {
                        variableName = "#" + variableName;
                    }
                }
                else
                {
                    // With the array form, the word becomes the index, so N7 with word 3 gives
                    // "N7[3]". An indexed address adds the S:24 name inside the brackets before
                    // the closing bracket.
                    variableName = $"{SplittedParts[VariableNamePart.FileType]}{SplittedParts[VariableNamePart.FileNumber]}[{SplittedParts[VariableNamePart.WordNumber]}";
                    if (IsIndexedAddressing())
                    {
                        variableName += $" + {GetS24CcwName()}";
                    }
                    variableName += "]";
                    int dimensionValue;
                    if (int.TryParse(variableIndex, out dimensionValue))
                    {
                        indexDimension = dimensionValue;
                    }
                }

                // A member is appended after a dot, for example T4 word 2 member ACC gives
                // "T4[2].ACC" in array form.
                if (SplittedParts[VariableNamePart.StructDelimiter].Length != 0)
                {
                    variableName += $".{SplittedParts[VariableNamePart.StructMember]}";
                }

                if (SplittedParts[VariableNamePart.BitDelimiter].Length != 0)
                {
                    string bitTag = SplittedParts[VariableNamePart.BitNumber];
                    const string strBase = @"^\[([0-9]+)\]$";
                    // A bit already written as a bracketed number is appended directly. Any other
                    // bit, including names like "DN", gets a dot first.
                    bool isMatch = Regex.IsMatch(bitTag, strBase);
                    variableName += isMatch
                        ? $"{bitTag}"
                        : $".{bitTag}";
                }
            }
            return variableName;
        }

        private bool HasCcwSynomym(out string result)
        {
            result = null;
            string ccwSynonym;
            // Both checks must pass: the parsed address must be in the synonym table, and the
            // synonym must already be defined in ElementNameMapping. Otherwise the normal name is
            // built.
            if (MapRsLogixVariableBoolToCcwSysVarSynonym.TryGetValue(ConcatParts(), out ccwSynonym)
                && Singleton<ElementNameMapping>.Instance.IsNameAlreadyDefined(ccwSynonym))
            {
                result = ccwSynonym;
                return true;
            }

            return false;
        }

        public string GetS24CcwName()
        {
            // Built once from a fresh S:24 parse and then reused by all instances. An S address
            // never takes the indexed branch, so this call does not come back here.
            if (_S24CcwName == null)
            {
                var variable = new MicroLogixVariable("S:24");
                _S24CcwName = variable.GetVariableNameAsCcw();
            }
            return _S24CcwName;
        }

        /// <summary>
        /// Gives the base variable a reference uses. It drops a leading '#' and cuts at the first
        /// '[' or '.', so "#N7_3" gives "N7_3" and "T4[2].ACC" gives "T4".
        /// </summary>
        public string GetVariableNameForUsage(out int indexDimension)
        {
            string variableName = GetVariableNameAsCcw(out indexDimension);
            variableName = variableName.TrimStart(new[] { '#' });

            int splitPos = variableName.IndexOfAny(new [] { '[', '.' });
            return splitPos != -1
                ? variableName.Substring(0, splitPos)
                : variableName;
        } // public string GetVariableNameForUsage(out int indexDimension)

        /// <summary>
        /// Gets the full variable name as CCW.
        /// </summary>
        /// <returns></returns>
        public string GetVariableNameAsCcw()
        {
            int indexDimension;
            return GetVariableNameAsCcw(out indexDimension);
        }

        public string GetVariableNameForUsage()
        {
            int indexDimension;
            return GetVariableNameForUsage(out indexDimension);
        }

        /// <summary>
        /// Whether the other is such a variable regardless of indexed addressing or not.
        /// </summary>
        /// <param name="value">The other variable identifier.</param>
        /// <returns>True iff semantic match between objects.</returns>
        public bool IsEquivalent(MicroLogixVariable value)
        {
            // Tries three tests in turn: equal CCW names, then equal ConcatParts strings, then
            // those strings with the leading '#' removed from whichever side is indexed. So
            // "#N7:3" and "N7:3" count as equivalent.
            bool result = GetVariableNameAsCcw().Equals(value.GetVariableNameAsCcw());
            if (!result)
            {
                // Probably an indirect address variable....
                var thisNameWithoutPrefix = ConcatParts();
                var otherNameWithoutPrefix = value.ConcatParts();
                result = thisNameWithoutPrefix.Equals(otherNameWithoutPrefix);
                if (!result)
                {
                    // Lastly, check if they differ by the prefix?
                    if (this.IsIndexedAddressing())
                        thisNameWithoutPrefix = thisNameWithoutPrefix.Remove(0, 1);
                    if (value.IsIndexedAddressing())
                        otherNameWithoutPrefix = otherNameWithoutPrefix.Remove(0, 1);
                    result = thisNameWithoutPrefix.Equals(otherNameWithoutPrefix);
                }
            }
            return result;
        }

        public override string ToString()
        {
            // Uses the CCW name, so display text matches the name CompareTo sorts by.
            return GetVariableNameAsCcw();
        }
    }
}
