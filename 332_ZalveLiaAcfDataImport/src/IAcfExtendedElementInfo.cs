/*
 * Declares the contract for the external files attached to one element: listing, adding by name or
 * from bytes, removing, opening as streams and saving them, with links back to the owning project
 * info and the element itself.
 */
using System.Collections.ObjectModel;
using System.IO;

namespace ZalveLia.Acf.DataImport
{
    public interface IAcfExtendedElementInfo
    {
        ObservableCollection<IAcfExtendedFileInfo> Files { get; }
        IAcfExtendedProjectInfo ProjectInfo { get; }
        IAcfExtendedFileInfo AddFile(string fileName, bool createNewFile);
        IAcfExtendedFileInfo AddFile(string fileName, byte[] content);
        void RemoveFile(string fileName);
        Stream OpenRead(string fileName);
        Stream GetStream(string fileName);
        IAcfExtendedFileInfo GetFileInfo(string fileInfo);
        string GetFullPath(string fileName);
        bool Contains(string fileName);
        IAcfElement AcfElement { get; set; }
        bool UsedElseWhere(string path);
        bool IsRemoved { get; set; }
        void SaveContent();
        string Key { get; }
    }
}
