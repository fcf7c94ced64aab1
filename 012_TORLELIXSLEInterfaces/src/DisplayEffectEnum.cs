namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Function Block Display Effect type
    /// </summary>
    public enum DisplayEffectEnum
    {
        /// <summary>
        /// Normal display
        /// </summary>
        Normal,
        /// <summary>
        /// Selected display
        /// </summary>
        Selected,
    }
}
