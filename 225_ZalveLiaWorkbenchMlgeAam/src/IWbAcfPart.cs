namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// A workbench part that is also a framework part (factories, stencils). No caller uses a member of its own.
  /// </summary>
  public interface IWbAcfPart : Workbench.Aam.IWbPart, ZalveLia.Acf.IAcfPart
  {
  }
}
