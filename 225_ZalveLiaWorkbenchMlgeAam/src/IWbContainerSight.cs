namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// The view (sight) of a container document. No caller uses a member of its own.
  /// </summary>
  public interface IWbContainerSight
  {
  }
}
