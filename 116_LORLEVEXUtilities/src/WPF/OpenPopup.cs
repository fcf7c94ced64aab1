/*
 * None is 0 and is therefore the default; Nibble and AllEditable follow as 1 and 2.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum OpenPopup
    {
        None = 0,
        Nibble = 1,
        AllEditable = 2
    }
}
