using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Access to the compressed data of a file.
    /// </summary>
    public interface IDpiFileCompressedData : IChangingData<ReadOnlyStream>
    {
        /// <summary>
        /// Object that this data item is scoped within.
        /// </summary>
        IDpiFileItem Owner { get; }
    }
}
