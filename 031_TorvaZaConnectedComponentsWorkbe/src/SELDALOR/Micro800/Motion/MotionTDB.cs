/*
 * Maps an XML document onto a tree of plain classes using System.Xml.Serialization attributes. The
 * root element carries Target, InstanceID, version and RevisionException strings as attributes,
 * and has one child element per motion setting. An XmlSerializer built for MotionTDB reads the
 * whole tree in one Deserialize call and writes it back with Serialize. None of these types has
 * methods, constructors or checks, so every value stays exactly as the XML gave it. Most leaf
 * classes share one shape: integer WordOffset and WordLength, often BitOffset and BitLength, a Def
 * default whose type varies, and, for numeric settings, Min, Max and a DataType string.
 * ActivationLevel, Direction, EmergencyStop and PTO only group further leaf elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SELDALOR.Micro800.Motion
{
    /// <summary>
    /// Root of the mapped tree. With no XmlRoot attribute, XmlSerializer uses the class name, so
    /// the root element must be named MotionTDB. XmlSerializer needs the implicit public
    /// parameterless constructor, so any added constructor with parameters must sit beside a
    /// parameterless one. The [Serializable] attribute only matters to runtime binary
    /// serialization; XmlSerializer ignores it.
    /// </summary>
    [Serializable]
    public class MotionTDB
    {
        /// <summary>
        /// Read from and written to an attribute on the root element. A missing attribute leaves
        /// the property null, and a null value is left out on Serialize.
        /// </summary>
        [XmlAttribute("Target")]
        public String Target { get; set; }
        
        /// <summary>
        /// Held as a string, so any text is accepted and nothing parses or validates it.
        /// </summary>
        [XmlAttribute("InstanceID")]
        public String InstanceID { get; set; }

        /// <summary>
        /// SWVersion, FWOSVersion and McTDBVersion are carried as raw text; nothing in these
        /// classes compares or parses them.
        /// </summary>
        [XmlAttribute("SWVersion")]
        public String SWVersion { get; set; }

        [XmlAttribute("FWOSVersion")]
        public String FWOSVersion { get; set; }

        [XmlAttribute("McTDBVersion")]
        public String McTDBVersion { get; set; }

        //--- Detail items ---
        //---General---

        [XmlElement("CfgDataSize")]
        public CfgDataSize _CfgDataSize { get; set; }
        
        /// <summary>
        /// Each element property stays null when its element is absent from the XML, so code that
        /// reads a nested value, such as _McCfgVersion.Value, has to test the property for null
        /// first.
        /// </summary>
        [XmlElement("McCfgVersion")]
        public McCfgVersion _McCfgVersion { get; set; }

        /// <summary>
        /// Maps to a single McEngInterval element whose attributes fill the class's integer range
        /// and default.
        /// </summary>
        [XmlElement("McEngInterval")]
        public McEngInterval _McEngInterval { get; set; }

        /// <summary>
        /// This property is a container rather than a leaf; its nested elements each describe one
        /// signal's active level.
        /// </summary>
        [XmlElement("ActivationLevel")]
        public ActivationLevel _ActivationLevel { get; set; }
        /// <summary>
        /// Bound to the UserPositionUnit element, whose default and data type are both kept as
        /// strings.
        /// </summary>
        [XmlElement("UserPositionUnit")]
        public UserPositionUnit _UserPositionUnit { get; set; }
        //END General---

        //---Axis Parameter---
        [XmlElement("Direction")]
        public Direction _Direction { get; set; }

        /// <summary>
        /// This is the first of the axis settings. Each one maps to its own nested class, even
        /// where two classes have identical members, so every element name binds to exactly one
        /// type.
        /// </summary>
        [XmlElement("StepsPerRev")]
        public StepsPerRev _StepsPerRev { get; set; }

        /// <summary>
        /// Same shape as StepsPerRev but bound to the separate TravelPerRev element.
        /// </summary>
        [XmlElement("TravelPerRev")]
        public TravelPerRev _TravelPerRev { get; set; }

        /// <summary>
        /// The default here is a HardStop enum value rather than a number.
        /// </summary>
        [XmlElement("HardStopOnLimitSen")]
        public HardStopOnLimitSen _HardStopOnLimitSen { get; set; }

        /// <summary>
        /// The upper and lower software limits are each split into an On element and a Value
        /// element. The two are read independently, so a document can supply one without the other.
        /// </summary>
        [XmlElement("UpperSWLimOn")]
        public UpperSWLimOn _UpperSWLimOn { get; set; }

        /// <summary>
        /// Holds the numeric bounds and default for the upper limit. Nothing here links it to
        /// _UpperSWLimOn.
        /// </summary>
        [XmlElement("UpperSWLimValue")]
        public UpperSWLimValue _UpperSWLimValue { get; set; }

        [XmlElement("LowerSWLimOn")]
        public LowerSWLimOn _LowerSWLimOn { get; set; }

        /// <summary>
        /// Lower counterpart of _UpperSWLimValue, with the same double bounds and float default.
        /// </summary>
        [XmlElement("LowerSWLimValue")]
        public LowerSWLimValue _LowerSWLimValue { get; set; }

        [XmlElement("OffsetVelocity")]
        public OffsetVelocity _OffsetVelocity { get; set; }

        /// <summary>
        /// Velocity, acceleration, deceleration and jerk limits follow, each with double Min and
        /// Max and a float Def.
        /// </summary>
        [XmlElement("MaximumVelocity")]
        public MaximumVelocity _MaximumVelocity { get; set; }

        [XmlElement("MaximumAcceleration")]
        public MaximumAcceleration _MaximumAcceleration { get; set; }

        /// <summary>
        /// The element name is matched exactly as written in the attribute, "MaximumDecelaration".
        /// XML that spells it any other way leaves this property null.
        /// </summary>
        [XmlElement("MaximumDecelaration")]
        public MaximumDecelaration _MaximumDecelaration { get; set; }
        
        [XmlElement("MaximumJerk")]
        public MaximumJerk _MaximumJerk { get; set; }

        /// <summary>
        /// A container whose children hold the stop type and the values used with it.
        /// </summary>
        [XmlElement("EmergencyStop")]
        public EmergencyStop _EmergencyStop { get; set; }

        //--- Home part ---
        [XmlElement("HomeDirection")]
        public HomeDirection _HomeDirection { get; set; }

        /// <summary>
        /// The home settings repeat the numeric shape of the axis limits, but each uses its own
        /// nested class.
        /// </summary>
        [XmlElement("HomeVelocity")]
        public HomeVelocity _HomeVelocity { get; set; }

        [XmlElement("HomeCreepVelocity")]
        public HomeCreepVelocity _HomeCreepVelocity { get; set; }

        [XmlElement("HomeAcceleration")]
        public HomeAcceleration _HomeAcceleration { get; set; }

        /// <summary>
        /// Element name is "HomeDecelaration", matched exactly as written, just like
        /// MaximumDecelaration above.
        /// </summary>
        [XmlElement("HomeDecelaration")]
        public HomeDecelaration _HomeDecelaration { get; set; }

        [XmlElement("HomeJerk")]
        public HomeJerk _HomeJerk { get; set; }

        /// <summary>
        /// Last of the home values; same double-bounded, float-default shape as HomeJerk.
        /// </summary>
        [XmlElement("HomeOffset")]
        public HomeOffset _HomeOffset { get; set; }
        //--- Motion Control Digital Connector ---

        [XmlAttribute("RevisionException")]
        public String RevisionException { get; set; }

        //Pulse Train Outputs
        [XmlArray("PTOS")]
        [XmlArrayItem("PTO", typeof(PTO))]
        public List<PTO> PTOS { get; set; }

        /// <summary>
        /// Bound to a PTO element placed directly under the root, separate from the PTO items
        /// wrapped inside the PTOS array element. The serializer fills the single property and the
        /// list independently, so a document may supply either, both or neither. A missing PTOS
        /// wrapper leaves the list null.
        /// </summary>
        [XmlElement("PTO")]
        public PTO _PTO { get; set; }

        /// <summary>
        /// Holds only a word location and a text Value, so Value is never parsed. Integer
        /// attributes are parsed with invariant XmlConvert rules: WordOffset="12" reads as 12,
        /// while "12.0" or an empty value makes Deserialize throw.
        /// </summary>
        [Serializable]
        public class CfgDataSize
        {
            /// <summary>
            /// An absent int attribute stays 0. Because value-type attributes are always emitted,
            /// it is still written back as "0" on Serialize.
            /// </summary>
            [XmlAttribute("WordOffset")]
            public int WordOffset{get;set;}

            [XmlAttribute("WordLength")]
            public int WordLength{get;set;}

            [XmlAttribute("Value")]
            public String Value { get; set; }
        }

        /// <summary>
        /// Same layout as CfgDataSize: a word location plus a text Value.
        /// </summary>
        [Serializable]
        public class McCfgVersion
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Value")]
            public String Value { get; set; }
        }


        /// <summary>
        /// Integer range with a default. Min, Max and Def are all int here, whereas most numeric
        /// settings use double bounds and a float default.
        /// </summary>
        [Serializable]
        public class McEngInterval
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            /// <summary>
            /// No check ties Def to Min and Max: Min=1, Max=10, Def=20 deserializes unchanged.
            /// </summary>
            [XmlAttribute("Min")]
            public int Min { get; set; }

            [XmlAttribute("Max")]
            public int Max { get; set; }

            [XmlAttribute("Def")]
            public int Def { get; set; }
        }

        /// <summary>
        /// Groups eight signal classes with identical members: a word and bit location plus an
        /// ActiveLevel Def. Each signal is a separate type so that it binds to its own element
        /// name.
        /// </summary>
        [Serializable]
        public class ActivationLevel
        {
            /// <summary>
            /// A child element missing from the XML leaves only its own property null; the others
            /// still load.
            /// </summary>
            [XmlElement("ServoOn")]
            public ServoOn _ServoOn {get; set;}

            [XmlElement("LowerLimit")]
            public LowerLimit _LowerLimit { get; set; }

            [XmlElement("UpperLimit")]
            public UpperLimit _UpperLimit { get; set; }

            [XmlElement("HomeSen")]
            public HomeSen _HomeSen { get; set; }

            [XmlElement("HomeMark")]
            public HomeMark _HomeMark { get; set; }

            [XmlElement("TouchProb")]
            public TouchProb _TouchProb { get; set; }

            [XmlElement("ServoReady")]
            public ServoReady _ServoReady { get; set; }

            [XmlElement("InPosition")]
            public InPosition _InPosition { get; set; }

            /// <summary>
            /// The Def attribute text must match one of the XML names of the ActiveLevel enum, or
            /// Deserialize throws. An absent Def leaves the enum's zero value.
            /// </summary>
            [Serializable]
            public class ServoOn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                /// <summary>
                /// BitOffset and BitLength are stored as read, with no check against WordOffset or
                /// WordLength.
                /// </summary>
                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Same members as ServoOn; only the bound element name differs.
            /// </summary>
            [Serializable]
            public class LowerLimit
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Same members as LowerLimit, bound to the UpperLimit element.
            /// </summary>
            [Serializable]
            public class UpperLimit
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            [Serializable]
            public class HomeSen
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Same members as HomeSen; the ActiveLevel default follows the same enum-name parsing
            /// rule as ServoOn.
            /// </summary>
            [Serializable]
            public class HomeMark
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Element and class are named "TouchProb" here, while the PTO classes use "TouchPro".
            /// Each XML name has to match its own attribute exactly.
            /// </summary>
            [Serializable]
            public class TouchProb
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Same members as the other signal classes, bound to the ServoReady element.
            /// </summary>
            [Serializable]
            public class ServoReady
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }

            /// <summary>
            /// Last of the eight signal classes; it has the same members as ServoOn.
            /// </summary>
            [Serializable]
            public class InPosition
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public ActiveLevel Def { get; set; }
            }
        }

        /// <summary>
        /// Def and DataType are both strings here, so the unit default is neither parsed nor typed
        /// on read.
        /// </summary>
        [Serializable]
        public class UserPositionUnit
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Def")]
            public String Def { get; set; }

            /// <summary>
            /// DataType is plain text and does not change how any other attribute is parsed.
            /// </summary>
            [XmlAttribute("DataType")]
            public String DataType { get; set; }
        }

        /// <summary>
        /// Container for three direction settings with different Def types: a DirectionPolarity
        /// enum, a DirectionMode enum and a plain int delay.
        /// </summary>
        [Serializable]
        public class Direction
        {
            [XmlElement("Polarity")]
            public Polarity _Polarity { get; set; }

            [XmlElement("Mode")]
            public Mode _Mode { get; set; }

            [XmlElement("ChangeDelay")]
            public ChangeDelay _ChangeDelay { get; set; }

            [Serializable]
            public class Polarity
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                /// <summary>
                /// The enum default must use one of the XML names of DirectionPolarity; any other
                /// text makes Deserialize throw.
                /// </summary>
                [XmlAttribute("Def")]
                public DirectionPolarity Def { get; set; }
            }

            /// <summary>
            /// Min and Max are int bounds while Def is a DirectionMode enum. Nothing in this class
            /// converts the enum to a number or checks it against the range.
            /// </summary>
            [Serializable]
            public class Mode
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Min")]
                public int Min { get; set; }

                [XmlAttribute("Max")]
                public int Max { get; set; }

                [XmlAttribute("Def")]
                public DirectionMode Def { get; set; }
            }

            /// <summary>
            /// The only Direction child whose Def is an int, so its default must be numeric text
            /// rather than an enum name.
            /// </summary>
            [Serializable]
            public class ChangeDelay
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Min")]
                public int Min { get; set; }

                [XmlAttribute("Max")]
                public int Max { get; set; }

                [XmlAttribute("Def")]
                public int Def { get; set; }
            }
        }

        /// <summary>
        /// Min and Max are double, but Def is float, so a default is held at single precision. For
        /// example, Def="16777217" reads back as 16777216, because a float stores every integer
        /// exactly only up to 2^24.
        /// </summary>
        [Serializable]
        public class StepsPerRev
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            /// <summary>
            /// DataType is read as plain text and does not change how Min, Max or Def are parsed;
            /// those C# types are fixed.
            /// </summary>
            [XmlAttribute("DataType")]
            public string DataType{ get; set; }

        }

        /// <summary>
        /// Same members as StepsPerRev, bound to the TravelPerRev element, and subject to the same
        /// float precision on Def.
        /// </summary>
        [Serializable]
        public class TravelPerRev
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// A bit-field setting with a HardStop enum default. It has no Min or Max, so only the
        /// enum's names limit what the XML may hold.
        /// </summary>
        [Serializable]
        public class HardStopOnLimitSen
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }
            
            [XmlAttribute("BitOffset")]
            public int BitOffset { get; set; }

            [XmlAttribute("BitLength")]
            public int BitLength { get; set; }
            
            [XmlAttribute("Def")]
            public HardStop Def { get; set; }
        }

        /// <summary>
        /// Switch for the upper software limit. Its default is a SoftwareLimitUse enum value,
        /// parsed by name like the other enum defaults.
        /// </summary>
        [Serializable]
        public class UpperSWLimOn
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("BitOffset")]
            public int BitOffset { get; set; }

            [XmlAttribute("BitLength")]
            public int BitLength { get; set; }

            [XmlAttribute("Def")]
            public SoftwareLimitUse Def { get; set; }
        }

        /// <summary>
        /// Numeric value for the upper limit, read on its own; nothing here consults
        /// UpperSWLimOn.Def before or after loading it.
        /// </summary>
        [Serializable]
        public class UpperSWLimValue
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Mirror of UpperSWLimOn for the lower limit, with the same SoftwareLimitUse default.
        /// </summary>
        [Serializable]
        public class LowerSWLimOn
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("BitOffset")]
            public int BitOffset { get; set; }

            [XmlAttribute("BitLength")]
            public int BitLength { get; set; }

            [XmlAttribute("Def")]
            public SoftwareLimitUse Def { get; set; }
        }

        /// <summary>
        /// Mirror of UpperSWLimValue, with double bounds and a float default.
        /// </summary>
        [Serializable]
        public class LowerSWLimValue
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }
            
            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Numeric setting with double bounds and a float default, bound to the root-level
        /// OffsetVelocity element.
        /// </summary>
        [Serializable]
        public class OffsetVelocity
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same shape as OffsetVelocity; a Def above Max is kept as read, because no range check
        /// exists in this class.
        /// </summary>
        [Serializable]
        public class MaximumVelocity
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same shape as MaximumVelocity, bound to MaximumAcceleration.
        /// </summary>
        [Serializable]
        public class MaximumAcceleration
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// The class name keeps the element's spelling, MaximumDecelaration.
        /// </summary>
        [Serializable]
        public class MaximumDecelaration
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same numeric shape as the other limits, bound to MaximumJerk.
        /// </summary>
        [Serializable]
        public class MaximumJerk
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Its children repeat the shapes of root-level settings but are distinct nested classes. A
        /// change to, say, MaximumJerk does not carry over to EmergencyStop.Jerk.
        /// </summary>
        [Serializable]
        public class EmergencyStop
        {
            [XmlElement("StopType")]
            public StopType _StopType { get; set; }

            [XmlElement("EOffsetVelocity")]
            public EOffsetVelocity _EOffsetVelocity { get; set; }

            [XmlElement("Decelaration")]
            public Decelaration _Decelaration { get; set; }

            [XmlElement("Jerk")]
            public Jerk _Jerk { get; set; }

            /// <summary>
            /// Bit-field with an EmergencyStopType enum default; there is no numeric range.
            /// </summary>
            [Serializable]
            public class StopType
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public EmergencyStopType Def { get; set; }
            }

            /// <summary>
            /// Bound to "EOffsetVelocity", a different name from the root's "OffsetVelocity", so
            /// the two elements never bind to each other's property.
            /// </summary>
            [Serializable]
            public class EOffsetVelocity
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("Min")]
                public Double Min { get; set; }

                [XmlAttribute("Max")]
                public Double Max { get; set; }

                [XmlAttribute("Def")]
                public float Def { get; set; }

                [XmlAttribute("DataType")]
                public string DataType { get; set; }
            }

            /// <summary>
            /// Element name "Decelaration" is matched exactly as written, like the other
            /// deceleration elements.
            /// </summary>
            [Serializable]
            public class Decelaration
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("Min")]
                public Double Min { get; set; }

                [XmlAttribute("Max")]
                public Double Max { get; set; }

                [XmlAttribute("Def")]
                public float Def { get; set; }

                [XmlAttribute("DataType")]
                public string DataType { get; set; }
            }

            /// <summary>
            /// Jerk value used under EmergencyStop, separate from MaximumJerk and HomeJerk.
            /// </summary>
            [Serializable]
            public class Jerk
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("Min")]
                public Double Min { get; set; }

                [XmlAttribute("Max")]
                public Double Max { get; set; }

                [XmlAttribute("Def")]
                public float Def { get; set; }

                [XmlAttribute("DataType")]
                public string DataType { get; set; }
            }
        }

        /// <summary>
        /// Bit-field whose default is a HomeDirectionMode enum value, parsed by name like the other
        /// enum defaults.
        /// </summary>
        [Serializable]
        public class HomeDirection
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("BitOffset")]
            public int BitOffset { get; set; }

            [XmlAttribute("BitLength")]
            public int BitLength { get; set; }

            [XmlAttribute("Def")]
            public HomeDirectionMode Def { get; set; }
        }

        /// <summary>
        /// First numeric home setting, with double bounds and a float default that loses precision
        /// above 2^24, as in StepsPerRev.
        /// </summary>
        [Serializable]
        public class HomeVelocity
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same shape as HomeVelocity, bound to HomeCreepVelocity; no relation between the two
        /// values is checked here.
        /// </summary>
        [Serializable]
        public class HomeCreepVelocity
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same shape as HomeVelocity, bound to HomeAcceleration.
        /// </summary>
        [Serializable]
        public class HomeAcceleration
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        [Serializable]
        public class HomeDecelaration
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same shape as the other home values, bound to HomeJerk.
        /// </summary>
        [Serializable]
        public class HomeJerk
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// Same numeric shape; a negative Min is accepted, because double bounds parse signs.
        /// </summary>
        [Serializable]
        public class HomeOffset
        {
            [XmlAttribute("WordOffset")]
            public int WordOffset { get; set; }

            [XmlAttribute("WordLength")]
            public int WordLength { get; set; }

            [XmlAttribute("Min")]
            public Double Min { get; set; }

            [XmlAttribute("Max")]
            public Double Max { get; set; }

            [XmlAttribute("Def")]
            public float Def { get; set; }

            [XmlAttribute("DataType")]
            public string DataType { get; set; }
        }

        /// <summary>
        /// One pulse-train output. It is used both for items of the root PTOS list and for the
        /// single root PTO element. Its members pair an enable element (…En, with a word and bit
        /// location and a UseSelection Def) with a port element (…Port).
        /// </summary>
        [Serializable]
        public class PTO
        {
            /// <summary>
            /// ID is plain text, and nothing here enforces that it is unique: two PTOS items with
            /// the same ID both deserialize.
            /// </summary>
            [XmlAttribute("ID")]
            public String ID { get; set; }

            /// <summary>
            /// The port and direction-port elements come first, followed by an enable/port pair for
            /// each of the eight signals.
            /// </summary>
            [XmlElement("PTOPort")]
            public PTOPort _PTOPort { get; set; }

            [XmlElement("PTODirPort")]
            public PTODirPort _PTODirPort { get; set; }

            [XmlElement("ServoOnEn")]
            public ServoOnEn _ServoOnEn { get; set; }

            [XmlElement("ServoOnPort")]
            public ServoOnPort _ServoOnPort { get; set; }

            [XmlElement("LowerLimEn")]
            public LowerLimEn _LowerLimEn { get; set; }

            [XmlElement("LowerLimPort")]
            public LowerLimPort _LowerLimPort { get; set; }

            [XmlElement("UpperLimEn")]
            public UpperLimEn _UpperLimEn { get; set; }

            [XmlElement("UpperLimPort")]
            public UpperLimPort _UpperLimPort { get; set; }

            [XmlElement("HomeSenEn")]
            public HomeSenEn _HomeSenEn { get; set; }

            [XmlElement("HomeSenPort")]
            public HomeSenPort _HomeSenPort { get; set; }

            [XmlElement("HomeMarkEn")]
            public HomeMarkEn _HomeMarkEn { get; set; }

            [XmlElement("HomeMarkPort")]
            public HomeMarkPort _HomeMarkPort { get; set; }

            [XmlElement("TouchProEn")]
            public TouchProEn _TouchProEn { get; set; }

            [XmlElement("TouchProPort")]
            public TouchProPort _TouchProPort { get; set; }

            [XmlElement("ServoReadyEn")]
            public ServoReadyEn _ServoReadyEn { get; set; }

            [XmlElement("ServoReadyPort")]
            public ServoReadyPort _ServoReadyPort { get; set; }

            [XmlElement("InPosEn")]
            public InPosEn _InPosEn { get; set; }

            [XmlElement("InPosPort")]
            public InPosPort _InPosPort { get; set; }

            /// <summary>
            /// Holds only Readonly, a text Def and IOType, with no word or bit location.
            /// LowerLimPort, UpperLimPort, HomeSenPort and TouchProPort share this shape.
            /// </summary>
            [Serializable]
            public class PTOPort
            {
                /// <summary>
                /// Parsed with XmlConvert boolean rules: "true", "false", "1" and "0" are accepted,
                /// while "True" makes Deserialize throw. An absent attribute means false.
                /// </summary>
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Same members as PTOPort, bound to PTODirPort.
            /// </summary>
            [Serializable]
            public class PTODirPort
            {
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable switch with a UseSelection enum default. All eight …En classes in PTO use
            /// this same layout.
            /// </summary>
            [Serializable]
            public class ServoOnEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Unlike PTOPort, this port also carries a word and bit location and an int Def, so
            /// its default must be numeric text. HomeMarkPort, ServoReadyPort and InPosPort share
            /// this shape.
            /// </summary>
            [Serializable]
            public class ServoOnPort
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public int Def { get; set; }
                
                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable switch for the lower limit, parsed the same way as ServoOnEn.
            /// </summary>
            [Serializable]
            public class LowerLimEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Text-default port like PTOPort; its Def is kept as a string and is never converted.
            /// </summary>
            [Serializable]
            public class LowerLimPort
            {
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable switch for the upper limit, with the same layout as LowerLimEn.
            /// </summary>
            [Serializable]
            public class UpperLimEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Text-default port, with the same members as LowerLimPort.
            /// </summary>
            [Serializable]
            public class UpperLimPort
            {
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable switch for the home sensor input, with a UseSelection default.
            /// </summary>
            [Serializable]
            public class HomeSenEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Text-default port like PTOPort.
            /// </summary>
            [Serializable]
            public class HomeSenPort
            {
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            [Serializable]
            public class HomeMarkEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Numeric-default port like ServoOnPort: an empty or non-integer Def makes Deserialize
            /// throw.
            /// </summary>
            [Serializable]
            public class HomeMarkPort
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public int Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable element named "TouchProEn", matched exactly as written.
            /// </summary>
            [Serializable]
            public class TouchProEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Text-default port bound to "TouchProPort".
            /// </summary>
            [Serializable]
            public class TouchProPort
            {
                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public String Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            [Serializable]
            public class ServoReadyEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Numeric-default port with the same layout as ServoOnPort.
            /// </summary>
            [Serializable]
            public class ServoReadyPort
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public int Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }

            /// <summary>
            /// Enable switch with the same layout as the other …En classes.
            /// </summary>
            [Serializable]
            public class InPosEn
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Def")]
                public UseSelection Def { get; set; }
            }

            /// <summary>
            /// Last numeric-default port; an absent Def stays 0 and is written back as "0".
            /// </summary>
            [Serializable]
            public class InPosPort
            {
                [XmlAttribute("WordOffset")]
                public int WordOffset { get; set; }

                [XmlAttribute("WordLength")]
                public int WordLength { get; set; }

                [XmlAttribute("BitOffset")]
                public int BitOffset { get; set; }

                [XmlAttribute("BitLength")]
                public int BitLength { get; set; }

                [XmlAttribute("Readonly")]
                public Boolean Readonly { get; set; }

                [XmlAttribute("Def")]
                public int Def { get; set; }

                [XmlAttribute("IOType")]
                public String IOType { get; set; }
            }
        }
    }
}
