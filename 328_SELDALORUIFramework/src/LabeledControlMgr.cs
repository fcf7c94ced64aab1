/*
 * Specializes the labeled manager for a WinForms Control paired with a Label. It adds an Index for
 * descriptors whose value and range depend on a position. Whenever the descriptor, value control,
 * index, data or value range changes, it reloads the range and then the value from the presenter.
 * Value-change notification is suppressed during these reloads, so programmatic fills do not flow
 * back to the presenter. Work from other threads is posted through the control's BeginInvoke, and
 * subclasses supply Value and SetValueRange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALOR.UI.Framework
{
	[DefaultEvent("ValueChanged")]
	public abstract class LabeledControlMgr : LabeledComponentMgr
	{
	#region Member Variables

		/// <summary>
		/// Default index. Incoming values are applied only when their Index equals this, and
		/// indexed descriptors are queried with it.
		/// </summary>
		private int index = int.MinValue;
		private bool isEnabled = true;
		private bool origEnabled;

		protected Color currentBorderColor = Color.Empty;

	#endregion

	#region Constructors

		public LabeledControlMgr()
		{}

		public LabeledControlMgr(IContainer container) : base(container)
		{}

	#endregion

	#region Public Properties

		[Browsable(false)]
		protected override IComponent ValueCpt
		{
			get
			{
				return base.ValueCpt;
			}
			
			set
			{
				// Attempting to set to same value.
				if (value == base.ValueCpt)
				{
					return;
				}

				// The base setter loads the range first; the value is read afterwards so it is set
				// against the current range.
				base.ValueCpt = value;

				if (ValueCpt != null)
				{
					UpdateValueLocked();
				}
			}
		}

		[Browsable(false)]
		protected override IComponent CaptionCpt
		{
			get { return captionCpt; }
		}

		[Category("Managed Controls")]
		[Description("The value Control being managed.")]
		protected virtual Control Control
		{
			[DebuggerStepThrough]
			get
			{
				return ValueCpt as Control;
			}
			
			set
			{
				ValueCpt = value;
			}
		}

		[Category("Managed Controls")]
		[Description("The Label being managed.")]
		public Label Label
		{
			get
			{
				return captionCpt as Label;
			}

			set
			{
				// Writes the field directly, bypassing the CaptionCpt setter. The label text is
				// therefore filled on the next label update, such as when PropDesc is assigned or
				// data refreshes.
				captionCpt = value;
			}
		}

		[Browsable(false)]
		public override PropDescriptor PropDesc
		{
			[DebuggerStepThrough]
			get
			{
				return base.PropDesc;
			}
			
			set
			{
				if (value == base.PropDesc)
				{
					return;
				}

				// The base setter moves the event subscriptions and refreshes the caption and
				// range; the value is then loaded for the new descriptor.
				base.PropDesc = value;

				UpdateValueLocked();
			}
		}

		[Browsable(false)]
		[DefaultValue(int.MinValue)]
		public int Index
		{
			[DebuggerStepThrough]
			get
			{
				return index;
			}
			
			set
			{
				if (value == index)
				{
					return;
				}

				index = value;

				// Both the range and the value depend on the index, so both are reloaded.
				UpdateValueRangeLocked();
				UpdateValueLocked();
			}
		}

		[Category("Behavior")]
		[Description("Determines whether the value Control and Label are hidden or visible.")]
		[DefaultValue(true)]
		public override bool IsVisible
		{
			[DebuggerStepThrough]
			get
			{
				return base.IsVisible;
			}
			
			set
			{
				base.IsVisible = value;
				if (Control != null)
				{
					Control.Visible = base.IsVisible;
				}
				if (Label != null)
				{
					Label.Visible = base.IsVisible;
				}
			}
		}

		[Category("Behavior")]
		[Description("Determines whether the value Control and Label are enabled.")]
		[DefaultValue(true)]
		public bool IsEnabled
		{
			[DebuggerStepThrough]
			get
			{
				return isEnabled;
			}
			
			set
			{
				isEnabled = value;
				if (Control != null)
				{
					Control.Enabled = isEnabled;
				}
				if (Label != null)
				{
					Label.Enabled = isEnabled;
				}
			}
		}

		protected override bool InvokeRequired
		{
			get
			{
				if (Control == null)
				{
					return false;
				}
				return Control.InvokeRequired;
			}
		}

		[Category("Behavior")]
		[Description("The invalid back color for textbox")]
		public Color InvalidBackColor { get; set; }

	#endregion

	#region Public Methods

		protected override void Presenter_DataRefreshed(object sender, EventArgs e)
		{
			base.Presenter_DataRefreshed(sender, e);

			if (InvokeRequired)
			{
				// Runs after the base's label and range update. When posted, it is queued behind
				// that update, so the value is applied after the range.
				this.BeginInvoke(new Action(UpdateValueLocked));
			}
			else
			{
				UpdateValueLocked();
			}
		}

		protected override void PropDesc_ValueRangeChanged(object sender, EventArgs e)
		{
			base.PropDesc_ValueRangeChanged(sender, e);
		
			if (InvokeRequired)
			{
				this.BeginInvoke(new Action(UpdateValueLocked));
			}
			else
			{
				UpdateValueLocked();
			}
		}

		public void UpdateValue()
		{
			UpdateValueLocked();
		}

		protected override void SetLabelText()
		{
			if (!this.DesignMode)
			{
				Label.Text = FormattedText;
			}
		}

		protected override void UpdateValueRange()
		{
			IList<IdentifiedValue> currRange = null;
			
			if (PropDesc is IndexedPropDescriptor indexedPropDesc)
			{
				currRange = indexedPropDesc.GetValueRange(Index);
			}
			else
			{
				currRange = PropDesc.ValueRange;
			}
			// Suppression keeps the refill of the control's choices from raising ValueChanged
			// toward the presenter, and disables the control meanwhile.
			IsValueChangedSuppressed = true;
			SetValueRange(currRange);
			IsValueChangedSuppressed = false;
		}

		protected virtual void SetValueRange(IList<IdentifiedValue> valueRange)
		{}

	#endregion

	#region Protected Methods
		
		protected override void HandleValueChanged(ValueChangedEventArgs e)
		{
			// Values for other indices that share the same descriptor are ignored.
			if (e.NewValue.Index == Index)
			{
				Value = e.NewValue;
			}
		}

		protected override void SuppressValueChange(bool isSuppressed)
		{
			if (isSuppressed)
			{
				// Saves the control's own Enabled state, so it is restored afterwards rather than
				// forced to true.
				origEnabled = Control.Enabled;
				Control.Enabled = false;
			}
			else
			{
				Control.Enabled = origEnabled;
			}
		}

		protected override IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			// Only reached when InvokeRequired is true, which requires a non-null Control.
			return Control.BeginInvoke(method, args);
		}

		protected bool IsInvalidBorderShown()
		{
			return currentBorderColor == InvalidBackColor;
		}

		[Browsable(false)]
		[DefaultValue(null)]
		public abstract IdentifiedValue Value
		{
			get;
			set;
		}

	#endregion

	#region Private Methods

		private void UpdateValueLocked()
		{
			lock (internalLock)
			{
				if (PropDesc != null
				 && ValueCpt != null)
				{
					IsValueChangedSuppressed = true;
					IdentifiedValue localInfo = null;
					if (PropDesc is IndexedPropDescriptor identPropDesc)
					{
						localInfo = Presenter.GetValue(identPropDesc, Index);
					}
					else
					{
						localInfo = Presenter.GetValue(PropDesc);
					}

					// A null result leaves the displayed value untouched and skips
					// PostProcessDisplay.
					if (localInfo != null)
					{
						Value = localInfo;

						if (PostProcessDisplay != null)
						{
							PostProcessDisplay();
						}
					}

					IsValueChangedSuppressed = false;
				}
			}
		}

	#endregion
	}
}
