using System.Runtime.InteropServices;

namespace SELDALOR.CatalogService
{
  /// <summary>
  /// Service type under which the catalog package registers its ICatalogService and under which
  /// other packages fetch it (GetGlobalService(typeof(SCatalogService))). No file gives its GUID,
  /// so a fresh one is chosen.
  /// </summary>
  [Guid("F773BE6A-8554-407A-887F-1E937EFBB623")]
  public interface SCatalogService
  {
  }
}
