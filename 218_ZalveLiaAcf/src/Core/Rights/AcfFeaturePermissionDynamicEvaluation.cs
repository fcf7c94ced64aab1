/*
 * Declares a feature permission whose access is worked out when it is asked for. A callback takes
 * the feature id and a producer of the concerned elements.
 */
using ZalveLia.Acf.Core.Rights;
using System.Collections.Generic;
using System.Security;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A producer delegate is passed instead of a finished list, so the evaluator can decide when
    /// to enumerate the elements.
    /// </summary>
    public delegate IEnumerable<IAcfElementFeatureArg> ConcernedElementsEnumerable();

    public interface IAcfFeaturePermissionDynamicEvaluation : IAcfFeaturePermission
    {
        EvaluateFeaturePermissionAccess EvaluateFeaturePermissionAccessCallback { get; }
        bool IsAllowed(ConcernedElementsEnumerable concernedElements);
        AcfFeaturePermissionAccess GetAllowedPermissionAccess(ConcernedElementsEnumerable concernedElements);
    }

    /// <summary>
    /// Receives the feature id and the affected-elements producer, and returns the access level to
    /// grant.
    /// </summary>
    public delegate AcfFeaturePermissionAccess EvaluateFeaturePermissionAccess(ZalveLia.Acf.IAcfId featureId, ConcernedElementsEnumerable affectedElements);
}
