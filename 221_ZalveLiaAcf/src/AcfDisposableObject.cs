namespace ZalveLia.Acf
{
	using ZalveLia.Acf;
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Base class used to life time / memory management of an object.
	/// </summary>
	[Serializable()]
	public class AcfDisposableObject : IDisposable
	{
		[NonSerialized]
		private bool _disposed;

		public AcfDisposableObject()
		{ }

		/// <summary>
		/// Runs Dispose(false) only if Dispose was never called, so cleanup happens at most once.
		/// </summary>
		~AcfDisposableObject()
		{ if (IsDisposed)
			{ return; }

			Dispose(false);
			IsDisposed = true;
		}

		/// <summary>
		/// Indicates whether the instance has been disposed or not.
		/// </summary>
		[Browsable(false)]
		public bool IsDisposed
		{
			get { return _disposed; }
			private set { _disposed = value; }
		}

		/// <summary>
		/// Override this method if more actions are required to be performed
		/// when releasing / disposing this object.
		/// The overriden method must always call to the Base.Dispose method.
		/// </summary>
		/// <param name="disposing">True, if this method is called by Dispose().
		/// False, if called by Finalize().</param>
		protected virtual void Dispose(bool disposing)
		{ }

		/// <summary>
		/// Releases all resources used by this AcfDisposableObject.
		/// </summary>
		public void Dispose()
		{ if (IsDisposed)
			{ return; }

			// The flag is set only after Dispose(true) returns; if an override throws, the object
			// stays not disposed and the finalizer stays registered.
			Dispose(true);
			IsDisposed = true;
			GC.SuppressFinalize(this);
		}
	}
}
