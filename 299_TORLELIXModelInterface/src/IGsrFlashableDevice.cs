/*
 * Adds to IFlashableDevice an Init method whose ignoreDownload flag defaults to false.
 */
using SELDALOR.ControlFlash;

namespace TORLELIX.ModelInterface
{
    public interface IGsrFlashableDevice : IFlashableDevice
    {
        bool Init(bool ignoreDownload = false);
    }
}
