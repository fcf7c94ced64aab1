/*
 * Exports elements into a language-container envelope: each exported element becomes a root
 * element of the envelope, and an optional annex object is stored as annexed data linked to that
 * element. Both ExportCore overloads return null rather than a created element.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.DataImport;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies the ZalveLia implementaion of the <see cref="IAcfExportSession"/> interface for
    /// exporting data from an <see cref="IAcfLanguageContainer"/> instance.
    /// </summary>
    public class Isa5LanguageContainerExportSession : Isa5ExportSession
    {
        #region Fields
        private readonly IAcfEnvelope _envelope;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5LanguageContainerExportSession"/> class.
        /// </summary>
        /// <param name="envelope">
        /// The <see cref="IAcfEnvelope"/> instance for exporting the data into.
        /// </param>
        public Isa5LanguageContainerExportSession(IAcfEnvelope envelope) :
            base(envelope)
        {
            // The envelope reaches the base constructor before this check, so the base sees a null
            // value first.
            if (envelope == null) { throw new ArgumentNullException(); }

            _envelope = envelope;
        }
        #endregion

        #region Overrides
        /// <inheritdoc/>
        protected override IAcfElement ExportCore(IAcfElement element)
        {
            AddEnvelopeRootElement(element);

            return null;
        }

        /// <inheritdoc/>
        protected override IAcfElement ExportCore(IAcfElement element, object annex)
        {
            AddEnvelopeRootElement(element);

            // The annex is attached even when the envelope is not an Isa5LanguageContainerEnvelope
            // and no root element was added.
            var annexElement = _envelope.CreateAnnexedData(Guid.Empty);
            annexElement.SetData(new BinaryFormatter(), annex);
            _envelope.AddAnnexedData(element, annexElement);

            return null;
        }
        #endregion

        #region Envelope Handling
        private void AddEnvelopeRootElement(IAcfElement element)
        {
            // Other envelope types are skipped silently, so no root element is added for them.
            if (_envelope is Isa5LanguageContainerEnvelope)
            {
                ((Isa5LanguageContainerEnvelope) _envelope).AddRootElement(element, null);
            }
        }
        #endregion
    }
}
