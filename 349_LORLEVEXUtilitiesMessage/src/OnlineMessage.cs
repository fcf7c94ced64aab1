using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using log4net;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// The base class for a message that includes specific addressing and timeout information.
	/// </summary>
	[DebuggerStepThrough]
	public abstract class OnlineMessage
	{
		/// <summary>
		/// Registers the renderer so log4net output of any OnlineMessage goes through
		/// WriteLoggingMessage.
		/// </summary>
		static OnlineMessage()
		{
			LogManager.GetRepository(Log.RepositoryName).RendererMap.Put(typeof(OnlineMessage), new OnlineMessageRenderer());
		}

		/// <summary>
		/// Gets or sets the priority of the messsage - messages are sent based on priority
		/// </summary>
		public MessagePriority Priority { get; set; }

		/// <summary>
		/// Gets or sets the timeout (in milliseconds) of the message - default is 10 seconds
		/// </summary>
		public uint Timeout { get; set; }

		/// <summary>
		/// For connection establishment, specifies the expected action on a connection error.
		/// </summary>
		public ExpectedCommError ExpectedCommError { get; set; }

		/// <summary>
		/// Initializes a new instance of the OnlineMessage class
		/// </summary>
		public OnlineMessage()
		{
			// The default timeout is 10000 ms; SendSynchronous adds 2000 ms on top of it.
			this.Timeout = 10 * 1000;
			this.Priority = MessagePriority.Normal;
		}

		/// <summary>
		/// Writes out a debug message to a text writer
		/// </summary>
		/// <param name="writer">who to write to</param>
		protected internal virtual void WriteLoggingMessage(TextWriter writer)
		{
			writer.Write(this.GetType().Name);
			writer.Write(String.Format(CultureInfo.InvariantCulture, " - {0} w/ timeout: {1}ms", this.Priority, this.Timeout));
		}
	}
}
