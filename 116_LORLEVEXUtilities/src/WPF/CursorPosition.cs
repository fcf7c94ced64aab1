/*
 * Begin and Type alias Start and All, so they compare equal to them.
 */
namespace LORLEVEX.Utilities.WPF
{
    internal enum CursorPosition
    {
        Start = 0,
        End = 1,
        All = 2,
        Begin = Start,
        Type = All
    }
}
