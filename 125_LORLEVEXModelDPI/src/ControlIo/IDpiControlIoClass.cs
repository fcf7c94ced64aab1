using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;

namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// A DPI Control IO Class containing the DPI protocol and peripheral ports
    /// </summary>
    [Guid("C452D62C-AC47-4493-BAE2-FD4AF9EB1E8E"), ComVisible(true), CLSCompliant(false)]
    public interface IDpiControlIoClass
        : IStdDriveControlIoClass, IDpiModuleData
    {
        /// <summary>
        /// Common Statuses for the DPI, such as controlavailable
        /// </summary>
        IDpiCommonStatus DpiCommonStatus { get; }
        /// <summary>
        /// The reference and feedback value of the device.
        /// </summary>
        IDpiReferenceFeedbackValue ReferenceFeedback { get; }
        /// <summary>
        /// A class containing the peripheral ports on the device.
        /// </summary>
        IDpiPeripheralPortsClass PeripheralPorts { get; }        
    }
}
