/*
 * Pairs a port number with a preload value and formats them as text.
 */
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class ManualReferenceInformation
    {
        public ManualReferenceInformation(byte port, uint preload)
        {
            Port = port;
            Preload = preload;
        }

        public byte Port { get; private set; }
        public uint Preload { get; private set; }

        #region Object Serialization

        public override String ToString()
        {
            // Port as two hex digits and preload as eight, joined by a comma; port 10 with preload
            // 255 gives 0A,000000FF.
            return Port.ToString("X2", CultureInfo.InvariantCulture) + "," + Preload.ToString("X8", CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
