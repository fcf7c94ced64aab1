namespace TORLELIX.SLE.Model
{
    using TORLELIX.SLE.Interfaces;

    /// <summary>
    /// The DummyParamsVerifier class used to verify the SafetyParams.
    /// </summary>
    public class DummyParamsVerifier : IParamsVerifier
    {
        #region public methods

        /// <summary>
        /// Verifies the specified param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="msg">The error message.</param>
        /// <returns>true if succeeded; otherwise, false.</returns>
        public bool Verify(SafetyParams param, int instanceId, out string msg)
        {
            // Every parameter is accepted, and the message is empty rather than null.
            msg = string.Empty;

            return true;
        }

        #endregion
    }

    /// <summary>
    /// The ParamsVerifier generator class creates the ParamsVerifier based
    /// on the specfied SafetyParams type.
    /// </summary>
    public class ParamsVerifierCreator
    {

        /// <summary>
        /// Creates the verifier.
        /// </summary>
        /// <typeparam name="T">The type of the safety parameter</typeparam>
        /// <returns>A ParamsVerifier object.</returns>
        public static IParamsVerifier CreateVerifier<T>()
        {
            // Only an exact SMFParams type gets a real verifier; subclasses and every other type
            // get the dummy one.
            if (typeof(T) == typeof(SMFParams))
            {
                return new SMFParamsVerifier();
            }

            return new DummyParamsVerifier();
        }
    }
}
