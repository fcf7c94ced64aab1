/*
 * A list of four-value tuples whose extra Add overload builds each tuple from four separate items.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.TextBaseLadderEditor
{
    public class TupleList<T1, T2, T3, T4> : List<Tuple<T1, T2, T3, T4>>
    {
        public void Add(T1 item, T2 item2, T3 item3, T4 item4)
        {
            Add(new Tuple<T1, T2, T3, T4>(item, item2, item3, item4));
        }
    }
}
