/*
 * Holds the inputs and the result of a safety-distance calculation as public properties, so
 * XmlSerializer can write and read it.
 */
using System.Xml.Serialization;

namespace NORSAREX.Device.Interfaces
{
	public class SafetyDistanceInfo
    {
        /// <summary>
        /// 63.0 / 1000 evaluates to 0.063; const fields are static, which XmlSerializer never
        /// writes, so XmlIgnore has no effect here.
        /// </summary>
        [XmlIgnore]
        public const double HandSpeedConstant = 63.0 / 1000;

        [XmlIgnore]
        public const int DefaultDistanceFromTxToRx = 3000;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, and this one leaves every value
        /// at its default.
        /// </summary>
        public SafetyDistanceInfo()
        {
        }

        public int Resolution
        {
            get;
            set;
        }

        public int FormulaType
        {
            get;
            set;
        }

        /// <summary>
        /// The time values and SafetyDistance are nullable, so they can be left unset, while the
        /// other numbers always hold a value, 0 by default.
        /// </summary>
        public double? SafetyResponseTime
        {
            get;
            set;
        }

        public double? AdditionalStopTime
        {
            get;
            set;
        }

        public double? MachineStopTime
        {
            get;
            set;
        }

        public double? LcResponseTime
        {
            get;
            set;
        }

        public double HandSpeed
        {
            get;
            set;
        }

        public bool IndustrialApplication
        {
            get;
            set;
        }

        public int DistanceTransmitterRecevier
        {
            get;
            set;
        }

        public double? SafetyDistance
        {
            get;
            set;
        }

        public string EuroFormula
        {
            get;
            set;
        }
    }
}
