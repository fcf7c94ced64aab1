/*
 * Reports whether any project-selected, unequal difference in any port requires a power cycle; an
 * empty list gives false.
 */
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.OperationComponents
{
    public static class OperationExtensions
    {
        public static bool IsPowerCycleRequired( this List<IPortDifference> differences )
        {
            return differences.Any( x => x.DifferenceSelections.Any( y => !y.IsEqual && y.DifferenceRequiresPowerCycle && y.ProjectSelected ) );
        }
    }
}
