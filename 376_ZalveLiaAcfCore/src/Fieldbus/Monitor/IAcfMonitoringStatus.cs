using ZalveLia.Acf;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// Tells whether monitoring is active.
    /// </summary>
    public interface IAcfMonitoringStatus : IAcfServiceProviderElement
    {
        bool IsActive { get; set; }
    }
}
