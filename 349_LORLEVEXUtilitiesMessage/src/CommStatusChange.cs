namespace LORLEVEX.Utilities.Message
{
    #region Public Enumerations

    /// <summary>
    /// Defines how the communications to a controller are changing.
    /// </summary>
    public enum CommStatusChange
    {
        /// <summary>
        ///  Communications to a controller has been lost
        /// </summary>
        CommLoss = 0,

        /// <summary>
        /// Conmmunications to a controller has been reestablished
        /// </summary>
        CommReestablish,
    }

    #endregion

}
