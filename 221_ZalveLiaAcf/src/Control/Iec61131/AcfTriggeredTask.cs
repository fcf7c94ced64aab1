using System;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Iec61131
{
	/// <summary>Represents a task that is executed when its trigger condition is met.</summary>
	public abstract class AcfTriggeredTask :
		AcfPrioritizedTask,
		IAcfTriggeredTask
	{
		/// <summary>
		/// Holds the trigger expression; null until first assigned, and the setter never stores
		/// null afterwards.
		/// </summary>
		IAcfExpression _single = null;

		void ResetSingle()
		{
			// Check if there is any component
			if (this._single != null)
			{
				// Unsubscribe and clear Parent before dropping the reference, so the old
				// expression stops raising events into this task and no longer claims it as owner.
				UnsubscribeFromComponent(this._single);
				// Reset the component
				this._single.Parent = null;
				this._single = null;
			}
		}

		IAcfExpression GetSingle()
		{
			return this._single;
		}

		/// <summary>
		/// Determines whether the value being set to the <see cref="Single"/>
		/// is valid.
		/// </summary>
		/// <param name="single">
		/// The new value being evaluated.
		/// </param>
		/// <returns>
		/// True if the value can be set, false otherwise.
		/// </returns>
		/// <remarks>
		/// <para>
		/// <b>Derived classes:</b> This is a hook method. Override to customize.
		/// </para>
		/// </remarks>
		protected virtual bool IsValidSingleCore(IAcfExpression single)
		{
			return true;
		}

		/// <summary>
		/// Replaces the single component of this task.
		/// </summary>
		/// <param name="single">
		/// The new component.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="single"/> is a null reference.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="single"/> is not a valid component.
		/// </exception>
		void SetSingle(IAcfExpression single)
		{
			if (single == null)
				throw new ArgumentNullException("single");

			// Check if this is a NOP
			if (object.ReferenceEquals(this._single, single))
				return;

			// Check permission
			if (!DemandFeature("SetSingle", Acf61131Features.EditTask, AcfFeatureArgs.Empty))
				// No permission, get out
				return;

			// Validity is checked only after the permission demand, so a caller without edit
			// rights returns silently instead of getting an exception.
			if (!IsValidSingleCore(single))
				throw new ArgumentException("single");

			// Notify
			NotifyPropertyChanging("Single");
			// Relieve current component, if any
			ResetSingle();
			// Setup the new component
			this._single = single;
			// Subscribe before setting Parent so changes raised while the parent is assigned
			// already reach this task.
			SubscribeToComponent(this._single);
			this._single.Parent = this;
			// Notify
			NotifyPropertyChanged("Single");
		}

		/// <summary>Gets the single component of this task.</summary>
		/// <value>
		/// The instance of <see cref="IAcfExpression"/> which 
		/// represents the single component of this
		/// task.
		/// </value>
		public IAcfExpression Single
		{
			get
			{
				// Reads and writes share SyncRoot so a reader never sees a half-replaced
				// component.
				lock (this.SyncRoot)
					return GetSingle();
			}
			set
			{
				lock (this.SyncRoot)
					SetSingle(value);
			}
		}
	}
}
