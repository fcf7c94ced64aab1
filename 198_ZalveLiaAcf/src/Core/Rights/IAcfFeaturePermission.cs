using System;
using System.Security;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A permission for a single feature, with an access level and an optional count limit.
    /// </summary>
    public interface IAcfFeaturePermission : IPermission, IUnrestrictedPermission, ISecurityEncodable, ICloneable, INotifyFeaturePermissionAccessChanged
    {
        IAcfId Id { get; }
        /// <summary>
        /// Set-only; it changes the permission state as a whole.
        /// </summary>
        PermissionState FeaturePermissionState { set; }
        AcfFeaturePermissionAccess FeaturePermissionAccess { get; set; }
        /// <summary>
        /// The highest access that can be granted, which may be below FeaturePermissionAccess.
        /// </summary>
        AcfFeaturePermissionAccess AllowedPermissionAccess { get; }
        bool IsAllowed();
        /// <summary>
        /// Restores the permission to its default access.
        /// </summary>
        void RevertPermission();
        /// <summary>
        /// Limitations on the number of element which can be created for this feature
        /// </summary>
        /// <remarks>
        ///  MaxCountAllowed = 0 and IsLimited = true: no element of this type allowed
        ///  IsLimited = false: no limitations
        /// </remarks>
        IAcfLimit Limitations { get; }
    }
}
