using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Access to a write command.
    /// </summary>
    public interface IDpiWriteCommand : IWritableData<FileWriteCommand>, IChangingData<FileWriteCommand>
    {
        /// <summary>
        /// Object that this data item is scoped within.
        /// </summary>
        IDpiFileItem Owner { get; }
    }
}
