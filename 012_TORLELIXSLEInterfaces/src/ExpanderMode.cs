namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Expander UI display mode.
    /// </summary>
    public enum ExpanderMode
    {
        /// <summary>
        /// Normal Display
        /// </summary>
        Normal,
        /// <summary>
        /// Expanded Display
        /// </summary>
        ExpandAll,
        /// <summary>
        /// Collapse Dispaly
        /// </summary>
        CollapseAll,
    }
}
