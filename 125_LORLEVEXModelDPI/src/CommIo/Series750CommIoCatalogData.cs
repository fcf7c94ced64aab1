#region Using directives

using System.Collections.Generic;
using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// The datalink lists are mutable until freezing, then replaced by read-only wrappers.
    /// </summary>
    public class Series750CommIoCatalogData : FreezableBase 
    {
        /// <summary>
        /// The list of datalinks to read from a 750 series device.
        /// </summary>
        public IList<ushort> ToDeviceDatalinks { get; private set; }

        /// <summary>
        /// The list of datalinks to read from network to a 750 series device.
        /// </summary>
        public IList<ushort> ToNetworkDatalinks { get; private set; }

        public Series750CommIoCatalogData()
        {
            ToDeviceDatalinks = new List<ushort>();
            ToNetworkDatalinks = new List<ushort>();
        }

        /// <summary>
        /// Lists are wrapped before the base freeze runs, so both are read-only by the time the
        /// object reports as frozen.
        /// </summary>
        protected override void OnFrozen()
        {
            ToDeviceDatalinks = ToDeviceDatalinks.AsReadOnly();
            ToNetworkDatalinks = ToNetworkDatalinks.AsReadOnly();
            base.OnFrozen();
        }

        /// <summary>
        /// New lists are made so the clone does not share storage with the read-only wrappers of
        /// the frozen source.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new Series750CommIoCatalogData
                       {
                           ToDeviceDatalinks = new List<ushort>(ToDeviceDatalinks),
                           ToNetworkDatalinks = new List<ushort>(ToNetworkDatalinks)
                       };
        }
    }
}
