namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// A link between two connectors. No caller uses a member of its own.
  /// </summary>
  public interface IWbLink
  {
  }
}
