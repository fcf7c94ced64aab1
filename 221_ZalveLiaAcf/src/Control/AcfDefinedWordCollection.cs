/*
 * Typed collection of IAcfDefinedWord items, created empty or by copying a given sequence through
 * the AcfCollection base.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Control
{
    public class AcfDefinedWordCollection : AcfCollection<IAcfDefinedWord>
    {
        public AcfDefinedWordCollection()
            : base()
        {
        }

        public AcfDefinedWordCollection(IEnumerable<IAcfDefinedWord> definedwords)
            : base(definedwords)
        {
        }
    }
}
