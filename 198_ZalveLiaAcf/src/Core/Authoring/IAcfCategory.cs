using System.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Provides access to category properties :
    /// </summary>
    public interface IAcfCategory : IAcfHelpLinkedPart, IAcfHelpLinkInfo, IAcfNotifyChange
    {
        /// <summary>
        /// Get-only here. IAcfCategory does not derive from IAcfNamedPart and has no settable Name.
        /// </summary>
        string Name { get; }
        string DisplayName { get; }
        string Description { get; }
    }
}
