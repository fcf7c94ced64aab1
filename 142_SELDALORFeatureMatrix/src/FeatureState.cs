/*
 * Visibility and usability of a feature; Unknown means not registered.
 */
namespace SELDALOR.FeatureMatrix
{
    public enum FeatureState
    {
        Unknown,
        Hidden,
        Enabled,
        Disabled,
    }
}
