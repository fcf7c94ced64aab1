using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// How an element (a library, a resource, a program) goes online.
    /// </summary>
    public interface IAcfOnlineInfo : IAcfPart
    {
        AcfOnlineBehavior OnlineBehavior { get; set; }
    }
}
