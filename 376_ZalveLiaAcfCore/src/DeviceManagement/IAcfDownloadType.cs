using System;
using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A kind of download that a device offers.
    /// </summary>
    public interface IAcfDownloadType : IAcfSymbolicElement
    {
        int Type { get; }
    }
}
