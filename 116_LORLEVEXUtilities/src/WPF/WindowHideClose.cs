/*
 * Attached boolean property on a Window, defaulting to true, whose value is passed with the
 * window's native handle to NativeMethods.SetHasClose. A loaded window gets the call at once;
 * otherwise a one-shot Loaded handler makes it later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace LORLEVEX.Utilities.WPF
{
	public class WindowHideClose
	{
		public static readonly DependencyProperty HasCloseProperty = DependencyProperty.RegisterAttached(
			"HasClose",
			typeof(bool),
			typeof(WindowHideClose),
			new FrameworkPropertyMetadata
			{
				DefaultValue = true,
				BindsTwoWayByDefault = true,
				PropertyChangedCallback = (obj, e) =>
				{
					Window w = obj as Window;

					if (w.IsNotNull())
					{
						IntPtr wind = new WindowInteropHelper(w).Handle;
						if (w.IsLoaded)
						{
							NativeMethods.SetHasClose(wind, (bool)e.NewValue);
						}
						else
						{
							// Removing first stops repeated changes before loading from stacking
							// handlers. Window_Loaded reads the property when it runs, so the last
							// value set before loading is the one applied.
							w.Loaded -= Window_Loaded;
							w.Loaded += Window_Loaded;
						}
					}
				}
			});

		public static bool GetHasClose(DependencyObject obj)
		{
			return (bool)obj.GetValue(HasCloseProperty);
		}

		public static void SetHasClose(DependencyObject obj, bool value)
		{
			obj.SetValue(HasCloseProperty, value);
		}

		private static void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Window w = (Window)sender;
			bool close = GetHasClose(w);
			IntPtr wind = new WindowInteropHelper(w).Handle;
			NativeMethods.SetHasClose(wind, close);
			w.Loaded -= Window_Loaded;
		}
	}
}
