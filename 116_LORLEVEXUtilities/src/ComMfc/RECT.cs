/*
 * Four signed edge coordinates, laid out sequentially as left, top, right, bottom.
 */
namespace LORLEVEX.Utilities.ComMfc
{
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
