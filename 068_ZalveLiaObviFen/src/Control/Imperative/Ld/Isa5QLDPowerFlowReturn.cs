/*
 * Ladder wrapper around a nested Isa5Return that adds QLD layout, expression ids and point access.
 * As with the jump wrapper, Context is kept here because the base constructor takes only the
 * nested return.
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
    public sealed class Isa5QLDPowerFlowReturn : Isa5PowerFlowReturn, IAcfPointProvider, IAcfExpressionIdProvider
	{
        /// <summary>
        /// Set once in the constructor and read by CreateENO.
        /// </summary>
        public IAcfElement Context { get; private set; }

        public Isa5QLDPowerFlowReturn(IAcfElement context, Isa5Return nestedReturn) : base(nestedReturn)
        {
            Context = context;
        }

        #region Overrides

        protected override IAcfRectangle CreateRectangleCore()
        {
            return new Isa5QLDRectangle();
        }

        protected override IAcfExpression CreateENO()
        {
            // ENO is built from the string "__MO_xxx_n" against Context, as in the jump and
            // pou-call wrappers.
            return Isa5QLDFactory.CreateVariableAccess(Context, "__MO_xxx_n");
        }

        #endregion

        #region IAcfExpressionIdProvider

        public IAcfId ExpressionId
        {
            get
            {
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
