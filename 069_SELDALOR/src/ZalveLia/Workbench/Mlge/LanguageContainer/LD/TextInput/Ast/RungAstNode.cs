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
        /// Silently drops the member while the backing list has not been created yet.
        /// </summary>
        public void AddMember(InstructionAstNode instructionAstNode)
        {
            if (MembersValue != null)
                MembersValue.Add(instructionAstNode);
        }
    }
}
