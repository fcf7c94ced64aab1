using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// If the current application is null, create one along with a hidden window,
	/// then merge in Themes/Generic.xaml from the assembly provided.
	/// </summary>
	public class ApplicationResources
	{
		/// <summary>
		/// Merges the assembly's Themes/Generic.xaml, but only when this class created the
		/// Application itself.
		/// </summary>
		public static void EnsureApplicationResources(string assemblyName)
		{
			if (!s_isHosted && (Application.Current == null))
			{
				// create the Application object
				new Application();
				// A window is created hidden, presumably so the Application has one.
				var win = new Window()  { Visibility = Visibility.Hidden };
				// prevent further calls
				s_isHosted = true;
			}

			if (s_isHosted)
			{
				Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/" + assemblyName + ";component/Themes/Generic.xaml", UriKind.Relative)) as ResourceDictionary);
			}
		}

		public static void EnsureApplicationResources(Assembly assembly)
		{
			// Uses the short assembly name in the pack URI.
			EnsureApplicationResources(assembly.GetName().Name);
		}

		static bool s_isHosted = false;
	}
}
