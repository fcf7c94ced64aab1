/*
 * Maps feature ids to permissions as a dictionary, can create ids and permissions itself, and
 * hands out the local matrix for a given plugin id.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfGlobalFeatureMatrix : IAcfIdFactory, IAcfFeaturePermissionFactory, IAcfFactory, IAcfPart, INotifyFeaturePermissionAccessChanged, IDictionary<IAcfId, IAcfFeaturePermission>, ICollection<KeyValuePair<IAcfId, IAcfFeaturePermission>>, IEnumerable<KeyValuePair<IAcfId, IAcfFeaturePermission>>, System.Collections.IEnumerable, IAcfFeaturePermissionCollection
    {
        IAcfLocalFeatureMatrix GetLocalFeatureMatrix(IAcfId pluginId);
    }
}
