/*
 * Holds trend settings read from configuration: the trigger, the timing values and the parameters
 * to record.
 */
namespace HighSpeedTrendWizard.Config
{
    using System.Collections.Generic;

    internal class XmlConfig
    {
        /// <summary>
        /// Get-only and starts empty; callers add entries.
        /// </summary>
        public List<InputParameter> InputParameters { get; } = new List<InputParameter>();

        public int FamilyCode { get; set; }

        public int ConfigCode { get; set; }

        public ushort ActiveMode { get; set; }

        public uint PreTrigger { get; set; }

        public uint TicksPerSample { get; set; }

        public int ComparisonA { get; set; }

        public int ComparisonB { get; set; }

        public int ComparisonValue { get; set; }

        public byte Condition { get; set; }

        public bool PersistentTrigger { get; set; }
    }

    internal struct InputParameter
    {
        public int ParameterId;
        /// <summary>
        /// Set to 1 when the parameter is a bit and 0 otherwise, by the constructor below.
        /// </summary>
        public byte SelectorType;

        public InputParameter(int parameterId, bool isBit)
        {
            this.ParameterId = parameterId;
            this.SelectorType = isBit ? (byte)1 : (byte)0;
        }
    }
}
