using System;

namespace LORLEVEX.Utilities.DeviceLogix
{

    /// <summary>
    /// IDlxIdfClientSite Interface back to the Idf driver to make host method calls
    /// </summary>
    public interface IDlxIdfClientSite : IDlxPlugInSite, IDlxCapabilities
    {
        /// <summary>
        /// Opened state has changed.
        /// </summary>
        event EventHandler<DlxOpenEventArgs> EditorOpenChanged;
    }
}
