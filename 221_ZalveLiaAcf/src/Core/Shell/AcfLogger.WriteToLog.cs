namespace ZalveLia.Acf.Core.Shell
{
	using System;

	public partial class AcfLogger
	{
		/// <summary>
		/// Writes to the log4net logger at the level of the kind; the type of the object that
		/// logs, when given, prefixes the message.
		/// </summary>
		private void writeToLog(string message, AcfLoggerKind acfLoggerKind, Type objectType, Exception exception)
		{
			string text = objectType == null ? message : "[" + objectType.FullName + "] " + message;
			switch (acfLoggerKind)
			{
				case AcfLoggerKind.Debug:
					_logger.Debug(text, exception);
					break;
				case AcfLoggerKind.Info:
					_logger.Info(text, exception);
					break;
				case AcfLoggerKind.Warn:
					_logger.Warn(text, exception);
					break;
				case AcfLoggerKind.Error:
					_logger.Error(text, exception);
					break;
				default:
					_logger.Fatal(text, exception);
					break;
			}
		}
	}
}
