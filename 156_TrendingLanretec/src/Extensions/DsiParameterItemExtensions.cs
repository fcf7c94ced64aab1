namespace Trending.Lanretec.Extensions
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Trending.Common.Nodes;
    using Trending.Dto;
    using LORLEVEX.Model.DSI.Parameters;

    /// <summary>
    /// Provides extension methods for the dsi parameter items.
    /// </summary>
    public static class DsiParameterItemExtensions
    {
        /// <summary>
        /// Gets the bit parameters.
        /// </summary>
        /// <param name="param">The dsi <see cref="IDsiParameterItem"/>.</param>
        /// <returns>The bit parameters of the dsi <see cref="IDsiParameterItem"/>.</returns>
        public static IEnumerable<TraceSelectionBaseItem> GetBitParameters(this IDsiParameterItem param)
        {
            // Bits stay null for any parameter that is not a bit enum, so callers get null
            // Children rather than an empty list.
            List<BitSelectionItem> bits = null;

            // The check compares the runtime type name exactly, so a renamed or derived type is
            // not treated as a bit enum.
            if (param.GetType().Name.Equals("DsiParameterItemBitEnum"))
            {
                // A bit enum type that does not implement IDsiParameterItemEnum makes the as-cast
                // null and throws here.
                bits = (param as IDsiParameterItemEnum).EnumList.Select(bit =>
                           new BitSelectionItem(DeviceType.Drive)
                           {
                               Name = bit.Value,
                               Id = param.Number,
                               Bit = bit.Key,
                               IsBool = true
                           }).ToList();

                // Named bits are padded up to 16 with generic "Bit n" entries. For example, 5
                // named bits 0 to 4 give 11 more numbered 5 to 15. Only bit numbers 0 to 15 that
                // have no named entry are added.
                for (ushort i = 0; i < 16; ++i)
                {
                    if (bits.Any(b => b.Bit == i))
                    {
                        continue;
                    }

                    bits.Add(new BitSelectionItem(DeviceType.Drive)
                             {
                                 Id = param.Number,
                                 Bit = i,
                                 Name = string.Format(CultureInfo.CurrentUICulture, "Bit {0}", i),
                                 IsBool = true
                             });
                }
            }

            return bits;
        }
    }
}
