namespace ZalveLia.Acf.Core.Rights
{
    using ZalveLia.Acf.Core.Rights.FeatureDefinition;

    /// <summary>
    /// Shortcuts to the global feature matrix for the editors (096's parameter panels and
    /// dictionary menus): the permissions that restrict editing during an online change and the
    /// variable groups.
    /// </summary>
    public static class AcfFeatureMatrixUtility
    {
        /// <summary>
        /// The online change edit restriction feature.
        /// </summary>
        public static readonly IAcfId FeatureOnlineChangeEditRestricted =
            new FeatureId(AcfFeatureOnlineChangeRestricted.GuidAcfOnlineChangeRestricted, AcfFeatureOnlineChangeRestricted.FeatureOnlineChangeEditRestricted);

        /// <summary>
        /// The variable groups feature of the IEC 61131 definitions; no file gives its name, it is
        /// named like the features beside it.
        /// </summary>
        public static readonly IAcfId FeatureVariableGroups =
            new FeatureId(FeatureDefinitionIec61131.guidFeatureDefinitionIec61131, "Variable Groups");

        /// <summary>
        /// The delete variable feature of the control definitions.
        /// </summary>
        public static readonly IAcfId FeatureDeleteVariable =
            new FeatureId(new System.Guid(FeatureDefinitionControl.GuidFeatureDefinitionControlString), FeatureDefinitionControl.FeatureDeleteVariable);

        /// <summary>
        /// The global matrix's permission to delete variables.
        /// </summary>
        public static IAcfFeaturePermission PermissionFeatureDeleteVariable
        {
            get { return GetFeaturePermission(GlobalFeatureMatrix, FeatureDeleteVariable); }
        }

        /// <summary>
        /// True when the permission, evaluated for the given elements, grants all access; a
        /// permission that is not evaluated per element grants none here.
        /// </summary>
        public static bool HasAllAccess(IAcfFeaturePermissionDynamicEvaluation permission, System.Collections.Generic.IEnumerable<IAcfElementFeatureArg> concernedElements)
        {
            return permission != null &&
                (permission.GetAllowedPermissionAccess(() => concernedElements) & AcfFeaturePermissionAccess.AllAccess) == AcfFeaturePermissionAccess.AllAccess;
        }

        /// <summary>
        /// The feature matrix of the application (no project or device context).
        /// </summary>
        public static IAcfGlobalFeatureMatrix GlobalFeatureMatrix
        {
            get { return Singleton<AcfFeatureMatrixImplementation>.Instance.GetGlobalFeatureMatrix(); }
        }

        /// <summary>
        /// The matrix's permission of the feature; one object for each feature, so its change
        /// event can be listened to.
        /// </summary>
        public static IAcfFeaturePermission GetFeaturePermission(IAcfGlobalFeatureMatrix matrix, IAcfId featureId)
        {
            return matrix.New(featureId);
        }

        /// <summary>
        /// The permission with the given access of a package's feature named featureName (270's
        /// import asks so for "Import Target Mismatch").
        /// </summary>
        public static IAcfFeaturePermission GetFeaturePermission(IAcfGlobalFeatureMatrix matrix, System.Guid packageGuid, string featureName, AcfFeaturePermissionAccess access)
        {
            return matrix.New(matrix.New(packageGuid, featureName), access);
        }

        /// <summary>
        /// True when restricted elements may be changed during an online change: the restriction
        /// feature has read-write access.
        /// </summary>
        public static bool CanModifyRestrictedElementsInOnlineChange
        {
            get
            {
                var permission = GetFeaturePermission(GlobalFeatureMatrix, FeatureOnlineChangeEditRestricted);
                return (permission.AllowedPermissionAccess & AcfFeaturePermissionAccess.ReadWrite) == AcfFeaturePermissionAccess.ReadWrite;
            }
        }

        /// <summary>
        /// True when the dictionary offers variable groups.
        /// </summary>
        public static bool IsVariableGroupsSupported
        {
            get { return GetFeaturePermission(GlobalFeatureMatrix, FeatureVariableGroups).IsAllowed(); }
        }
    }
}
