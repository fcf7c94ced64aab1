using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Service type under which the shell offers the IAcfFileWatcher.
    /// </summary>
    [Guid("2d6e9b1a-5c47-4f08-8a3b-71e0c4d2f965")]
    public interface SAcfFileWatcher
    {
    }
}
