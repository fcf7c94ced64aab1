/*
 * Declares a provider that hands out the variable collection importer.
 */
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableCollectionImportProvider
    {
        IAcfVariableCollectionImport VariableImporter { get; }
    }
}
