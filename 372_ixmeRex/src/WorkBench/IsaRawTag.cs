/*
 * A data holder for one tag's names, data type, access, memory length, complex-type flag, standard
 * data type and kind. Each of these is mapped to an XML attribute for XmlSerializer.
 */
using System.Xml.Serialization;

namespace ixmeRex.WorkBench
{
    public class IsaRawTag
    {
        private byte[] rawData;
        private string fullName;
        private string shortName;
        private string dataType;
        private string access;
        private int memoryLength;
        private bool isComplexType;
        private string standardDataType;
        private string kind;

        /// <summary>
        /// Unlike the other properties, RawData has no XML attribute mapping, so XmlSerializer
        /// writes it as a child element holding base64 text.
        /// </summary>
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("FullName")]
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        [XmlAttribute("ShortName")]
        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        [XmlAttribute("DataType")]
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        [XmlAttribute("Access")]
        public string Access
        {
            get { return access; }
            set { access = value; }
        }

        [XmlAttribute("MemoryLength")]
        public int MemoryLength
        {
            get { return memoryLength; }
            set { memoryLength = value; }
        }

        [XmlAttribute("IsComplexType")]
        public bool IsComplexType
        {
            get { return isComplexType; }
            set { isComplexType = value; }
        }

        [XmlAttribute("StandardDataType")]
        public string StandardDataType
        {
            get { return standardDataType; }
            set { standardDataType = value; }
        }

        [XmlAttribute("Kind")]
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>
        /// Strings start empty rather than null, so XmlSerializer writes every attribute, with ""
        /// where nothing was set. rawData stays null.
        /// </summary>
        public IsaRawTag()
        {
            fullName = "";
            shortName = "";
            dataType = "";
            access = "";
            memoryLength = 0;
            isComplexType = false;
            standardDataType = "";
            kind = "";
        }

    }
}
