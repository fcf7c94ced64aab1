/*
 * Represents a named value box, such as a constant, and turns it into a variable access expression
 * built from its Name, its Context and the value kind fixed at construction. The box reports
 * itself as not a statement. Its comment visibility starts at Default and can be changed afterward
 * through the property.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser {
    /// <summary>
    /// Describes the stack data for FBD Value Box. (eg: Constants.)
    /// </summary>
    internal class Isa5FBDValueStackData : Isa5FBDNamedBoxStackData {

        public enum ValueKind {
            Primary, Constant, ConstantHiddenParameter
        }

        public enum CommentVisibilityModifier {
            Default, Visible, Hidden
        }

        private CommentVisibilityModifier _commentVisibility;
        private readonly ValueKind _stackDataValueKind;

        public Isa5FBDValueStackData(IAcfSymbolicElementTable symbolsTable, Isa5FBDNamedBoxStackData boxSpec, ValueKind valueKind)
            : base(boxSpec) {
            _commentVisibility = CommentVisibilityModifier.Default;
            _stackDataValueKind = valueKind;
        }

        public CommentVisibilityModifier CommentVisibility {
            get { return _commentVisibility; }
            set { _commentVisibility = value; }
        }

        public ValueKind StackDataValueKind {
            get { return _stackDataValueKind; }
        }

        /// <summary>
        /// Answers false for every value kind.
        /// </summary>
        public override bool IsStatement {
            get { return false; }
        }

        protected override IAcfExpression CreateStatementCore() {
            IAcfExpression valueAccess = CreateVariableAccessExpression(Name);
            PostInitialize(valueAccess);
            return valueAccess;
        }

        private IAcfExpression CreateVariableAccessExpression(string textValue) {
            // The value kind goes to the factory along with the text, so one access factory serves
            // primary values and both constant forms.
            return Isa5FBDFactory.CreateVariableAccess(Context, textValue, StackDataValueKind); 
        }

    }

}
