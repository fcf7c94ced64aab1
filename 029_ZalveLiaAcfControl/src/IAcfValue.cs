using System;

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
