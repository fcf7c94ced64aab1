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
            // Looked up through its interface, and read in a method of its own: Isa5Target's type
            // (which holds a WPF image) is then loaded only where a target is in the scope.
            IIsa5Target target = this.Scope.GetThreadElements<IIsa5Target>().FirstOrDefault();

            if (target != null)
            {
                AddTargetUnsupportedSymbols(target, unsupportedSymbols);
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
        private static void AddTargetUnsupportedSymbols(IIsa5Target target, List<IAcfSymbolicElement> unsupportedSymbols)
        {
            var isa5Target = target as Isa5Target;
            if (isa5Target != null)
            {
                unsupportedSymbols.AddRange(isa5Target.GetUnsupportedPous());
                unsupportedSymbols.AddRange(isa5Target.GetUnsupportedDataTypes());
            }
        }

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
