using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Logging;
using LORLEVEX.Utilities.Message.Properties;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// Contains helper methods for the IConnection interface
	/// </summary>
	public static class ConnectionExtensions
	{
		/// <summary>
		/// Gets whether this connection is offline; for testing purposes
		/// </summary>
		/// <param name="connection">The connection to test</param>
		/// <returns>Whether this connection is setup for offline communications</returns>
		public static bool IsOffline(this IConnection connection)
		{
			return connection is OfflineConnection;
		}

		/// <summary>
		/// Gets whether this connection is an online connection; for testing purposes
		/// </summary>
		/// <param name="connection">The connection to test</param>
		/// <returns>Whether this connection is setup for online communications</returns>
		public static bool IsOnline(this IConnection connection)
		{
			return !connection.IsOffline();
		}

		/// <summary>
		/// Sends the message synchronously on this connection; IMPORTANT: do NOT use this on the UI thread!
		/// </summary>
		/// <param name="connection">the connection to route this message through</param>
		/// <param name="message">the message to send</param>
		/// <returns>the response to the message</returns>
		public static OnlineResponseMessage SendSynchronous(this IConnection connection, OnlineMessage message)
		{
			Guard.ArgumentNotNull(message, "message");

			SyncMessageData data = new SyncMessageData();

			data.ResetEvent = new ManualResetEvent(false);
			connection.SendMessage(message, data, ReceiveSynchronous);
			// The wait allows 2 s beyond the message timeout, so the connection can report its own
			// timeout first. Example: the 10000 ms default waits 12000 ms.
			if (!data.ResetEvent.WaitOne((int)message.Timeout + 2000))
			{
				// On timeout a late callback can still overwrite Response and set the event, since
				// the event is neither cancelled nor disposed here.
				data.Response = new OnlineResponseMessage() 
				{
					Result = new Result(
						"CommConnection.SendSynchronous had timeout waiting for message to complete",
						Resources.CommunicationsErrorCaption, 
						Resources.MessageTimeout)
				};
			}

			// The token is cleared so the internal SyncMessageData is not exposed to the caller.
			data.Response.UserToken = null;

			return data.Response;
		}

		/// <summary>
		/// This runs on the connection's callback thread; UserToken must be the SyncMessageData
		/// that was passed to SendMessage.
		/// </summary>
		private static void ReceiveSynchronous(OnlineResponseMessage response)
		{
			SyncMessageData data = (SyncMessageData)response.UserToken;

			data.Response = response;
			data.ResetEvent.Set();
		}

		/// <summary>
		/// Compiled only in DEBUG builds; it warns when the send blocks thread 1 or a thread named
		/// "Main Thread".
		/// </summary>
		[Conditional("DEBUG")]
		private static void TestSyncMsgOnMainThread(OnlineMessage message)
		{
			// to give someone the chance at a breakpoint
			if (Thread.CurrentThread.ManagedThreadId == 1 || Thread.CurrentThread.Name == "Main Thread")
			{
				StringBuilder builder = new StringBuilder();

				builder.AppendLine("Synchronous Comm message sent on a GUI thread.");
				builder.AppendLine("Thread: " + Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture));
				Trace.Write(builder.ToString());
			}
		}

		private class SyncMessageData
		{
			/// <summary>
			/// Gets or sets an event to set when the response was received and handled; used for timeout detection
			/// </summary>
			public ManualResetEvent ResetEvent { get; set; }

			/// <summary>
			/// Gets or sets the response that was received
			/// </summary>
			public OnlineResponseMessage Response { get; set; }
		}
	}
}
