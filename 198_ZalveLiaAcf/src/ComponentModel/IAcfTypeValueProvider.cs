using System;
using System.Collections;

namespace ZalveLia.Acf.ComponentModel
{
    /// <summary>
    /// Provides the values available for a type.
    /// </summary>
    public interface IAcfTypeValueProvider
    {
        /// <summary>
        /// Returns a non-generic sequence, so callers must cast each item themselves.
        /// </summary>
        IEnumerable GetTypeValues(Type type);
    }
}
