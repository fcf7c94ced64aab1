namespace ZalveLia.Acf
{
    /// <summary>
    /// Provides access to a name (Name) and its notification.
    /// </summary>
    public interface IAcfNamedPart : IAcfNotifyChange
    {
        string Name { get; set; }
        /// <summary>
        /// Get-only. Unlike Name, it cannot be assigned through this interface.
        /// </summary>
        string FullName { get; }
    }
}
