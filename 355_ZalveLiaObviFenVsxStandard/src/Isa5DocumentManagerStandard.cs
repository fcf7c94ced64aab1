/*
 * Subclasses the Isa5 document manager so that each library it creates through CreateLibrary is an
 * Isa5LibraryStandard, built on the provider passed to CreateLibrary.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Vsx.Standard
{
    [Guid("962d8C1E-CF4F-442b-AAEE-B7D015358566")]
    public class Isa5DocumentManagerStandard : Isa5DocumentManager
    {
        public Isa5DocumentManagerStandard(IServiceProvider host)
            : base(host)
        {
        }

        public override Isa5Library CreateLibrary(IServiceProvider provider)
        {
            return new Isa5LibraryStandard(provider);
        }
    }
}
