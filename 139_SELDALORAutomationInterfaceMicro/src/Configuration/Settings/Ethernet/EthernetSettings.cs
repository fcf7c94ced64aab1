/*
 * Holds the Ethernet port settings, with enums for the duplex mode and the link speed.
 */
using System;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    public enum DuplexMode
    { Half, Full }

    /// <summary>
    /// Each speed value equals its number, so Speed_100 casts to 100 and Speed_0 is zero.
    /// </summary>
    public enum InterfaceSpeed
    { Speed_0 = 0, Speed_10 = 10, Speed_100 = 100 }

    public interface IEthernetSettings
    {
        bool EnablePort { get; set; }

        bool AutoNegotiateSpeedAndMode { get; set; }

        InterfaceSpeed Speed { get; set; }

        DuplexMode DuplexMode { get; set; }
    }   // IEthernetSettings
}
