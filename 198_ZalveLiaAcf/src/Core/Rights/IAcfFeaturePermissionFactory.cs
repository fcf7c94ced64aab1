/*
 * Creates feature permissions from a SecurityElement, from a feature id alone or with access flags
 * or a PermissionState, or from a feature element.
 */
using System.Security;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfFeaturePermissionFactory : IAcfFactory, IAcfPart
    {
        IAcfFeaturePermission New(SecurityElement securityElement);
        IAcfFeaturePermission New(IAcfId featureId);
        /// <summary>
        /// The access values are flags that combine: AllAccess 0x03 is ReadOnly 0x01 together with
        /// ReadWrite 0x02.
        /// </summary>
        IAcfFeaturePermission New(IAcfId featureId, AcfFeaturePermissionAccess access);
        IAcfFeaturePermission New(IAcfId featureId, PermissionState access);
        IAcfFeaturePermission New(IAcfFeatureElement featureElement);
    }
}
