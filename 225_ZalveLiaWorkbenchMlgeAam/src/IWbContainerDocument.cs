namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// The document of a container (a language container's document). No caller uses a member of its own.
  /// </summary>
  public interface IWbContainerDocument
  {
  }
}
