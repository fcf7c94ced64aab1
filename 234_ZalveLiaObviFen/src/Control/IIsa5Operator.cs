/*
 * An operator that is cloneable and also an IIsa5Pou, listing the data types of its inputs and its
 * outputs.
 */
using ZalveLia.Acf.Control;
using System;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5Operator : 
      IAcfOperator, 
      ICloneable,
      IIsa5Pou
    {
        IEnumerable<IAcfDataType> InputDataTypes { get; }

        IEnumerable<IAcfDataType> OutputDataTypes { get; }
    }
}
