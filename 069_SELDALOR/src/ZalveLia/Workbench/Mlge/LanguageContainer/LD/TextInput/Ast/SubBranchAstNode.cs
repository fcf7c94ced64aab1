/*
 * Collection AST node whose only addition is reporting the SubBranch id, which tells it apart from
 * other collection nodes by Id.
 */
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class SubBranchAstNode : CollectionAstNode
    {
        public override int Id
        {
            get
            {
                return LdAsciiAstNodeId.SubBranch;
            }
        }
    }
}
