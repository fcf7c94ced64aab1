/*
 * Selects 8 or 16 bytes; the underlying values are 0 and 1, not the counts.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum DisplayByteCount
    {
        _08Bytes = 0,
        _16Bytes = 1
    }
}
