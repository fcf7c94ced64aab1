using System.Collections.Generic;
using System.Xml.Serialization;

namespace ModuleProfileTool
{
    /// <summary>
    /// Definition from xml file
    /// The xml file has collections depend on series.
    /// And each collection consists of a series and its value.
    /// </summary>
    [XmlRoot("Definitions")]
    public class SeriesDefinition
    {
        /// <summary>
        /// This maps Definitions as the root, with each Series element becoming one item that has
        /// an ID attribute and a text value.
        /// </summary>
        [XmlElement("Series")]
        public List<SeriesItem> SeriesCollection;
    }

    /// <summary>
    /// Series class.
    /// simply have a id to represents the series order, and
    /// a element's inner text to represent its value.
    /// </summary>
    public class SeriesItem
    {
        [XmlAttribute("ID")]
        public string SeriesIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Compared as text against the decimal series number from bits 0 to 4 of ModuleRevision.
        /// </summary>
        [XmlText]
        public string SeriesValue
        {
            get;
            set;
        }
    }

}//ENd of namespace ModuleProfileTool
