using System.IO;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Represents file feature argument.
    /// </summary>
    public interface IAcfFileInfoFeatureArgs : IAcfFeatureArgs
    {
        /// <summary>
        /// Gets file info related to the feature.
        /// </summary>
        FileInfo FileInfo { get; }
    }
}
