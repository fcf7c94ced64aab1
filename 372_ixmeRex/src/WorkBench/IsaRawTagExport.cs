/*
 * Wraps a list of IsaRawTag objects. The constructor starts the list empty, so RawTags is not null
 * unless a caller assigns null.
 */
using System.Collections.Generic;

namespace ixmeRex.WorkBench
{
    public class IsaRawTagExport
    {
        private List<IsaRawTag> rawTags;

        public List<IsaRawTag> RawTags
        {
            get { return rawTags; }
            set { rawTags = value; }
        }

        public IsaRawTagExport()
        {
            rawTags = new List<IsaRawTag>();
        }
    }
}
