/*
 * Holds three integer references, named for an instance, an exported binding variable and a
 * VarNetPara, together with a string value.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5InstanceExportedVarNetPara : IAcfElement
    {
        int RefInstance { get; set; }

        int RefExportedBindingVar { get; set; }

        int RefVarNetPara { get; set; }

        string Value { get; set; }
    }
}
