/*
 * Wraps an AST node and builds its XNode tree once at construction; Root is the node that
 * XDiff.Diff compares.
 */
using ActiproSoftware.Text.Parsing;

namespace SELDALOR.AstCompare {
    public class XTree {
        public XNode Root { get; private set; }
        public IAstNode AstNode { get; private set; }

        public XTree(IAstNode astNode) {
            this.AstNode = astNode;
            this.Root = XNode.Build(astNode, null, 0);
        }
    }
}
