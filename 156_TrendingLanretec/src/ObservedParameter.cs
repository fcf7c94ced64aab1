using System;
using LORLEVEX.Model.Core;

namespace Trending.Lanretec
{
    /// <summary>
    /// Data contract for tracking parameters
    /// </summary>
    class ObservedParameter
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// Derived from ChangingData on each read, so ChangingData must be set before PathId is
        /// used.
        /// </summary>
        public string PathId { get { return this.ChangingData.PathIdToNode(); }}
        public IChangingData ChangingData { get; set; }
        /// <summary>
        /// Null when the whole parameter is observed rather than a single bit.
        /// </summary>
        public int? BitNumber { get; set; }

        /// <summary>
        /// Identifier of the device the parameter belongs to.
        /// The device identifier is the key trending uses to know that
        /// a trending dataset came from a specific device.
        /// </summary>
        public Guid DeviceIdentifier { get; set; }
    }
}
