/*
 * Online operations: download, upload, or upload of the reverted configuration.
 */
namespace TORLELIX.ModelInterface.Comms
{
    public enum OnlineActions
    {
        Download,
        Upload,
        UploadReverted
    };
}
