namespace ZalveLia.Workbench.Aam.SpyList
{
  /// <summary>
  /// The service type under which the shell offers the IWbSpyListService (096, 184, 361 ask for
  /// it by this type).
  /// </summary>
  // Services are found by GUID, and Mono gives a type with no Guid attribute the empty GUID: this one is new.
  [System.Runtime.InteropServices.Guid("55b85380-f069-4de0-ad83-b7084a8d5bd8")]
  public interface SWbSpyListService
  {
  }
}
