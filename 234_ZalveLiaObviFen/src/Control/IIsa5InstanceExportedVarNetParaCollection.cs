using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// The network parameter values of an exported binding variable instance.
    /// </summary>
    public interface IIsa5InstanceExportedVarNetParaCollection : IAcfCollection<IIsa5InstanceExportedVarNetPara>
    {
    }
}
