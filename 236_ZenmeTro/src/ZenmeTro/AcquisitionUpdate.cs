/*
 * Abstract base for data-acquisition objects: it keeps the device access passed at construction
 * and gives subclasses protected On* methods that raise its public events. The constructor
 * subscribes the supplied handler to CommLost, so the caller hears of communication loss as soon
 * as a subclass raises it. Dispose here does nothing but raise Disposed.
 */
using System;

namespace ZenmeTro
{
	/// <summary>
	/// en: This is the base class to be used by the
	///     DataAcquisition classes.  This abstract class
	///     cannot be instantiated.
	/// </summary>
	public abstract class AcquisitionUpdate : IRAAcquisitionUpdate, IDisposable
	{
		private DeviceAccess m_DeviceAccessObj;

		public abstract IParametersAcquisition Parameters { get; }
		public abstract StatusAcquisitionCollection Status { get; }
		public abstract ControlAcquisitionCollection Control { get; }

		protected internal AcquisitionUpdate(DeviceAccess DeviceAccessObject, CommLostEventHandler eh)
		{
			m_DeviceAccessObj = DeviceAccessObject;
			// Adding a null handler leaves CommLost unchanged, so a caller may pass null.
			CommLost += eh;
		}

		~AcquisitionUpdate() { }

		protected DeviceAccess DeviceAccessObj { get { return (m_DeviceAccessObj); } }

		#region Disposing implementation
		/// <summary>
		/// Overrides should call this base method, or Disposed subscribers are never told.
		/// </summary>
		public virtual void Dispose()
		{
			OnDispose(new EventArgs());
		}
		protected virtual void OnDispose(EventArgs e)
		{
			// An event with no subscribers is null, and invoking it would throw, so each raiser
			// checks first.
			if (Disposed != null)
				Disposed(this, e);
		}
		public event EventHandler Disposed;
		#endregion

		protected virtual void OnParametersUpdate(Parameters_ValIDEventArgs e)
		{
			if (ParametersUpdate != null)
				ParametersUpdate(this, e);
		}
		public event Parameters_ValIDEventHandler ParametersUpdate;

		protected virtual void OnStatusFeedbackUpdate(StatusFeedbackEventArgs e)
		{
			if (StatusFeedbackUpdate != null)
				StatusFeedbackUpdate(this, e);
		}
		public event StatusFeedbackEventHandler StatusFeedbackUpdate;

		protected virtual void OnLostControl(LostControlEventArgs e)
		{
			if (LostControl != null)
				LostControl(this, e);
		}
		public event LostControlEventHandler LostControl;

		protected virtual void OnCommLost(CommLostEventArgs e)
		{
			if (CommLost != null)
				CommLost(this, e);
		}
		public event CommLostEventHandler CommLost;
	} // end AcquisitionUpdate class
}
