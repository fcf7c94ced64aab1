using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Specifies the kind of file system binding.
    /// </summary>
    public enum AcfFileSystemBindingKind
    {
        /// <summary>
        /// Active is 0, so an uninitialized field reads as Active.
        /// </summary>
        Active,
        Proposed,
        AcfElement,
        // The path of the element as the solution shows it (210 makes links relative to the project
        // from it); no file gives its value, so the next free one is taken.
        LogicalFileSystem
    }
}
