/*
 * Writes a direct I/O variable's scaling and ordering values, and its link to a symbolic variable,
 * into one IOSymbol XML element, and restores them on import. Export records the linked symbol's
 * name and its parent scope unless that parent is a resource. For aliases it also stores the alias
 * text and comment, and for complex members it stores the wiring field that references this direct
 * variable. Import rebuilds the scoped name and looks it up in the symbol table. It then either
 * writes the direct variable's name into the matching wiring field or sets the symbol's Channel.
 * Both directions cache one parsed wiring per remote symbol in options.Wirings, so several I/O
 * symbols can share it.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XIOSymbol : XmlBase
    {
        /// <summary>
        /// Overrides ElementName
        /// </summary>
        /// <value></value>
        public override string ElementName
        {
            // XmlCollection<XIOSymbol> selects child nodes by this name.
            get { return "IOSymbol"; }
        }

        public Int32 GainA
        {
            get { return ReadAttribute(() => GainA); }
            set { WriteAttribute(() => GainA, value); }
        }

        public Int32 GainB
        {
            get { return ReadAttribute(() => GainB); }
            set { WriteAttribute(() => GainB, value); }
        }

        public Int32 Offset
        {
            get { return ReadAttribute(() => Offset); }
            set { WriteAttribute(() => Offset, value); }
        }

        public Int32 Order
        {
            get { return ReadAttribute(() => Order); }
            set { WriteAttribute(() => Order, value); }
        }

        public Single GainAf
        {
            get { return ReadAttribute(() => GainAf); }
            set { WriteAttribute(() => GainAf, value); }
        }

        public Single GainBf
        {
            get { return ReadAttribute(() => GainBf); }
            set { WriteAttribute(() => GainBf, value); }
        }

        public Single OffsetF
        {
            get { return ReadAttribute(() => OffsetF); }
            set { WriteAttribute(() => OffsetF, value); }
        }

        public Int32 PhysicalOrder
        {
            get { return ReadAttribute(() => PhysicalOrder); }
            set { WriteAttribute(() => PhysicalOrder, value); }
        }

        public Boolean IsComplexMember
        {
            get { return ReadAttribute(() => IsComplexMember); }
            set { WriteAttribute(() => IsComplexMember, value); }
        }

        public String ConvFunctio
        {
            get { return ReadAttribute(() => ConvFunctio); }
            set { WriteAttribute(() => ConvFunctio, value); }
        }

        public String SymbolName
        {
            get { return ReadAttribute(() => SymbolName); }
            set { WriteAttribute(() => SymbolName, value); }
        }

        public String Scope
        {
            get { return ReadAttribute(() => Scope); }
            set { WriteAttribute(() => Scope, value); }
        }

        public String ComplexMember
        {
            get { return ReadAttribute(() => ComplexMember); }
            set { WriteAttribute(() => ComplexMember, value); }
        }

        public String Alias
        {
            get { return ReadAttribute(() => Alias); }
            set { WriteAttribute(() => Alias, value); }
        }

        public String Comment
        {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
        }

        public void Export(Isa5DirectVariable directVariable, ExportOptions options)
        {
            this.GainA = directVariable.Gaina;
            this.GainB = directVariable.Gainb;
            this.Offset = directVariable.Offset;
            this.Order = directVariable.Order;
            this.GainAf = directVariable.Gainaf;
            this.GainBf = directVariable.Gainbf;
            this.OffsetF = directVariable.Offsetf;
            this.PhysicalOrder = directVariable.PhysicalOrder;

            // Alias text and comment are written only for alias-kind variables, and Import applies
            // them only when the symbol it finds is an alias.
            if (directVariable.SymbolicVariable.Kind == AcfVariableKind.Alias)
            {
                // A variable of Alias kind that is not an IAcfAlias gets no Alias attribute, but
                // its Comment is still written.
                var alias = directVariable.SymbolicVariable as IAcfAlias;

                if (alias != null)
                {
                    this.Alias = alias.Alias;
                }

                this.Comment = directVariable.SymbolicVariable.Comment;
            }

            this.IsComplexMember = directVariable.IsComplexMember;
            // A null conversion function is stored as an empty string.
            this.ConvFunctio = (directVariable.ConvFunction != null) ? directVariable.ConvFunction.ToString() : String.Empty;
            this.SymbolName = directVariable.SymbolicVariable.Name;


            if (this.IsComplexMember)
            {
                // A complex member requires SymbolicVariable to be an Isa5VariableProxy whose
                // Remote is an Isa5Symbol; otherwise these casts throw InvalidCastException.
                var proxy = (Isa5VariableProxy)directVariable.SymbolicVariable;
                var symbol = (Isa5Symbol)proxy.Remote;
                Isa5ComplexBodyValue wiring;

                // Each symbol's wiring is parsed once per export and reused for every direct
                // variable wired into the same symbol.
                if (!options.Wirings.TryGetValue(symbol, out wiring))
                {
                    var fields = ((IAcfFieldCollectionProvider)symbol.DataType).Fields;
                    // On export the wiring is built from the symbol's stored Wiring text, whereas
                    // Import starts from an empty string.
                    options.Wirings[symbol] = wiring = new Isa5ComplexBodyValue(symbol.Wiring, fields, true, null, Isa5Language.None);
                }

                this.ComplexMember = this.FindComplexMember(directVariable, wiring);
            }

            var parent = directVariable.SymbolicVariable.ParentSymbolicElement;

            // Scope is omitted when there is no parent or the parent is a resource; for example,
            // symbol Motor under parent Prog1 gives Scope Prog1, and Import then looks up
            // "Prog1.Motor".
            if (parent != null && !(parent is IAcfResource))
            {
                this.Scope = parent.Name;
            }
        }

        private String FindComplexMember(Isa5DirectVariable directVariable, Isa5ComplexBodyValue complexValue)
        {
            // Parse the wiring to find the wiring which contain this symbol.
            foreach (var fieldValue in complexValue.EnumerateMembers())
            {
                // The first member whose string value equals the direct variable's Name wins; if
                // there is no match, ComplexMember becomes an empty string.
                if (fieldValue.Value.StringValue == directVariable.Name)
                {
                    return fieldValue.Key;
                }
            }

            return String.Empty;
        }

        public virtual void Import(ObviFen.Control.Iec61131.Isa5Resource resource, IAcfSymbolicElementTable symbolTable, Isa5DirectVariable directVariable, ImportOptions options)
        {
            // These values are copied before the symbol lookup, so they are set even when no
            // symbol is found.
            directVariable.Gaina = this.GainA;
            directVariable.Gainb = this.GainB;
            directVariable.Offset = this.Offset;
            directVariable.Order = this.Order;
            directVariable.Gainaf = this.GainAf;
            directVariable.Gainbf = this.GainBf;
            directVariable.Offsetf = this.OffsetF;
            directVariable.PhysicalOrder = this.PhysicalOrder;
            directVariable.IsComplexMember = this.IsComplexMember;

            var symbolName = this.SymbolName;

            if (!String.IsNullOrEmpty(this.Scope))
            {
                // This rebuilds the qualified name that Export split into Scope and SymbolName.
                symbolName = this.Scope + "." + this.SymbolName;
            }

            // An empty name, or a name not found in the table, leaves the direct variable unlinked
            // without any error.
            if (!String.IsNullOrEmpty(symbolName))
            {
                var symbol = symbolTable.Find<IAcfVariable>(symbolName);

                if (symbol != null)
                {
                    if (symbol.Kind == AcfVariableKind.Alias)
                    {
                        var alias = symbol as IAcfAlias;

                        if (alias != null)
                        {
                            alias.Alias = this.Alias ?? String.Empty;
                        }

                        symbol.Comment = this.Comment ?? String.Empty;
                    }

                    if (this.IsComplexMember)
                    {
                        // Allow to find the complex member if the subscribe symbol is another alias.
                        directVariable.SymbolicVariable = symbol;

                        // Populate the wiring of the variable
                        var proxy = (Isa5VariableProxy)symbol;
                        // This relies on the same proxy and Remote casts as Export, so a symbol
                        // that is not a proxy throws here.
                        var remote = (Isa5Symbol)proxy.Remote;
                        Isa5ComplexBodyValue wiring;

                        // If the wiring is not cached yet, it starts empty and is stored, so later
                        // I/O symbols of the same remote symbol fill other fields of the same
                        // instance.
                        if (!options.Wirings.TryGetValue(remote, out wiring))
                        {
                            var fields = ((IAcfFieldCollectionProvider)remote.DataType).Fields;
                            options.Wirings[remote] = wiring = new Isa5ComplexBodyValue(String.Empty, fields, true, null, Isa5Language.None);
                        }

                        // Only the first member whose key equals ComplexMember is set; an empty or
                        // unknown ComplexMember writes nothing.
                        foreach (var wire in wiring.EnumerateMembers().Where(m => m.Key == this.ComplexMember))
                        {
                            wire.Value.StringValue = directVariable.Name;
                            break;
                        }
                    }
                    else
                    {
                        // A plain (non-complex) symbol is linked directly by pointing its Channel
                        // at this direct variable.
                        symbol.Channel = directVariable;
                    }
                }
            }
        }
    }
}
