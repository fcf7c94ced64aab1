// The images of the device-view pages (page and section icons); the art is not in the tree, so each is a blank
// placeholder.
namespace ZalveLia.ObviFen.Workbench.DeviceView.Properties
{
    internal class Resources
    {
        internal static System.Drawing.Bitmap Info => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap Failover => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap Binding => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap IODevice => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap Properties => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap TargetFeaturesImage => new System.Drawing.Bitmap(16, 16);
    }
}
