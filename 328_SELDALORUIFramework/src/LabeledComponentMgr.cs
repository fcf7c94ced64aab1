/*
 * Keeps a value component and a caption component in step with a property descriptor and its
 * presenter, in both directions. Assigning PropDesc moves event subscriptions from the old
 * presenter and descriptor to the new ones, then refreshes the caption and the value range.
 * Changes made elsewhere for the same descriptor go through an overridable BeginInvoke, then a
 * sequence check, then HandleValueChanged. Local changes go through OnValueChanged, which forwards
 * them to the presenter with this manager as initiator unless suppressed. Updates are serialized
 * by internalLock, and subclasses fill in the empty hooks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using SELDALOR.Logger;

namespace SELDALOR.UI.Framework
{
	[DefaultEvent("ValueChanged")]
	public abstract class LabeledComponentMgr : Component
	{
	#region Member Variables

		/// <summary>
		/// Shared by every manager and created on first use by the Logger property.
		/// </summary>
		private static CCWLogger logger;

		/// <summary>
		/// Format string used to format the property text.
		/// </summary>
		private string labelTextFormat = "{0}:";
		/// <summary>
		/// Indicates whether the manager should be notified if a ValueChanged event is raised by the presenter.
		/// </summary>
		private bool listensToPresenterForValueChanged = true;

		private bool isVisible = true;

		private IComponent valueCpt;
		protected IComponent captionCpt;

		private Action postProcessDisplay;

		private PropDescriptor propDesc;

		protected object internalLock = new object();

		private bool isValueChangeSuppressed;

		private IContainer components;

	#endregion
		
	#region Constructors

		/// <summary>
		/// NotifiesPresenterIfValueChanges is an auto-property, so it is set here to match its
		/// declared default of true.
		/// </summary>
		public LabeledComponentMgr()
		{
			InitializeComponent();
			this.NotifiesPresenterIfValueChanges = true;
		}

		public LabeledComponentMgr(IContainer container)
		{
			// Adding to the container ties this manager's disposal to the container's.
			container.Add(this);
			InitializeComponent();
			this.NotifiesPresenterIfValueChanges = true;
		}

	#endregion

	#region Public Properties

		[Category("Managed Components")]
		[Description("The value component being managed.")]
		protected virtual IComponent ValueCpt
		{
			get
			{
				return valueCpt;
			}

			set
			{
				valueCpt = value;
				UpdateValueRangeLocked();
			}
		}

		[Category("Managed Components")]
		[Description("The caption component being managed.")]
		protected virtual IComponent CaptionCpt
		{
			get
			{
				return captionCpt;
			}

			set
			{
				captionCpt = value;
				UpdateLabelTextLocked();
			}
		}

		/// <summary>
		/// Format string used to format the property text.
		/// </summary>
		[Category("Behavior")]
		[Description("A format string used to format the property text before it is written to the Label.")]
		[DefaultValue("{0}:")]
		public virtual string LabelTextFormat
		{
			get
			{
				return labelTextFormat;
			}

			set
			{
				labelTextFormat = value;

				UpdateLabelTextLocked();
			}
		}

		[Browsable(false)]
		public Action PostProcessDisplay
		{
			get
			{
				return postProcessDisplay;
			}

			set
			{
				// Reassigning the same delegate is ignored. A new delegate runs at once when a
				// value component exists, so it also applies to what is already displayed.
				if (value != postProcessDisplay)
				{
					postProcessDisplay = value;
					if (postProcessDisplay != null && ValueCpt != null)
					{
						postProcessDisplay();
					}
				}
			}
		}

		[Browsable(false)]
		public virtual PropDescriptor PropDesc
		{
			[DebuggerStepThrough]
			get
			{
				return propDesc;
			}
			
			set
			{
				// attempting to set to same value
				if (value == propDesc)
				{
					return;
				}

				// Runs before the swap, even when the new value is null, so subclasses can check
				// state before any subscription changes.
				VerifyProperty();

				if (propDesc != null)
				{
					propDesc.Presenter.ValueChanged -= Presenter_ValueChanged;
					propDesc.Presenter.DataRefreshed -= Presenter_DataRefreshed;

					// remove handlers
					propDesc.ValueRangeChanged -= PropDesc_ValueRangeChanged;
				}

				propDesc = value;

				if (propDesc != null)
				{
					UpdateLabelTextLocked();
					UpdateValueRangeLocked();

					// Presenter events follow ListensToPresenterForValueChanged, while
					// ValueRangeChanged is always subscribed.
					if (ListensToPresenterForValueChanged)
					{
						propDesc.Presenter.ValueChanged += Presenter_ValueChanged;
						propDesc.Presenter.DataRefreshed += Presenter_DataRefreshed;
					}

					// add handlers
					propDesc.ValueRangeChanged += PropDesc_ValueRangeChanged;
				}
			}
		}

		/// <summary>
		/// Indicates whether the property descriptor's <see cref="PropDescriptor.Presenter"/> should be notified directly
		/// if the value changes.
		/// </summary>
		[Category("Behavior")]
		[Description("Indicates whether the property descriptor's presenter should be notified directly if the value changes.")]
		[DefaultValue(true)]
		public bool NotifiesPresenterIfValueChanges { get; set; }

		/// <summary>
		/// Indicates whether the manager should be notified if a ValueChanged event is raised by the presenter.
		/// </summary>
		[Category("Behavior")]
		[Description("Indicates whether the manager should be notified if a ValueChanged event is raised by the presenter.")]
		[DefaultValue(true)]
		public bool ListensToPresenterForValueChanged
		{
			get
			{
				return listensToPresenterForValueChanged;
			}
			set
			{
				// Without a presenter only the flag is stored; PropDesc applies it when set.
				if (value == listensToPresenterForValueChanged)
				{
					return;
				}

				listensToPresenterForValueChanged = value;

				if (Presenter == null)
				{
					return;
				}

				if (listensToPresenterForValueChanged)
				{
					Presenter.ValueChanged += Presenter_ValueChanged;
					Presenter.DataRefreshed += Presenter_DataRefreshed;
				}
				else
				{
					Presenter.ValueChanged -= Presenter_ValueChanged;		
					Presenter.DataRefreshed -= Presenter_DataRefreshed;
				}
			}
		}

		[Category("Behavior")]
		[Description("Determines whether the Component and its Label are hidden or visible.")]
		[DefaultValue(true)]
		public virtual bool IsVisible
		{
			[DebuggerStepThrough]
			get
			{
				return isVisible;
			}
			
			set
			{
				isVisible = value;
			}
		}

		protected virtual bool InvokeRequired
		{
			get { return false; }
		}

	#endregion

	#region Protected Properties

		[Browsable(false)]
		protected PresenterBase Presenter
		{
			[DebuggerStepThrough]
			get
			{
				if (PropDesc == null)
				{
					return null;
				}
				return PropDesc.Presenter;
			}
		}

		protected string FormattedText
		{
			get
			{
				// Example: format "{0}:" with text "Speed" gives "Speed:". A null format or null
				// text yields the raw text, and no descriptor yields an empty string.
				string text = string.Empty;
				if (PropDesc != null)
				{
					if (LabelTextFormat != null && PropDesc.Text != null)
					{
						text = string.Format(LabelTextFormat, PropDesc.Text);
					}
					else
					{
						text = PropDesc.Text;
					}
				}

				return text;
			}
		}

	#endregion

	#region Events

		/// <summary>
		/// Occurs when the managed value changes.
		/// </summary>
		[Category("Property Changed")]
		[Description("Event raised when the value of the Value property changes.")]
		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		protected virtual void OnValueChanged(ValueChangedEventArgs e)
		{
			if (IsValueChangedSuppressed)
			{
				// forbid the event
				return;
			}

			// Passing this as initiator lets Presenter_ValueChanged ignore the change when the
			// presenter raises it back. This path requires PropDesc to be set while notification
			// is on.
			if (NotifiesPresenterIfValueChanges)
			{
				PropDesc.Presenter.ChangeValue(e.NewValue, this);
			}
			
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		protected bool IsValueChangedSuppressed
		{
			[DebuggerStepThrough]
			get
			{
				return isValueChangeSuppressed;
			}
			
			set
			{
				// The lock is re-entrant on the same thread, so callers already holding
				// internalLock can set this. The hook runs before the flag changes, and setting
				// the current value does nothing.
				lock (internalLock)
				{
					if (value == isValueChangeSuppressed)
					{
						return;
					}
					SuppressValueChange(value);
					isValueChangeSuppressed = value;
				}
			}
		}

		protected virtual void SuppressValueChange(bool isSuppressed)
		{}

		private void Presenter_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			// Handles only changes started elsewhere for this manager's own descriptor, which
			// drops this manager's own changes coming back.
			if (e.Initiator != this
				&& e.NewValue.PropDesc == PropDesc)
			{
				if (InvokeRequired)
				{
					this.BeginInvoke(new Action<ValueChangedEventArgs>(HandleSequentialValueChanged), e);
				}
				else
				{
					HandleSequentialValueChanged(e);
				}
			}
		}

		/// <summary>
		/// Refreshed data can change both the caption text and the allowed values, so both are
		/// reloaded, on the control's thread when required.
		/// </summary>
		protected virtual void Presenter_DataRefreshed(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new Action(() =>
				{
					UpdateLabelTextLocked();
					UpdateValueRangeLocked();
				}));
			}
			else
			{
				UpdateLabelTextLocked();
				UpdateValueRangeLocked();
			}
		}

		protected virtual void PropDesc_ValueRangeChanged(object sender, EventArgs e)
		{
			// Without a value component there is nothing to fill, so the range change is ignored.
			if (ValueCpt == null)
			{
				return;
			}

			if (InvokeRequired)
			{
				this.BeginInvoke(new Action(UpdateValueRangeLocked));
			}
			else
			{
				UpdateValueRangeLocked();
			}
		}

	#endregion

	#region Protected Methods

		protected virtual void VerifyProperty()
		{ }

		protected virtual void HandleValueChanged(ValueChangedEventArgs e)
		{ }

		protected virtual void UpdateValueRange()
		{ }

		protected virtual void SetLabelText()
		{ }

		/// <summary>
		/// Without a UI control, the base runs the delegate synchronously on the calling thread and
		/// returns no IAsyncResult. Subclasses that have a control override this together with
		/// InvokeRequired.
		/// </summary>
		protected virtual IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			method.DynamicInvoke(args);
			return null;
		}

	#endregion

	#region Private Methods

		private void HandleSequentialValueChanged(ValueChangedEventArgs e)
		{
			// Example: after 5 has been handled, events numbered 4 or 5 are dropped, while 6 is
			// handled and stored. Because the counter starts at 0, only numbers above 0 can pass.
			lock (internalLock)
			{
				// skip value change notifications that are out of order
				if (e.SequenceNumber <= LastValueChangeSeqNum)
				{
					return;
				}
				LastValueChangeSeqNum = e.SequenceNumber;

				HandleValueChanged(e);
			}
		}

		protected void UpdateValueRangeLocked()
		{
			lock (internalLock)
			{
				// Skipped in design mode and until both a descriptor and a value component exist,
				// so UpdateValueRange overrides can rely on both.
				if (PropDesc != null
				 && ValueCpt != null
				 && !DesignMode)
				{
					UpdateValueRange();
				}
			}
		}

		protected virtual void UpdateLabelTextLocked()
		{
			lock (internalLock)
			{
				if (PropDesc != null
				 && captionCpt != null
				 && !DesignMode)
				{
					SetLabelText();
				}
			}
		}

	#endregion

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected static CCWLogger Logger
		{
			get
			{
				if (logger == null)
				{
					// GetCurrentMethod resolves to this getter, whose declaring type is
					// LabeledComponentMgr, so every subclass logs under that one type.
					logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				}

				return logger;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// Unsubscribes from presenter and descriptor events so they do not keep this disposed
				// manager alive.
				ListensToPresenterForValueChanged = false;
				if (propDesc != null)
				{
					propDesc.ValueRangeChanged -= PropDesc_ValueRangeChanged;
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
		}

		private ulong LastValueChangeSeqNum { get; set; }

	}
}
