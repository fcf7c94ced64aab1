using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.TagManager
{
    /// <summary>
    /// A tag read from or written to a controller. The bridge reads and writes the properties
    /// under their runtime names; Id is the runtime's device id, filled in after a read.
    /// </summary>
    public class ExternalTag
    {
        public int Id { get; set; }

        [RuntimeProperty(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        [RuntimeProperty(Name = "Description")]
        public string Description { get; set; } = string.Empty;

        [RuntimeProperty(Name = "Controller")]
        public string Controller { get; set; } = string.Empty;

        [RuntimeProperty(Name = "Address")]
        public string Address { get; set; } = string.Empty;

        /// <summary>The runtime data type code (the tag editor's DataTypes map it).</summary>
        [RuntimeProperty(Name = "DataType")]
        public int DataType { get; set; }

        /// <summary>0 read, 1 write, 2 read/write, as the tag editor's access codes.</summary>
        [RuntimeProperty(Name = "AccessType")]
        public int AccessType { get; set; }

        [RuntimeProperty(Name = "UpdateRate")]
        public int UpdateRate { get; set; }

        [RuntimeProperty(Name = "Scaling")]
        public bool Scaling { get; set; }

        [RuntimeProperty(Name = "MinValue")]
        public double? MinValue { get; set; }

        [RuntimeProperty(Name = "MaxValue")]
        public double? MaxValue { get; set; }

        [RuntimeProperty(Name = "LowRawVal")]
        public float? RawMin { get; set; }

        [RuntimeProperty(Name = "HighRawVal")]
        public float? RawMax { get; set; }

        [RuntimeProperty(Name = "LowEU")]
        public float? ScaledMin { get; set; }

        [RuntimeProperty(Name = "HighEU")]
        public float? ScaledMax { get; set; }
    }
}
