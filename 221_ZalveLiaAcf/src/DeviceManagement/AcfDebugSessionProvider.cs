using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents a debug session provider.
    /// </summary>
	public partial class AcfDebugSessionProvider : AcfOnlineSession, IAcfDebugSessionProvider
	{
        #region IAcfDebugSessionProvider members

		/// <summary>
		/// Starts the debug core.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <returns></returns>
		public IAcfDebugSession StartDebug(IAcfResource resource)
		{
			// StartDebugCore is defined in another part of this partial class.
			return StartDebugCore( resource);
		}

		/// <summary>
		/// Starts the debug core.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <returns></returns>
		public IAcfDebugSession StartDebugAsync(IAcfResource resource)
		{
			// Calls the same StartDebugCore as StartDebug and returns its result directly, without
			// starting separate work.
			return StartDebugCore( resource);
		}

        /// <summary>
        /// Before starting debug session, ensures the library is in 'Debug' mode. 
        /// </summary>
        /// <returns>Returns zero if successful, othewise the error code in the field.</returns>
        public int OnBeforeDebugLaunch(IAcfLibrary library)
        {
            // The library argument is not passed on; OnBeforeDebugLaunchCore takes no arguments.
            return this.OnBeforeDebugLaunchCore();
        }

        #endregion IAcfDebugSessionProvider members
    }
}
