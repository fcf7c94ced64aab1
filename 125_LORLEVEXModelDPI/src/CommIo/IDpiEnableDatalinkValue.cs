using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// a datalink value for dpis
    /// </summary>
    [CLSCompliant(false)]
    public interface IDpiEnableDatalinkValue
        : IStdDriveDatalinkValue
    {
        /// <summary>
        /// validates the value is allowed to be a datalink for this parameter
        /// </summary>
        ValidateResponse<UInt32> Validate(UInt32 value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks);
    }
}
