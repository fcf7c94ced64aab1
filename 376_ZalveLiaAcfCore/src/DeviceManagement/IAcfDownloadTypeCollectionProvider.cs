using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A part that lists the kinds of download a device offers.
    /// </summary>
    public interface IAcfDownloadTypeCollectionProvider : IAcfPart
    {
        IAcfCollection<IAcfDownloadType> DownloadTypes { get; }
    }
}
