namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declaration.

    using ZalveLia.Acf.Control.Imperative;

    #endregion

    /// <summary>
    /// The move instruction ast node action.
    /// </summary>
    public class MoveInstructionNodeAction : WbldDocumentAction
    {
        /// <summary>
        /// Method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public override IAcfExpression Do()
        {
            // Moves the existing part to PositionIndex under ParentExpressionProvider instead of
            // deleting and recreating it.
            if (CurInstructionNode.Part != null)
            {
                LdDocument.MoveExpressionCommand(
                    CurInstructionNode.Part, 
                    ParentExpressionProvider, 
                    PositionIndex);
            }

            return null;
        }
    }
}
