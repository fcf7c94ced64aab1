/*
 * Defines the tree nodes that a MicroLogix/SLC project text parser builds, from the project header
 * and module slots down to rungs, instructions and data rows, with each leaf kept as a
 * MicroLogixTokenData that records its text, type and source position. Token helpers test whether
 * a numeric literal is zero and turn it into an unsigned 16-bit address part, using the token type
 * to pick the number base. ParserMessage sends parser messages either to the debug log or to the
 * build reporter as info, warning or error events placed on a line and column span of the source
 * project file. UserStackData gives the parser's stack entries one field per node kind, so grammar
 * actions can pass partly built nodes up the tree.
 */
using System;
using System.Collections.Generic;
using ZalveLia.MLConverter.Mapping;
using Oblelin.Parser;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
     public static class MicroLogixTokenInitialData
    {
        /// <summary>
        /// Returns true for a null token or a null or empty TokValue; otherwise it strips every '0'
        /// and the type's prefix or sign characters and calls the value zero only if nothing is
        /// left. For example a Binary "B0000" becomes "" and gives true, a Real "-0.0" also gives
        /// true, and a Real "0.5" leaves "5" and gives false.
        /// </summary>
        public static bool IsValueZero(this MicroLogixTokenData tokenData)
        {
            bool result = true;

            if (tokenData != null && !string.IsNullOrEmpty(tokenData.TokValue))
            {
                string tokenValue = tokenData.TokValue;

                switch (tokenData.TokType)
                {                       
                    case MicroLogixTokenType.Binary:
                        // Removes '0' and both cases of the 'B' prefix, so only the digit '1' or a
                        // stray character can survive.
                        tokenValue = tokenValue
                            .Replace("0", string.Empty)
                            .Replace("B", string.Empty)
                            .Replace("b", string.Empty);
                        break;
                    case MicroLogixTokenType.Real:
                        // Both '.' and ',' are removed, so either decimal separator is accepted,
                        // and the sign is dropped so negative zero counts as zero.
                        tokenValue = tokenValue
                            .Replace("0", string.Empty)
                            .Replace(".", string.Empty)
                            .Replace(",", string.Empty)
                            .Replace("-", string.Empty);
                        break;
                    case MicroLogixTokenType.Int32:
                    case MicroLogixTokenType.Int16:
                    case MicroLogixTokenType.Bcd:
                        // Int32, Int16 and Bcd share one rule: drop '0', the 'D'/'d' marker and
                        // the minus sign, so "D-000" is zero and "D10" is not.
                        tokenValue = tokenValue
                            .Replace("0", string.Empty)
                            .Replace("D", string.Empty)
                            .Replace("d", string.Empty)
                            .Replace("-", string.Empty);
                        break;
                    case MicroLogixTokenType.Octal:
                        tokenValue = tokenValue
                            .Replace("0", string.Empty)
                            .Replace("O", string.Empty)
                            .Replace("o", string.Empty);
                        break;
                    case MicroLogixTokenType.Hexa:
                        // Covers both 'H' and 'x' style hex prefixes; a value such as "0x00"
                        // reduces to "" and is zero.
                        tokenValue = tokenValue
                            .Replace("0", string.Empty)
                            .Replace("H", string.Empty)
                            .Replace("h", string.Empty)
                            .Replace("X", string.Empty)
                            .Replace("x", string.Empty);
                        break;                       
                }

                // Anything left after the stripping is a non-zero digit or an unexpected
                // character, and both make the result false.
                if (!string.IsNullOrEmpty(tokenValue))
                {
                    result = false;
                }
            }

            return result;
        }
    }      

    /// <summary>
    /// Holds one body production of the parse; it starts as MicroLogixBodyProd.Init with no data
    /// section, ladder or project attached.
    /// </summary>
    public class BodyProd
    {
        public MicroLogixBodyProd BodyProdType;
        public DataSection Section;
        public ParseLadder Ladder;
        public ParseProject Projects;

        public BodyProd()
        {
            this.BodyProdType = MicroLogixBodyProd.Init;
            this.Section = null;
            this.Ladder = null;
            this.Projects = null;
        }
    }

    /// <summary>
    /// Pairs a token with a flag carried next to it as Forced; the parameterless constructor leaves
    /// Forced false and TokenData null.
    /// </summary>
    public class CommentVariableInit
    {
        public bool Forced;
        public MicroLogixTokenData TokenData;

        public CommentVariableInit(bool forced, MicroLogixTokenData tokenData)
        {
            this.Forced = forced;
            this.TokenData = tokenData;
        }

        public CommentVariableInit()
        {
        }
    }

    /// <summary>
    /// One row of a data statement; CommentOnSideLeft records on which side the comments sit
    /// relative to the values, and both lists stay null until the parser assigns them.
    /// </summary>
    public class DataRowAbc
    {
        public bool CommentOnSideLeft;
        public List<MicroLogixTokenData> Comments;
        public List<MicroLogixTokenData> ValueList;

        public DataRowAbc()
        {
        }
    }

    /// <summary>
    /// Groups a variable token with its comments and its data rows; all three fields start null.
    /// </summary>
    public class DataStatement
    {
        public MicroLogixTokenData Variable;
        public List<MicroLogixTokenData> Comments;
        public List<DataRowAbc> DataRows;

        public DataStatement()
        {
        }
    }

    /// <summary>
    /// Top of a parsed file: the program header, a rack comment token and the module configuration.
    /// </summary>
    public class Heading
    {
        public SlcProgramHeader ProgramHeader;
        public MicroLogixTokenData RackComment;
        public ModuleConfiguration ModuleConfiguration;

        public Heading()
        {
        }
    }

    /// <summary>
    /// Shows the opcode token's text in the debugger, so an Instruction appears as its mnemonic.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{TokOptCode.TokValue}")]
    public class Instruction
    {
        public MicroLogixTokenData TokOptCode;
        public List<MicroLogixTokenData> ArgList;

        public Instruction(MicroLogixTokenData tokOptCode, List<MicroLogixTokenData> argList)
        {
            this.TokOptCode = tokOptCode;
            this.ArgList = argList;
        }
    }

    /// <summary>
    /// Every leaf of the parse tree is one of these, carrying the text, the token type and the line
    /// and column used when messages are reported against the source.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{TokValue}")]
    public class MicroLogixTokenData
    {
        /// <summary>
        /// MicroLogixVariable instance in TokenData to give the possibility to convert MicroLogixVariable into ZalveLia Variable.
        /// Assert: TokType = MicroLogixTokenType.RegisterVariable
        /// </summary>
        public MicroLogixVariable VariableStd;

        /// <summary>
        /// Constructor mandatory to have the correct value of Line and column
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        /// <param name="tokTypeIn"></param>        
        public MicroLogixTokenData(int line, int column, MicroLogixTokenType tokTypeIn)
        {
            // TokValue is not set here and stays null until assigned; IsValueZero treats a null
            // value as zero.
            TokType = tokTypeIn;
            Line = line;
            Column = column;
        }                  

        /// <summary>
        /// Get/Set the token string representation
        /// </summary>
        public string TokValue { get; set; }        
      
        /// <summary>
        /// Get and set the line of the token.
        /// </summary>
        public int Line { get; set; }
        
        /// <summary>
        /// Get and set the column position of the token.
        /// </summary>
        public int Column { get; set; }   

        /// <summary>
        /// Get and Set the type of the token, some keywork, data value, variable...
        /// </summary>
        public MicroLogixTokenType TokType { get; set; }
     
        /// <summary>
        /// Convert the string into ushort to access specific address in the ML1000,
        /// ex: B1:1/0, get 1
        /// </summary>
        /// <returns></returns>
        public ushort ConvertToUInt16()
        {
            // Result stays 0 when parsing fails, so a literal "0" and an unparsable or too large
            // literal both give 0.
            ushort result = 0;

            // The base comes from TokType, for example 16 for Hexa and 2 for Binary.
            int numberBase = GetBaseValue();

            // Set the literal
            string strLiteralValue = Literal.ConvertLiteralToRawStringValue(TokValue, numberBase);

            try
            {
                // Any parse failure below collapses to 0; for example "70000" in base 10 overflows
                // a ushort and returns 0.
                result = System.Convert.ToUInt16(strLiteralValue, numberBase);
            }
            catch (ArgumentException)
            {
                result = 0;
            }
            catch (FormatException)
            {
                result = 0;
            }
            catch (OverflowException)
            {
                result = 0;
            }

            return result;
        }

        private int GetBaseValue()
        {
            // Maps the token type to the base expected by Convert.ToUInt16, which accepts only 2,
            // 8, 10 and 16.
            int result;

            switch (TokType)
            {
                case MicroLogixTokenType.Binary:
                    result = 2;
                    break;

                case MicroLogixTokenType.Octal:
                    result = 8;
                    break;

                case MicroLogixTokenType.Hexa:
                    result = 16;
                    break;
                
                case MicroLogixTokenType.Real:
                case MicroLogixTokenType.Int16:
                case MicroLogixTokenType.Bcd:
                // Real, Int16, Bcd and every other type, Int32 included, fall through to base 10.
                default:
                    result = 10;
                    break;
            }

            return result;
        }

    }

    /// <summary>
    /// Pairs a comment token with the list of slots read for the module configuration.
    /// </summary>
    public class ModuleConfiguration
    {
        public MicroLogixTokenData Comment;
        public Slots Slotslist;

        public ModuleConfiguration()
        {
        }
    }

    /// <summary>
    /// One ladder: its keyword and number tokens, its rungs, and a Debug flag set from the parse.
    /// </summary>
    public class ParseLadder
    {
        public MicroLogixTokenData LadderKeyWord;
        public MicroLogixTokenData Number;
        public List<Rung> Rungs;
        public bool Debug;

        public ParseLadder()
        {
        }
    }

    /// <summary>
    /// A program entry named in the project section, as a number token and a name token.
    /// </summary>
    public class ParsePouName
    {
        public MicroLogixTokenData Number;
        public MicroLogixTokenData Name;

        public ParsePouName()
        {
        }
    }

    public class ParseProject
    {
        public MicroLogixTokenData ProjectKeyWord;
        public MicroLogixTokenData DeviceName;
        /// <summary>
        /// Created empty so program names can be added without a null check, unlike the other lists
        /// in this file.
        /// </summary>
        public List<ParsePouName> ProgramNames = new List<ParsePouName>();

        public ParseProject()
        {
        }
    }
    public static class ParserMessage
    {
        /// <summary>
        /// Routes one message by msgDestination; for the Info, Error and Warning cases the span
        /// runs on posLine from posColumn to posColumn + posLength, so column 5 with length 3 ends
        /// at column 8.
        /// </summary>
        public static void Write(ParserLog msgDestination, string strResourcename, string msgToWrite, int posLine, int posColumn, int posLength, string hackIsTheResource)
        {            
            switch (msgDestination)
            {
                case ParserLog.Eng:
                    {
                        // Eng messages go only to the debug log and are dropped when debug logging
                        // is off.
                        if (ZalveLia.DotNet.Log.Log.GetLogger().IsDebugEnabled)
                        {
                            ZalveLia.DotNet.Log.Log.GetLogger().Debug(msgToWrite);
                        }
                    }
                    break;
                case ParserLog.Info:
                    {
                        // Info, Error and Warning all report against the configured SLC source
                        // project file path, not a path passed by the caller.
                        string slpPath = Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath;

                        IReportGenerator reporter = Report.GetReporter();

                        var warnArgs = new BuildMessageEventArgsWithFileLineColumn(
                                               null,
                                               null,
                                               slpPath,
                                               posLine,
                                               posColumn,
                                               posLine,
                                               posColumn + posLength,
                                               msgToWrite,
                                               null,
                                               hackIsTheResource,
                                               Microsoft.Build.Framework.MessageImportance.Normal);

                        reporter.LogMessageEvent(warnArgs);
                    }
                    break;
                case ParserLog.Error:
                    {
                        string slpPath = Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath;

                        IReportGenerator reporter = Report.GetReporter();

                        // hackIsTheResource is passed as the sender name of the build event.
                        var errArgs = new Microsoft.Build.Framework.BuildErrorEventArgs(
                            subcategory: null,
                            code: null,
                            file: slpPath,
                            lineNumber: posLine,
                            columnNumber: posColumn,
                            endLineNumber: posLine,
                            endColumnNumber: posColumn + posLength,
                            message: msgToWrite,
                            helpKeyword: null,
                            senderName: hackIsTheResource);

                        reporter.LogErrorEvent(errArgs);
                    }
                    break;
                case ParserLog.Warning:
                    {
                        string slpPath = Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath;

                        IReportGenerator reporter = Report.GetReporter();

                        var errArgs = new Microsoft.Build.Framework.BuildWarningEventArgs(
                            subcategory: null,
                            code: null,
                            file: slpPath,
                            lineNumber: posLine,
                            columnNumber: posColumn,
                            endLineNumber: posLine,
                            endColumnNumber: posColumn + posLength,
                            message: msgToWrite,
                            helpKeyword: null,
                            senderName: hackIsTheResource);

                        reporter.LogWarningEvent(errArgs);
                    }
                    break;
                default:
                    // Any destination without a case here throws, so adding a ParserLog value
                    // needs a matching branch.
                    throw new System.ComponentModel.InvalidEnumArgumentException(string.Format("Internal error: not implemented destination for parser message: {0}", msgToWrite));

            }

        }
    }

    /// <summary>
    /// A data section: its keyword token and the one statement parsed under it.
    /// </summary>
    public class DataSection
    {
        public DataStatement Statement;
        public MicroLogixTokenData DataKeyword;

        public DataSection()
        {
        }
    }

    class Rack
    {
        /// <summary>
        /// Created empty so elements can be appended while a rack is read.
        /// </summary>
        public List<MicroLogixTokenData> listOfElement = new List<MicroLogixTokenData>();
    }

    /// <summary>
    /// The output, title and description tokens attached to a rung.
    /// </summary>
    public class RungComment
    {
        public MicroLogixTokenData RungOutput { get; set; }
        public MicroLogixTokenData Title { get; set; }
        public MicroLogixTokenData Description { get; set; }
    }

    /// <summary>
    /// Header tokens read at the start of a program: start, version, comment and comment library.
    /// </summary>
    public class SlcProgramHeader
    {
        public SlcProgramHeader(MicroLogixTokenData startTok, MicroLogixTokenData version, MicroLogixTokenData comment, MicroLogixTokenData commentLib)
        {
            this.StartTok = startTok;
            this.Version = version;
            this.Comment = comment;
            this.CommentLibrary = commentLib;
        }

        public MicroLogixTokenData StartTok { get; set; }
        public MicroLogixTokenData Version { get; set; }
        public MicroLogixTokenData Comment { get; set; }
        public MicroLogixTokenData CommentLibrary { get; set; }
    }

    public class Slot
    {
        /// <summary>
        /// Created empty so a slot's tokens can be appended as they are read.
        /// </summary>
        public List<MicroLogixTokenData> ListTokens = new List<MicroLogixTokenData>();
    }


#pragma warning disable 0169

    // Microlix Parser
    class UserStackData : Oblelin.Parser.StackData
    {
        /// <summary>
        /// Each field below holds one kind of value a grammar action can leave on a stack entry; an
        /// action reads the field matching the symbol it expects.
        /// </summary>
        public MicroLogixTokenData Token;
        public List<MicroLogixTokenData> Tokens;
        public ParseProject ParseProject;
        public Instruction Instruction;
        public List<Instruction> RungInstructions;
        public Rung Rung;
        public RungComment RungComment;
        public List<Rung> RungSequences;
        public CommentVariableInit CommentVariable;
        public SlcProgramHeader ProgramHeader;
        public Slots Slots;
        public Slot Slot;
        public List<Rack> Racks;
        public Rack Rack;
        public ModuleConfiguration ModuleConfiguration;
        public Heading Heading;
        public ParsePouName PouName;
        public List<ParsePouName> PouNames;
        public ParseLadder Ladder;
        public List<DataRowAbc> DataRows;
        public DataStatement Statement;
        public DataSection Section;
        public List<BodyProd> BodyProds;
        /// <summary>
        /// Carries the ladder debug flag up the stack until it is stored on a ParseLadder.
        /// </summary>
        public bool LadderDebug;
        
        /// <summary>
        /// Does nothing on release, so the node references held in the fields are not cleared here.
        /// </summary>
        public override void FinalRelease()
        {
        }
    }
#pragma warning restore 0169
}
