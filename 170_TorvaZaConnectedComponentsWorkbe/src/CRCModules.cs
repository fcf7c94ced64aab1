using System;
using NORSAREX.Utilities;
using SELDALOR.CCWShellUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// The checks that close a datalog or recipe download file: the CRC of the compiled controller
    /// resource the file belongs to, and a CRC-16 of the file's own bytes.
    /// </summary>
    public class CRCModules : ICRCModules
    {
        public ushort GLRunningCrcGenerate(byte[] data, ushort crcDataLength)
        {
            byte[] covered = new byte[Math.Min(crcDataLength, data.Length)];
            Array.Copy(data, covered, covered.Length);
            return Crc16Calculator.Calculate(covered);
        }

        /// <summary>
        /// The CRC of the controller's last compiled image; 0 while the project has none.
        /// </summary>
        public uint GetResourceCRC(string ControllerType)
        {
            var image = Micro800Utility.GetCompiledImageInfo();
            return image != null ? image.Crc : 0;
        }

        public void Dispose()
        {
        }
    }
}
