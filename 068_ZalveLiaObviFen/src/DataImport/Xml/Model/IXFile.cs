/*
 * Exposes a file's settable name, read-only path and a settable flag for whether it is being
 * imported.
 */
namespace ZalveLia.ObviFen.DataImport.Xml.Model
{
    public interface IXFile
    {
        string Name { get; set; }
        string FilePath { get; }
        bool IsImporting { get; set; }
    }
}
