/*
 * Builds the list of symbols that must not be offered inside a text-language container. The list
 * is built in three steps. The scope's own function block is added first. When the containing POU
 * has no custom FBD, the library's gain and negation operators are added. Finally, the base
 * table's list is appended.
 */
namespace ZalveLia.ObviFen.Control
{
    using System.Collections.Generic;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.ObviFen.Control.Iec61131;

    public class Isa5TextSymbolicElementTable : Isa5SymbolicElementTable
    {
        public Isa5TextSymbolicElementTable(Isa5TextLanguageContainer scope)
            : base(scope)
        {
        }

        /// <summary>
        /// Gets a list of unsupported symbols.
        /// </summary>
        /// <returns>A list of unsupported symbols.</returns>
        protected override IEnumerable<IAcfSymbolicElement> GetListOfUnsupportedSymbols()
        {
            List<IAcfSymbolicElement> unsupportedSymbols = new List<IAcfSymbolicElement>();
            
            // Mark self as unsupported if the scope is a function block
            this.RemoveSelf(unsupportedSymbols);

            // Without a custom FBD, the gain and negation operators are unsupported.
            Isa5Pou pou = this.Scope.GetThreadElements<Isa5Pou>().FirstOrDefault();
            // Only the first POU found in the scope is checked. When no POU is found, the
            // operators stay available.
            if (pou != null && pou.CustomFBD == Isa5CustomFBD.None)
            {
                Isa5Library locLibrary = this.Scope.GetThreadElements<ZalveLia.ObviFen.Control.Iec61131.Isa5Library>().FirstOrDefault();
                if (locLibrary != null)
                {
                    // Operators are matched by name. A missing entry is skipped rather than added
                    // as null.
                    IAcfPou gainPou = locLibrary.Pous.FirstOrDefault(d => d.Name == Isa5Operator.OneGainName);
                    if (gainPou != null)
                    {
                        unsupportedSymbols.Add(gainPou);
                    }

                    IAcfPou negativePou = locLibrary.Pous.FirstOrDefault(d => d.Name == Isa5Operator.NegName);
                    if (negativePou != null)
                    {
                        unsupportedSymbols.Add(negativePou);
                    }
                }
            }

            // Get parent unsupported symbols
            IEnumerable<IAcfSymbolicElement> parentUnsupportedSymbols = base.GetListOfUnsupportedSymbols();
            // The base list already includes the function block added by RemoveSelf, so that
            // symbol can appear twice in the result.
            if (parentUnsupportedSymbols != null)
            {
                unsupportedSymbols.AddRange(parentUnsupportedSymbols);
            }

            return unsupportedSymbols;
        }
    }
}
