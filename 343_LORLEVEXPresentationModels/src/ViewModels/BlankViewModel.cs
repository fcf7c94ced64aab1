/*
 * Empty component view model that the builders return when no model is available.
 */
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class BlankViewModel : IComponentViewModel
   {
      public BlankViewModel()
      {
      }
   }
}
