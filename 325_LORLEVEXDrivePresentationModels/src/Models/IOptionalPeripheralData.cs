/*
 * Adds an optional port and an in-device flag to peripheral data.
 */
using LORLEVEX.Model.StdDrive.ControlIo;

namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IOptionalPeripheralData : IPeripheralData
    {
        IOptionalPort OptionalPort { get; }

        bool IsInDevice { get; }
    }
}
