namespace LORLEVEX.Utilities.Message
{
    #region Enumerations

    /// <summary>
    /// Lower values are more urgent; Critical is 0 and the others count up from it.
    /// </summary>
    public enum MessagePriority : int
    {
        Critical = 0,
        High,
        Normal,
        Low,

        // The name that the model layer's background updaters use.
        MediumLow = Normal,
    }

    #endregion
}
