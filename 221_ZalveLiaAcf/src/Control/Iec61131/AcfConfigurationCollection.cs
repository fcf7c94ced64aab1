/*
 * Configuration collection with no logic of its own; both constructors defer to AcfCollection, and
 * the second seeds it from the given sequence.
 */
using System.Collections.Generic;

using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Iec61131
{
    public class AcfConfigurationCollection : AcfCollection<IAcfConfiguration>
    {
        public AcfConfigurationCollection()
        { }
        public AcfConfigurationCollection(IEnumerable<IAcfConfiguration> configurations)
            : base(configurations)
        { }
    }
}
