namespace LORLEVEX.Utilities.Message
{
    #region Enumerations

    /// <summary>
    /// Zero is Unopened, so a new or default status reads as never opened.
    /// </summary>
    public enum StatusConnection : uint
    {
        Unopened = 0,
        Established = 1,
        Lost = 2,
        /// <summary>
        /// Disposed is terminal; a disposed connection is not reopened.
        /// </summary>
        Disposed = 3,
    }

    #endregion
}
