/*
 * Code-behind for the configuration info control; it only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.UI
{
	public partial class ConfigInfoUC : UserControl
	{
		public ConfigInfoUC()
		{
			InitializeComponent();
		}

		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
		}
	}
}
