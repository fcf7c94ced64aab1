using System;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Defines a message instance for a change EventArgs.
    /// </summary>
    public interface IBoolEventArgs
    {
        /// <summary>
        /// Gets the data which was changed.
        /// </summary>
        bool Data { get; }
    }
}
