using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
	public static class DataGridColumnHeaderBehavior
	{
		public static readonly DependencyProperty UseDisplayNameProperty =
			DependencyProperty.RegisterAttached(
				"UseDisplayName", typeof(bool), typeof(DataGridColumnHeaderBehavior),
				new PropertyMetadata(false, OnUseDisplayNameChanged));

		public static bool GetUseDisplayName(DependencyObject obj)
		{
			return (bool)obj.GetValue(UseDisplayNameProperty);
		}

		public static void SetUseDisplayName(DependencyObject obj, bool value)
		{
			obj.SetValue(UseDisplayNameProperty, value);
		}

		/// <summary>
		/// Runs only when the value changes. Because the default is false, the handler is attached
		/// only after true is set.
		/// </summary>
		private static void OnUseDisplayNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataGrid dataGrid = d as DataGrid;
			bool newValue = (bool)e.NewValue;

			if (dataGrid == null)
			{
				return;
			}

			if (newValue)
			{
				//// Clear, so we never register multiple
				dataGrid.AutoGeneratingColumn -= DataGrid_AutoGeneratingColumn;
				dataGrid.AutoGeneratingColumn += DataGrid_AutoGeneratingColumn;
			}
			else
			{
				dataGrid.AutoGeneratingColumn -= DataGrid_AutoGeneratingColumn;
			}
		}

		private static void DataGrid_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
		{
			//// Check for the attribute and set the header, if any
			DisplayNameAttribute attribute = AttributeRetriever.GetAttribute<DisplayNameAttribute>(e.PropertyDescriptor);

			// Columns whose property has no attribute, or a null or empty DisplayName, keep the
			// header WPF generated.
			if (attribute == null)
			{
				return;
			}

			string displayName = attribute.DisplayName;

			if (string.IsNullOrEmpty(displayName))
			{
				return;
			}
			e.Column.Header = displayName;
		}
	}
}
