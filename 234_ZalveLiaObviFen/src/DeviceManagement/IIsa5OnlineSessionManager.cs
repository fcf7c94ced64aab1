namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.Acf.Fieldbus;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Control.Network;

    /// <summary>
    /// Defines an Isa5OnlineSessionManager interface
    /// <para></para>
    /// The IIsa5OnlineSessionManager interface extends the ACF API in order to take into account the specificities of the ZalveLia V5 Target kit.
    /// </summary>
    /// <remarks>
    /// A session manager is the main interface for all online communication services provided by an Online component. 
    /// It is in particular able to create new services such as monitoring, uploading, debugging and downloading sessions. 
    /// </remarks>
    /// 
    /// <seealso cref="ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSessionManager"/>
    /// <seealso cref="ZalveLia.Acf.Control.Network.IAcfNetworkCollectionProvider"/>
    /// <seealso cref="ZalveLia.Acf.Fieldbus.Monitor.IAcfMonitoringSessionProvider"/>
    /// <seealso cref="ZalveLia.Acf.Fieldbus.Debug.IAcfDebugSessionProvider"/>
    /// <seealso cref="ZalveLia.Acf.DeviceManagement.IAcfDownloadSessionProvider"/>
    /// <seealso cref="ZalveLia.Acf.DeviceManagement.IAcfUploadSessionProvider"/>
    /// <seealso cref="ZalveLia.Acf.DeviceManagement.IAcfDownloadTypeCollectionProvider"/>
    /// <seealso cref="ZalveLia.Acf.DeviceManagement.IAcfDeviceUtilities"/>
    public interface IIsa5OnlineSessionManager : IAcfOnlineSessionManager
          , IAcfNetworkCollectionProvider
          , IAcfNetworkFactory
          , IAcfDeviceNodeFactory
          , IAcfMonitoringSessionProvider
          , IAcfDownloadSessionProvider
          , IAcfDebugSessionProvider
          , IAcfUploadSessionProvider
          , IAcfDownloadTypeCollectionProvider
          , IAcfDeviceUtilities
    {
        /// <summary> 
        /// Returns the base registry key name of ACF-ZalveLia.
        /// </summary>
        string GetBaseRegistryKeyname();
    } 
}
