namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// The content that a file parser has read from a file of the device.
    /// </summary>
    public interface IParsedItem
    {
    }
}
