/*
 * Adds a GetColor extension that turns a Visual Studio system color ID into a WPF Color.
 */
using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace TORLELIX.Utility
{
    internal static class ShellColorTableExtensions
    {
        public static System.Windows.Media.Color GetColor(this IVsUIShell2 uiShell, __VSSYSCOLOREX colorID)
        {
            uint c;
            uiShell.GetVSSysColorEx((int)colorID, out c);
            // On a little-endian machine GetBytes puts the low byte first, so bytes 0, 1 and 2 are
            // red, green and blue of the COLORREF-style value. The top byte is dropped, and
            // FromRgb sets alpha to 255.
            byte[] rgb = System.BitConverter.GetBytes(c);
            return System.Windows.Media.Color.FromRgb(rgb[0], rgb[1], rgb[2]);
        }
    }
}
