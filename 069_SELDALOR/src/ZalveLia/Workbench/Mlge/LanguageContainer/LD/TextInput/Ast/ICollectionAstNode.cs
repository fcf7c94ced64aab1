/*
 * Describes an AST node that holds an ordered list of instruction nodes, a HasMembers test and an
 * associated IAcfExpression.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public interface ICollectionAstNode
    {
        System.Collections.Generic.IList<InstructionAstNode> Members { get; }
        bool HasMembers { get; }
        IAcfExpression CollectionNodePart { get; }
    }
}
