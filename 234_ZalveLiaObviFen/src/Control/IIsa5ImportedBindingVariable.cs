/*
 * A variable view with a symbol dependency. It adds a settable default value, an IsLastValue flag,
 * and the same complex-member properties the exported variable has.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ImportedBindingVariable : IIsa5VariableView, IAcfSymbolDependency
    {
        IAcfValue DefaultValue { get; set; }

        bool IsLastValue { get; set; }

        bool IsFor61499 { get; }

        bool IsComplexMember { set; get; }

        string ComplexMemberName { set; get; }
    }
}
