using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// Contains logic that makes a CheckBox READ ONLY
	/// </summary>
	public class CheckBoxIsReadOnly
	{
		/// <summary>
		/// The readonly property
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty =
			DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(CheckBoxIsReadOnly),
			new UIPropertyMetadata(false, IsReadOnlyPropertyChanged));

		/// <summary>
		/// Gets the readonly property.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns></returns>
		public static bool GetIsReadOnly(CheckBox obj)
		{
			return (bool)obj.GetValue(IsReadOnlyProperty);
		}

		/// <summary>
		/// Sets the is read only.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetIsReadOnly(CheckBox obj, bool value)
		{
			obj.SetValue(IsReadOnlyProperty, value);
		}

		private static void IsReadOnlyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			CheckBox source = sender as CheckBox;
			if (source == null)
			{
				return;
			}

			if ((bool)e.NewValue)
			{
				// A resource reference, not a fixed brush, so the background follows changes to
				// the system colors.
				source.SetResourceReference(CheckBox.BackgroundProperty, SystemColors.ControlBrushKey);
				source.PreviewMouseLeftButtonDown += Source_PreviewMouseLeftButtonDown;
				source.PreviewKeyDown += Source_PreviewKeyDown;
			}
			else
			{
				source.ClearValue(CheckBox.BackgroundProperty);
				source.PreviewMouseLeftButtonDown -= Source_PreviewMouseLeftButtonDown;
				source.PreviewKeyDown -= Source_PreviewKeyDown;
			}
		}

		private static void Source_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				// Space is the only key that toggles a CheckBox, so blocking it alone stops
				// keyboard changes while Tab still works.
				e.Handled = true;
			}
		}

		private static void Source_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Handling the press stops the toggle, but the box then has to be focused by hand so
			// it still takes focus like a normal control.
			e.Handled = true;

			CheckBox checkBox = sender as CheckBox;

			if ((checkBox != null) && !checkBox.IsFocused)
			{
				checkBox.Focus();
			}
		}
	}
}
