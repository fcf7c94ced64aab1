/*
 * Supplies the storage and XML conversion for QueryResponse: the two backing fields its properties
 * read and write, and Serialize and Deserialize built on one static XmlSerializer. The serializer
 * is created on the first call to either method and is reused by later calls. Serialize returns
 * the whole document as a string, and Deserialize builds a new QueryResponse from such a string.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public partial class QueryResponse
    {
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private List<QueryResponseRecord> _queryResponseRecordsField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private QueryResponseStatus _queryResponseStatusField;

        private static System.Xml.Serialization.XmlSerializer _serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new System.Xml.Serialization.XmlSerializer(typeof(QueryResponse));
                return _serializer;
            }
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                // Rewinds the stream, because the serializer leaves the position at the end, where
                // ReadToEnd would find nothing.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        public static QueryResponse Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                // Input that is not a QueryResponse document makes XmlSerializer throw
                // InvalidOperationException; the finally block still releases the StringReader.
                return ((QueryResponse)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
    }
}
