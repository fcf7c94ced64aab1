/*
 * Change is 0 and Apply is 1, matching OnChange and OnApply in ValidationOptions.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum IsValidOn
    {
        Change = 0,
        Apply = 1
    }
}
