/*
 * Turns a return box into a new return expression and post-initializes it like other boxes; it
 * holds nothing beyond the box specification passed to the base.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser {
    internal class Isa5FBDReturnStackData : Isa5FBDBoxStackData {
        public Isa5FBDReturnStackData(Isa5FBDBoxStackData boxSpec)
            : base(boxSpec) {
        }

        protected override IAcfExpression CreateStatementCore() {
            Isa5FBDReturn returnExpr = Isa5FBDFactory.CreateReturn();
            PostInitialize(returnExpr);
            return returnExpr;
        }

    }

}
