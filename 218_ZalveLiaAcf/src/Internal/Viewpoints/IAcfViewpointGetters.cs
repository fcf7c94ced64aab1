/*
 * Declares getter tables for export. Reserved property names and subfield property names map to
 * delegates that turn an item of T into a string, and an Initialize step is also declared.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfViewpointGetters<T>
    {
        IList<Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        IDictionary<string, GetPropertyValueDelegate<T>> ReservedPropertyNames { get; }
        IDictionary<string, GetPropertyValueDelegate<T>> ReservedSubfieldPropertyNames { get; }
        void Initialize();
    }
}
