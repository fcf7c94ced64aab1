/*
 * Declares a view on one variable, with a settable subfield name and field data type.
 */
using System.ComponentModel.Composition;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableViewpoint
    {
        IAcfVariable Variable { get; }
        string SubfieldName { get; set; }
        IAcfDataType FieldDataType { get; set; }
    }
}
