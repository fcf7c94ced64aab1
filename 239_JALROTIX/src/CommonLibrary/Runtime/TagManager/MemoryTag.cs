using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.TagManager
{
    /// <summary>
    /// A tag held in the terminal's memory, optionally retentive, with an initial value.
    /// </summary>
    public class MemoryTag
    {
        public int Id { get; set; }

        [RuntimeProperty(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        [RuntimeProperty(Name = "Description")]
        public string Description { get; set; } = string.Empty;

        [RuntimeProperty(Name = "DataType")]
        public int DataType { get; set; }

        [RuntimeProperty(Name = "Retentive")]
        public bool Retentive { get; set; }

        [RuntimeProperty(Name = "InitialValue")]
        public object InitialValue { get; set; }
    }
}
