/*
 * Implemented by components that supply entries for an about display.
 */
using System.Collections.Generic;

namespace SELDALOR.CatalogService
{
  public interface IHelpAbout
  {
    IEnumerable<IHelpAboutInformation> GetHelpAboutInformation();
  }
}
