using System;
using ZalveLia.Acf.Control;
using Trending.Micro800;

namespace TorvaZa.TrendingPackage.Extensions
{
    /// <summary>
    /// Device ids derived from names, so the same device gets the same id each time.
    /// </summary>
    public static class IAcfResourceExtensions
    {
        /// <summary>
        /// Generates an id for a device based on the device full name.
        /// </summary>
        /// <param name="device">The device resource to generate id for.</param>
        public static Guid GetMicroDeviceId(this IAcfResource device)
        {
            // A null FullName is hashed as an empty string, so all unnamed devices share one id.
            var strToCompute = device.FullName ?? string.Empty;
            return Micro800Helper.GenerateGuidForString(strToCompute);
        }
    }
}
