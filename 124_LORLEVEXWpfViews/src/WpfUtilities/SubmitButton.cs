using System.Windows.Controls;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.WpfUtilities
{
    /// <summary>
    /// The OK button of the device definition: disabled while the repository commits its data,
    /// enabled again when the data is committed.
    /// </summary>
    public class SubmitButton : Button, ISubscriber<SubmitButtonEventArgs>
    {
        public SubmitButton(IEventAggregator eventAggregator)
        {
            eventAggregator.Subscribe(this);
        }

        public void OnEvent(SubmitButtonEventArgs e)
        {
            Dispatcher.Invoke(() => IsEnabled = e.IsButtonEnabled);
        }
    }
}
