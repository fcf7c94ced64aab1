/*
 * DataLayer is 0, the source AddValidation uses when none is given.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum ValidationSource
    {
        DataLayer = 0,
        ViewLayer = 1
    }
}
