namespace LORLEVEX.Framework.API.Contracts
{
    /// <summary>
    /// Blocking Mode enumeration used to determine the layout behavior of blocking content in the context of the UDCCore.
    /// </summary>
    public enum BlockingMode
    {
        /// <summary>
        /// Default blocking mode.
        /// </summary>
        Docked,

        /// <summary>
        /// Modal behavior that obeys the Height and Width values.  Will display in the
        /// center of the UDCCore.
        /// </summary>
        Fitted,

        /// <summary>
        /// Modal behavior that obeys the Height, Width, and Margin values to place a fitted modal
        /// in a dynamic place in the UDCCore.
        /// </summary>
        FittedWithPosition
    }
}
