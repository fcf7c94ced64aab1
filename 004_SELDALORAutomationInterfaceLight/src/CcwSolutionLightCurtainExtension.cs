/*
 * Extension methods on ICcwSolution that find or create light-curtain projects. The catalog-id
 * overloads search the solution's device catalog case-insensitively and choose a firmware version,
 * the newest when none is given. They then pass that entry to the data overload, which calls
 * CreateCcwProject and then asks GetLightCurtainProject for the result. The list overload creates
 * one project per entry in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.AutomationInterface.LightCurtain.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.LightCurtain.Types
{
  public static class CcwSolutionLightCurtainExtension
  {
    public static ICcwLightCurtainProject GetLightCurtainProject(this ICcwSolution solution)
    {
      if (solution == null)
      {
        throw new ArgumentNullException("solution", "Solution cannot be null.");
      }

      // Returns null when Projects is null or holds no light-curtain project; when several exist,
      // the first in enumeration order wins.
      return solution.Projects?.OfType<ICcwLightCurtainProject>().FirstOrDefault();
    }

    public static ICcwLightCurtainProject CreateLightCurtainProject(this ICcwSolution solution, string catalogId, int version)
    {
      if (solution == null)
      {
        throw new ArgumentNullException("solution", "Solution cannot be null.");
      }

      if (string.IsNullOrEmpty(catalogId))
      {
        throw new ArgumentNullException("catalogId", "Catalog Identifier cannot be empty.");
      }

      // Keeps entries whose CatalogId matches ignoring case, so "abc" matches "ABC", then takes
      // the first with exactly this firmware version; an unknown version leaves null and throws
      // below.
      var curtainData =
        solution.DeviceCatalogProvider.GetDeviceDetailsOfType<ILightCurtainData>()
          .Where(d => string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase))
          .ToList()
          .FirstOrDefault(d => d.FirmwareVersion == version);

      if (curtainData == null)
      {
        throw new ArgumentException("No Light Curtain Data Available for catalog: " + catalogId);
      }

      return CreateLightCurtainProject(solution, curtainData);
    }

    public static ICcwLightCurtainProject CreateLightCurtainProject(this ICcwSolution solution, string catalogId)
    {
      if (solution == null)
      {
        throw new ArgumentNullException("solution", "Solution cannot be null.");
      }

      if (string.IsNullOrEmpty(catalogId))
      {
        throw new ArgumentNullException("catalogId", "Catalog Identifier cannot be empty.");
      }

      // Sorting descending puts the newest version first; for versions 3, 5 and 4, FirstOrDefault
      // gives 5. The query is deferred, so Any and FirstOrDefault each enumerate the catalog.
      var firmwareVersions =
        solution.DeviceCatalogProvider.GetDeviceDetailsOfType<ILightCurtainData>()
          .Where(d => string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase))
          .Select(pv => pv.FirmwareVersion)
          .OrderByDescending(x => x);

      if (!firmwareVersions.Any())
      {
        throw new ArgumentException("No Light Curtain data is available for catalog: " + catalogId);
      }

      // The version overload repeats the catalog search to get the entry for the chosen version.
      return CreateLightCurtainProject(solution, catalogId, firmwareVersions.FirstOrDefault());
    }

    public static ICcwLightCurtainProject CreateLightCurtainProject(this ICcwSolution solution, ILightCurtainData lightCurtainData)
    {
      if (solution == null)
      {
        throw new ArgumentNullException("solution", "Solution cannot be null.");
      }

      if (lightCurtainData == null)
      {
        throw new ArgumentNullException("lightCurtainData", "Light Curtain data cannot be null.");
      }

      // The returned project is whatever GetLightCurtainProject finds first afterwards, which need
      // not be the one just created if the solution already held a light-curtain project.
      solution.CreateCcwProject(lightCurtainData);

      return solution.GetLightCurtainProject();
    }

    public static ICcwLightCurtainProject CreateLightCurtainProject(this ICcwSolution solution, IEnumerable<ILightCurtainData> lightCurtainDataList)
    {
      if (solution == null)
      {
        throw new ArgumentNullException("solution", "Solution cannot be null.");
      }

      if (lightCurtainDataList == null)
      {
        throw new ArgumentNullException("lightCurtainDataList", "Light Curtain data collection cannot be null.");
      }

      // An empty list creates nothing, and the call returns an existing light-curtain project or
      // null.
      foreach (var lightCurtainData in lightCurtainDataList)
      {
        solution.CreateCcwProject(lightCurtainData);
      }

      return solution.GetLightCurtainProject();
    }
  }
}
