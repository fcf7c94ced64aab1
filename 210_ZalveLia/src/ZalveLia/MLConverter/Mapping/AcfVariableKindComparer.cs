/*
 * Orders variable kinds as InOut, then VarInput, then VarOutput by their position in a fixed list,
 * for use in sorting.
 */
using ZalveLia.Acf.Control;

using System.Collections.Generic;

namespace ZalveLia.MLConverter.Mapping
{
    public class AcfVariableKindComparer : IComparer<AcfVariableKind>
    {
        public AcfVariableKindComparer()
        {
            OrderedTypes = new List<AcfVariableKind>
                               {
                                   AcfVariableKind.InOut,
                                   AcfVariableKind.VarInput,
                                   AcfVariableKind.VarOutput
                               };
        }

        private IList<AcfVariableKind> OrderedTypes { get; set; }

        public int Compare(AcfVariableKind x, AcfVariableKind y)
        {
            int xIndex = OrderedTypes.IndexOf(x);
            int yIndex = OrderedTypes.IndexOf(y);
            // A kind not in the list gets index -1, so it sorts before InOut and compares equal to
            // any other unlisted kind.
            return xIndex.CompareTo(yIndex);
        }
    }
}
