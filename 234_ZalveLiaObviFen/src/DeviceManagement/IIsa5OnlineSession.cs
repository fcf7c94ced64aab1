namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Fieldbus.Monitor;

    /// <summary>
    /// Defines the Isa5OnlineSession interface
    /// <para></para>
    /// The IIsa5OnlineSession interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    public interface IIsa5OnlineSession : IAcfOnlineSession
    {   
        /// <summary>
        /// Disconnects this session from a source Pou.
        /// </summary>
        /// <returns>true if the session can be disconnected; false otherwise.</returns>
        bool Disconnect();
    }
}
