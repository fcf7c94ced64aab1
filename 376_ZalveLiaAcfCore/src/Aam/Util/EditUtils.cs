using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Aam.Util
{
    /// <summary>
    /// Asks the query-edit service (source control and access rights) whether parts may change.
    /// </summary>
    public static class EditUtils
    {
        /// <summary>
        /// The query-edit service that the part's service chain offers; null when there is none.
        /// </summary>
        public static IAcfQueryEdit GetQueryEditService(IAcfPart part)
        {
            IServiceProvider provider = part as IServiceProvider;
            return provider == null ? null : provider.GetService(typeof(IAcfQueryEdit)) as IAcfQueryEdit;
        }

        /// <summary>
        /// The parts that change with this one, as the part's dependencies provider names them.
        /// </summary>
        public static IEnumerable<IAcfQueryEditPart> GetQueryEditDependentParts(this IAcfPart part)
        {
            IAcfQueryEditDependenciesProvider provider = part as IAcfQueryEditDependenciesProvider;
            if (provider == null)
            {
                IServiceProvider services = part as IServiceProvider;
                provider = services == null ? null : services.GetService(typeof(IAcfQueryEditDependenciesProvider)) as IAcfQueryEditDependenciesProvider;
            }
            return provider == null ? Enumerable.Empty<IAcfQueryEditPart>() : provider.GetDependencies(part);
        }

        /// <summary>
        /// Makes the part modifiable: a part that is no query-edit part, or that no query-edit
        /// service watches, is; otherwise the service decides.
        /// </summary>
        public static bool MakeModifiable(IAcfPart part, bool isQueryingDescendants = false)
        {
            IAcfQueryEditPart subject = part as IAcfQueryEditPart;
            if (subject == null)
            {
                return true;
            }
            IAcfQueryEdit queryEdit = GetQueryEditService(part);
            if (queryEdit == null)
            {
                return true;
            }
            return QueryEditWithExceptionHandling(queryEdit, new[] { subject }, isQueryingDescendants);
        }

        /// <summary>
        /// Asks the service about the parts; a user who cancels the query gets false.
        /// </summary>
        public static bool QueryEditWithExceptionHandling(IAcfQueryEdit queryEdit, IEnumerable<IAcfQueryEditPart> parts, bool isQueryingDescendants)
        {
            try
            {
                return queryEdit.QueryEdit(parts, isQueryingDescendants);
            }
            catch (AcfOperationCanceledByUserException)
            {
                return false;
            }
        }
    }
}
