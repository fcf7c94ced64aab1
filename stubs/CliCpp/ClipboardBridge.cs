// Stand-in for the program's C++/CLI clipboard helper (CliCpp), which cannot be built here: it read the
// rung comments that another ladder editor puts on the clipboard in its own native object format. That
// format is not in the tree, so the stand-in finds no comments and pasted rungs keep theirs empty.
using System.Collections.Generic;

namespace CliCpp
{
    public static class ClipboardBridge
    {
        /// <summary>The comments of the copied rungs, one per rung, in order.</summary>
        public static List<string> ReadClipperboardEx()
        {
            return new List<string>();
        }
    }
}
