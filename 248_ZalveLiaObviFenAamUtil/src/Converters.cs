/*
 * Unwraps objects to IAcfTaggedPart, either directly or through an IIsa5Proxy whose Remote is a
 * tagged part. GetTaggedPart handles one object and returns null when neither form matches.
 * GetTaggedParts runs the same two checks on each item and keeps only the matches.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Aam.Util
{
    public static partial class Converters
    {

        public static IAcfTaggedPart GetTaggedPart(this object item)
        {
            if (item is IAcfTaggedPart) return (IAcfTaggedPart)item;
            // A proxy whose Remote is not a tagged part falls through to null.
            if (item is IIsa5Proxy && ((IIsa5Proxy)item).Remote is IAcfTaggedPart)
                return (IAcfTaggedPart)((IIsa5Proxy)item).Remote;
            return null;
        }

        public static IEnumerable<IAcfTaggedPart> GetTaggedParts(this System.Collections.IEnumerable items)
        {
            // The list is filled at call time, so the input is enumerated exactly once.
            List<IAcfTaggedPart> taggedParts = new List<IAcfTaggedPart>();
            foreach (object item in items)
            {
                // Null items and non-matches are dropped, so the result can be shorter than the
                // input or empty.
                if (item == null) continue;
                IAcfTaggedPart taggedPart = item as IAcfTaggedPart;
                if (taggedPart == null)
                {
                    IIsa5Proxy proxy = item as IIsa5Proxy;
                    if (proxy != null)
                    {
                        taggedPart = proxy.Remote as IAcfTaggedPart;
                    }
                }
                if (taggedPart != null)
                {
                    taggedParts.Add(taggedPart);
                }
            }
            return taggedParts;
        }
    }
}
