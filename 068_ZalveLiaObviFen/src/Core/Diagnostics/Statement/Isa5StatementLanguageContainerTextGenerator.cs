/*
 * Writes a statement language container: its kind at the margin, then each statement one tab
 * deeper.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
    internal class Isa5StatementLanguageContainerTextGenerator : Isa5TextGenerator
    {
        private IAcfStatementLanguageContainer LanguageContainer
        {
            get { return (IAcfStatementLanguageContainer)Element; }
        }

        /// <summary>
        /// Nested statements resolve through the statement factory's mapping, which covers
        /// arguments, variable accesses, Pou calls and expressions.
        /// </summary>
        protected override Isa5TextGeneratorFactory GetGeneratorFactory()
        {
            return new Isa5StatementLanguageContainerTextGeneratorFactory();
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Language container : {1}", Margin, LanguageContainer.Kind);
            // The foreach casts each statement to IAcfExpression and throws on any that is not
            // one.
            foreach (IAcfExpression statement in LanguageContainer.Statements)
            {
                Generate(this, statement, Writer, Margin + "\t");
            }
        }
    }
}
