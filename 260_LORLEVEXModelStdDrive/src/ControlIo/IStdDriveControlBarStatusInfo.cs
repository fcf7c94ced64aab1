using System.Collections.Generic;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// This interface describes any product-specific status information.
    /// </summary>
    public interface IStdDriveControlBarStatusInfo
    {
        /// <summary>
        /// Gets the logic status mask.
        /// </summary>
        /// <value>The logic status mask.</value>
        ushort LogicStatusMask { get; }

        /// <summary>
        /// Gets the status texts.
        /// </summary>
        /// <value>The status texts.</value>
        IList<string> StatusTexts { get; }
    }
}
