namespace ZalveLia.Acf.Internal.Core.Shell
{
    /// <summary>
    /// Service type under which the shell offers its IAcfMessageBox.
    /// </summary>
    public interface SAcfMessageBox
    {
    }
}
