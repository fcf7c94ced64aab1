namespace PluginsInstall
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// The optional PluginsInstall.xml beside the tool: a list of name/value properties
    /// (DestFolder, SourceFolder, LogFileNamePath) that override Properties.Settings.
    /// </summary>
    [XmlRoot("Settings")]
    public class SettingXML
    {
        [XmlElement("Property")]
        public List<Property> Properties = new List<Property>();

        /// <summary>
        /// A missing file gives no properties, so the Properties.Settings values apply.
        /// </summary>
        public static SettingXML GetConfigFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return new SettingXML();
            }

            using (var stream = File.OpenRead(path))
            {
                return (SettingXML)new XmlSerializer(typeof(SettingXML)).Deserialize(stream);
            }
        }

        public class Property
        {
            [XmlAttribute]
            public string Name { get; set; }

            [XmlAttribute]
            public string Value { get; set; }
        }
    }
}
