namespace ZalveLia.Acf
{
    /// <summary>
    /// Service type under which the shell offers its IAcfDocumentManager.
    /// </summary>
    public interface IAcfMainDocumentManager
    {
    }
}
