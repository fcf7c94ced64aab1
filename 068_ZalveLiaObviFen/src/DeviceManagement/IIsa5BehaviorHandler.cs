namespace ZalveLia.ObviFen.Polyline.SessionHandling
{
    /// <summary>
    /// Handles the Polyline commands of an online session; the session manager hands out none
    /// (see Isa5OnlineSessionManager.GetBehaviorHandler).
    /// </summary>
    public interface IIsa5BehaviorHandler
    {
    }
}
