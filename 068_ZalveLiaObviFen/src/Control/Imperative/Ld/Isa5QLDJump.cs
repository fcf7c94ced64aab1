/*
 * Makes a jump usable in a QLD diagram by giving it a QLD rectangle for layout, an expression id
 * built from the jump itself, and a point taken from the base jump.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Vsc;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    /// <summary>
    /// Class describing a Jump in QLD
    /// </summary>
    public class Isa5QLDJump : Isa5Jump, IAcfPointProvider, IAcfExpressionIdProvider
    {
        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }
       
        #region ZalveLia.Acf.Control.Imperative.Ld.IAcfExpressionIdProvider Members

        public IAcfId ExpressionId
        {
            get 
            {
                // A new id object is built on every read, so callers should not rely on getting
                // the same instance twice.
                IAcfId id = new Isa5QLDExpressionId(this);
                return id;
            }
            
        }

        #endregion

        #region IAcfPointProvider Members

        IAcfPoint IAcfPointProvider.Point
        {
            get
            {
                IAcfPoint it = base.Point;
                return it;
            }
        }

        #endregion
    }
}
