/*
 * Carries a pair of integers, X and Y, on the parse stack. Both are fixed in the constructor and
 * exposed only through getters, so a point cannot change after it is created.
 */
namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfPointStackData
        : StackData
    {
        //------------------------------------------------------------
        // Construction:
        //------------------------------------------------------------

        public AcfPointStackData(int x, int y)
        {
            _x = x;
            _y = y;
        }

        //------------------------------------------------------------
        // Properties:
        //------------------------------------------------------------

        public int X
        {
            get
            {
                return _x;
            }
        }

        public int Y
        {
            get
            {
                return _y;
            }
        }

        //------------------------------------------------------------
        // Fields:
        //------------------------------------------------------------

        private int _x;

        private int _y;
    }
}
