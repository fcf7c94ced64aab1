using System;

namespace ZalveLia.ObviFen.Internal.Control
{
    /// <summary>
    /// Identifies one compiled image of a resource: the image built on this machine, the one
    /// running on the controller or the one stored there. Two images match when their CRC, date
    /// and version are equal (020's AcfUtil.IsImageInfoMatch); a CRC of 0 is not yet known, as
    /// for the running and compilation CRCs of the online session.
    /// </summary>
    public interface IIsa5ResourceImageInfo
    {
        uint Crc { get; }

        DateTime Date { get; }

        uint Version { get; }
    }
}
