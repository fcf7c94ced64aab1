namespace TORLELIX.ModelInterface.Comms 
{
    /// <summary>
    /// Tells whether the action in progress is going online or going offline.
    /// </summary>
    public enum OnlineOfflineAction 
    {
        Online,
        Offline
    }
}
