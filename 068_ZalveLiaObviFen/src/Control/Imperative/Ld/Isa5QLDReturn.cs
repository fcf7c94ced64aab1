/*
 * Ladder return with QLD layout and a fresh Isa5QLDExpressionId on each ExpressionId read. Its
 * base Point is exposed through IAcfPointProvider.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    public sealed class Isa5QLDReturn : Isa5Return, IAcfPointProvider, IAcfExpressionIdProvider
    {
        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }

        #region IAcfExpressionIdProvider

        public IAcfId ExpressionId
        {
            get
            {
                // A new id object is built on every get.
                return new Isa5QLDExpressionId(this);
            }
        }

        #endregion

        #region IAcfPointProvider

        IAcfPoint IAcfPointProvider.Point
        {
            get
            {
                // Reads base.Point, where the other wrappers read this.Point.
                return base.Point;
            }
        }

        #endregion
    }
}
