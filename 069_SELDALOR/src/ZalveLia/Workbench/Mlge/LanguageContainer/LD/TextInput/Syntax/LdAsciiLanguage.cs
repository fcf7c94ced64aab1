/*
 * Builds the LD ASCII syntax language for the Actipro editor by registering its services: the
 * lexer, the parser, the tokens' coloring, parse-error and unknown-variable taggers, quick info,
 * parameter info and auto case correction. The instructions model is handed to the lexer, parser
 * and IntelliPrompt services. One classification provider is shared by the parser and the token
 * tagger so both use the same classification types.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Implementation;
    using ActiproSoftware.Text.Lexing;
    using ActiproSoftware.Text.Parsing;
    using ActiproSoftware.Text.Tagging.Implementation;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense;
    using SELDALOR.TextBaseLadderEditor;

    public class LdAsciiLanguage : SyntaxLanguage
    {
        public const string LanguageName = "LD ASCII language";

        public LdAsciiLanguage(IInstructionsModel instructionsModel, IEditorDocument document) : base(LanguageName)
        {
            // A single instance goes to both the parser and the token tagger provider, so their
            // classification types are the same objects.
            LdAsciiClassificationTypeProvider classificationProvider = new LdAsciiClassificationTypeProvider();
            // This lexer serves the language itself; the parser builds its own lexer for each
            // token reader it creates.
            this.RegisterService<ILexer>(new LdAsciiLexer(instructionsModel));
            this.RegisterService<IParser>(new LdAsciiParser(instructionsModel, document, classificationProvider));
            this.RegisterService(new LdAsciiTokenTaggerProvider(classificationProvider));
            this.RegisterService(new CodeDocumentTaggerProvider<ParseErrorTagger>(typeof(ParseErrorTagger)));
            this.RegisterService(new CodeDocumentTaggerProvider<UnknownVariableClassificationTagger>(typeof(UnknownVariableClassificationTagger)));
            RegisterService(new SquiggleTagQuickInfoProvider());
            RegisterService(new SimpleContextFactory());
            RegisterService(new SimpleQuickInfoProvider(instructionsModel));
            RegisterService(new SimpleParameterInfoProvider(instructionsModel));
            RegisterService(new LdAutoCaseCorrector(instructionsModel));
        }
    }
}
