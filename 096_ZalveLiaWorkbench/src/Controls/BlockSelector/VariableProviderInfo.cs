/*
 * Pairs a block selector context with a variable collection provider for display, and exposes the
 * provider's full name as Name.
 */
using ZalveLia.Workbench.Wpf;
using ZalveLia.Acf.Control;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    /// <summary>
    /// Variable provider information
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "instantiate dynamically")]
    public class VariableProviderInfo : ObservableObject
    {
        private readonly IAcfVariableCollectionProvider _provider;
        /// <summary>
        /// Both are set once in the constructor and only read afterwards.
        /// </summary>
        private readonly BlockSelectorContext _context;

        public VariableProviderInfo(BlockSelectorContext context, IAcfVariableCollectionProvider provider)
        {
            _provider = provider;
            _context = context;
        }

        public BlockSelectorContext Context { get { return _context; } }

        public IAcfVariableCollectionProvider Provider { get { return _provider; } }

        /// <summary>
        /// Variable provider full name
        /// </summary>
        public string Name
        {
            get
            {
                // The provider must also implement IAcfSymbolicElement; otherwise this direct cast
                // throws InvalidCastException.
                return ((IAcfSymbolicElement)Provider).FullName;
            }
        }
    }
}
