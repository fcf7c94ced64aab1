/*
 * Declares export as a table. Each row is a list of strings, which can be limited to the given
 * property names, and the headers are held as pairs of strings.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public delegate string GetPropertyValueDelegate<in T>(T current);

    public interface IAcfExportViewpoint
    {
        IList<Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        IEnumerable<IList<string>> Export();
        IEnumerable<IList<string>> Export(IList<string> propertyNames);
    }
}
