using System;
using System.Windows.Markup;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Setup;
using log4net;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Provides access to the logger and the UI shell.
	/// </summary>
	internal class AcfLog
	{
		/// <summary>
		/// The file name of the log who holds the log-info.
		/// </summary>
		private const string FileNameLog = "ZalveLia.Acf.log";

		/// <summary>
		/// The file name of the log-configuration file.
		/// </summary>
		private const string FileNameLogConfig = "ZalveLia.AcfLogConfig.xml";

		/// <summary>
		/// The singleton .NET logger object.
		/// </summary>
		private static log4net.ILog logger;

		/// <summary>
		/// Gets the .NET logger object.
		/// </summary>
		public static log4net.ILog Logger
		{
			get
			{
				// Configures logging on first use; the check is not locked, so two threads may
				// both configure it.
				if (logger == null)
				{
					logger = LogManager.GetLogger("ZalveLia.Acf");
					Log.ConfigureXmlLogger(FileNameLogConfig, FileNameLog, Resources.LogConfig);
				}
				return logger;
			}
		}

		/// <summary>
		/// The singleton UI shell object.
		/// </summary>
		private static IAcfUIShell acfUiShell;

		/// <summary>
		/// Gets the acf UI shell.
		/// </summary>
		public static IAcfUIShell AcfUiShell
		{
			get
			{
				// Stays null until a shell exists and offers the service, so the lookup is retried
				// on later calls.
				if (acfUiShell == null)
				{
					var acfShell = AcfShell.Shell;
					if(acfShell != null)
					{
						acfUiShell = ((IServiceProvider)acfShell).GetService(typeof(SAcfUIShell)) as IAcfUIShell;
					}
				}
				return acfUiShell;
			}
		}
	}
}
