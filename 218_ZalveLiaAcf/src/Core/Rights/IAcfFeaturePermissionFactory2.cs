/*
 * Adds a factory method that creates a feature permission bound to an access-evaluation callback.
 */
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfFeaturePermissionFactory2 : IAcfFeaturePermissionFactory
    {
        IAcfFeaturePermission New(IAcfId featureId, EvaluateFeaturePermissionAccess evaluateFeaturePermissionAccessCallback);
    }
}
