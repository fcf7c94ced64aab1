/*
 * Formats named parts as one comma-separated string of their names.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities
{
    public static class TransformationUtilities
    {
        public static string ConvertCollectionItemsToCsv(IEnumerable<IAcfNamedPart> collection)
        {
            // Names are sorted first, so {b, a} gives "a,b", and an empty collection gives an
            // empty string.
            return collection
                .OrderBy(namedPart => namedPart.Name)
                .Aggregate(string.Empty, (current, item) => current + item.Name + ",")
                .TrimEnd(',');
        }
    }
}
