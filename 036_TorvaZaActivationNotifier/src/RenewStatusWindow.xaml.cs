/*
 * Binds the window to a renewal query and starts its renewal check on load if none has begun. It
 * passes the ticked rows' serial number and binding ID pairs to the query for renewal. The Renew
 * button is enabled only while at least one row is ticked. While renewals are pending or
 * attempted, each query property change re-fits the grid columns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.ActivationNotifier
{
	public partial class RenewStatusWindow : Window
	{
		private readonly RenewQuery query;
		private readonly IHelp help;


		public RenewStatusWindow(IHelp help, RenewQuery query, IToolModel model)
		{
			this.help = help;

			if (query == null)
				query = new RenewQuery(model);

			this.query = query;
			DataContext = query;
			InitializeComponent();
		}


		private void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			// The change handler is attached only when this window starts the query; OnClose
			// detaches it.
			if (RenewQuery.OpState.NotStarted == query.OperationState)
			{
				query.BeginCheckRenewals(true);
				query.PropertyChanged += OnPropertyChanged;
			}
		}

		private void OnClose(object sender, RoutedEventArgs e)
		{
			query.PropertyChanged -= OnPropertyChanged;
			Close();
		}

		private void ShowMoreRenewInfoCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = help.IsHelpAvailable();
		}

		private void ShowMoreRenewInfoExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			help.Show();
			e.Handled = true;
		}

		private void OnActivationUnChecked(object sender, RoutedEventArgs e)
		{
			var enableRenewButton = false;
			foreach (RenewStatusItem item in _gridView.Items)
			{
				if (item.IsSelected)
				{
					enableRenewButton = true;
					break;
				}
			}
			_buttonRenew.IsEnabled = enableRenewButton;
		}

		private void OnActivationChecked(object sender, RoutedEventArgs e)
		{
			var enableRenewButton = false;
			foreach (RenewStatusItem item in _gridView.Items)
			{
				if (item.IsSelected)
				{
					enableRenewButton = true;
					break;
				}
			}
			_buttonRenew.IsEnabled = enableRenewButton;
		}

		private void OnRenew(object sender, RoutedEventArgs e)
		{
			var selected = new List<string[]>();

			foreach (RenewStatusItem item in _gridView.Items)
			{
				if (item.IsSelected)
				{
					// Each entry is a two-element array, with the serial number first and then the
					// binding ID.
					selected.Add(new[] {item.ActivationSerialNumber, item.ActivationBindingID});
				}
			}

			query.BeginDoRenewals(selected);
		}

		public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (query.OperationState != RenewQuery.OpState.RenewalsToAttempt &&
			    query.OperationState != RenewQuery.OpState.RenewAttempted)
				return;

			if (_gridView.View is GridView gView)
			{
				var i = 0;
				foreach (var column in gView.Columns)
				{
					// leave status column and checkbox column alone
					if (i == 0 || i == 5)
					{
						++i;
						continue;
					}

					// Setting an auto width (NaN) again is no change, so an auto column is first
					// pinned to its actual width. The NaN assigned next then makes WPF re-measure
					// the column to fit its new content.
					if (double.IsNaN(column.Width))
						column.Width = column.ActualWidth;
					column.Width = double.NaN;
					++i;
				}
			}
		}
	}
}
