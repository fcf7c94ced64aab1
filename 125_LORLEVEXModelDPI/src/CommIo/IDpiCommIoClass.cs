using LORLEVEX.Model.StdDrive.CommIo;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// The communication I/O (datalinks) of a DPI device.
    /// </summary>
    public interface IDpiCommIoClass : IDpiModuleData, IStdDriveCommIoClass, IDpiCommunicationClass
    {
    }
}
