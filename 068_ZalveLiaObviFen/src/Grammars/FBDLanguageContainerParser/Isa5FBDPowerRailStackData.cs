/*
 * Builds the expression for a power rail box from the kind fixed at construction, then
 * post-initializes it like any other box.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser {
    internal class Isa5FBDPowerRailStackData : Isa5FBDBoxStackData {
        public enum PowerRailKind {
            Left,
            Right,
            Orr
        }

        private PowerRailKind _kind;

        public Isa5FBDPowerRailStackData(Isa5FBDBoxStackData boxSpec, PowerRailKind kind)
            : base(boxSpec) {
            _kind = kind;
        }

        protected override IAcfExpression CreateStatementCore() {
            IAcfExpression powerRail = null;

            switch (_kind) {
                case PowerRailKind.Left: powerRail = Isa5FBDFactory.CreateLeftPowerRail(); break;
                case PowerRailKind.Right: powerRail = Isa5FBDFactory.CreateRightPowerRail(); break;
                // Orr, and any value other than Left and Right, ends up here, and only this branch
                // passes Context to the factory.
                default: powerRail = Isa5FBDFactory.CreateOrr(Context); break;
            }

            PostInitialize(powerRail);
            return powerRail;
        }

    }

}
