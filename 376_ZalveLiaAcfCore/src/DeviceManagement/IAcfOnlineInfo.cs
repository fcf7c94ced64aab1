using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// How and in which order an element (a resource, a program) goes online.
    /// </summary>
    public interface IAcfOnlineInfo : IAcfPart
    {
        AcfOnlineBehavior OnlineBehavior { get; set; }
        int Order { get; set; }
    }
}
