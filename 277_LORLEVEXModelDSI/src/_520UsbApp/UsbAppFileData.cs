using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class that houses the drive and possibly peripheral data
    /// </summary>
    public class UsbAppFileData
    {
        /// <summary>
        /// Port that the peripheral occupies on the node. The writer and the import both place the
        /// peripheral here.
        /// </summary>
        public const byte PeripheralPort = 2;

        /// <summary>
        /// The drive data for the connected module
        /// </summary>
        public UsbAppFileModule Drive
        {
            get;
            set;
        }

        /// <summary>
        /// The optional peripheral data for the connected module
        /// </summary>
        public UsbAppFileModule Peripheral
        {
            get;
            set;
        }
    }
}
