/*
 * Adds a rung to the LD document at PositionIndex and returns it. Index 0 inserts the first rung;
 * any other index inserts after the rung at PositionIndex - 1, counting only the parent's rung
 * statements. It returns null when that parent holds no rungs.
 */
namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Ld;

    using System.Linq;

    #endregion
    /// <summary>
    /// The add rung ast node action.
    /// </summary>
    public class AddRungNodeAction : WbldDocumentAction
    {
        /// <summary>
        /// Method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public override IAcfExpression Do()
        {
            IAcfRung component;
            if (PositionIndex == 0)
            {
                component = this.LdDocument.WbLdCommandsInsertFirstRung();
            }
            else
            {
                var rungs = this.ParentExpressionProvider.Statements.OfType<IAcfRung>().ToList();

                if (rungs.Count == 0)
                {
                    return null;
                }

                // PositionIndex must be between 1 and the rung count. For example, with 3 rungs,
                // index 3 inserts after rungs[2], the last one.
                IAcfRung previousRung = rungs[PositionIndex - 1];
                component = this.LdDocument.WbLdCommandsInsertRungAfter(previousRung);
            }

            return component;
        }
    }
}
