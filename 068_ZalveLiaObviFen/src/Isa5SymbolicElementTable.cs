namespace ZalveLia.ObviFen
{
    using System.Collections.Generic;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.DeviceManagement;

    /// <summary>
    /// Symbol table that hides symbols the current target or library cannot use.
    /// </summary>
    public class Isa5SymbolicElementTable : AcfSymbolicElementTable
    {
        public Isa5SymbolicElementTable(IAcfElement scope)
            : base(scope)
        {
        }

        /// <summary>
        /// Gets a list of unsupported symbols.
        /// </summary>
        /// <returns>A list of unsupported symbols.</returns>
        protected override IEnumerable<IAcfSymbolicElement> GetListOfUnsupportedSymbols()
        {
            // Sources may overlap, so duplicates are removed at the end.
            List<IAcfSymbolicElement> unsupportedSymbols = new List<IAcfSymbolicElement>();

            // Mark self as unsupported if the scope is a function block
            this.RemoveSelf(unsupportedSymbols);

            // Get the target from which the symbol list would be generated
            Isa5Target target = this.Scope.GetThreadElements<Isa5Target>().FirstOrDefault();

            if (target != null)
            {
                unsupportedSymbols.AddRange(target.GetUnsupportedPous());
                unsupportedSymbols.AddRange(target.GetUnsupportedDataTypes());
            }

            // Get the library from which the symbol list would be generated
            Isa5Library library = this.Scope.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (library != null)
            {
                unsupportedSymbols.AddRange(library.GetHiddenDataTypeSymbols());
                unsupportedSymbols.AddRange(library.GetUnsupportedLibraryReferenceSymbols());
            }

            return unsupportedSymbols.Distinct();
        }

        /// <summary>
        /// Adds self to the list of unsupported symbols only for function block scopes.
        /// </summary>
        /// <param name="unsupportedSymbols">The list of unsupported symbols to update if necessary.</param>
        protected void RemoveSelf(List<IAcfSymbolicElement> unsupportedSymbols)
        {
            IIsa5FunctionBlock functionBlock = this.Scope as IIsa5FunctionBlock;
            if (functionBlock != null)
            {
                unsupportedSymbols.Add(functionBlock);
            }
        }
    }
}
