/*
 * Holds the settings for one DNP3 variation: its code, names, bit length, type and format, whether
 * master and outstation may use it, the status override and discard flags, pad patterns, the event
 * group and variations it maps to, and its member items. The class only stores data; every setting
 * is a plain get/set property. XML serialization maps most properties to attributes of the same
 * name and skips the computed display name. The constructor supplies the defaults an item has
 * before any setting is written or deserialized.
 */
namespace ixmeRex.DNP3
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class DNP3VariationItem
    {
        #region private member variables
        private byte variationCode;
        private string shortName;
        private string description;
        private ushort bitLength;
        private VariationType variationType;
        private bool allowMaster;
        private bool allowOutstation;
        private bool allowOutstationStatusOverride;
        private bool allowOutstationStatusDiscard;
        private bool allowMasterStatusOverride;
        private bool allowMasterStatusDiscard;
        /// <summary>
        /// Not created by the constructor, so Members stays null until a caller assigns a list or
        /// the serializer fills it.
        /// </summary>
        private List<DNP3MemberItem> members;

        private byte padPattern;
        private byte zalveLiaPadPattern;
        private VariationFormat variationFormat;

        private byte eventGroup;
        /// <summary>
        /// Filled with an empty list by the constructor, so readers can iterate it without a null
        /// check unless a caller later assigns null.
        /// </summary>
        private List<byte> eventVariations;
        #endregion

        #region public properties
        [XmlAttribute("VariationCode")]
        public byte VariationCode
        {
            get { return variationCode; }
            set { variationCode = value; }
        }

        [XmlAttribute("ShortName")]
        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        [XmlIgnore]
        public string FullName
        {
            // Pads the code to at least two digits and puts it after the letter V and before the
            // short name. For example, code 5 with short name "Bin" gives "V05 Bin", and code 123
            // gives "V123 Bin". The constructor defaults give "V00 None".
            get { return "V" + variationCode.ToString().PadLeft(2, '0') + " " + shortName; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlAttribute("BitLength")]
        public ushort BitLength
        {
            get { return bitLength; }
            set { bitLength = value; }
        }

        [XmlAttribute("PadPattern")]
        public byte PadPattern
        {
            get { return padPattern; }
            set { padPattern = value; }
        }

        [XmlAttribute("ZalveLiaPadPattern")]
        public byte ZalveLiaPadPattern
        {
            get { return zalveLiaPadPattern; }
            set { zalveLiaPadPattern = value; }
        }

        [XmlAttribute("VariationType")]
        public VariationType VariationType
        {
            get { return variationType; }
            set { variationType = value; }
        }

        [XmlAttribute("AllowMaster")]
        public bool AllowMaster
        {
            get { return allowMaster; }
            set { allowMaster = value; }
        }

        [XmlAttribute("AllowOutstation")]
        public bool AllowOutstation
        {
            get { return allowOutstation; }
            set { allowOutstation = value; }
        }

        [XmlAttribute("AllowOutstationStatusOverride")]
        public bool AllowOutstationStatusOverride
        {
            get { return allowOutstationStatusOverride; }
            set { allowOutstationStatusOverride = value; }
        }

        [XmlAttribute("AllowOutstationStatusDiscard")]
        public bool AllowOutstationStatusDiscard
        {
            get { return allowOutstationStatusDiscard; }
            set { allowOutstationStatusDiscard = value; }
        }

        [XmlAttribute("AllowMasterStatusOverride")]
        public bool AllowMasterStatusOverride
        {
            get { return allowMasterStatusOverride; }
            set { allowMasterStatusOverride = value; }
        }

        [XmlAttribute("AllowMasterStatusDiscard")]
        public bool AllowMasterStatusDiscard
        {
            get { return allowMasterStatusDiscard; }
            set { allowMasterStatusDiscard = value; }
        }

        [XmlAttribute("VariationFormat")]
        public VariationFormat VariationFormat
        {
            get { return variationFormat; }
            set { variationFormat = value; }
        }

        [XmlAttribute("EventGroup")]
        public byte EventGroup
        {
            get { return eventGroup; }
            set { eventGroup = value; }
        }

        [XmlAttribute("EventVariations")]
        public List<byte> EventVariations
        {
            get { return eventVariations; }
            set { eventVariations = value; }
        }

        /// <summary>
        /// Has no XmlAttribute, so the serializer writes it as a child element and not as an
        /// attribute.
        /// </summary>
        public List<DNP3MemberItem> Members
        {
            get { return members; }
            set { members = value; }
        }
        #endregion

        /// <summary>
        /// Both the master and outstation allow flags default to true. All four override and
        /// discard flags default to false. The format defaults to Status8 and the type to None, so
        /// an item read from XML that lacks these attributes keeps these values.
        /// </summary>
        public DNP3VariationItem()
        {
            variationCode = 0;
            shortName = "None";
            description = "";
            bitLength = 0;
            variationType = VariationType.None;
            allowOutstation = true;
            allowMaster = true;
            padPattern = 0x00;
            zalveLiaPadPattern = 0x00;

            allowOutstationStatusOverride = false;
            allowOutstationStatusDiscard = false;
            allowMasterStatusOverride = false;
            allowMasterStatusDiscard = false;

            variationFormat = VariationFormat.Status8;

            eventGroup = 0;
            eventVariations = new List<byte>();
        }
    }
}
