using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.IXml
{
    /// <summary>
    /// Enables exchange of an IEC 61131-3 program or function block in an XML file.
    /// </summary>
    public interface IXPouRef : IXmlElement
    {
        /// <summary>
        /// Gets or sets the reference name of the program or function block.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the program or function block is excluded from
        /// import.
        /// </summary>
        bool IsExcluded { get; set; }

        /// <summary>
        /// Creates the program or function block in the given resource and returns it.
        /// </summary>
        IAcfPou CreateAndAddPou(Isa5Resource resource);

    }
}
