/*
 * Forwards every channel operation to an inner channel chosen by production layout. The
 * constructor and each layout change look the layout up in a fixed table of three formats, create
 * that type through its parameterless constructor and give it the proxy's current Stream.
 * Serialize, Deserialize and ProductionLayout then delegate to that inner channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies an implementation of the <see cref="IAcfDistributionChannel"/> interface that holds
    /// a reference to another <see cref="IAcfDistributionChannel"/>, and dynamically reroutes function
    /// calls to it.
    /// </summary>
    public class Isa5DistributionChannelProxy : Isa5DistributionChannel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5DistributionChannelProxy"/> class.
        /// </summary>
        /// <param name="stream">
        /// The <see cref="Stream"/> object to store the serialized
        /// <see cref="Isa5DistributionChannelProxy"/>.
        /// </param>
        /// <param name="productionLayout">The GUID module or version to identify a specific class.</param>
        public Isa5DistributionChannelProxy(Stream stream, Guid productionLayout) :
            base(stream)
        {
            // Runs after base(stream), so Stream is already set when the inner channel copies it;
            // an unsupported layout makes the constructor throw.
            InitializeRealDistributionChannel(productionLayout);
        }

        #endregion

        #region Overrides

        /// <inheritdoc/>
        protected override Guid GetProductionLayoutCore()
        {
            return _realDistributionChannel.ProductionLayout;
        }

        /// <inheritdoc/>
        protected override void SetProductionLayoutCore(Guid productionLayout)
        {
            // reset the realDistributionChannel in case that the productionLayout is changed.
            // when stream is set to real distribution channel, then productionLayout change will
            // change realDistributionChannel
            InitializeRealDistributionChannel(productionLayout);

            // The new inner channel already reports this layout, so its equality check returns
            // early: switching to Zip creates an Isa5DistributionChannelZip whose ProductionLayout
            // is already Zip.
            _realDistributionChannel.ProductionLayout = productionLayout;
        }

        /// <inheritdoc/>
        protected override void SerializeCore(IAcfEnvelope envelope)
        {
            _realDistributionChannel.Serialize(envelope);
        }

        /// <inheritdoc/>
        protected override IAcfEnvelope DeserializeCore()
        {
            return _realDistributionChannel.Deserialize();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Replaced on every layout change and given the stream current at that moment; a later
        /// assignment to the proxy's Stream is not passed on to it.
        /// </summary>
        private Isa5DistributionChannel _realDistributionChannel;

        #endregion

        #region Private Methods

        private void InitializeRealDistributionChannel(Guid productionLayout)
        {
            // When no key matches, FirstOrDefault yields a default pair whose Value is null, which
            // the next check turns into an ArgumentException.
            var implementerPair = GetImplementerTypes().
                FirstOrDefault(k => k.Key == productionLayout);

            if (implementerPair.Value == null)
            {
                // Thrown before the field is touched, so a failed change keeps the previous inner
                // channel.
                throw new ArgumentException(ObviFen.Globalization.ImportExport.ProductionLayoutNotSupported,
                    "productionLayout");
            }

            // The token is disposed when the block ends, even if creation throws.
            using (CreateNotificationSuspendToken())
            {
                _realDistributionChannel = (Isa5DistributionChannel)Activator.CreateInstance(implementerPair.Value);
                _realDistributionChannel.Stream = Stream;
            }

        }

        private static IEnumerable<KeyValuePair<Guid, Type>> GetImplementerTypes()
        {
            yield return new KeyValuePair<Guid, Type>(AcfProductionLayout.Binary,
                typeof (Isa5DistributionChannelBinary));
            yield return new KeyValuePair<Guid, Type>(AcfProductionLayout.Csv,
                typeof (Isa5DistributionChannelCsv));
            yield return new KeyValuePair<Guid, Type>(AcfProductionLayout.Zip,
                typeof (Isa5DistributionChannelZip));
        }

        #endregion
    }
}
