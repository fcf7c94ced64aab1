using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.TagManager
{
    /// <summary>
    /// A tag the terminal itself provides (date, time, settings); listed, not created.
    /// </summary>
    public class SystemTag
    {
        public int Id { get; set; }

        [RuntimeProperty(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        [RuntimeProperty(Name = "DataType")]
        public int DataType { get; set; }

        [RuntimeProperty(Name = "AccessType")]
        public int AccessType { get; set; }
    }
}
