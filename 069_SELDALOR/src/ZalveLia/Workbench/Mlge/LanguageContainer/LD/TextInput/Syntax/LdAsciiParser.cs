/*
 * An LL parser whose grammar is built from the instructions model, the document and the shared
 * classification provider. Parsing reads tokens through CreateTokenReader, which pairs the text
 * reader with a lexer over the same model.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Parsing.LLParser;
    using ActiproSoftware.Text.Parsing.LLParser.Implementation;
    using SELDALOR.TextBaseLadderEditor;

    public class LdAsciiParser : LLParserBase
    {
        /// <summary>
        /// Kept only so CreateTokenReader can build a lexer for each reader.
        /// </summary>
        private readonly IInstructionsModel instructionListEditor;

        public LdAsciiParser(IInstructionsModel instructionListEditor, IEditorDocument document, LdAsciiClassificationTypeProvider classificationProvider) : base(new LdAsciiGrammar(instructionListEditor, document, classificationProvider))
        {
            this.instructionListEditor = instructionListEditor;
        }

        public override ITokenReader CreateTokenReader(ITextBufferReader reader)
        {
            // Each call gets a new lexer, so readers share no lexer state.
            return new LdAsciiTokenReader(reader, new LdAsciiLexer(this.instructionListEditor));
        }
    }
}
