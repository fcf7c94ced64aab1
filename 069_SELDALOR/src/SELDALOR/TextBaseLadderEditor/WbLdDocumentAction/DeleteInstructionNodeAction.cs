namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf.Control.Imperative;

    #endregion
    /// <summary>
    /// The delete instruction ast node action.
    /// </summary>
    public class DeleteInstructionNodeAction : WbldDocumentAction
    {
        /// <summary>
        /// Method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public override IAcfExpression Do()
        {
            // Deletes only when the text node is bound to a program part; a node with no part has
            // nothing to remove, so the action does nothing and returns null.
            if (CurInstructionNode.Part != null)
            {
                this.LdDocument.CreateDeleteCommands(this.CurInstructionNode.Part);
            }

            return null;
        }
    }
}
