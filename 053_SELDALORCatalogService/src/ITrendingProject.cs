using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.CatalogService
{
  /// <summary>
  /// A trend project: the CAM project that the trend catalog creates (026's TrendingLib). The shell
  /// utilities tell trend projects from device projects by it, e.g. a solution holding only trend
  /// projects counts as empty.
  /// </summary>
  public interface ITrendingProject : IAcfCamProject
  {
  }
}
