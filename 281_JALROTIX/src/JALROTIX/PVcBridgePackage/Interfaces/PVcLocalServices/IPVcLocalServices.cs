using System.Runtime.InteropServices;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices
{
	/// <summary>
	/// A interface for local PVC services
	/// </summary>
	/// <remarks>
	/// This is the PVC Designtime BridgePackage's outer interface,
	/// it will provide a set of methods to ask the bridge to process a command
	/// and save the application
	/// </remarks> 
    [ComVisibleAttribute(true),
        Guid("0ab346cb-dcff-4214-bf59-39dd8bbe72b6")]
	public interface IPVcLocalServices
    {
        /// <summary>
        /// Call this first; the other bridge calls expect the bridge to be started.
        /// </summary>
        bool StartBridge();

        /// <summary>
        /// The request is routed by path, query and method as strings, and the reply is returned as
        /// a string.
        /// </summary>
        string SendBridgeCommand(string path, string qry, string request, string requestMethod);

        #region System Information
        // Given a context, send back Designtime version information 
        string GetSoftwareVersion();
        /// <summary>
        /// Returns the platform version as a string; the two methods below give its numeric major
        /// and minor parts.
        /// </summary>
        string GetPlatformVersion();
        /// <summary>
        /// Gives the code of the last bridge failure, for use after a call has failed.
        /// </summary>
        int GetLastBridgeError();
        #endregion

        /// <summary>
        /// The major and minor numbers are returned as long values.
        /// </summary>
        long GetPlatfomrMajorVersion();
        long GetPlatfomrMinorVersion();

    }
}
