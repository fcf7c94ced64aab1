/*
 * Maps one XML document, whose root element is FBMotionTDB, onto a tree of plain classes that
 * XmlSerializer can fill when reading and walk when writing. The root holds a few header
 * attributes as strings and one child object per named configuration element. Nested classes cover
 * the sub-elements. Each leaf type records a word offset and length. Many also record a bit offset
 * and length. Most carry either range data (Min, Max, Def) or a raw Value. The classes only hold
 * data: no member checks ranges or offsets or links one entry to another, so whoever reads the
 * objects owns every such check.
 */
using System;
using System.Xml.Serialization;

namespace SELDALOR.Micro800.Motion
{
    /// <summary>
    /// With no XmlRoot attribute, XmlSerializer takes the root element name from the class name, so
    /// renaming this class changes which documents it accepts. Every mapped property is public with
    /// both get and set, because the serializer fills objects through setters after calling the
    /// parameterless constructor.
    /// </summary>
    [Serializable]
    public class FBMotionTDB
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FBMotionTDB()
        {

        }
                /// <summary>
        /// Gets or sets the module type the file is applicable to
        /// </summary>
        [XmlAttribute("Target")]
        public string Target
        {
            get;
            set;
        }

        /// <summary>
        /// The string passed to XmlAttribute is the name matched in the XML, and the match is
        /// case-sensitive. Renaming the C# property alone keeps existing files readable, but
        /// changing this string does not.
        /// </summary>
        [XmlAttribute("InstanceID")]
        public string InstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// Versions are kept as raw strings, so "2.10" and "2.1" stay distinct and nothing is
        /// parsed here. A missing attribute leaves the property null, not an empty string.
        /// </summary>
        [XmlAttribute("SWVersion")]
        public string SWVersion
        {
            get;
            set;
        }

        /// <summary>
        /// As with the other header strings, any comparison or parsing of this version text has to
        /// handle null first, since an absent attribute is not an error during Deserialize.
        /// </summary>
        [XmlAttribute("FWOSVersion")]
        public string FWOSVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Read the same way as the other header attributes: text is copied unchanged and absence
        /// yields null.
        /// </summary>
        [XmlAttribute("McTDBVersion")]
        public string McTDBVersion
        {
            get;
            set;
        }


        #region For TDB File config information

        /// <summary>
        /// Motion FB - "McCfgVersion" thats present in MFTDB file
        /// </summary>
        [XmlElement("McCfgVersion")]
        public McCfgVersion _McCfgVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Child-element properties are class references, so an element missing from the document
        /// leaves the property null rather than an object full of zeros. This holds for every
        /// element-mapped property in the tree, so callers must null-check before reading
        /// WordOffset or any other member.
        /// </summary>
        [XmlElement("McEngInterval")]
        public McEngInterval _McEngInterval
        {
            get;
            set;
        }

        /// <summary>
        /// The element name comes from the XmlElement string, not from the underscore-prefixed
        /// property name. Here the element and its class simply share a name.
        /// </summary>
        [XmlElement("CfgDataSize")]
        public CfgDataSize _CfgDataSize
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the flat entries around it, this element nests four sub-elements, each with its
        /// own word and bit position. A reader walks two levels, e.g.
        /// _MotionAxisPhysicalID._SlotNumber.Value.
        /// </summary>
        [XmlElement("MotionAxisPhysicalID")]
        public MotionAxisPhysicalID _MotionAxisPhysicalID
        {
            get;
            set;
        }

        /// <summary>
        /// A flat entry that has both a bit position and Min, Max and Def range data, but no Value
        /// attribute.
        /// </summary>
        [XmlElement("ActivationFlag")]
        public ActivationFlag _ActivationFlag
        {
            get;
            set;
        }
        #endregion


        #region for Module Cfg Page

        /// <summary>
        /// A container element with two sub-elements, Flag and PTOAxisID, which share the same
        /// attribute shape.
        /// </summary>
        [XmlElement("AxisPair")]
        public AxisPair _AxisPair
        {
            get;
            set;
        }

        /// <summary>
        /// The only flat entry whose Def is typed as CountingMode rather than a number; it also
        /// keeps a raw Value string.
        /// </summary>
        [XmlElement("DefaultCountingMode")]
        public DefaultCountingMode _DefaultCountingMode
        {
            get;
            set;
        }

        /// <summary>
        /// A container for three sub-elements. Each has a bit position, and two of them type Def as
        /// UseSelection and ActiveLevel.
        /// </summary>
        [XmlElement("ZSignal")]
        public ZSignal _ZSignal
        {
            get;
            set;
        }
        #endregion


        #region For SoftLimits pages

        /// <summary>
        /// Position data plus a textual Def and DataType. Both strings are kept exactly as written
        /// in the document.
        /// </summary>
        [XmlElement("UserPositionUnit")]
        public UserPositionUnit _UserPositionUnit
        {
            get;
            set;
        }

        /// <summary>
        /// A container holding two flags, UpperFlag and LowerFlag, whose Def values share the
        /// SoftwareLimitUse type.
        /// </summary>
        [XmlElement("SWLimit")]
        public SWLimit _SWLimit
        {
            get;
            set;
        }

        /// <summary>
        /// The six entries StepsPerRev through LowerRotarySetting share one shape: an int position,
        /// double Min and Max, a float Def, and a DataType string.
        /// </summary>
        [XmlElement("StepsPerRev")]
        public StepsPerRev _StepsPerRev
        {
            get;
            set;
        }

        [XmlElement("TravelPerRev")]
        public TravelPerRev _TravelPerRev
        {
            get;
            set;
        }

        [XmlElement("UpperSWLimValue")]
        public UpperSWLimValue _UpperSWLimValue
        {
            get;
            set;
        }

        [XmlElement("LowerSWLimValue")]
        public LowerSWLimValue _LowerSWLimValue
        {
            get;
            set;
        }

        [XmlElement("UpperRotarySetting")]
        public UpperRotarySetting _UpperRotarySetting
        {
            get;
            set;
        }

        [XmlElement("LowerRotarySetting")]
        public LowerRotarySetting _LowerRotarySetting
        {
            get;
            set;
        }

        /// <summary>
        /// A container with a typed Mode sub-element and a Reserved sub-element that keeps its
        /// Value as text.
        /// </summary>
        [XmlElement("LinearMode")]
        public LinearMode _LinearMode
        {
            get;
            set;
        }

        #endregion


        #region For Pulse Config

        /// <summary>
        /// The one entry in the tree whose Def is a ushort, so its default must fit in 0 to 65535.
        /// </summary>
        [XmlElement("NumberOfPLSConfiguration")]
        public NumberOfPLSConfiguration _NumberOfPLSConfiguration
        {
            get;
            set;
        }
        #endregion

    #region Inner classes
        /// <summary>
        /// Shared shape of McCfgVersion and CfgDataSize: a word position plus a Value kept as text.
        /// The serializer never rejects the value's content, and nothing here converts it to a
        /// number.
        /// </summary>
        [Serializable]
        public class McCfgVersion
        {
            /// <summary>
            /// Initializes a new instance of the McCfgVersion class
            /// </summary>
            public McCfgVersion()
            {

            }

            /// <summary>
            /// Int attributes are parsed by XmlSerializer as schema integers. Text such as "0x10"
            /// or "1.5" makes Deserialize throw InvalidOperationException, while an absent
            /// attribute silently leaves 0.
            /// </summary>
            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            /// <summary>
            /// Stored as read; no relation between WordOffset and WordLength is enforced, so a zero
            /// or negative length loads without error.
            /// </summary>
            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            /// <summary>
            /// A string, so leading zeros or spacing in the document survive. For example, "007"
            /// stays "007" instead of becoming 7.
            /// </summary>
            [XmlAttribute("Value")]
            public string Value
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Carries an int range and default instead of a Value, so the serializer rejects
        /// non-integer text in any of Min, Max or Def.
        /// </summary>
        [Serializable]
        public class McEngInterval
        {
            /// <summary>
            /// Initializes a new instance of the McEngInterval class
            /// </summary>
            public McEngInterval()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            /// <summary>
            /// Min, Max and Def are only stored. Nothing here enforces Min &lt;= Def &lt;= Max, so
            /// a document with Min=10 and Max=5 still loads.
            /// </summary>
            [XmlAttribute("Min")]
            public int Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public int Max
            {
                get;
                set;
            }

            /// <summary>
            /// An absent Def reads as 0 even if 0 lies outside Min and Max. For example, Min=1,
            /// Max=8 and no Def gives Def=0.
            /// </summary>
            [XmlAttribute("Def")]
            public int Def
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Same shape as McCfgVersion: word position plus a Value string with no range data.
        /// </summary>
        [Serializable]
        public class CfgDataSize
        {
            /// <summary>
            /// Initializes a new instance of the CfgDataSize class
            /// </summary>
            public CfgDataSize()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Value")]
            public string Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Groups four sub-elements under one element. Each sub-element property is null when its
        /// element is missing, independently of the others.
        /// </summary>
        [Serializable]
        public class MotionAxisPhysicalID
        {
            /// <summary>
            /// Initializes a new instance of the MotionAxisPhysicalID class
            /// </summary>
            public MotionAxisPhysicalID()
            {

            }

            /// <summary>
            /// Element names in these four properties must match the document's child elements
            /// exactly. An unmatched child is ignored by XmlSerializer by default instead of
            /// raising an error.
            /// </summary>
            [XmlElement("ModuleType")]
            public ModuleType _ModuleType
            {
                get;
                set;
            }

            [XmlElement("SlotNumber")]
            public SlotNumber _SlotNumber
            {
                get;
                set;
            }

            [XmlElement("AxisType")]
            public AxisType _AxisType
            {
                get;
                set;
            }

            [XmlElement("ChannelNumber")]
            public ChannelNumber _ChannelNumber
            {
                get;
                set;
            }

            #region For bit activation of FB
            /// <summary>
            /// Adds BitOffset and BitLength to the word position, so the entry describes part of a
            /// word. Its content is still a raw Value string.
            /// </summary>
            [Serializable]
            public class ModuleType
            {
                /// <summary>
                /// Initializes a new instance of the ModuleType class
                /// </summary>
                public ModuleType()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                /// <summary>
                /// BitOffset and BitLength are raw ints that read as 0 when absent. An entry
                /// without them therefore looks the same as one at bit 0 with length 0.
                /// </summary>
                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Value")]
                public string Value
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// The only sub-element here with both int Min and Max and a string Value. Comparing
            /// the two needs a parse first, e.g. Value "3" checked against Max 4.
            /// </summary>
            [Serializable]
            public class SlotNumber
            {
                /// <summary>
                /// Initializes a new instance of the SlotNumber class
                /// </summary>
                public SlotNumber()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                /// <summary>
                /// The range is stored as ints while Value stays text. A Value such as "abc" still
                /// deserializes even though it fits no int range.
                /// </summary>
                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                [XmlAttribute("Value")]
                public string Value
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Same bit-level shape as ModuleType, with the content kept as a Value string.
            /// </summary>
            [Serializable]
            public class AxisType
            {
                /// <summary>
                /// Initializes a new instance of the AxisType class
                /// </summary>
                public AxisType()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Value")]
                public string Value
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Same bit-level shape as ModuleType and AxisType. Absent attributes give 0 for the
            /// ints and null for Value.
            /// </summary>
            [Serializable]
            public class ChannelNumber
            {
                /// <summary>
                /// Initializes a new instance of the ChannelNumber class
                /// </summary>
                public ChannelNumber()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Value")]
                public string Value
                {
                    get;
                    set;
                }
            }

            #endregion
        }

        /// <summary>
        /// Full bit-level shape with int Min, Max and Def and no Value. Every number must be
        /// integer text or Deserialize fails.
        /// </summary>
        [Serializable]
        public class ActivationFlag
        {
            /// <summary>
            /// Initializes a new instance of the ActivationFlag class
            /// </summary>
            public ActivationFlag()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("BitOffset")]
            public int BitOffset
            {
                get;
                set;
            }

            [XmlAttribute("BitLength")]
            public int BitLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public int Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public int Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public int Def
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Both sub-elements are optional in the XML. Either property can be null while the other
        /// is filled.
        /// </summary>
        [Serializable]
        public class AxisPair
        {
            /// <summary>
            /// Initializes a new instance of the AxisPair class
            /// </summary>
            public AxisPair()
            {

            }

            [XmlElement("Flag")]
            public Flag _Flag
            {
                get;
                set;
            }

            [XmlElement("PTOAxisID")]
            public PTOAxisID _PTOAxisID
            {
                get;
                set;
            }

            /// <summary>
            /// Int Min, Max and Def with a bit position, the same set of attributes as
            /// ActivationFlag.
            /// </summary>
            [Serializable]
            public class Flag
            {
                /// <summary>
                /// Initializes a new instance of the Flag class
                /// </summary>
                public Flag()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                [XmlAttribute("Def")]
                public int Def
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Same attribute set as Flag. The two are separate classes, so a change to one does
            /// not affect the other.
            /// </summary>
            [Serializable]
            public class PTOAxisID
            {
                /// <summary>
                /// Initializes a new instance of the PTOAxisID class
                /// </summary>
                public PTOAxisID()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                [XmlAttribute("Def")]
                public int Def
                {
                    get;
                    set;
                }
            }
        }

        /// <summary>
        /// Holds both a typed Def and a raw Value string. The serializer fills them independently,
        /// and nothing keeps them in agreement.
        /// </summary>
        [Serializable]
        public class DefaultCountingMode
        {
            /// <summary>
            /// Initializes a new instance of the DefaultCountingMode class
            /// </summary>
            public DefaultCountingMode()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public int Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public int Max
            {
                get;
                set;
            }

            /// <summary>
            /// XmlSerializer only maps simple types to attributes, so Def is converted from the
            /// attribute's text. Text it cannot convert to CountingMode makes Deserialize throw,
            /// while a missing Def leaves CountingMode's default value.
            /// </summary>
            [XmlAttribute("Def")]
            public CountingMode Def
            {
                get;
                set;
            }

            /// <summary>
            /// Kept as text next to the typed Def. A document may set both, either or neither.
            /// </summary>
            [XmlAttribute("Value")]
            public string Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Three optional sub-elements. Each becomes its own object when present and stays null
        /// when absent.
        /// </summary>
        [Serializable]
        public class ZSignal
        {
            /// <summary>
            /// Initializes a new instance of the ZSignal class
            /// </summary>
            public ZSignal()
            {

            }

            [XmlElement("ZPulseMode")]
            public ZPulseMode _ZPulseMode
            {
                get;
                set;
            }

            [XmlElement("TouchProbeInUse")]
            public TouchProbeInUse _TouchProbeInUse
            {
                get;
                set;
            }

            [XmlElement("TouchProbeActiveLevel")]
            public TouchProbeActiveLevel _TouchProbeActiveLevel
            {
                get;
                set;
            }

            /// <summary>
            /// Int Min, Max and Def with a bit position, the same shape as AxisPair.Flag.
            /// </summary>
            [Serializable]
            public class ZPulseMode
            {
                /// <summary>
                /// Initializes a new instance of the ZPulseMode class
                /// </summary>
                public ZPulseMode()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                [XmlAttribute("Def")]
                public int Def
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Same layout as ZPulseMode except that Def is typed UseSelection.
            /// </summary>
            [Serializable]
            public class TouchProbeInUse
            {
                /// <summary>
                /// Initializes a new instance of the TouchProbeInUse class
                /// </summary>
                public TouchProbeInUse()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                /// <summary>
                /// Converted from attribute text like other typed attributes. Text that does not
                /// convert to UseSelection fails Deserialize instead of falling back to a default.
                /// </summary>
                [XmlAttribute("Def")]
                public UseSelection Def
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Same layout as TouchProbeInUse except that Def is typed ActiveLevel.
            /// </summary>
            [Serializable]
            public class TouchProbeActiveLevel
            {
                /// <summary>
                /// Initializes a new instance of the TouchProbeActiveLevel class
                /// </summary>
                public TouchProbeActiveLevel()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                /// <summary>
                /// An absent Def leaves ActiveLevel's default value, which cannot be told apart
                /// from a document that sets it explicitly.
                /// </summary>
                [XmlAttribute("Def")]
                public ActiveLevel Def
                {
                    get;
                    set;
                }
            }
        }

        /// <summary>
        /// Unlike the numeric entries, both Def and DataType are strings here. A default such as
        /// "mm" or "12.5" is stored without any conversion.
        /// </summary>
        [Serializable]
        public class UserPositionUnit
        {
            /// <summary>
            /// Initializes a new instance of the UserPositionUnit class
            /// </summary>
            public UserPositionUnit()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public string Def
            {
                get;
                set;
            }

            /// <summary>
            /// DataType is stored as text and nothing here uses it to interpret Def. Any conversion
            /// driven by it happens in code that reads these objects.
            /// </summary>
            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Pairs an upper and a lower flag whose Def values share the SoftwareLimitUse type but
        /// live in separate classes.
        /// </summary>
        [Serializable]
        public class SWLimit
        {
            /// <summary>
            /// Initializes a new instance of the SWLimit class
            /// </summary>
            public SWLimit()
            {

            }

            [XmlElement("UpperFlag")]
            public UpperFlag _UpperFlag
            {
                get;
                set;
            }

            [XmlElement("LowerFlag")]
            public LowerFlag _LowerFlag
            {
                get;
                set;
            }

            /// <summary>
            /// Bit-level position with int Min and Max. Def is typed SoftwareLimitUse instead of
            /// int.
            /// </summary>
            [Serializable]
            public class UpperFlag
            {
                /// <summary>
                /// Initializes a new instance of the UpperFlag class
                /// </summary>
                public UpperFlag()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }
                /// <summary>
                /// Text that does not convert to SoftwareLimitUse makes Deserialize fail. A missing
                /// Def leaves the type's default value.
                /// </summary>
                [XmlAttribute("Def")]
                public SoftwareLimitUse Def
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Identical in layout to UpperFlag. Each flag element is read on its own, so one may
            /// be present without the other.
            /// </summary>
            [Serializable]
            public class LowerFlag
            {
                /// <summary>
                /// Initializes a new instance of the LowerFlag class
                /// </summary>
                public LowerFlag()
                {

                }

                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                [XmlAttribute("Def")]
                public SoftwareLimitUse Def
                {
                    get;
                    set;
                }
            }
        }

        /// <summary>
        /// Min and Max are doubles but Def is a float, so all three accept decimal text.
        /// Integer-only parsing does not apply here.
        /// </summary>
        [Serializable]
        public class StepsPerRev
        {
            /// <summary>
            /// Initializes a new instance of the StepsPerRev class
            /// </summary>
            public StepsPerRev()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            /// <summary>
            /// XmlSerializer reads doubles in culture-invariant schema form. "1.5" works, "1,5"
            /// makes Deserialize throw, and "INF" or "-INF" are accepted as infinities.
            /// </summary>
            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            /// <summary>
            /// Def is a float while Min and Max are doubles. A Def of "0.1" widens to
            /// 0.100000001490116, so with Max="0.1" the check Def &gt; Max is true even though the
            /// text is equal.
            /// </summary>
            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            /// <summary>
            /// Stored as text beside the numeric attributes. Nothing here ties it to how Min, Max
            /// or Def were parsed.
            /// </summary>
            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Same double/float/DataType shape as StepsPerRev, with the same float-versus-double
        /// rounding when Def is compared with Min or Max.
        /// </summary>
        [Serializable]
        public class TravelPerRev
        {
            /// <summary>
            /// Initializes a new instance of the TravelPerRev class
            /// </summary>
            public TravelPerRev()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Same shape as StepsPerRev. Nothing here relates this value to LowerSWLimValue, so an
        /// upper limit below the lower one still loads.
        /// </summary>
        [Serializable]
        public class UpperSWLimValue
        {
            /// <summary>
            /// Initializes a new instance of the UpperSWLimValue class
            /// </summary>
            public UpperSWLimValue()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Paired in the root with UpperSWLimValue but fully independent of it in this class.
        /// </summary>
        [Serializable]
        public class LowerSWLimValue
        {
            /// <summary>
            /// Initializes a new instance of the LowerSWLimValue class
            /// </summary>
            public LowerSWLimValue()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Same double/float/DataType shape as the soft-limit values. The range check stays with
        /// the caller.
        /// </summary>
        [Serializable]
        public class UpperRotarySetting
        {
            /// <summary>
            /// Initializes a new instance of the UpperRotarySetting class
            /// </summary>
            public UpperRotarySetting()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Independent of UpperRotarySetting. Its Min, Max and Def are read separately, and no
        /// order between the two is enforced.
        /// </summary>
        [Serializable]
        public class LowerRotarySetting
        {
            /// <summary>
            /// Initializes a new instance of the LowerRotarySetting class
            /// </summary>
            public LowerRotarySetting()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("Min")]
            public double Min
            {
                get;
                set;
            }

            [XmlAttribute("Max")]
            public double Max
            {
                get;
                set;
            }

            [XmlAttribute("Def")]
            public float Def
            {
                get;
                set;
            }

            [XmlAttribute("DataType")]
            public string DataType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Two sub-elements: Mode has a typed Def, and Reserved keeps a raw Value. Either may be
        /// missing and left null.
        /// </summary>
        [Serializable]
        public class LinearMode
        {
            /// <summary>
            /// Initializes a new instance of the LinearMode class
            /// </summary>
            public LinearMode()
            {

            }

            [XmlElement("Mode")]
            public Mode _Mode
            {
                get;
                set;
            }

            [XmlElement("Reserved")]
            public Reserved _Reserved
            {
                get;
                set;
            }

            /// <summary>
            /// Bit-level position with int Min and Max. Def is typed RotaryMode.
            /// </summary>
            [Serializable]
            public class Mode
            {
                /// <summary>
                /// Initializes a new instance of the Mode class
                /// </summary>
                public Mode()
                {

                }              
                
                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                [XmlAttribute("Min")]
                public int Min
                {
                    get;
                    set;
                }

                [XmlAttribute("Max")]
                public int Max
                {
                    get;
                    set;
                }

                /// <summary>
                /// Converted from attribute text like the other typed Def attributes. An
                /// unconvertible value fails Deserialize, and an absent one leaves RotaryMode's
                /// default.
                /// </summary>
                [XmlAttribute("Def")]
                public RotaryMode Def
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Bit-level position with a raw Value string. It carries no Min, Max or Def.
            /// </summary>
            [Serializable]
            public class Reserved
            {
                /// <summary>
                /// Initializes a new instance of the Reserved class
                /// </summary>
                public Reserved()
                {

                }               
                
                [XmlAttribute("WordOffset")]
                public int WordOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("WordLength")]
                public int WordLength
                {
                    get;
                    set;
                }

                [XmlAttribute("BitOffset")]
                public int BitOffset
                {
                    get;
                    set;
                }

                [XmlAttribute("BitLength")]
                public int BitLength
                {
                    get;
                    set;
                }

                /// <summary>
                /// Kept as text, so the serializer accepts any content. An absent attribute yields
                /// null.
                /// </summary>
                [XmlAttribute("Value")]
                public string Value
                {
                    get;
                    set;
                }
            }
        }

        /// <summary>
        /// Bit-level position with a single ushort Def. It has no Min, Max or Value.
        /// </summary>
        [Serializable]
        public class NumberOfPLSConfiguration
        {
            /// <summary>
            /// Initializes a new instance of the NumberOfPLSConfiguration class
            /// </summary>
            public NumberOfPLSConfiguration()
            {

            }

            [XmlAttribute("WordOffset")]
            public int WordOffset
            {
                get;
                set;
            }

            [XmlAttribute("WordLength")]
            public int WordLength
            {
                get;
                set;
            }

            [XmlAttribute("BitOffset")]
            public int BitOffset
            {
                get;
                set;
            }

            [XmlAttribute("BitLength")]
            public int BitLength
            {
                get;
                set;
            }

            /// <summary>
            /// As a ushort, Def accepts only integer text from 0 to 65535. "70000" or "-1" makes
            /// Deserialize throw, and an absent attribute gives 0.
            /// </summary>
            [XmlAttribute("Def")]
            public ushort Def
            {
                get;
                set;
            }
        }
        #endregion //Inner classes
    }
}
