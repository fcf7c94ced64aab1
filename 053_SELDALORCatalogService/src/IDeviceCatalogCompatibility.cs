/*
 * Checks a project against a product version, giving back a message and a flag.
 */
namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalogCompatibility
  {
    bool ValidateProject(string ccwProductVersion, out string messageOnInvalid, out int validityFlag);
  }
}
