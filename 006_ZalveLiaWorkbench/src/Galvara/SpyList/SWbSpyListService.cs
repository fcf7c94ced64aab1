namespace ZalveLia.Workbench.Aam.SpyList
{
  /// <summary>
  /// The service type under which the shell offers the IWbSpyListService (096, 184, 361 ask for
  /// it by this type).
  /// </summary>
  public interface SWbSpyListService
  {
  }
}
