/*
 * Argument whose direction is fixed as output.
 */
using System;

namespace ZalveLia.Acf.Control.Imperative
{
    [Obsolete]
    public class AcfArgumentOutput : AcfArgument, IAcfArgumentOutput
    {
        public AcfArgumentOutput()
            : base(false)
        {
        }
    }
}
