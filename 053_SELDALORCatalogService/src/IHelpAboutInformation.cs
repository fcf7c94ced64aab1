/*
 * About data for one component, with nested entries for its subcomponents. HelpAboutInformation
 * implements it.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.CatalogService
{
  public interface IHelpAboutInformation
  {
    string Name { get; }

    string Copyright { get; }

    Version Version { get; }

    Uri Url { get; }

    IEnumerable<IHelpAboutInformation> SubcomponentHelpAboutInformation { get; }
  }
}
