using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LORLEVEX.Comm;
using LORLEVEX.Comm.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Comm
{
	/// <summary>
	/// Declares functionality needed to communicate with a device.
	/// Derived classes will implement a specific protocol.
	/// </summary>
	public abstract class CommConnection : IDisposable, IConnection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CommConnection"/> class.
		/// </summary>
		protected CommConnection()
		{
		}

		#region Destructor

		/// <summary>
		/// Finalizes an instance of the <see cref="CommConnection"/> class.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		~CommConnection()
		{
			Dispose(false);
		}

		#endregion

		#region IDisposable interface

		/// <summary>
		/// Releases the unmanaged and managed resources used by the CommConnection object.
		/// </summary>
		public void Dispose()
		{
			lock (m_lockObject)
			{
				// An already closed connection returns early and is left on the finalizer queue.
				if (m_status == StatusConnection.Closed)
				{
					return;
				}
			}
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Method that actually disposes the resource(s).
		/// </summary>
		/// <param name="disposing">True to dispose resources, otherwise false.</param>
		/// <remarks>It is safe to call Dispose(true) multiple times.</remarks>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void Dispose(bool disposing)
		{
			// Only the disposing path changes the status; the finalizer path does nothing here.
			if (disposing)
			{
				lock (m_lockObject)
				{
					if (m_status == StatusConnection.Closed)
					{
						return;
					}
					// Closed is set before the notification is raised directly, so no later
					// status change can reopen it.
					m_status = StatusConnection.Closed;
				}
				ThreadInvoker.BeginInvoke(m_statusChanged.Invoke, this,
				                          new EventArgs<StatusConnection>(StatusConnection.Closed));
			}
		}

		#endregion

		/// <summary>
		/// Gets whether the connection is open or closed.
		/// </summary>
		public StatusConnection Status
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_status; }
		}

		public event EventHandler<EventArgs<StatusConnection>> StatusChanged
		{
			[System.Diagnostics.DebuggerStepThrough]
			add { m_statusChanged.Add(value); }
			[System.Diagnostics.DebuggerStepThrough]
			remove { m_statusChanged.Remove(value); }
		}

		public Guid PrimaryConnectionType { get; set; }

		public abstract IEnumerable<Guid> SupportedConnectionTypes { get; }

		/// <summary>
		/// Gets the path used for the connection.
		/// </summary>
		public abstract string ConnectionPath { get; }

		/// <summary>
		/// Gets the display form of the path used for the connection.
		/// </summary>
		public abstract string ConnectionPathDisplay { get; }

		/// <summary>
		/// Gets or sets user specified data.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Gets the connection name.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets/sets the maximum number of messages that can be outstanding simultanueously.
		/// </summary>
		public abstract uint MaximumOutstandingMessages { get; set; }

		/// <summary>
		/// Attempts to open the connection.
		/// </summary>
		/// <param name="path">A string provided to the protocol specific connection implementation.</param>
		/// <returns>A result with a status indicating success.</returns>
		public abstract Result Open(string path);

		/// <summary>
		/// Attempts to test the connection.
		/// </summary>
		/// <returns>A task returning the connection status.</returns>
		public abstract Task<StatusConnection> TestConnection();

		/// <summary>
		/// Cancel the sending of specified messages.
		/// </summary>
		/// <param name="messages">The messages to cancel.</param>
		/// <remarks>The cancel method can NOT be guaranteed to work as part of a Shutdown sequence.</remarks>
		public abstract void Cancel(IEnumerable<OnlineMessage> messages);

		/// <summary>
		/// Cancel the sending of all current messages.
		/// </summary>
		public abstract void CancelAllMessages();

		/// <summary>
		/// Attempts to send a message.
		/// </summary>
		/// <param name="message">The message to send.</param>
		/// <param name="userToken">An arbitrary object to associate with the callback.</param>
		/// <param name="callback">The information returned from the device after the write service request.</param>
		public abstract void SendMessage(OnlineMessage message, object userToken,
		                                 Action<OnlineResponseMessage> callback);

		/// <summary>
		/// Handlers are held through WeakEvent, so subscribing does not by itself keep the
		/// subscriber alive.
		/// </summary>
		private readonly WeakEvent<EventArgs<StatusConnection>> m_statusChanged = new WeakEvent<EventArgs<StatusConnection>>();

		/// <summary>
		/// The status starts at the enum's default value until Open or a status change sets it.
		/// </summary>
		private StatusConnection m_status = default(StatusConnection);

		private object m_lockObject = new object();

		/// <summary>
		/// Any received message moves an open connection to Communicating, and the event is raised
		/// only on a transition into that state.
		/// </summary>
		protected void OnMessageReceived()
		{
			StatusConnection oldStatus;
			lock (m_lockObject)
			{
				oldStatus = m_status;
				if (m_status != StatusConnection.Closed)
				{
					m_status = StatusConnection.Communicating;
				}
			}

			// After the connection is closed the status stays Closed, yet a Communicating event
			// can still be raised once, because the old status differs.
			if (oldStatus != StatusConnection.Communicating)
			{
				ThreadInvoker.BeginInvoke(m_statusChanged.Invoke, this,
				                          new EventArgs<StatusConnection>(StatusConnection.Communicating));
			}
		}

		/// <summary>
		/// Once the status is Closed, further status changes are ignored, but the event is still
		/// raised when the requested status differs from Closed.
		/// </summary>
		protected void OnCommStatusChange(StatusConnection status)
		{
			StatusConnection oldStatus;
			lock (m_lockObject)
			{
				oldStatus = m_status;
				if (m_status != StatusConnection.Closed)
				{
					m_status = status;
				}
			}

			if (oldStatus != status)
			{
				ThreadInvoker.BeginInvoke(m_statusChanged.Invoke, this, new EventArgs<StatusConnection>(status));
			}
		}
	}
}
