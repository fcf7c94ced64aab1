using System.Collections.Generic;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml;

namespace ZalveLia.ObviFen.DataImport.IXml
{
    /// <summary>
    /// Enables exchange of a collection of configurations in an XML file.
    /// </summary>
    public interface IXConfigurations : IXmlElement 
    {
        /// <summary>
        /// Gets a collection providing access to the configurations.
        /// </summary>
        IEnumerable<IXConfigRef> Configurations { get; }

        /// <summary>
        /// Export all the configurations referenced by the collection into a XML file.
        /// </summary>
        void Export(Isa5Library library, ExportOptions options);

        /// <summary>
        /// Imports all the configurations referenced by this collection into a library.
        /// </summary>
        void Import(Isa5Library library, ImportOptions options);
    }
}
