/*
 * Ladder wrapper around a pou call that adds QLD layout, a pou-call part factory and expression
 * ids. Parts created through its factory follow the type map of Isa5QLDPouCallFactory. Its ENO is
 * built from the same string and Context as in the power-flow jump and return.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Control.Imperative.Ld;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    public sealed class Isa5QLDPowerFlowPouCall : Isa5PowerFlowPouCall, IAcfPointProvider, IAcfExpressionIdProvider
    {
        public Isa5QLDPowerFlowPouCall(IAcfElement context, Isa5PouCall pouCall) : base(context, pouCall)
        {
        }

        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }

        protected override IAcfPartFactory CreateFactoryCore()
        {
            // Builds a new factory bound to this call's Context.
            return new Isa5QLDPouCallFactory(Context);
        }

        protected override IAcfExpression CreateENO()
        {
            return Isa5QLDFactory.CreateVariableAccess(Context, "__MO_xxx_n");
        }

        protected override IAcfRectangle GetSurrogateRectangleCore()
        {
            // No surrogate rectangle is supplied, so the base receives null.
            return null;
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
                return this.Point;
            }
        }

        #endregion
    }
}
