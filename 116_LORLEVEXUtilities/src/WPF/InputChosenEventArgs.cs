/*
 * Routed event arguments reporting which message button was chosen, fixed at construction because
 * the setter is private.
 */
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
	public class InputChosenEventArgs : RoutedEventArgs
	{
		public MessageInputButtons SelectedButton
		{
			get;
			private set;
		}

		public InputChosenEventArgs(RoutedEvent routedEvent, MessageInputButtons selectedButton)
			: base(routedEvent)
		{
			this.SelectedButton = selectedButton;
		}
	}
}
