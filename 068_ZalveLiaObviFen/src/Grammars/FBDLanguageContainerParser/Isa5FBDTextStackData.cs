/*
 * Turns a free text box into a diagram comment. The constructor hands the text to the base with
 * the box specification, and the comment's Documentation is filled from Name before
 * post-initialization.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser {
    internal class Isa5FBDTextStackData : Isa5FBDNamedBoxStackData {
        public Isa5FBDTextStackData(Isa5FBDBoxStackData boxSpec, string text)
            : base(boxSpec, text) {
        }

        protected override IAcfExpression CreateStatementCore() {
            Isa5FBDComment comment = Isa5FBDFactory.CreateComment();
            comment.Documentation = Name;
            PostInitialize(comment);
            return comment;
        }

    }
}
