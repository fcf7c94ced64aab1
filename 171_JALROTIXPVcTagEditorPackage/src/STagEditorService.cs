namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// Service type under which the tag editor package offers ITagEditorService in the shell.
    /// </summary>
    public interface STagEditorService
    {
    }
}
