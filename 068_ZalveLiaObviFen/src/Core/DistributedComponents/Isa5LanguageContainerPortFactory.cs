/*
 * Port factory for a language container. When the owner is an Isa5FBDLanguageContainer, new
 * envelopes carry its input and output prefixes and names. Export sessions are created for any
 * envelope; import sessions only for envelopes the language-container validator accepts.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies the ZalveLia implementation of the <see cref="IAcfPortFactory"/> interface for
    /// transferring data of an <see cref="IAcfLanguageContainer"/> instance.
    /// </summary>
    public class Isa5LanguageContainerPortFactory : Isa5PortFactory
    {
        #region Public Properties
        /// <summary>
        /// Gets the <see cref="IAcfLanguageContainer"/> instance that owns this factory.
        /// </summary>
        public IAcfLanguageContainer LanguageContainer
        {
            // Explicit cast: a Parent that is not an IAcfLanguageContainer throws
            // InvalidCastException, while a null Parent yields null.
            get { return (IAcfLanguageContainer) Parent; }
        }
        #endregion

        #region Overrides
        /// <inheritdoc/>
        protected override IAcfEnvelope CreateEnvelopeCore()
        {
            var fbdContainer = Parent as Isa5FBDLanguageContainer;

            if (fbdContainer != null)
            {
                return new Isa5LanguageContainerEnvelope(fbdContainer.InputPrefix, fbdContainer.OutputPrefix,
                    fbdContainer.OneGainName, fbdContainer.CornerName);
            }

            // Used for any other owner, null included, so the envelope gets no prefixes or names.
            return new Isa5LanguageContainerEnvelope();
        }

        /// <inheritdoc/>
        protected override IAcfExportSession CreateExportSessionCore(IAcfEnvelope envelope)
        {
            return new Isa5LanguageContainerExportSession(envelope);
        }

        /// <inheritdoc/>
        protected override IAcfImportSession CreateImportSessionCore(IAcfEnvelope envelope)
        {
            if (Isa5LanguageContainerEnvelopeValidator.ValidateEnvelopeCompatible(envelope) != null)
            {
                return new Isa5LanguageContainerImportSession(envelope);
            }

            // The caller gets null instead of a session whenever the validator returns null.
            return null;
        }
        #endregion
    }
}
