/*
 * Binds the window to a server query, creating one when none is passed. On load it starts the
 * server check only if the query has not started, so a query that is already running or finished
 * is shown as it is. The more-info command is enabled only when help is available.
 */
using System.Windows;
using System.Windows.Input;

namespace TorvaZa.ActivationNotifier
{
	/// <summary>
	/// Interaction logic for ServerStatusWindow.xaml
	/// </summary>
	public partial class ServerStatusWindow : Window
	{
		private readonly ServerQuery query;
		private readonly IHelp help;

		public ServerStatusWindow(IHelp help, ServerQuery query)
		{
			this.help = help;

			if (query == null)
				query = new ServerQuery();

			this.query = query;
			DataContext = query;
			InitializeComponent();
		}

		private void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			if (ServerQuery.OpState.NotStarted == query.OperationState)
				query.BeginCheckServers();
		}

		private void OnClose(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void ShowMoreServerInfoCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = help.IsHelpAvailable();
		}

		private void ShowMoreServerInfoExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			help.Show();
			e.Handled = true;
		}
	}
}
