/*
 * Holds the GUID strings for the package and its command set as compile-time constants.
 */
namespace SELDALOR.NavigationService
{
    static class GuidList
    {
        public const string guidRA_CCW_NavigationServicePkgString = "f2c8dbb2-458c-4e3f-a4af-8f19a4de0637";
        public const string guidRA_CCW_NavigationServiceCmdSetString = "e9ff4075-1059-4a21-9827-e001f8d879a9";
    };
}
