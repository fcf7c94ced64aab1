namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Ld;

    using System.Collections.Generic;
    using System.Linq;

    #endregion
    /// <summary>
    /// The delete rung ast node action.
    /// </summary>
    public class DeleteRungNodeAction : WbldDocumentAction
    {
        /// <summary>
        /// Method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public override IAcfExpression Do()
        {
            // Only rungs are counted, so PositionIndex is a rung index, not an index into all
            // statements.
            List<IAcfRung> rungs = this.ParentExpressionProvider.Statements.OfType<IAcfRung>().ToList();
            // An index at or past the rung count is ignored rather than thrown on; a negative
            // index is not guarded.
            if (PositionIndex < rungs.Count)
            {
                this.LdDocument.CreateDeleteCommands(rungs[PositionIndex]);
            }

            return null;
        }
    }
}
