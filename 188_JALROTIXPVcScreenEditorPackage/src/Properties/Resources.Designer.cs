// Strongly typed access to the screen editor's images.
namespace JALROTIX.PVcScreenEditorPackage.Properties
{
    internal class Resources
    {
        // The user-defined object icon was lost with the .resx: a blank placeholder.
        internal static System.Drawing.Bitmap UDO => new System.Drawing.Bitmap(16, 16);
    }
}
