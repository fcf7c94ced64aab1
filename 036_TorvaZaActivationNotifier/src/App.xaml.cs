/*
 * Exits at startup when the current user's SuppressNotifications registry value is nonzero, or
 * when another instance in this logon session already created the named mutex; otherwise makes the
 * current culture the default language of all WPF elements.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace TorvaZa.ActivationNotifier
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		private Mutex instanceMutex;

		void OnAppStartup(object sender, StartupEventArgs e)
		{
			IRegistrySettings config = new RegistrySettings();
			var suppressNotifications = config.GetHKCUValue(config.FTAKey, "SuppressNotifications", 0);

			if (suppressNotifications != 0)
			{
				Environment.Exit(0);
			}

			bool createdNew;

			// Local prefix makes the mutex private to a logon session
			instanceMutex = new Mutex(false, "Local\\{3BB73000-E6C7-4C7A-91E8-C39993833F29}-ActivationNotifier", out createdNew);

			if (!createdNew)
			{
				Environment.Exit(0);
			}

			// Without this override WPF formats bound values as en-US whatever the user's culture
			// is.
			FrameworkElement.LanguageProperty.OverrideMetadata(
				typeof(FrameworkElement),
				new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
		}
	}
}
