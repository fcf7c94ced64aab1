/*
 * Orders instructions for sorting: nulls first, then by position in an optional custom name list,
 * or by ordinal name comparison when no list is given.
 */
using System;
using System.Collections.Generic;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.Micro800.InstructionLibrary
{
    public class InstructionOrderComparer : IComparer<IInstruction>
    {
        private readonly List<string> customOrders;

        public InstructionOrderComparer(List<string> orders)
        {
            customOrders = orders;
        }

        #region IComparer<IInstruction> Members

        public int Compare(IInstruction x, IInstruction y)
        {
            if (x == null && y != null)
            {
                return -1;
            }

            if (x != null && y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return 0;
            }

            if (customOrders != null)
            {
                // IndexOf yields -1 for names not in the list, so unlisted names sort before
                // listed ones; with the list {"ADD","SUB"}, comparing SUB with ADD gives 1 - 0 =
                // 1.
                return customOrders.IndexOf(x.Name) - customOrders.IndexOf(y.Name);
            }

            return String.CompareOrdinal(x.Name, y.Name);
        }

        #endregion
    }
}
