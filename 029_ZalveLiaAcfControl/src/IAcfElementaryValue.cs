/*
 * Holds one elementary value and exposes it through one typed property per elementary type, from
 * BoolValue to WStringValue. Dates and times are given both as .NET values and as IEC 61131 text.
 * DataType is redeclared with new so it can be set on the value itself. Accessors of uint, ulong,
 * ushort and sbyte are marked non-CLS-compliant, since those types are not in the CLS.
 */
using System;
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfElementaryValue : IAcfValue, IAcfTypedElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IFormattable
    {
        /// <summary>
        /// The type of the value, set on a new value before its text is parsed (096).
        /// </summary>
        new IAcfDataType DataType { get; set; }

        bool BoolValue { get; set; }

        byte ByteValue { get; set; }

        DateTime DateValue { get; set; }

        string IEC61131DateValue { get; set; }

        int DintValue { get; set; }

        DateTime DTValue { get; set; }

        [CLSCompliant(false)]
        uint DWordValue { get; set; }

        /// <summary>
        /// The widths follow the types: IntValue is 16-bit, DintValue 32-bit and LintValue 64-bit.
        /// </summary>
        short IntValue { get; set; }

        long LintValue { get; set; }

        double LRealValue { get; set; }

        [CLSCompliant(false)]
        ulong LWordValue { get; set; }

        float RealValue { get; set; }

        [CLSCompliant(false)]
        sbyte SintValue { get; set; }

        string StringValue { get; set; }

        TimeSpan TimeValue { get; set; }

        string IEC61131TimeValue { get; set; }

        DateTime TimeOfDayValue { get; set; }

        [CLSCompliant(false)]
        uint UDintValue { get; set; }

        [CLSCompliant(false)]
        ushort UIntValue { get; set; }

        [CLSCompliant(false)]
        ulong ULintValue { get; set; }

        /// <summary>
        /// USintValue is a byte, which is CLS compliant, so unlike SintValue's sbyte it carries no
        /// CLSCompliant(false).
        /// </summary>
        byte USintValue { get; set; }

        [CLSCompliant(false)]
        ushort WordValue { get; set; }

        string WStringValue { get; set; }
    }
}
