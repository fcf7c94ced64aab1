namespace ZalveLia.Acf.DataImport.FilePersistence
{
    /// <summary>
    /// The file-system port that persists the project's own files. Saving through it is the save
    /// itself, so no source-control check on the index file is asked for.
    /// </summary>
    public abstract class AcfFilePersistencePort : AcfFileSystemPort
    {
        protected AcfFilePersistencePort(System.IServiceProvider provider)
            : base(provider)
        {
        }
    }
}
