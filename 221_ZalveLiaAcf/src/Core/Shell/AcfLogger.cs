/*
 * Wraps a log4net ILog and caches its five level flags in _loggerState (Debug, Info, Warn, Error,
 * Fatal at indexes 0 to 4), so disabled levels return before doing any work. The cache is rebuilt
 * whenever the log4net repository's configuration changes or is reset. The constructors register
 * that handler and Dispose removes it. Each level method checks its flag and then forwards to
 * Write(message, kind). Write checks the flag again by (int)AcfLoggerKind, validates the arguments
 * and passes them to writeToLog. The array order must therefore match the enum's numeric values.
 */
namespace ZalveLia.Acf.Core.Shell
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using log4net;
	using log4net.Repository;
	
	/// <summary>
	/// The ACF logger makes customer support analysis much easier. It is a hands off logging mechanism so the 
	/// controlling specifics are deferred to the individual logger configuration.
	/// </summary>
	public partial class AcfLogger : AcfPart, IAcfLogger
	{
		private readonly ILog _logger;
		/// <summary>
		/// Cached results of the level checks. It is replaced as a whole array rather than edited,
		/// so a reader never sees a half-updated state.
		/// </summary>
		private bool[] _loggerState;

		public AcfLogger(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			_logger = LogManager.GetLogger(type);
			initLocalLoggerState();
			registerLog4NetRepositoryEvent();
		}

		public AcfLogger(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("name");
			}

			_logger = LogManager.GetLogger(name);
			initLocalLoggerState();
			registerLog4NetRepositoryEvent();
		}

		/// <summary>
		/// Forces all five levels on or off at once. This lasts until the next configuration change
		/// or reset, which rebuilds the flags from log4net.
		/// </summary>
		internal void SetLogging(bool value)
		{
			_loggerState = new[] { value, value, value, value, value };
		}

		private void initLocalLoggerState()
		{
			_loggerState = new[] { _logger.IsDebugEnabled, _logger.IsInfoEnabled, _logger.IsWarnEnabled, _logger.IsErrorEnabled, _logger.IsFatalEnabled };
		}

		private void registerLog4NetRepositoryEvent()
		{
			ILoggerRepository repository = LogManager.GetRepository();
			// Change and reset both rebuild the flags, so levels edited in a watched configuration
			// file take effect without creating new loggers.
			repository.ConfigurationChanged += OnLog4NetRepositoryConfigurationChanged;
			repository.ConfigurationReset += OnLog4NetRepositoryConfigurationChanged;
		}

		/// <summary>
		/// The repository holds a delegate to this instance, so without unsubscribing the logger
		/// would stay reachable and keep refreshing after disposal.
		/// </summary>
		private void unRegisterLog4NetRepositoryEvent()
		{
			ILoggerRepository repository = LogManager.GetRepository();
			repository.ConfigurationChanged -= OnLog4NetRepositoryConfigurationChanged;
			repository.ConfigurationReset -= OnLog4NetRepositoryConfigurationChanged;
		}

		protected virtual void OnLog4NetRepositoryConfigurationChanged(object sender, EventArgs e)
		{
			initLocalLoggerState();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			unRegisterLog4NetRepositoryEvent();
		}

		/// <summary>
		/// Taking a delegate lets callers skip building costly text: it is invoked only when Debug
		/// is enabled. A null delegate is therefore only reported when the level is on.
		/// </summary>
		protected virtual void WriteDebugCore(Func<string> message)
		{
			if (!_loggerState[0])
			{
				return;
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			Write(message(), AcfLoggerKind.Debug);
		}

		/// <summary>
		/// A null or empty string passes here and is rejected by WriteCore with ArgumentException,
		/// but only when the level is enabled.
		/// </summary>
		protected virtual void WriteDebugCore(string message)
		{
			if (!_loggerState[0])
			{
				return;
			}

			Write(message, AcfLoggerKind.Debug);
		}

		protected virtual void WriteInfoCore(Func<string> message)
		{
			if (!_loggerState[1])
			{
				return;
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			Write(message(), AcfLoggerKind.Info);
		}

		protected virtual void WriteInfoCore(string message)
		{
			if (!_loggerState[1])
			{
				return;
			}
			Write(message, AcfLoggerKind.Info);
		}

		protected virtual void WriteWarnCore(Func<string> message)
		{
			if (!_loggerState[2])
			{
				return;
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			Write(message(), AcfLoggerKind.Warn);
		}

		protected virtual void WriteWarnCore(string message)
		{
			if (!_loggerState[2])
			{
				return;
			}
			Write(message, AcfLoggerKind.Warn);
		}

		protected virtual void WriteErrorCore(Func<string> message)
		{
			if (!_loggerState[3])
			{
				return;
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			Write(message(), AcfLoggerKind.Error);
		}

		protected virtual void WriteErrorCore(string message)
		{
			if (!_loggerState[3])
			{
				return;
			}
			Write(message, AcfLoggerKind.Error);
		}

		/// <summary>
		/// Unlike the other delegate overloads, the null check comes before the level check, so a
		/// null delegate throws even when Fatal is disabled.
		/// </summary>
		protected virtual void WriteFatalCore(Func<string> message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			if (!_loggerState[4])
			{
				return;
			}

			Write(message(), AcfLoggerKind.Fatal);
		}

		protected virtual void WriteFatalCore(string message)
		{
			if (!_loggerState[4])
			{
				return;
			}
			Write(message, AcfLoggerKind.Fatal);
		}

		/// <summary>
		/// A disabled level returns silently, even for an empty message; the validation applies
		/// only to messages that would actually be written.
		/// </summary>
		protected virtual void WriteCore(string message, AcfLoggerKind acfLoggerKind)
		{
			if (!_loggerState[(int)acfLoggerKind])
			{
				return;
			}
			if (string.IsNullOrEmpty(message))
			{
				throw new ArgumentException("message");
			}

			// Forward:
			writeToLog(message, acfLoggerKind, null, null);
		}

		/// <summary>
		/// Here the exception is required; the overload without one is the path for plain messages.
		/// </summary>
		protected virtual void WriteCore(string message, AcfLoggerKind acfLoggerKind, Exception exception)
		{
			if (!_loggerState[(int)acfLoggerKind])
			{
				return;
			}
			if (string.IsNullOrEmpty(message))
			{
				throw new ArgumentException("message");
			}
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}

			// Forward:
			writeToLog(message, acfLoggerKind, null, exception);
		}

		protected virtual void WriteCore(string message, AcfLoggerKind acfLoggerKind, Type objectType)
		{
			if (!_loggerState[(int)acfLoggerKind])
			{
				return;
			}
			if (string.IsNullOrEmpty(message))
			{
				throw new ArgumentException("message");
			}
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			// Forward:
			writeToLog(message, acfLoggerKind, objectType, null);
		}

		/// <summary>
		/// Both extras are required, and the exception is checked before objectType.
		/// </summary>
		protected virtual void WriteCore(string message, AcfLoggerKind acfLoggerKind, Type objectType, Exception exception)
		{
			if (!_loggerState[(int)acfLoggerKind])
			{
				return;
			}
			if (string.IsNullOrEmpty(message))
			{
				throw new ArgumentException("message");
			}
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			// Forward:
			writeToLog(message, acfLoggerKind, objectType, exception);
		}

		/// <summary>
		/// The public methods contain no logic of their own; overriding the protected Core methods
		/// changes their behaviour.
		/// </summary>
		public void WriteDebug(Func<string> message)
		{
			WriteDebugCore(message);
		}

		public void WriteDebug(string message)
		{
			WriteDebugCore(message);
		}

		public void WriteInfo(Func<string> message)
		{
			WriteInfoCore(message);
		}

		public void WriteInfo(string message)
		{
			WriteInfoCore(message);
		}

		public void WriteWarn(Func<string> message)
		{
			WriteWarnCore(message);
		}

		public void WriteWarn(string message)
		{
			WriteWarnCore(message);
		}

		public void WriteError(Func<string> message)
		{
			WriteErrorCore(message);
		}

		public void WriteError(string message)
		{
			WriteErrorCore(message);
		}

		public void WriteFatal(Func<string> message)
		{
			WriteFatalCore(message);
		}

		public void WriteFatal(string message)
		{
			WriteFatalCore(message);
		}

		public void Write(string message, AcfLoggerKind acfLoggerKind)
		{
			WriteCore(message, acfLoggerKind);
		}

		public void Write(string message, AcfLoggerKind acfLoggerKind, Exception exception)
		{
			WriteCore(message, acfLoggerKind, exception);
		}

		public void Write(string message, AcfLoggerKind acfLoggerKind, Type objectType)
		{
			WriteCore(message, acfLoggerKind, objectType);
		}

		public void Write(string message, AcfLoggerKind acfLoggerKind, Type objectType, Exception exception)
		{
			WriteCore(message, acfLoggerKind, objectType, exception);
		}
	}
}
