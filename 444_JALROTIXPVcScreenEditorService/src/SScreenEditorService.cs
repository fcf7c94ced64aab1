using System.Runtime.InteropServices;

namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// Service type under which the screen editor package offers IScreenEditorService in the shell.
    /// </summary>
    [Guid("D639E4E9-0B20-416C-B46B-A520F4A2A958")]
    public interface SScreenEditorService
    {
    }
}
