/*
 * Stateless class whose empty constructor is internal, so only this assembly can create it.
 */
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;

namespace LORLEVEX.Framework.UI.ViewModels
{
  internal class UDCCoreStarterButtonsViewModel
  {
    internal UDCCoreStarterButtonsViewModel()
    {

    }
  }
}
