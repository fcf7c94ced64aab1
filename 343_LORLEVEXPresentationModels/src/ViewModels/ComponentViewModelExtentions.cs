/*
 * Lets code holding a plain IComponentViewModel ask for load, save and dirty checks. Each call is
 * forwarded only when the object implements the needed interface; otherwise it does nothing or
 * reports clean.
 */
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public static class ComponentViewModelExtentions
   {
      public static void RetrieveFromModel(this IComponentViewModel componentViewModel)
      {
         if (componentViewModel is IDataComponentViewModel)
         {
            ((IDataComponentViewModel)componentViewModel).RetrieveFromModel();
         }
      }

      public static void UpdateToModel(this IComponentViewModel componentViewModel)
      {
         if (componentViewModel is IDataComponentViewModel)
         {
            ((IDataComponentViewModel)componentViewModel).UpdateToModel();
         }
      }

      /// <summary>
      /// A null view model, or one without IDirtyState, yields false.
      /// </summary>
      public static bool IsDirty(this IComponentViewModel componentViewModel)
      {
         IDirtyState viewModelToCheck = componentViewModel as IDirtyState;
         bool result = false;
         if (viewModelToCheck != null)
         {
            result = viewModelToCheck.IsDirty();
         }
         return result;
      }
   }
}
