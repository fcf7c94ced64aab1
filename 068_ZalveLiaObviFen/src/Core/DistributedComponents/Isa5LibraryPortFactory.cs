using System.Linq;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    using ZalveLia.Acf.Core.DistributedComponents;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.DataImport;

    /// <summary>
    /// Supplies the envelope, converter and sessions used to move this library's contents.
    /// </summary>
    public class Isa5LibraryPortFactory : Isa5PortFactory, IIsa5LibraryPortFactory
    {
        /// <summary>
        /// Gets the library parent.
        /// </summary>
        /// <value>The library parent.</value>
        protected IIsa5Library Library
        { get { return (IIsa5Library)Parent; } }

        /// <summary>
        /// Creates a new envelope
        /// </summary>
        /// <returns>an envelope</returns>
        protected override IAcfEnvelope CreateEnvelopeCore()
        {
            ProjectStructure structure = new ProjectStructure();
            // Custom columns are added before the structure is wrapped, so the data box starts
            // with the full column set.
            structure.AddCustomColumns();
            return new Isa5DataBox(structure);
        }

        /// <summary>
        /// Creates new envelope converter.
        /// </summary>
        /// <returns>the new envelope converter.</returns>
        protected override IAcfEnvelopeConverter CreateEnvelopeConverterCore()
        {
            return new Isa5LibraryEnvelopeConverter(this);
        }

        /// <summary>
        /// Creates an export session.
        /// </summary>
        /// <param name="envelope">The envelope to export to.</param>
        /// <returns>an export seesion</returns>
        protected override IAcfExportSession CreateExportSessionCore(IAcfEnvelope envelope)
        {
            return new Isa5LibraryExportSession(envelope);
        }

        /// <summary>
        /// Creates an import secssion.
        /// </summary>
        /// <param name="envelope">The envelope from which to import.</param>
        /// <returns>an import session</returns>
        protected override IAcfImportSession CreateImportSessionCore(IAcfEnvelope envelope)
        {
            // Unlike the export session, import needs the owning library as its target, so this
            // call fails when the factory is not parented by a library.
            return new Isa5LibraryImportSession(envelope, Library);
        }
    }
}
