// Stands in for the logic engine's information on a compiled image (IIsa5ResourceImageInfo): its
// CRC, version and date.
using System;
using ZalveLia.ObviFen.Internal.Control;

namespace LogicEngineStandIn
{
    /// <summary>A logic image's CRC, version and date.</summary>
    public sealed class ImageInfo : IIsa5ResourceImageInfo
    {
        public ImageInfo(uint crc, uint version, DateTime date)
        {
            Crc = crc;
            Version = version;
            Date = date;
        }

        public uint Crc { get; private set; }

        public DateTime Date { get; private set; }

        public uint Version { get; private set; }
    }
}
