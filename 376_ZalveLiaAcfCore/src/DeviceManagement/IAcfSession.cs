using System;
using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A session opened on a device: download, upload, monitoring or debugging.
    /// </summary>
    public interface IAcfSession : IAcfPart, IServiceProvider
    {

    }
}
