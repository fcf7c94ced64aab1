/*
 * Declares a provider that hands out the variable collection exporter.
 */
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableCollectionExportProvider
    {
        IAcfVariableCollectionExport VariableExporter { get; }
    }
}
