using System;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// The common statuses value of a DPI device
    /// </summary>
    [CLSCompliant(false), SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
    public interface IDpiCommonStatus
		: IChangingData<DpiCommonStatuses>, ITrendData
    {
        /// <summary>
        /// the interface to the data that defines this bit
        /// </summary>
        IDpiControlIoClass Manager { get; }
    }
}
