/*
 * Argument whose direction is fixed as input.
 */
using System;

namespace ZalveLia.Acf.Control.Imperative
{
    [Obsolete]
    public class AcfArgumentInput: AcfArgument, IAcfArgumentInput
    {
        public AcfArgumentInput():base(true)
        {
        }
    }
}
