/*
 * Identifies a distribution channel by the Zip production layout, the key that
 * Isa5DistributionChannelProxy maps to this type; all other behavior comes from
 * Isa5DistributionChannel.
 */
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies an implementation of the <see cref="IAcfDistributionChannel"/> interface to handle
    /// distribution of ZalveLia data in a compressed xml format (zip).
    /// </summary>
    public class Isa5DistributionChannelZip : Isa5DistributionChannel
    {
        #region Overrides
        /// <inheritdoc/>
        protected override System.Guid GetProductionLayoutCore()
        {
            return AcfProductionLayout.Zip;
        }
        #endregion
    }
}
