/*
 * Wraps a List<T> as a stack value; the parameterless constructor starts from a new empty list
 * rather than null.
 */
using System.Collections.Generic;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcListStackData<T> : AcfValueStackData<List<T>>
    {
        public Isa5SfcListStackData(List<T> list)
            : base(list)
        {
        }

        public Isa5SfcListStackData()
            : base(new List<T>())
        {
        }
    }
}
