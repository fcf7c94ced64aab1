namespace TORLELIX.Main
{
    /// <summary>
    /// Key of a communication service in the adapter interface collection.
    /// </summary>
    public enum CommunicationServiceType
    {
        /// <summary>
        /// No device connection: the offline service.
        /// </summary>
        Offline
    }
}
