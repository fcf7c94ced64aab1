/*
 * A plain property bag holding the navigation panel's view models and its workspace-blocking flag;
 * it has no logic and raises no change notifications.
 */
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;

namespace LORLEVEX.Framework.UI.Models
{
    /// <summary>
    /// Presentation Model for the NavigationPanelView
    /// </summary>
    public class NavigationPanelModel : INavigationPanelModel
    {
        public object WorkspaceViewModel { get; set; }
        public object NavigationBarViewModel { get; set; }
        public object StarterButtonsViewModel { get; set; }
        public bool BlockWorkspace { get; set; }
    }
}
