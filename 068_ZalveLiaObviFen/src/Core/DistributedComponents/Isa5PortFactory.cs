/*
 * Base port factory: each public Create method takes SyncRoot and delegates to a protected virtual
 * Core method, so derived factories override only the Core methods and creations on one factory
 * run one at a time. Only the distribution channel has a working default, a proxy that picks the
 * format by production layout; envelopes, converters and sessions are null unless a derived class
 * supplies them.
 */
using System;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies a base class implementation of the <see cref="IAcfPortFactory"/> interface.
    /// </summary>
    public class Isa5PortFactory : AcfElement, IAcfPortFactory
    {
        #region Protected Methods
        /// <summary>
        /// Creates an <see cref="IAcfDistributionChannel"/> instance for the specified stream and format.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> object that holds the serialized data.</param>
        /// <param name="productionLayout">The GUID to identify the serializable format.</param>
        /// <returns>A new <see cref="IAcfDistributionChannel"/> instance.</returns>
        protected virtual IAcfDistributionChannel CreateDistributionChannelCore(Stream stream, Guid productionLayout)
        {
            // The proxy constructor throws ArgumentException when the layout is not Binary, Csv or
            // Zip; the stream is passed on as given, null included.
            return new Isa5DistributionChannelProxy(stream, productionLayout);
        }

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="IAcfEnvelope"/> instance.
        /// </summary>
        /// <returns>A new <see cref="IAcfEnvelope"/> instance.</returns>
        protected virtual IAcfEnvelope CreateEnvelopeCore()
        {
            // Derived factories return their own envelope type; Isa5LanguageContainerPortFactory,
            // for example, returns an Isa5LanguageContainerEnvelope.
            return null;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="IAcfEnvelopeConverter"/> instance.
        /// </summary>
        /// <returns>A new <see cref="IAcfEnvelopeConverter"/> instance.</returns>
        protected virtual IAcfEnvelopeConverter CreateEnvelopeConverterCore()
        {
            return null;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="IAcfExportSession"/> instance.
        /// </summary>
        /// <param name="envelope">The <see cref="IAcfEnvelope"/> instance to export the data into.</param>
        /// <returns>A new <see cref="IAcfExportSession"/> instance.</returns>
        protected virtual IAcfExportSession CreateExportSessionCore(IAcfEnvelope envelope)
        {
            return null;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="IAcfImportSession"/> instance.
        /// </summary>
        /// <param name="envelope">The <see cref="IAcfEnvelope"/> instance containing the data to import.</param>
        /// <returns>A new <see cref="IAcfImportSession"/> instance.</returns>
        protected virtual IAcfImportSession CreateImportSessionCore(IAcfEnvelope envelope)
        {
            // A null result leaves the caller without a session; Isa5LanguageContainerPortFactory
            // also returns null for envelopes its validator rejects.
            return null;
        }
        #endregion

        #region IAcfPortFactory Members
        /// <inheritdoc/>
        public IAcfDistributionChannel CreateDistributionChannel(Stream stream, Guid productionLayout)
        {
            lock (SyncRoot)
            {
                // The lock also covers the proxy's lookup and creation of its inner channel.
                return CreateDistributionChannelCore(stream, productionLayout);
            }
        }

        /// <inheritdoc/>
        public IAcfEnvelope CreateEnvelope()
        {
            lock (SyncRoot)
            {
                return CreateEnvelopeCore();
            }
        }

        /// <inheritdoc/>
        public IAcfEnvelopeConverter CreateEnvelopeConverter()
        {
            lock (SyncRoot)
            {
                return CreateEnvelopeConverterCore();
            }
        }

        /// <inheritdoc/>
        public IAcfExportSession CreateExportSession(IAcfEnvelope envelope)
        {
            lock (SyncRoot)
            {
                // The envelope is not checked here; any validation happens in the session the Core
                // method creates, as Isa5LibraryExportSession does in its constructor.
                return CreateExportSessionCore(envelope);
            }
        }

        /// <inheritdoc/>
        public IAcfImportSession CreateImportSession(IAcfEnvelope envelope)
        {
            lock (SyncRoot)
            {
                // Whatever the Core method returns, null included, is passed back unchanged.
                return CreateImportSessionCore(envelope);
            }
        }
        #endregion
    }
}
