using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using LORLEVEX.Utilities.CIP;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// A connection type used for testing; does no communication with the outside world but sends cancel
	/// results for every message sent
	/// </summary>
	[DebuggerStepThrough]
	public sealed class OfflineConnection : IConnection, IDisposable
	{
		/// <summary>
		/// Gets the status of the connection; never changes
		/// </summary>
		public StatusConnection Status { get; private set; }

		/// <summary>
		/// This is never called since the offline connection never changes state
		/// </summary>
		public event EventHandler<EventArgs<StatusConnection>> StatusChanged
		{
			// Handlers are discarded because the status never changes.
			add { }
			remove { }
		}

		/// <summary>
		/// Noop; nothing to open
		/// </summary>
		public Result Open(string path)
		{
			return Result.GetSuccessResult();
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the OfflineConnection class
		/// </summary>
		public OfflineConnection()
		{
			this.Status = StatusConnection.Established;
		}

		#endregion

		#region IConnection Members

		/// <summary>
		/// Gets the primary connection type; always the offline connection type
		/// </summary>
		public Guid PrimaryConnectionType { get { return OfflineConnectionType; } set { } }

		/// <summary>
		/// Gets the connection type for a connection created to offline mock communications
		/// </summary>
		public static Guid OfflineConnectionType { get { return Guid.Empty; } }

		/// <summary>
		/// Gets or sets the maximum number of messages to have outstanding at any given time
		/// </summary>
		public uint MaximumOutstandingMessages { get { return 0; } set { } }

		/// <summary>
		/// Gets the connection path that this connection was created for
		/// </summary>
		public string ConnectionPath { get { return String.Empty; } }

		/// <summary>
		/// Gets the connection path that this connection was created for in a display ready format
		/// </summary>
		public string ConnectionPathDisplay { get { return String.Empty; } }

		/// <summary>
		/// Gets the name of the connection; used in log messages
		/// </summary>
		public string Name { get { return String.Empty; } }

		/// <summary>
		/// Gets the set of supported connection options
		/// </summary>
		public IEnumerable<Guid> SupportedConnectionTypes
		{
			get { return OfflineConnectionType.ToEnumerable(); }
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes of this OfflineConnection
		/// </summary>
		public void Dispose()
		{
		}

		#endregion

		/// <summary>
		/// Sends a message to the device
		/// </summary>
		/// <param name="message">The message to send</param>
		/// <param name="userToken">any object for the user to be passed back in the callback; to enable identification of the message</param>
		/// <param name="callback">The callback to call when a response is received or there is a failure on the connection</param>
		public void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
		{
			// Every message is answered with a cancel result and empty data, so callers see
			// cancellation rather than a timeout.
			OnlineResponseMessage response = new OnlineResponseMessage()
				{
					Result = Result.GetCancelResult(),
					UserToken = userToken,
					OriginalMessage = message,
					SendTimeStamp = DateTime.UtcNow,
					ReceiveTimeStamp = DateTime.UtcNow,
					Data = new byte[0]
				};

			// The callback is invoked through ThreadInvoker rather than inline, so SendSynchronous
			// is already waiting before the callback can set its event.
			ThreadInvoker.BeginInvoke(callback, response);
		}

		/// <summary>
		/// Cancels any outstanding messages waiting for a response
		/// </summary>
		/// <param name="messages">The messages to cancel</param>
		public void Cancel(IEnumerable<OnlineMessage> messages)
		{
		}

		/// <summary>
		/// With no outstanding messages there is nothing to cancel.
		/// </summary>
		void IConnection.CancelAllMessages()
		{
		}

		public Task<StatusConnection> TestConnection()
		{
			return Task.FromResult(StatusConnection.Established);
		}
	}
}
