/*
 * Declares shared static routed commands; the windows that use them attach their own CanExecute
 * and Executed handlers.
 */
using System.Windows.Input;

namespace TorvaZa.ActivationNotifier
{
	public static class Commands
	{
		public static RoutedCommand ShowServerStatus = new RoutedCommand();
		public static RoutedCommand ShowRenewStatus = new RoutedCommand();
		public static RoutedCommand ShowMoreServerInfo = new RoutedCommand();
		public static RoutedCommand ShowMoreRenewInfo = new RoutedCommand();
		public static RoutedCommand StartFTAM = new RoutedCommand();
		public static RoutedCommand ExitApp = new RoutedCommand();
	}
}
