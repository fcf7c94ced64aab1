/*
 * Declares the export of variables as rows of strings for the named properties, with header pairs.
 */
using ZalveLia.Acf.Control;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableCollectionExport
    {
        IList<System.Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        IEnumerable<IList<string>> ExportVariables(IList<string> propertyNames);
    }
}
