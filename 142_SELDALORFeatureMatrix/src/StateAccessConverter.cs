/*
 * Converts between FeatureState and the access-right enum in both directions. Enabled maps to
 * ReadWrite, Disabled to ReadOnly and Hidden to NoAccess. Unknown and any unlisted value fall to
 * the most restrictive result, so Unknown becomes NoAccess and comes back as Hidden.
 */
namespace SELDALOR.FeatureMatrix
{
    using ZalveLia.Acf.Core.Rights;

    public class StateAccessConverter
    {
        /// <summary>
        /// Example: Unknown shares the Hidden branch and yields NoAccess, so an unregistered
        /// feature grants nothing.
        /// </summary>
        public static AcfFeaturePermissionAccess StateToAccessRight(FeatureState state)

        {
            AcfFeaturePermissionAccess ret;
            switch (state)

            {
                case FeatureState.Enabled:
                    ret = AcfFeaturePermissionAccess.ReadWrite;
                    break;
                case FeatureState.Disabled:
                    ret = AcfFeaturePermissionAccess.ReadOnly;
                    break;
                case FeatureState.Hidden:
                default:
                    ret = AcfFeaturePermissionAccess.NoAccess;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Any access value not listed falls through to Hidden.
        /// </summary>
        public static FeatureState AccessRightToState(AcfFeaturePermissionAccess access)
        {
            FeatureState ret;
            switch (access)
            {
                case AcfFeaturePermissionAccess.ReadOnly:
                    ret = FeatureState.Disabled;
                    break;
                case AcfFeaturePermissionAccess.ReadWrite:
                // Full access (editable) has no FeatureState of its own and becomes Enabled.
                // Converting it back therefore yields ReadWrite, not AllAccess.
                case AcfFeaturePermissionAccess.AllAccess:
                    ret = FeatureState.Enabled;
                    break;
                case AcfFeaturePermissionAccess.NoAccess:
                default:
                    ret = FeatureState.Hidden;
                    break;
            }

            return ret;
        }
    }
}
