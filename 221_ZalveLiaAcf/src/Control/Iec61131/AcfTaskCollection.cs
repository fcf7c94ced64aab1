/*
 * Task collection with no logic of its own; both constructors defer to AcfCollection, and the
 * second seeds it from a sequence.
 */
using System.Collections.Generic;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    public class AcfTaskCollection : ZalveLia.Acf.AcfCollection<IAcfTask>
    {
        public AcfTaskCollection()
        { }
        public AcfTaskCollection(IEnumerable<IAcfTask> tasks)
            : base(tasks)
        { }
    }
}
