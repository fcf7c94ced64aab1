using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using stdole;

namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// need to let VS EZ Menu Editor know the details VM of the images we created
    /// In order to let VS EZ Menu Editor consume these Resources, we need to convert these resources from Image class to IPictureDisp
    /// </summary>
    [SuppressMessage("ReSharper", "All")]
    public class RmdIconConverter : AxHost
    {
        /// <summary>
        /// AxHost is derived from only to reach its protected static converter; no instance is ever
        /// created.
        /// </summary>
        private RmdIconConverter() : base(string.Empty) {}
        
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = @"Marked as SecurityCritical")]
        [SecurityCritical]
        public static IPictureDisp GetIPictureDispFromImage(Image image)
        {
            // Turns a GDI+ Image into the OLE picture that command bar buttons accept.
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
