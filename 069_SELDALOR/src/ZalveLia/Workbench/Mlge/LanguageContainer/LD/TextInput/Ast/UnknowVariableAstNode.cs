/*
 * Variable node returned by CreateUnknownVariable when the parse recorded no matches.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class UnknowVariableAstNode: VariableAstNode
    {
    }
}
