/*
 * Takes paste inputs through write-only properties, then Do acts on them.
 */
using System.Collections.Generic;

namespace SELDALOR.TextBaseLadderEditor
{
    public interface IPastedGraphics
    {
        bool RungCopy { set; }

        string Text { set; }

        List<string> RungComments { set; }

        void Do();
    }
}
