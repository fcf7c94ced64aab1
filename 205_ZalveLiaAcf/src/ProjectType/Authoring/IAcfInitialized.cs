namespace ZalveLia.Acf.ProjectType.Authoring
{
    /// <summary>
    /// Defines a property that returns the ZalveLia ACF project status.
    /// </summary>
    public interface IAcfInitialized
    {
        /// <summary>
        /// Determined if the Acf hierarchy is initialized.
        /// </summary>
        bool IsInitialized { get; }
	}
}
