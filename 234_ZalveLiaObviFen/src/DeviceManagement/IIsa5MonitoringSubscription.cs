namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Monitor;

    /// <summary>
    /// Defines the Isa5MonitoringSubscription interface.
    /// The Isa5MonitoringSubscription class represents in the ZalveLia V5 model the Online communication service provider with Monitoring capability.
    /// <para></para>
    /// The Online service provider supports the opening of a session with a controller in order to download any source, 
    /// monitor it, debug the program and modify its source code online, 
    /// upload the source code and insert additional source in the program at run time.
    /// <para></para>
    /// The IISa5MonitoringSubscription interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>   
    public interface IISa5MonitoringSubscription : IAcfMonitoringSubscription, IAcfMonitoringStatus
    {
        /// <summary>
        /// Both members are read-only here, so their values come only from the implementation. They
        /// sit beside the inherited subscription and status members rather than replacing them.
        /// </summary>
        Isa5EnumQuality Quality { get; }
        System.DateTime TimeStamp { get; }
    }
}
