using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Oblelin.Parser;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Control.Imperative.St;
using ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser;
using ZalveLia.ObviFen.Grammars.LDLanguageContainerParser;
using ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser;

namespace ZalveLia.ObviFen.Grammars.StfFrameParser
{
    /// <summary>
    /// Splits a POU's source file (what Isa5StfFrameGenerator writes) into its frame and its body
    /// text, and builds the body's language container with the parser of the POU's language. A
    /// parser made without a symbol table only reads the frame: a text it can't read gives false.
    /// With a symbol table, a syntax error in the frame or the body throws InvalidDataException
    /// with its line and column in the file.
    /// </summary>
    public class StfFrameParser : AcfLanguageParser
    {
        // The ID_MAX block that the frame generator writes after a container's body.
        private static readonly Regex IdMaxBlock =
            new Regex(@"#info=\s*ID_MAX\s+NextId=\s*(\d+)\s*#end_info\s*$", RegexOptions.CultureInvariant);

        private readonly IAcfSymbolicElementTable _symbols;
        private readonly Isa5Language _language;
        private AcfTokenStackData _body;
        private TErrorInfo _error;
        private Isa5PouBody _content;

        public StfFrameParser()
        {
            InitDfaTable(StfFrameParserDataTable.GetDfaTable());
            InitLexer(StfFrameParserDataTable.GetLexTable());
        }

        public StfFrameParser(IAcfSymbolicElementTable symbols, Isa5Language language)
            : this()
        {
            _symbols = symbols;
            _language = language;
        }

        /// <summary>The body text found by the last parse, between the frame's two lines.</summary>
        public string BodyContent { get { return _body == null ? null : _body.Text; } }

        /// <summary>The body built by the last parse.</summary>
        public Isa5PouBody StfContent { get { return _content; } }

        public override bool Parse()
        {
            _body = null;
            _error = null;
            _content = null;
            if (!base.Parse())
            {
                if (_symbols == null)
                    return false;
                throw SyntaxError("STF frame", _error, 0);
            }
            if (_body == null)
                _body = new AcfTokenStackData(0, 0, 0, string.Empty);
            if (_symbols == null)
                return true;

            _content = new Isa5PouBody();
            IAcfLanguageContainer container = CreateContainer(_body.Text);
            if (container != null)
                _content.LangageContainers.Add(container);
            return true;
        }

        protected override StackData OnReduce(int nProductionIndex)
        {
            // stf_body -> BODY
            if (nProductionIndex == 7)
                _body = GetProductionTokenData(0);
            return null;
        }

        protected override bool OnErrorStop(TErrorInfo ei, bool bCanRecover)
        {
            _error = ei;
            return false;
        }

        private IAcfLanguageContainer CreateContainer(string body)
        {
            int idMax = 0;
            string text = body;
            Match block = IdMaxBlock.Match(body);
            if (block.Success)
            {
                idMax = int.Parse(block.Groups[1].Value);
                text = body.Substring(0, block.Index);
            }

            switch (_language)
            {
                case Isa5Language.LD:
                {
                    var parser = new LDLanguageContainerParser.LDLanguageContainerParser(_symbols) { Text = body };
                    if (!parser.Parse())
                        throw SyntaxError("LD body", parser.Error, _body.BufferIndex);
                    return parser.QldContainer;
                }
                case Isa5Language.FBD:
                {
                    var parser = new FBDLanguageContainerParser.FBDLanguageContainerParser(Isa5FBDFactory.CellSize, new System.Drawing.Point(1, 1), _symbols) { Text = body };
                    if (!parser.Parse())
                        throw SyntaxError("FBD body", parser.Error, _body.BufferIndex);
                    return parser.FbdContainer;
                }
                case Isa5Language.SFC:
                {
                    // A chart with no element is written as no text at all.
                    var parser = new SfcLanguageContainerParser.SfcLanguageContainerParser(_symbols) { Text = text };
                    if (text.Trim().Length > 0 && !parser.Parse())
                        throw SyntaxError("SFC body", parser.Error, _body.BufferIndex);
                    var container = (Isa5LanguageContainer)parser.SfcContainer;
                    container.IdMax = idMax;
                    return container;
                }
                case Isa5Language.ST:
                    return new Isa5StLanguageContainer(text);
                case Isa5Language.IL:
                    return new Isa5TextLanguageContainer(AcfLanguageContainerKind.IL, AcfLanguageContainerKind.IL.ToString(), text);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The error's place in the whole file: the offset that the parser of the part gives, from
        /// the part's start in the file, as line and column.
        /// </summary>
        private InvalidDataException SyntaxError(string part, TErrorInfo error, int partOffset)
        {
            int offset = partOffset + (error != null ? error.errorPos.nOffs : 0);
            string text = Text ?? string.Empty;
            offset = Math.Min(offset, text.Length);
            int line = 1 + text.Take(offset).Count(c => c == '\n');
            int column = offset - (offset == 0 ? 0 : text.LastIndexOf('\n', offset - 1) + 1) + 1;
            return new InvalidDataException(string.Format(
                "Syntax error in the {0} at line {1}, column {2}.", part, line, column));
        }
    }
}
