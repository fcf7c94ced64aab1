/*
 * Exposes a WiringDRVComparer over objects through the non-generic IComparer interface, and passes
 * every comparison to the instance created in the constructor.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZalveLia.Workbench.GridUtilities
{
    public class ColumnGridItemComparer : IComparer
    {
        public ColumnGridItemComparer()
        {
            comparer = new WiringDRVComparer<object>(); 
        }

        public int Compare(object x, object y)
        {
            return comparer.Compare(x, y); 
        }

        IComparer<object> comparer;
    }
}
