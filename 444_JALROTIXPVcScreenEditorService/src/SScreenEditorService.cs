namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// Service type under which the screen editor package offers IScreenEditorService in the shell.
    /// </summary>
    public interface SScreenEditorService
    {
    }
}
