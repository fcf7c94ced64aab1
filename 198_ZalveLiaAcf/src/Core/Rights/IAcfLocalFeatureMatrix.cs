/*
 * A per-plugin dictionary of feature permissions keyed by id that can create ids and permissions,
 * with its own Id, a RevertAll call and a write-only access setter.
 */
using System.Collections.Generic;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfLocalFeatureMatrix : IAcfIdFactory, IAcfFeaturePermissionFactory, IAcfFactory, IAcfPart, System.Collections.IEnumerable, IDictionary<IAcfId, IAcfFeaturePermission>, ICollection<KeyValuePair<IAcfId, IAcfFeaturePermission>>, IEnumerable<KeyValuePair<IAcfId, IAcfFeaturePermission>>, IAcfFeaturePermissionCollection, INotifyFeaturePermissionAccessChanged
    {
        IAcfId Id { get; }
        void RevertAll();
        AcfFeaturePermissionAccess FeaturePermissionAccess { set; }
    }
}
