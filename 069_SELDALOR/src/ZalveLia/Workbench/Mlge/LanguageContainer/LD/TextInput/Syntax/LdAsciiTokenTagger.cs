/*
 * Gives each lexed token its editor color class by mapping its TokenId value to a classification
 * type from the shared provider. Ids with no case, such as Comma, Integer, Float, NewLine, Euler
 * and OtherSystemNumber, get null and stay unclassified.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Lexing;
    using ActiproSoftware.Text.Tagging;
    using ActiproSoftware.Text.Tagging.Implementation;
    using ActiproSoftware.Text.Utility.PropertyDictionary;

    public class LdAsciiTokenTagger : TokenTagger
    {
        private readonly LdAsciiClassificationTypeProvider classificationProvider;

        public LdAsciiTokenTagger(ICodeDocument document, LdAsciiClassificationTypeProvider provider) : base(document)
        {
            this.classificationProvider = provider;
        }

        public override IClassificationType ClassifyToken(IToken token)
        {
            switch (token.Id)
            {
                // Identifier.
                case 3:
                    return this.classificationProvider.Identifier;

                // Dot, OpenSquareBracket and ClosedSquareBracket all share the Operator class.
                case 4:
                case 6:
                case 7:
                    return this.classificationProvider.Operator;

                case 11:
                    return this.classificationProvider.Function;

                // BranchStart, BranchEnd and NextBranch.
                case 12:
                case 13:
                case 14:
                    return this.classificationProvider.Branch;

                case 15:
                    return this.classificationProvider.Boolean;

                case 16:
                    return this.classificationProvider.Question;

                // Id 17 is UnKnown in TokenId and is shown as an unknown function value.
                case 17:
                    return this.classificationProvider.UnknownFunctionValue;

                // ConstantString and Pound share one class.
                case 18:
                case 21:
                    return this.classificationProvider.ConstantString;

                // Id 20 is the Operator constant in TokenId but maps to OperatorPlus, not to
                // Operator.
                case 20:
                    return this.classificationProvider.OperatorPlus;

                // InputsCount and Eneno are both shown as optional parameters.
                case 22:
                case 23:
                    return this.classificationProvider.OptionalParameter;
            }
            return null;
        }
    }
}
