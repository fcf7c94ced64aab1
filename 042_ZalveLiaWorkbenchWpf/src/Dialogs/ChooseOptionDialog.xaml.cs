/*
 * Window that binds to a ChooseOptionDialogSettings object once loaded, and closes with
 * DialogResult true when that object raises RequestClose. The cancel button closes with false.
 * OnClosing sets false if no result was set, then unsubscribes from RequestClose.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.Wpf.Dialogs
{
	/// <summary>
	/// Interaktionslogik für ChooseOptionDialog.xaml
	/// </summary>
	public partial class ChooseOptionDialog : Window
	{
		public ChooseOptionDialog()
		{
			InitializeComponent();
			Loaded += OnLoaded;
			Settings = new ChooseOptionDialogSettings();
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			DataContext = Settings;
			Settings.RequestClose += SettingsRequestClose;
		}

		private void SettingsRequestClose(object sender, EventArgs e)
		{
			DialogResult = true;
			Close();
		}

		public ChooseOptionDialogSettings Settings { get; private set; }

		private void CancelButtonClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (!DialogResult.HasValue)
			{
				DialogResult = false;
			}
			Settings.RequestClose -= SettingsRequestClose;
			base.OnClosing(e);
		}
	}
}
