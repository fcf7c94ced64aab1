namespace PelreVo {
	/// <summary>
	/// A thread-safe cancellation mechanism.
	/// </summary>
	public class CancelToken {
		/// <summary>
		/// Get ... Whether Cancel() has been called at least once.
		/// </summary>
		public bool IsCancelled { get; private set; }

		/// <summary>
		/// Manually cancels the underlying operation.
		/// </summary>
		/// <returns> Whether Cancel() has previously been called at least once. </returns>
		public bool Cancel() {
			// The read and the write happen under one lock, so exactly one caller sees false.
			lock (this) {
				bool wasCanceled = IsCancelled;
				IsCancelled      = true;
				return wasCanceled;
			}
		}
	} // end of class CancelToken
} // end of namespace PelreVo
