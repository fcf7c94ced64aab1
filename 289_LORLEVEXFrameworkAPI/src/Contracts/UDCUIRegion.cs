/*
 * Holds the header, navigation panel and footer that CreateUDCCore reads to build the core view.
 */
namespace LORLEVEX.Framework.API.Contracts
{
    public class UDCUIRegion
    {
        public object Header { get; set; }

        public NavigationPanelRegion NavigationPanel { get; set; }

        public object Footer { get; set; }
    }
}
