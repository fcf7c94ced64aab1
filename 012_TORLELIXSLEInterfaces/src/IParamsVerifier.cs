namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Represents any FB paramerters group to verify against business rules.
    /// </summary>
    public interface IParamsVerifier
    {
        /// <summary>
        /// Verfies the functions blocke params.
        /// </summary>
        /// <param name="param">param</param>
        /// <param name="instanceId">Function block instance id</param>
        /// <param name="msg">Error message if any</param>
        /// <returns>Result flag</returns>
        bool Verify(SafetyParams param, int instanceId, out string msg);
    }
}
