using System;

namespace LORLEVEX.Model.StdDrive.CommIo
{
    /// <summary>
    /// Defines the io parameter set type.
    /// </summary>
    [Flags]
    public enum IoParameterSetType
    {
        /// <summary>None</summary>
        None = 0,

        /// <summary>Controller</summary>
        Controller = (1 << 0),
    }
}
