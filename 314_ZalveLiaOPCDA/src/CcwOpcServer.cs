using ZalveLia.OPC.DA;
using ZalveLia.Opc.ConfigurationInfo.DotNetUtil;

namespace ZalveLia.OPC.DA
{
  /// <summary>
  /// This component implements the custom opc da interfaces (see ZalveLia.OPC.DA.Library, namespace ZalveLia.OPC.DA, IsaOpcServer.cs)
  /// </summary>
  internal class CcwOpcServer : IsaOpcServer
  {
    /// <summary>
    /// Construction is left entirely to IsaOpcServer.
    /// </summary>
    public CcwOpcServer()
      : base()
    {

    }

    /// <summary>
    /// Supplies the CcwLoader so the base server loads projects through this application's loader.
    /// </summary>
    internal override Isa5Loader AllocateLoader(MyCreator aCreator, int refreshRate, ParamContainer theUserParams)
    {
      return new CcwLoader(aCreator, refreshRate, theUserParams);
    }

    /// <summary>
    /// Supplies the CcwParamContainer so settings are held in this application's container type.
    /// </summary>
    protected override ParamContainer CreateParamContainer()
    {
      return new CcwParamContainer();
    }

  }
}
