/*
 * Searches a parsed ladder tree depth-first for the instruction node that matches a text range,
 * and returns the first match in document order, or null. A function node must match both the text
 * and the start offset. Branch and sub-branch nodes match by start offset, or a branch by end
 * offset; otherwise the search continues inside them.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Parsing;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

namespace SELDALOR.TextBaseLadderEditor
{
    public static class TextInputUtility
    {
        public static InstructionAstNode FindInstructionNodeFromTextSnapshot(IAstNode node, TextSnapshotRange functionSnapshot)
        {
            if (!node.HasChildren)
            { return null; }

            foreach (IAstNode childNode in node.Children)
            {
                // Ast return the text with spaces padding (left/right)
                if (childNode is FunctionAstNode)
                {
                    if (childNode.Value == functionSnapshot.Text &&
                        childNode.StartOffset == functionSnapshot.StartOffset)
                    { return childNode as InstructionAstNode; }
                }
                else if (childNode is BranchAstNode || childNode is SubBranchAstNode)
                {
                    // A range that ends where a branch ends also selects that branch, wherever the
                    // range starts.
                    if (childNode.StartOffset == functionSnapshot.StartOffset ||
                        ((childNode is BranchAstNode) &&
                        childNode.EndOffset == functionSnapshot.EndOffset))
                    { return childNode as InstructionAstNode; }
                    InstructionAstNode secondNode = FindInstructionNodeFromTextSnapshot(childNode, functionSnapshot);
                    if (secondNode != null)
                    { return secondNode; }
                }
                else
                {
                    // Nodes of other kinds are never returned themselves; the search only
                    // continues inside them.
                    InstructionAstNode instructionAstNode = FindInstructionNodeFromTextSnapshot(childNode, functionSnapshot);
                    if (instructionAstNode != null)
                    { return instructionAstNode; }
                }
            }
            return null;
        }
    }
}
