using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to represent a device info.
    /// </summary>
    public interface IAcfDeviceInfo : IAcfSymbolicElement
    {
        #region properties

        /// <summary>
        /// Gets or sets whether the device is little or big endian.
        /// </summary>
        bool IsBigEndian
        {
            // Byte order of the device; values laid out for it must follow this setting.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alignment mode of this device.
        /// </summary>
        int Alignment
        {
            // Alignment mode of the device, which bears on how values are laid out for it.
            get;
            set;
        }

        /// <summary>
        /// Gets the image for this device.
        /// </summary>
        BitmapSource Image
        {
            // A WPF bitmap, so reading it ties callers to PresentationCore.
            get;
        }
        #endregion
    }
}
