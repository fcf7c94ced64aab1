using System.IO;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Reference to a file or a directory on the file system
    /// </summary>
    public interface IAcfFileSystemDependency : IAcfDependency, IAcfServiceProviderElement, System.IServiceProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        /// <summary>
        /// A FileSystemInfo, which may be a FileInfo or a DirectoryInfo.
        /// </summary>
        FileSystemInfo SourceFileSystem { get; }
    }

}
