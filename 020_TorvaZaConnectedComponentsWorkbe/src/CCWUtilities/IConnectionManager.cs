using Microsoft.VisualStudio.Shell.Interop;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Defines contract for CCW Driver Marshalling Service
    /// </summary>
    public interface IConnectionManager
    {
        bool Connected { get; }

        bool HasConnPermission { get; }

        /// <summary>
        /// Asks for permission to use the connection and reports whether it was granted.
        /// </summary>
        bool RequestConnPermission();

        /// <summary>
        /// Gives back a permission taken with RequestConnPermission.
        /// </summary>
        void ReleaseConnPermission();

    }

}
