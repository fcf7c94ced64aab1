/*
 * Declares setter tables for import. Reserved property names and subfield property names are
 * paired with delegates that write a string value into an item of T.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public delegate void SetPropertyValueDelegate<in T>(T current, string propertyValue);

    public interface IAcfViewpointSetters<T>
    {
        IList<Tuple<string, string>> MappingNameLocalizedHeaders { get; }
        /// <summary>
        /// These are lists of pairs, not dictionaries as in the getters, so order is kept and the
        /// same name can appear more than once.
        /// </summary>
        IList<Tuple<string, SetPropertyValueDelegate<T>>> ReservedPropertyNames { get; }
        IList<Tuple<string, SetPropertyValueDelegate<T>>> ReservedSubfieldPropertyNames { get; }
        void Initialize();
    }
}
