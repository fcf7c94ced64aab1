/*
 * Builds the bit-level children of a DPI parameter for the trace selection tree, and the DPI drive
 * node hierarchy uses them as each parameter's Children. A parameter gets bits only if its runtime
 * type name is exactly DpiParameterItemBitEnum; any other parameter yields null.
 */
namespace Trending.Lanretec.Extensions
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Trending.Common.Nodes;
    using Trending.Dto;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.Parameters;

    /// <summary>
    /// Provides extension methods for the dpi parameter items.
    /// </summary>
    public static class DpiParameterItemExtensions
    {
        /// <summary>
        /// Gets the bit parameters.
        /// </summary>
        /// <param name="param">The dpi <see cref="IDpiParameterItem"/>.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>The bit parameters of the dpi <see cref="IDpiParameterItem"/>.</returns>
        public static IEnumerable<TraceSelectionBaseItem> GetBitParameters(
            this IDpiParameterItem param,
            bool isVirtual = false)
        {
            List<BitSelectionItem> bits = null;

            // The match is on the type name string, so a derived type with another name yields
            // null.
            if (param.GetType().Name.Equals("DpiParameterItemBitEnum"))
            {
                // If the cast to IDpiParameterItemEnum gives null, the list starts empty and the
                // padding loop supplies all 16 bits.
                bits = (param as IDpiParameterItemEnum)?.EnumList.Select(bit =>
                           new BitSelectionItem(DeviceType.Drive)
                           {
                               Name = bit.Value,
                               Id = param.Number,
                               Bit = bit.Key,
                               IsVirtual = isVirtual,
                               IsBool = true
                           }).ToList() ?? new List<BitSelectionItem>();

                // Padding numbers continue from the count of named entries, not from their Bit
                // values: 3 named entries add Bit 3 to Bit 15, and 16 or more entries add none.
                for (ushort i = (ushort)bits.Count; i < 16; ++i)
                {
                    bits.Add(new BitSelectionItem(DeviceType.Drive)
                             {
                                 Id = param.Number,
                                 Bit = i,
                                 Name = string.Format(CultureInfo.CurrentUICulture, "Bit {0}", i),
                                 IsVirtual = isVirtual,
                                 IsBool = true
                             });
                }
            }

            return bits;
        }
    }
}
