namespace TORLELIX.ModelInterface.Comms 
{
    /// <summary>
    /// Tells whether the action in progress is going online or going offline.
    /// </summary>
    public enum OnlineOfflineAction 
    {
        // No action yet; first, so that it is also the default value (211's plug-in views count
        // on that when there is no online session).
        None,
        Online,
        Offline
    }
}
