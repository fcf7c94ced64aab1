using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.TagManager
{
    /// <summary>
    /// What every tag of the runtime has, whatever its kind: its id and its name, under the
    /// runtime name that the tag collections share.
    /// </summary>
    public class Tag
    {
        public int Id { get; set; }

        [RuntimeProperty(Name = "Name")]
        public string Name { get; set; } = string.Empty;
    }
}
