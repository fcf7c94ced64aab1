/*
 * Shows a wait window whose message is the Text property; the window is its own data context, so
 * changing Text raises PropertyChanged and bindings can refresh the shown message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.ComponentModel;

namespace TorvaZa.EasyActivate
{
	/// <summary>
	/// Interaction logic for ProgressWindow.xaml
	/// </summary>
	public partial class ProgressWindow : Window, INotifyPropertyChanged
	{
		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		public string Text
		{
			get { return this.text; }
			set
			{
				// Notifies only on a real change, so assigning the same message again raises no
				// event.
				if (value != this.text)
				{
					this.text = value;
					if (this.PropertyChanged != null)
					{
						this.PropertyChanged(this, new PropertyChangedEventArgs("Text"));
					}
				}
			}
		}
		#endregion

		public ProgressWindow()
		{
			InitializeComponent();
			// Bindings without an explicit source resolve against this window, including Text.
			this.DataContext = this;
		}

		private string text = string.Empty;
	}
}
