/*
 * Checks that an envelope is an Isa5DataBox with the ProjectStructure schema and returns it typed,
 * throwing otherwise; the library import and export sessions rely on it in their constructors.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.DataImport;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies a class for validating the type of an <see cref="IAcfEnvelope"/> object for compliance
    /// with an ZalveLia library object.
    /// </summary>
    public class Isa5LibraryEnvelopeValidator : AcfPart
    {
        #region Public Methods
        /// <summary>
        /// Confirms that the specified <see cref="IAcfEnvelope"/> object has a compatible schema of an 
        /// ZalveLia library object. 
        /// </summary>
        /// <param name="envelope">
        /// The <see cref="IAcfEnvelope"/> object to be validated.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The specified <see cref="IAcfEnvelope"/> object does not have a schema for an ZalveLia library.
        /// </exception>
        public static Isa5DataBox ValidateEnvelopeCompatible(IAcfEnvelope envelope)
        {
            // One exception object serves both failures, so callers cannot tell a schema mismatch
            // from a wrong type by the message.
            var exception = new ArgumentException("The specified envelope does not have a compatible schema.");

            // The schema is checked first; envelope must not be null, since reading Schema on null
            // throws NullReferenceException.
            if (envelope.Schema != ProjectStructure.Schema) { throw exception; }

            var compatibleEnvelope = envelope as Isa5DataBox;

            if (compatibleEnvelope == null) { throw exception; }

            return compatibleEnvelope;
        }
        #endregion
    }
}
