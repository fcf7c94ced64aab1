/*
 * A string-keyed dictionary of arbitrary values that also carries its own dirty flag.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfElementExtension : IDictionary<string, object>
    {
        bool IsDirty { get; set; }
    }
}
