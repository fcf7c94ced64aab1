/*
 * Internal contracts behind the navigation panel and core layout view models. They hold the
 * panel's workspace, navigation bar and starter-button view models, a workspace-blocking flag, the
 * layout's header, footer and panel slots, blocking content and filter, and a header title, typed
 * as object so any view model fits.
 */
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;

namespace LORLEVEX.Framework.Contracts.UI.Interfaces.Models
{
  internal interface INavigationPanelModel
  {
    object WorkspaceViewModel { get; set; }
    object NavigationBarViewModel { get; set; }
    object StarterButtonsViewModel { get; set; }
    bool BlockWorkspace { get; set; }
  }

  internal interface IUDCCoreBlockingItemModel
  {
    object BlockingContentViewModel { get; }

    object BlockingFilterViewModel { get; }
  }

  internal interface IUDCCoreHeaderModel
  {
    string Title { get; set; }
  }

  internal interface IUDCCoreModel
  {
    object HeaderViewModel { get; set; }

    object FooterViewModel { get; set; }

    object NavigationPanelViewModel { get; set; }
  }
}
