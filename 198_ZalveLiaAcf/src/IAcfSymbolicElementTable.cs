/*
 * Looks up symbolic elements by name as type T: Find returns one, FindAll returns several.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf
{
    public interface IAcfSymbolicElementTable
    {
        T Find<T>(string name) where T : class, IAcfSymbolicElement;
        IEnumerable<T> FindAll<T>(string name = null) where T : class, IAcfSymbolicElement;
    }
}
