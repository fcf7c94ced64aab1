namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Base of the Control sessions that an <see cref="IIsa5ControlSessionProvider"/> starts and stops.
    /// </summary>
    public interface IIsa5ControlSession
    {
    }
}
