/*
 * Ladder pou call that lays itself out with an Isa5QLDRectangle. It hands out an
 * Isa5QLDExpressionId on each read of ExpressionId and exposes its inherited Point through
 * IAcfPointProvider.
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
	public sealed class Isa5QLDPouCall : Isa5PouCall, IAcfPointProvider, IAcfExpressionIdProvider
	{		
		public Isa5QLDPouCall(IAcfElement context) : base(context)
		{
		}

        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }

        #region IAcfExpressionIdProvider

        public IAcfId ExpressionId
        {
            get
            {
                // A new id object is built on every get, so two reads return distinct instances.
                return new Isa5QLDExpressionId(this);
            }
        }

        #endregion

        #region IAcfPointProvider

        IAcfPoint IAcfPointProvider.Point
        {
            get
            {
                // Forwards the inherited Point through the explicit interface member.
                return this.Point;
            }
        }

        #endregion
	}
}
