/*
 * Declares a dictionary of module data keyed by GUID and owned by one IModuleNode. Besides the
 * GUID key, it allows lookup by data type or interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    public interface IModuleDataCollection : IDictionary<Guid, IModuleData>, ICollection<KeyValuePair<Guid, IModuleData>>, IEnumerable<KeyValuePair<Guid, IModuleData>>, IEnumerable
    {
        IModuleNode Owner { get; }

        /// <summary>
        /// Most lookups have a _NoInitialize twin with the same signature; the suffix is the only
        /// thing that tells the two apart here.
        /// </summary>
        bool TryGetValue_NoInitialize<TData>(out TData value)
            where TData : class, IModuleData;

        bool TryGetValue_NoInitialize(Guid key, out IModuleData value);

        IEnumerable<IModuleData> Values_NoInitialize { get; }

        /// <summary>
        /// Returns its result through an out list rather than a return value; it lists every entry
        /// that implements TInterface.
        /// </summary>
        void Data_GetAllOfInterface<TInterface>(out List<TInterface> allData)
                where TInterface : class, IModuleData;

        void Data_GetAllOfInterface_NoInitialize<TInterface>(out List<TInterface> allData)
                where TInterface : class, IModuleData;

        TData GetValue<TData>()
            where TData : class, IModuleData;

        TData GetValue_NoInitialize<TData>()
            where TData : class, IModuleData;

        bool TryGetValue<TData>(out TData value)
            where TData : class, IModuleData;

        TData GetValueOrDefault<TData>()
            where TData : class, IModuleData;

        /// <summary>
        /// Add and Remove take the module data itself instead of a key and value pair.
        /// </summary>
        void Add(IModuleData value);

        bool Remove(IModuleData value);


    }
}
