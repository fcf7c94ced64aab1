using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A value of a data type: the initial value of a variable or the value of an expression.
    /// </summary>
    public interface IAcfValue : IAcfTypedElement, IFormattable
    {
        IAcfDataType DataType { get; }
        object Value { get; }
    }
}
