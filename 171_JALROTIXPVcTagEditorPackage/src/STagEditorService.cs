using System.Runtime.InteropServices;

namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// Service type under which the tag editor package offers ITagEditorService in the shell.
    /// </summary>
    [Guid("AE59FFCE-D623-4B42-AF53-C8957A939AE2")]
    public interface STagEditorService
    {
    }
}
