namespace ZalveLia.Acf
{
	using ZalveLia.Acf.Core.Shell;
	using System;

	/// <summary>
	/// Disposing the token removes it from its owner. The removal is skipped on the finalizer path,
	/// where the owner may already be collected.
	/// </summary>
	public class AcfNotificationSuspendToken : AcfDisposableObject
	{
		private readonly INotificationSuspendOwner _owner;

		public AcfNotificationSuspendToken(INotificationSuspendOwner owner)
		{ if (owner == null)
			{ throw new ArgumentNullException(); }

			_owner = owner;
		}

		/// <summary>
		/// Releases unmanaged and-optionally-managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release
		/// both managed and unmanaged resources; <c>false</c> to release
		/// only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{ if (disposing)
			{ _owner.RemoveNotificationSuspendToken(this); }

			base.Dispose(disposing);
		}
	}
}
