using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace ZalveLia.Acf.ComponentModel.Composition.Hosting
{
    /// <summary>
    /// Represents an ACF component model.
    /// </summary>
    public interface IAcfComponentModel : IAcfService
    {
        /// <summary>
        /// Gets default MEF catalog.
        /// </summary>
        ComposablePartCatalog DefaultCatalog { get; }

        /// <summary>
        /// Gets default MEF composition service.
        /// </summary>
        ICompositionService DefaultCompositionService { get; }

        /// <summary>
        /// Gets default MEF export provider.
        /// </summary>
        ExportProvider DefaultExportProvider { get; }
    }

}
