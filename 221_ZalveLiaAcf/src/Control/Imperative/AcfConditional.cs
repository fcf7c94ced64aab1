using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a conditional expression.
	/// </summary>
	public class AcfConditional :
		AcfExpression,
		IAcfConditional
	{
		/// <summary>
		/// Null means no condition; validation then reports it as missing.
		/// </summary>
		IAcfExpression _condition = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfConditional"/>
		/// class with default componenents.
		/// </summary>
		public AcfConditional()
		{
		}

		/// <summary>
		/// Gets the condition of this expression.
		/// </summary>
		/// <returns>
		/// A <see cref="IAcfExpression"/> object which represents the condition
		/// of this expression.
		/// </returns>
		IAcfExpression GetCondition()
		{
			return this._condition;
		}

		protected override IAcfValue GetValueCore()
		{
			// A conditional yields no value of its own; only its condition and branches carry
			// meaning.
			return AcfValue.NoValue;
		}

		/// <summary>
		/// Implements the concrete process to set the condition of this
		/// expression.
		/// </summary>
		/// <param name="condition">
		/// The new condition value.
		/// </param>
		/// <remarks>
		/// When this method is called, the caller MUST have an active lock
		/// on <see cref="AcfPart.SyncRoot"/>.
		/// </remarks>
		/// <overloaded/>
		protected virtual void SetConditionCore(IAcfExpression condition)
		{
			// Unsubscribe current condition, if any
			if (this._condition != null)
				this.UnsubscribeFromComponent(this._condition);

			// Assign new value
			this._condition = condition;

			// Subscribe to new condition, if any
			if (this._condition != null)
				this.SubscribeToComponent(this._condition);
		}

		/// <summary>
		/// Unlike the other setters, null is accepted here and clears the condition; it is caught
		/// later by validation.
		/// </summary>
		void SetCondition(IAcfExpression condition)
		{
			// Check Edit permission
			if (!DemandFeature("SetCondition", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
				// Not authorized to edit, get out
				return;

			// Check if the value is different
			if (!object.ReferenceEquals(condition, this._condition))
			{
				// Notify
				NotifyPropertyChanging("condition");
				// Implement change
				SetConditionCore(condition);
				// Notify
				NotifyPropertyChanged("condition");
			}
		}

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);

			// Check if required condition is present
			if (this._condition == null)
			{
				// Return early so the condition's validator is not reached through a null
				// reference.
				results.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.ExpectingCondition, false));
				return;
			}

			// Validate condition
			this._condition.Validator.Validate(_condition, results);
		}

		/// <summary>
		/// Symbol resolution is passed down so names inside the condition are bound against the
		/// same table.
		/// </summary>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			// Delegate to component
			if (this._condition != null)
				this._condition.UpdateReferences(symbolsTable);
		}

		/// <summary>
		/// Gets a reference to the condition of this expression.
		/// </summary>
		/// <value>
		/// A <see cref="IAcfExpression"/> object which represents a value
		/// that can be used as condition.
		/// </value>
		public IAcfExpression Condition
		{
			get
			{
				lock (this.SyncRoot)
					return GetCondition();
			}
			// The lock is taken here because SetConditionCore requires the caller to hold
			// SyncRoot.
			set
			{
				lock (this.SyncRoot)
					SetCondition(value);
			}
		}
	}
}
