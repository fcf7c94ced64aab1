/*
 * Holds one tag dimension as a pair of int bounds, Start and End, which can be set freely and are
 * both zero after the parameterless constructor.
 */
using System.Collections.Generic;

namespace ixmeRex.ZalveLia
{
    public class ZalveLiaTagDimension
    {
        int start;
        int end;

        public int Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public int End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        public ZalveLiaTagDimension()
        {
            this.start = 0;
            this.end = 0;
        }
    }
}
