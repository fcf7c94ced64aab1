/*
 * With no explicit values, Up through Right are numbered 0 to 3 in order.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum FlipDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
