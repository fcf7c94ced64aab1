/*
 * Creates online sessions from device metadata, exposes the active session, and cleans up.
 */
namespace TORLELIX.ModelInterface
{
    public interface IOnlineSessionManager
    {
        IOnlineSession CreateOnlineSession(IDeviceMetaData metaData);

        void CleanUp();

        IOnlineSession ActiveSession{ get; }

        bool IsRsLinxEnterprise();
    }
}
