/*
 * A sub-POU collection that reports function blocks as its item type and inherits duplicate
 * checks, dependency cleanup and system variable syncing from its bases.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public class Isa5SubFunctionBlockCollection : Isa5SubPouCollection
    {
        public Isa5SubFunctionBlockCollection()
        {
        }

        public Isa5SubFunctionBlockCollection(IEnumerable<IAcfPou> pous)
            : base(pous)
        {
        }

        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5FunctionBlock);
        }
    }
}
