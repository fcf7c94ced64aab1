using System;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// A generic response message for an online communications call
	/// </summary>
	public class OnlineResponseMessage : Response<byte[]>
	{
		/// <summary>
		/// Gets or sets when this message was sent
		/// </summary>
		public DateTime SendTimeStamp { get; set; }

		/// <summary>
		/// Gets or sets the original message that was sent
		/// </summary>
		public OnlineMessage OriginalMessage { get; set; }
	}
}
