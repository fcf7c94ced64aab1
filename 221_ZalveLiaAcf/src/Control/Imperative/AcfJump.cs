using System.Collections.Generic;
using System.Threading;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents an unconditional jump.
	/// </summary>
	public class AcfJump :
		AcfExpression,
		IAcfJump
	{
		/// <summary>
		/// Name and resolved label are separate: the name is what the user edits, the label is
		/// bound later by UpdateLabel.
		/// </summary>
		string _labelName;
		IAcfLabel _label = null;

		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}

		/// <summary>
		/// Compared before the permission demand so an unchanged value never triggers a demand.
		/// </summary>
		void SetLabelName(string labelName)
		{
			// Check for NOP
			if (this._labelName == labelName)
				return;

			// Check Edit permission
			if (!DemandFeature("SetLabelName", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
				// Not authorized to edit, get out
				return;

			// Null is rejected only after the permission check; without rights a null value
			// returns silently.
			if (labelName == null)
				throw new System.ArgumentNullException("labelName");

			// Check for NOP
			if (labelName == this._labelName)
				return;

			// Notify
			NotifyPropertyChanging("labelName");
			// Implement change
			this._labelName = labelName;
			// Notify
			NotifyPropertyChanged("labelName");
		}

		void SetLabel(IAcfLabel label)
		{
			// Check for NOP
			if (this._label == label)
				return;

			// Check Edit permission
			if (!DemandFeature("SetLabel", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
				// Not authorized to edit, get out
				return;

			// Notify
			NotifyPropertyChanging("label");
			// Implement change
			this._label = label;
			// Notify
			NotifyPropertyChanged("label");
		}

		/// <summary>
		/// Reports a missing name first; an unresolved label is reported only when a name exists.
		/// </summary>
		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);

			// Check presence of label name
			if (string.IsNullOrEmpty(this._labelName))
				// At least label name must be present
				results.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.ExoectingLabelName, false));
			else
				// Check presence of label
				if (this._label == null)
				{
					// Undefined label
					string msg = string.Format(Thread.CurrentThread.CurrentCulture, ZalveLia.Acf.Globalization.Imperative.UndefinedLabel, this._labelName);
					// The message names the label so the user can see which jump target was not
					// found.
					results.Add(new AcfValidationResult(this, msg, false));
				}
		}

		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			// Update label
			UpdateLabel(symbolsTable, this._labelName);
		}

		/// <summary>
		/// An empty name clears the link; otherwise the label is looked up by name, and a failed
		/// lookup leaves it to validation to report the undefined label.
		/// </summary>
		protected virtual void UpdateLabel(IAcfSymbolicElementTable symbolsTable, string labelName)
		{
			// Check quick exit
			if (string.IsNullOrEmpty(labelName))
			{
				// Remove reference
				Label = null;
				return;
			}

			// Create reference
			Label = symbolsTable.Find<IAcfLabel>(labelName);
		}

		/// <summary>
		/// Gets or sets the name of the label this statement references.
		/// </summary>
		/// <value>
		/// A string value which represents the name of the label being referenced.
		/// </value>
		public string LabelName
		{
			get
			{
				lock (SyncRoot)
					return this._labelName;
			}
			set
			{
				lock (SyncRoot)
					SetLabelName(value);
			}
		}

		/// <summary>
		/// Gets the label this statement references.
		/// </summary>
		/// <value>
		/// A <see cref="IAcfLabel"/> instance which represents the
		/// label this statement references.
		/// </value>
		public IAcfLabel Label
		{
			get { return this._label; }
			// Settable only from inside the hierarchy so the link stays tied to reference
			// resolution rather than user edits.
			protected set
			{
				SetLabel(value);
			}
		}
	}
}
