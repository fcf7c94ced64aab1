/*
 * A variable view exported through a binding, which also provides per-instance VarNetPara entries
 * and settable complex-member properties.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ExportedBindingVariable : IIsa5VariableView, IIsa5InstanceExportedVarNetParaCollectionProvider
    {
        bool IsFor61499 { get; }

        bool IsComplexMember { set; get; }

        string ComplexMemberName { set; get; }

    }
}
