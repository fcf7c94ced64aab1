/*
 * Defines the common shape of a channel that moves an IAcfEnvelope to and from a Stream.
 * ProductionLayout, Serialize and Deserialize each take the SyncRoot lock and then call a
 * protected virtual Core method, so a format overrides only those Core methods and calls on one
 * channel instance run one at a time. The base Core methods do nothing or return a default. The
 * stream lives in one private field that derived classes reach through Stream or GetStream.
 */
using System;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies a base class implementation of the <see cref="IAcfDistributionChannel"/> interface.
    /// </summary>
    public class Isa5DistributionChannel : AcfElement, IAcfDistributionChannel
    {
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5DistributionChannel"/> class.
        /// </summary>
        public Isa5DistributionChannel()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5DistributionChannel"/> class.
        /// </summary>
        /// <param name="stream"> 
        /// The <see cref="Stream"/> object to store the serialized <see cref="Isa5DistributionChannel"/>.
        /// </param>
        public Isa5DistributionChannel(Stream stream)
        {
            // The parameterless constructor arrives here with null, so a channel can exist without
            // a stream; derived formats then need Stream assigned before Serialize or Deserialize.
            SetStream(stream);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the <see cref="Stream"/> object to store the serialized 
        /// <see cref="Isa5DistributionChannel"/>.
        /// </summary>
        public Stream Stream
        {
            get { return GetStream(); }
            set
            {
                // Compares against the field directly, so assigning the stream already held skips
                // SetStream; any other value, null included, replaces it.
                if (value == _stream) { return; }

                SetStream(value);
            }
        }
        #endregion

        #region Protected Properties / Methods
        /// <summary>
        /// Gets the <see cref="Stream"/> object to store the serialized
        /// <see cref="Isa5DistributionChannel"/>.
        /// </summary>
        protected Stream GetStream()
        {
            return _stream;
        }

        /// <summary>
        /// Sets the <see cref="Stream"/> object to store the serialized
        /// <see cref="Isa5DistributionChannel"/>.
        /// </summary>
        /// <param name="stream">
        /// The <see cref="Stream"/> object to be set.
        /// </param>
        protected void SetStream(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// When overridden in a derived class, gets the GUID to identify the serializable format.
        /// </summary>
        /// <returns>
        /// A GUID to identify the serializable format.
        /// </returns>
        protected virtual Guid GetProductionLayoutCore()
        {
            // Formats override this to return their own layout key; Isa5DistributionChannelProxy
            // uses that key to pick the implementation.
            return Guid.Empty;
        }

        /// <summary>
        /// Sets the GUID to identify the serializable format.
        /// </summary>
        /// <param name="productionLayout">The GUID to be set.</param>
        protected virtual void SetProductionLayoutCore(Guid productionLayout)
        { }

        /// <summary>
        /// When overridden in a derived class, serializes the specified <see cref="IAcfEnvelope"/>
        /// instance.
        /// </summary>
        /// <param name="envelope">
        /// Specifies an <see cref="IAcfEnvelope"/> instance that will be serialized.
        /// </param>
        protected virtual void SerializeCore(IAcfEnvelope envelope)
        { }
        
        /// <summary>
        /// When overridden in a derived class, deserializes an <see cref="IAcfEnvelope"/> instance
        /// from the target stream.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfEnvelope"/> instance deserialized from the target stream.
        /// </returns>
        protected virtual IAcfEnvelope DeserializeCore()
        {
            // A channel that does not override this returns null from Deserialize.
            return null;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Nothing in this class closes or disposes the stream; it only keeps the reference the
        /// caller supplied.
        /// </summary>
        private Stream _stream;
        #endregion
        #region IAcfDistributionChannel Members
        /// <summary>
        /// Gets the GUID to identify the serializable format.
        /// </summary>
        /// <value>A GUID to identify the serializable format.</value>
        public Guid ProductionLayout
        {
            get
            {
                // Locked because the proxy's override reads an inner channel that its
                // SetProductionLayoutCore replaces under the same lock.
                lock (SyncRoot)
                {
                    return GetProductionLayoutCore();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    // Reading ProductionLayout takes SyncRoot again on the same thread, which C#
                    // lock allows because it is re-entrant. Equal values return early, so the Core
                    // setter runs only on a real change.
                    if (value == ProductionLayout) { return; }

                    SetProductionLayoutCore(value);
                }
            }

        }

        /// <summary>
        /// Serializes the specified <see cref="IAcfEnvelope"/> object into the target stream. 
        /// </summary>
        /// <param name="envelope">
        /// Specifies an <see cref="IAcfEnvelope"/> instance that is to be serialized.
        /// </param>
        public void Serialize(IAcfEnvelope envelope)
        {
            lock (SyncRoot)
            {
                // Holding SyncRoot for the whole call keeps two Serialize or Deserialize calls on
                // the same channel from interleaving on its stream.
                SerializeCore(envelope);
            }
        }

        /// <summary>
        /// Deserializes an <see cref="IAcfEnvelope"/> object from the target stream.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfEnvelope"/> object deserialized from the target stream.
        /// </returns>
        public IAcfEnvelope Deserialize()
        {
            lock (SyncRoot)
            {
                // Whatever DeserializeCore produced, null included, is returned unchecked.
                return DeserializeCore();
            }
        }

        #endregion
    }
}
