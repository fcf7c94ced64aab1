// The icons of the controller project tree's nodes that the device view also shows; the art is not in the
// tree, so each is a blank placeholder.
namespace ZalveLia.ObviFen.Nodes
{
    public static class NodeIcons
    {
        public static System.Drawing.Icon Interrupt => System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
    }
}
