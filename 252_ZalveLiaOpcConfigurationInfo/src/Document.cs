/*
 * Reads a Config from XML through XmlSerializer and writes one back, rejecting any element,
 * attribute or node that the Config type does not declare. Load(string) keeps the path in
 * _fileName only while it reads, and the finally block resets it. Error messages therefore name
 * the file during that load and carry an empty name when Load(Stream) is called directly.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    using System.Globalization;
    using System.IO;
    using System.Xml.Serialization;

    internal class Document : IDocument
    {
        string _fileName = string.Empty;

        #region IDocument members

        public IConfiguration Load(string path)
        {
            IConfiguration returnedValue;
            try
            {
                this._fileName = path;

                // FileMode.Open makes a missing file throw instead of creating one. The stream
                // closes before the finally block clears the name.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    returnedValue = this.Load(fileStream);
                }
            }
            finally
            {
                this._fileName = string.Empty;
            }
            return returnedValue;
        }

        public IConfiguration Load(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Config));

            // Each handler throws InvalidDataException, so the first unexpected XML item stops
            // deserialization instead of being skipped. Deserialize passes that exception on
            // wrapped in an InvalidOperationException.
            serializer.UnknownElement += new XmlElementEventHandler(this.serializer_UnknownElement);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(this.serializer_UnknownAttribute);
            serializer.UnknownNode += new XmlNodeEventHandler(this.serializer_UnknownNode);

            IConfiguration returnedValue = (Config)serializer.Deserialize(stream);

            return returnedValue;
        }

        private void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            string msg = string.Format(CultureInfo.InvariantCulture, Globalization.Data.UnknownNode, this._fileName, e.LineNumber, e.LinePosition, e.Name, e.Text);
            throw new InvalidDataException(msg);
        }

        private void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            string msg = string.Format(CultureInfo.InvariantCulture, Globalization.Data.UnknownAttribute, this._fileName, e.LineNumber, e.LinePosition, e.Attr.Name, e.Attr.Value);
            throw new InvalidDataException(msg);
        }

        private void serializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            string msg = string.Format(CultureInfo.InvariantCulture, Globalization.Data.UnknownElement, this._fileName, e.LineNumber, e.LinePosition, e.Element);
            throw new InvalidDataException(msg);
        }

        public void Save(IConfiguration value, string path)
        {
            // FileMode.Create overwrites an existing file. Properties equal to their DefaultValue
            // are left out of the written XML.
            using (FileStream fileStream = new FileStream(path, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                serializer.Serialize(fileStream, value);
            }
        }

        #endregion
    }
}
