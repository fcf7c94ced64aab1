using System;

namespace LORLEVEX.Comm
{
	/// <summary>
	/// Event handler for ONLINE comm status changing.
	/// </summary>
	public class CommStatusChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CommStatusChangeEventArgs"/> class.
		/// </summary>
		/// <param name="status">The comm status.</param>
		public CommStatusChangeEventArgs(CommStatusChange status)
		{
			// The setter is protected, so only derived classes can change the status after
			// construction.
			Status = status;
		}

		/// <summary>
		/// ONLINE comm status.
		/// </summary>
		public CommStatusChange Status { get; protected set; }
	}
}
