/*
 * A parameter picker that fits into the wizard's collapsible-section framework and keeps the
 * chosen parameter in an m_currentValue holder used for display, tooltip and validation. When the
 * selection changes, the handler updates the holder and runs IsValid. IsValid sets m_error and
 * then calls UpdateError, which pushes the error to the wizard page's shared error provider and
 * raises DisplayStringChanged. ValueSet then fires unless apply/cancel mode is on, in which case
 * ApplyChanges raises it later and CancelChanges rolls back to the selection saved by
 * SetApplyCancelMode(true) or the last ApplyChanges. Initialize and UpdateError do nothing useful
 * until SDKForm is set outside the designer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using DALMELIO.DrvAPI;

namespace HighSpeedTrendWizard
{
    public class CollapseParSelector : ParameterSelector, ICollapsibleControl, ICollapsibleControlSettings, IParameterControl
    {
        #region Public Methods and Properties
        /// <summary>
        /// PortMask to Use when displaying selector dialog
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ulong PortMask
        {
            get { return base.PortMask; }
            set { base.PortMask = value; }
        }
        #endregion

        #region Construction and Destruction
        public CollapseParSelector()
        {
            InitializeComponent();

            m_currentValue = new IndirectValue_3();
			// The holder starts from whatever selection exists at construction; later changes
			// reach it only through the handler wired on the next line.
			m_currentValue.ParameterID = this.SelectedParameter;
            SelectedParameterChanged += new EventHandler<EventArgs>(CollapseParSelector_SelectedParameterChanged);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// IsValid treats a disabled control as error-free, so toggling Enabled can clear or
			// restore the error icon.
			IsValid();
		}
		#endregion

		#region ICollapsableControl Members
		public bool Initialize()
		{
			base.Initialize();
			// Returns false without touching the error provider in the designer or before SDKForm
			// is available; DeviceContextSet calls this again once a context exists.
			if (DesignMode || SDKForm == null)
				return false;
			ErrorProvider ep = (ErrorProvider)WizardPage.WizardErrorProvider;
			ep.SetIconAlignment(this, ErrorIconAlignment.BottomRight);
			// A negative padding pulls the error icon over the control's bottom-right corner
			// instead of beside it.
			ep.SetIconPadding(this, -18);
			IsValid();
			return true;
		}

		/// <summary>
		/// These three flags' setters return early when the value is unchanged, so revalidation and
		/// the DisplayStringChanged it triggers happen only on a real change.
		/// </summary>
		bool m_errorOnNoSelect = true;  // error if not selected
		public bool ErrorOnNoSelect
		{
			get { return m_errorOnNoSelect; }
			set
			{
				if (m_errorOnNoSelect == value)
					return;
				m_errorOnNoSelect = value;
				IsValid();
			}
		}

		bool m_errorOnBadSelect = true;  // error if invalid selection or select was not in wizard cache, this causes an intentional error state while the param is loading
		public bool ErrorOnBadSelect
		{
			get { return m_errorOnBadSelect; }
			set
			{
				if (m_errorOnBadSelect == value)
					return;
				m_errorOnBadSelect = value;
				IsValid();
			}
		}

		bool m_used = true;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Used
		{
			get { return m_used; }
			set
			{
				if(m_used == value)
					return;

				m_used = value;
				IsValid();
			}
		}

        private void CollapseParSelector_SelectedParameterChanged(object sender, EventArgs e)
        {
			// A cleared selection swaps in a fresh holder built as (false, 0) instead of writing
			// null into the existing one.
			if (SelectedParameter == null)
			    m_currentValue = new IndirectValue_3(false, 0);
			else
				m_currentValue.ParameterID = SelectedParameter;
			// If the error state of this control has changed, it needs to invoke OnDisplayStringChanged.
			// We put this in, even if its needlessly invoking if the error state didn't change.
			IsValid();
            // In apply/cancel mode ValueSet is held back until ApplyChanges raises it.
            if (!m_bIsApplyCancelMode)
            ThreadInvoker.InvokeEvent(ValueSet, this, EventArgs.Empty);
        }
	    protected void OnDisplayStringChanged()
	    {
			EventHandler thisEvent;
			// The delegate is copied under the lock so an unsubscribe between the null check and
			// the call cannot leave a null handler to invoke.
			lock(this)
				thisEvent = DisplayStringChanged;
            if (thisEvent != null)
                thisEvent(this, EventArgs.Empty);
	    }
		public string DisplayString
		{
			get
			{
				// Precedence is NotUsed, then an empty string in the designer or without a form,
				// then Undefined for a missing or invalid ID, and only then the holder's own
				// formatting against the form.
				if (!m_used)
					return My.Resources.Resources.NotUsed;
				if (SDKForm == null || DesignMode)
					return "";
				if ((m_currentValue.ParameterID == null) || !m_currentValue.ParameterID.IsValid)
					return My.Resources.Resources.Undefined;
				return m_currentValue.GetDisplayString(SDKForm);
			}
		}
		public event EventHandler DisplayStringChanged;

		ParameterID m_PreviousValue;
        public event EventHandler<EventArgs> ValueSet;
        public void ApplyChanges()
        {
			// The committed selection becomes the restore point for a later CancelChanges.
			m_PreviousValue = SelectedParameter;
			ThreadInvoker.InvokeEvent(ValueSet, this, EventArgs.Empty);
        }
        public void CancelChanges()
        {
			// If no snapshot was ever taken, m_PreviousValue is null and both the selection and
			// the holder are reset to null.
			SelectedParameter = m_PreviousValue;
			m_currentValue.ParameterID = m_PreviousValue;
			IsValid();
        }

		IndirectValue_3 m_currentValue;
        public void SetApplyCancelMode(bool bEnable)
        {
            if (bEnable)
            {
                // Only enabling takes a snapshot; disabling keeps the old one.
                m_bIsApplyCancelMode = bEnable;
                // Save value so that it can be restored if cancel is invoked
                m_PreviousValue = base.SelectedParameter;
            }
            else
                m_bIsApplyCancelMode = bEnable;
        }
        public string ToolTip
		{
			get
			{
				if (SDKForm == null || DesignMode)
					return "";
				if (m_currentValue.ParameterID == null)
					return "";
				return m_currentValue.ParameterID.ToString();
			}
		}

		public new bool UseRightPadding { get { return false; } }
		public new bool KeepFocusWhenInvalid { get { return false; } set { } }

		public WriteResult WriteToParameter()
		{
			return new WriteResult();
		}

		string m_error = "";
        string m_auxError = "";
		/// <summary>
		/// No selection is either a null ID or Number 0, Port 0 of type RealParameter. For example,
		/// Number 0 and Port 0 with any other type fall through to the second check instead. Both
		/// the no-selection and the bad-selection cases produce the same NeedToSelectParameter
		/// message, each gated by its own flag. The result reflects only m_error; the auxiliary
		/// error never makes this return false.
		/// </summary>
		public bool IsValid()
		{
			if (DesignMode)  // Updateing state during design mode causes errors related to the including dll
				return true;

			// Accept inputs as valid if the panel or checkbox is not visible
			if (!m_used || !Enabled)
				m_error = "";
			else
			{
				ParameterID p = m_currentValue.ParameterID;
				if((p == null) || (p.Number == 0 && p.Port == 0 && p.Type == ParameterType.RealParameter) )
				{
					if (m_errorOnNoSelect)
						m_error = My.Resources.Resources.NeedToSelectParameter;
					else
						m_error = "";
				}
				// If the parameter ID is invalid or the parameter is not in the cache, mark invalid
				else if (!p.IsValid || ((RADrvAPIForm)WizardPage.Wizard).GetCachedParameter(p) == null)
				{
					if (m_errorOnBadSelect)
						m_error = My.Resources.Resources.NeedToSelectParameter;
					else
						m_error = "";
				}
				else
					m_error = "";
			}
            // Runs on every path outside the designer, so the icon and DisplayStringChanged are
            // refreshed even when the error did not change.
            UpdateError();
			return (String.IsNullOrEmpty(m_error));
		}


		public void DeviceContextSet()
		{
			Initialize();
		}
		public System.Collections.ArrayList GetPendingChanges() { return new System.Collections.ArrayList(); }
		public System.Collections.ArrayList GetAppliedChanges() { return new System.Collections.ArrayList(); }
		public List<ParameterID> GetUsedParameterIDs() { return new List<ParameterID>(); }

		bool IParameterControl.Focus()
		{
			return base.Focus();
		}

        public String AuxiliaryError
        {
            get { return m_auxError; }
            set 
            { 
                // The auxiliary text is shown only while m_error is empty.
                m_auxError = value;
                UpdateError();
            }
        }
		void UpdateError()
		{
			if (DesignMode || SDKForm == null)
				return;
			// A validation error overrides the auxiliary one; an empty auxiliary text clears the
			// icon when there is no validation error.
			if (String.IsNullOrEmpty(m_error))
			    WizardPage.WizardErrorProvider.SetError(this,m_auxError);
			else
			    WizardPage.WizardErrorProvider.SetError(this, m_error);
			OnDisplayStringChanged();
		}
        [DefaultValue(false)]
        public bool AuxEnabled
        {
            get
            {
                // Always reads false; the setter discards its value.
                return false;
            }
            set
            {
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapseParSelector));
            this.SuspendLayout();
            // 
            // CollapseParSelector
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "CollapseParSelector";
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

		private bool m_bIsApplyCancelMode;
	}
}
