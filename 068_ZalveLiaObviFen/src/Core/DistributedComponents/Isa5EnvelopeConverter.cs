/*
 * Base converter whose public Convert takes SyncRoot and then delegates to the virtual
 * ConvertCore, so conversions on one instance run one at a time and a derived converter only
 * overrides ConvertCore, as Isa5LibraryEnvelopeConverter does.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies a base class implementation of the <see cref="IAcfEnvelopeConverter"/> interface.
    /// </summary>
    public class Isa5EnvelopeConverter : AcfPart, IAcfEnvelopeConverter
    {
        /// <summary>
        /// When overridden in a derived class, converts the structure and data of the specified
        /// <see cref="IAcfEnvelope"/> instance into a new structure and data using a converter.
        /// </summary>
        /// <param name="source">
        /// The source <see cref="IAcfEnvelope"/> instance containing the raw structure and data to convert.
        /// </param>
        /// <returns>
        /// An <see cref="IAcfEnvelope"/> instance containing the converted structure and data.
        /// </returns>
        protected virtual IAcfEnvelope ConvertCore(IAcfEnvelope source)
        {
            // A converter that does not override this returns null from Convert for any source.
            return null;
        }

        #region IAcfEnvelopeConverter Members

        /// <inheritdoc/>
        public IAcfEnvelope Convert(IAcfEnvelope source)
        {
            lock (SyncRoot)
            {
                // The source is passed on unchecked; null handling is left to the override.
                return ConvertCore(source);
            }
        }

        #endregion
    }
}
