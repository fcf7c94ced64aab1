using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.Repository
{
   /// <summary>
   /// Onboard component that manages the event for when the Submit button is clicked or not
   /// </summary>
   public class SubmitEventItem
   {
      internal EventAggregator RepositoryEventAggregator { get;set;}

      /// <summary>
      /// Disables the submit button while data is committed; does nothing when no aggregator is
      /// set.
      /// </summary>
      public void CommittingData()
      {
         if (RepositoryEventAggregator.IsNotNull())
            RepositoryEventAggregator.SynchronousPublish(
               new SubmitButtonEventArgs { IsButtonEnabled = false });
      }

      /// <summary>
      /// Re-enables the submit button; like CommittingData it does nothing when no aggregator is
      /// set.
      /// </summary>
      public void DataCommitted()
      {
            if (RepositoryEventAggregator.IsNotNull())
               RepositoryEventAggregator.SynchronousPublish(
                  new SubmitButtonEventArgs { IsButtonEnabled = true });

      }
   }
}
