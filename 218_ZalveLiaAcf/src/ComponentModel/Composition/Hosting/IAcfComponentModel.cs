using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace ZalveLia.Acf.ComponentModel.Composition.Hosting
{
    /// <summary>
    /// Represents an ACF component model.
    /// </summary>
    // Services are found by GUID, and Mono gives a type with no Guid attribute the empty GUID: this one is new.
    [System.Runtime.InteropServices.Guid("28e9ee6e-8ddd-4a43-8c3c-60d583fb13e6")]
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
