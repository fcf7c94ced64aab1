using System.Drawing;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay
{
    /// <summary>
    /// Images of the LCD display view: the filter button and the error mark of a row whose variable is gone.
    /// The art is not in the tree: each is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resource
    {
        private static Bitmap _filter;
        private static Bitmap _sferror;

        internal static Bitmap Filter { get { return _filter ?? (_filter = new Bitmap(16, 16)); } }
        internal static Bitmap SFERROR { get { return _sferror ?? (_sferror = new Bitmap(16, 16)); } }
    }
}
