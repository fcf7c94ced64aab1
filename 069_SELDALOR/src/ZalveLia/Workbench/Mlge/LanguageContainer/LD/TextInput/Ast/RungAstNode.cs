namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    /// <summary>
    /// A rung reports the Instruction id, not a rung-specific id.
    /// </summary>
    public class RungAstNode : CollectionAstNode
    {
        public override int Id
        {
            get
            {
                return LdAsciiAstNodeId.Instruction;
            }
        }

        /// <summary>
        /// Adds the member, creating the backing list through Members if it does not exist yet.
        /// </summary>
        public void AddMember(InstructionAstNode instructionAstNode)
        {
            Members.Add(instructionAstNode);
        }
    }
}
