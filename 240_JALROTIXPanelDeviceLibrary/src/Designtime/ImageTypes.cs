/*
 * Lists the image file formats jpg, png and bmp.
 */
namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    internal enum ImageTypes
    {
        jpg,
        png,
        bmp
    }
}
