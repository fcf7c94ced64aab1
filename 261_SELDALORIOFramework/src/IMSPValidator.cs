namespace SELDALOR.IOFramework
{
    /// <summary>
    /// A single check on an object; the meaning of a false result is left to the caller.
    /// </summary>
    public interface IMSPValidator
    {
        /// <summary>
        /// Validates the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        bool Validate(object obj);
    }
}
