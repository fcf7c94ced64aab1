/*
 * Stateless class with only an empty parameterless constructor.
 */
namespace LORLEVEX.Framework.UI.ViewModels
{
  internal class UDCBlockingFilterViewModel
  {
    public UDCBlockingFilterViewModel()
    {
    }

  }
}
