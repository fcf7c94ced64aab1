using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.TagManager
{
    /// <summary>
    /// A global connection: a fixed terminal function (its Caption) tied to a tag read and, where
    /// it writes back, a tag written.
    /// </summary>
    public class GlobalConnection
    {
        public int Id { get; set; }

        [RuntimeProperty(Name = "Caption")]
        public string Caption { get; set; } = string.Empty;

        [RuntimeProperty(Name = "ReadTagName")]
        public string ReadTagName { get; set; } = string.Empty;

        [RuntimeProperty(Name = "WriteTagName")]
        public string WriteTagName { get; set; } = string.Empty;

        [RuntimeProperty(Name = "AccessType")]
        public int AccessType { get; set; }
    }
}
