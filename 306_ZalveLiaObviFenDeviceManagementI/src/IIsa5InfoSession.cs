namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Base of the Device Information sessions that an <see cref="IIsa5InfoSessionProvider"/> starts and stops.
    /// </summary>
    public interface IIsa5InfoSession
    {
    }
}
