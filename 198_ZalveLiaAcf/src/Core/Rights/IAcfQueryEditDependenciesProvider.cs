/*
 * Lists the query-edit parts a given part depends on, in a form the enumerable QueryEdit overload
 * accepts.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfQueryEditDependenciesProvider
    {
        IEnumerable<IAcfQueryEditPart> GetDependencies(IAcfPart partForWhichToFindDependencies);
    }
}
