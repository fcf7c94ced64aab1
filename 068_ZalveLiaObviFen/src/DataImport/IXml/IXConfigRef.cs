using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml;

namespace ZalveLia.ObviFen.DataImport.IXml
{
    /// <summary>
    /// Enables exchange of an IEC 61131-3 configuration in an XML file.
    /// </summary>
    public interface IXConfigRef : IXmlElement
    {
        /// <summary>
        /// Gets or sets the name of the Configuration.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the guid of the corresponding element.
        /// </summary>
        Guid ElementGuid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the element is excluded from import.
        /// </summary>
        bool IsExcluded { get; set; }

        /// <summary>
        /// Export the configuration into a XML file.
        /// </summary>
        void Export(Isa5Configuration config, ExportOptions options);

        /// <summary>
        /// Imports configuration into the workbench.
        /// </summary>
        void Import(Isa5Configuration config, ImportOptions options);
    }
}
