// The drive tool's host as a wizard adapter sees it: the program that opens the wizards hands an
// IUDCHost in; no part holds it, so only what the adapters call stands here.
using System;

namespace RA.IDF.GUI.IBaseUserControl
{
    /// <summary>
    /// Capability bits a host reports in IUDCHost.SupportBits.
    /// </summary>
    [Flags]
    public enum UDCHostSupportBits : uint
    {
        /// <summary>The host shows the drive read-only (security); value chosen: bit 0.</summary>
        SEC_READ_ONLY = 1,

        /// <summary>The DPI adapter's name for the same read-only bit.</summary>
        Mode = SEC_READ_ONLY
    }

    /// <summary>
    /// The host that opens a wizard on a drive module.
    /// </summary>
    public interface IUDCHost
    {
        /// <summary>The host's capability bits (UDCHostSupportBits).</summary>
        uint SupportBits { get; }
    }

    /// <summary>
    /// A later host: tells when its read-only state changes, and where its datalink settings are.
    /// </summary>
    public interface IUDCHost2 : IUDCHost
    {
        event EventHandler OnHostReadOnlyStatusChanged;

        string DatalinkConfigLocation { get; }
    }
}
