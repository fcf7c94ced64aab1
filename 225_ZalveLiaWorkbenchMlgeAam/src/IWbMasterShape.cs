namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// A shape as a stencil's master defines it. No caller uses a member of its own.
  /// </summary>
  public interface IWbMasterShape
  {
  }
}
