/*
 * Exposes a collection of per-instance exported VarNetPara entries and creates a new entry from an
 * IIsa5VarNetPara and a string value.
 */
using ZalveLia.Acf;


namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5InstanceExportedVarNetParaCollectionProvider : 
      IAcfServiceProviderElement
    {
        IIsa5InstanceExportedVarNetParaCollection InstanceExportedVarNetParaCollection { get; }

        IIsa5InstanceExportedVarNetPara CreateInstanceExportedVarNetPara(IIsa5VarNetPara varNetPara, string paraValue);
    }
}
