/*
 * Routes WPF data-binding trace output to a chosen callback through one shared listener on the
 * DataBindingSource. Write collects fragments until WriteLine, which hands the complete message to
 * the callback and clears the buffer. SetTrace installs the listener only on its first call, and
 * later calls change only the level and output options while keeping the first callback.
 * CloseTrace detaches the listener, so the next SetTrace installs a fresh one.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities.WPF
{
	public class BindingErrorTraceListener : DefaultTraceListener
	{
		public static void SetTrace(SourceLevels level = SourceLevels.Error, TraceOptions options = TraceOptions.None)
		{
			// The default callback throws BindingExpressionException for each reported binding
			// error.
			SetTrace(ThrowException, level, options);
		}

		public static void SetTrace(Action<string> logAction, SourceLevels level = SourceLevels.Error, TraceOptions options = TraceOptions.None)
		{
			if (logAction == null)
			{
				throw new ArgumentNullException("logAction");
			}

			if (s_listener == null)
			{
				s_listener = new BindingErrorTraceListener(logAction);
				PresentationTraceSources.DataBindingSource.Listeners.Add(s_listener);
			}

			PresentationTraceSources.DataBindingSource.Switch.Level = level;
			s_listener.TraceOutputOptions = options;
		}

		public static void CloseTrace()
		{
			// No-op
			if (s_listener == null)
			{
				return;
			}

			s_listener.Flush();
			s_listener.Close();
			PresentationTraceSources.DataBindingSource.Listeners.Remove(s_listener);
			s_listener = null;
		}

		public static Action<string> ThrowException
		{
			get
			{
				return new Action<string>((message) =>
				{
					throw new BindingExpressionException(message);
				});
			}
		}

		public static Action<string> ShowMessage
		{
			get
			{
				return new Action<string>((message) =>
				{
                    // s_ignoreAll is 1 while a dialog is open or after the user chose to stop.
                    // This early check skips the dispatch, and the exchange below claims the flag
                    // so only one dialog shows at a time.
                    if (s_ignoreAll != 0)
					{
                        return;
                    }
                    ThreadInvoker.Current.BeginThreadInvoke((Action<string>)((msg) =>
                    {
                        if (Interlocked.Exchange(ref s_ignoreAll, 1) != 0)
                        {
                            return;
                        }

						var stopShowingMessages = false;

						try
						{
							var buttons = new List<MessageInputButtonData>();
							buttons.Add(new MessageInputButtonData(MessageInputButtons.OK, Resources.Button_OK) { IsDefault = true });
							buttons.Add(new MessageInputButtonData(MessageInputButtons.Cancel, Resources.Button_StopAsking) { IsCancel = true });

							var error = new ImageStringMessage("Error", msg, buttons);
							error.ShowMessageBox();

							// Choosing the stop button leaves the flag at 1, because nothing else
							// resets it, so every later message is dropped.
							if (error.Response == MessageInputButtons.Cancel)
							{
								stopShowingMessages = true;
							}
						}
						finally
						{
							if (!stopShowingMessages)
							{
								Interlocked.Exchange(ref s_ignoreAll, 0);
							}
						}
					}), message);
				});
			}
		}

    	public static Action<string> DoNothing
		{
			get
			{
				return new Action<string>((message) =>
				{
					// NOOP
				});
			}
		}

		BindingErrorTraceListener(
			Action<string> logAction)
		{
			m_logAction = logAction;
		}

		public override void Write(string message)
		{
			m_message.Append(message);
		}

		public override void WriteLine(string message)
		{
			m_message.Append(message);
			string realMessage = m_message.ToString();
			m_message.Clear();

			m_logAction(realMessage);
		}


		static BindingErrorTraceListener s_listener;
		static int s_ignoreAll = 0;

		Action<string> m_logAction;
		StringBuilder m_message = new StringBuilder();
	}
}
