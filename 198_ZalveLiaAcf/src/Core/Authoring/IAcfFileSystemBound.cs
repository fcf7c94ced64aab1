/*
 * Returns an element's file system location for a given binding kind as a FileSystemInfo, which
 * callers can test for FileInfo or DirectoryInfo.
 */
using System.IO;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfFileSystemBound : IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind);
    }
}
