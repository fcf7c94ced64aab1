/*
 * Ladder wrapper around a nested Isa5Jump that adds QLD layout and expression ids. It keeps the
 * element context itself because the base constructor takes only the nested jump.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Control.Imperative.Ld;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    public sealed class Isa5QLDPowerFlowJump : Isa5PowerFlowJump, IAcfExpressionIdProvider
	{
        /// <summary>
        /// Set once in the constructor and read by CreateENO.
        /// </summary>
        public IAcfElement Context { get; private set; }

        public Isa5QLDPowerFlowJump(IAcfElement context, Isa5Jump nestedJump) : base(nestedJump)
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
            // ENO is built from the string "__MO_xxx_n" against Context, the same way as in the
            // pou-call and return wrappers.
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
	}
}
