/*
 * Wizard page that sends one of three parameter-reset requests to the drive on the wizard's COM
 * port. On load it fills its rich-text descriptions and calls Setup, which shows the reset buttons
 * only when the device reports online and the page is not in read-only mode; otherwise it shows an
 * offline or read-only message. Each button passes 1, 2 or 3 to ResetParameters, which asks for
 * confirmation, writes that number to parameter 53, then polls the logic status for bit 128 for
 * roughly eleven seconds. On success it refreshes the wizard's pages and sets the flag that
 * GetAppliedChanges reports.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZenmeTro;
using RADrvWizardControls;

namespace PF525StartupWizard
{
	public class PF525_ResetParameters_Page : RADrvWizardControls.WizardPage
	{
		/// <summary>
		/// Chains to the parameterless constructor so the controls exist first, then reads the port
		/// from the parent; the cast throws InvalidCastException if the parent is not a
		/// RADrvAPIForm.
		/// </summary>
		public PF525_ResetParameters_Page(RADrvWizardControls.TreeWizardForm parent)
			: this()
		{
			portNumber = ((RADrvAPIForm)parent).PortNumber;
			SetParent(ref parent);
		}

		//Remarked to allow this to build in the IDE designer.  This would get replaced with the overloaded procedure 
		//above which takes the wizard's Tree that contains the COM port number.
		public PF525_ResetParameters_Page()
		{
			// Builds the controls only; the port number and the parent wizard are set by the other
			// constructor.
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this null check is what lets
			// Dispose run without throwing.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Wizard whose RefreshPages is called after a successful reset; SetParent leaves it unset
		/// in design mode.
		/// </summary>
		protected RADrvWizardControls.TreeWizardForm myparent;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		
		private System.Windows.Forms.Label _titleLabel;
        
		protected virtual System.Windows.Forms.Label titleLabel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _titleLabel;
			}
			// Each wrapper property follows one pattern: a private backing field behind a getter
			// and a synchronized setter; only the three button setters do more than store the
			// value.
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_titleLabel = value;
			}
		}
        
		private System.Windows.Forms.Button _btnResetAllRetainCustom;
        
		protected virtual System.Windows.Forms.Button btnResetAllRetainCustom
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnResetAllRetainCustom;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// A new delegate to the same method compares equal, so -= removes the handler
				// added for the previous button, and reassigning the property moves the Click
				// handler to the new button instead of stacking it.
				EventHandler evH = new EventHandler(btnResetAllRetainCustom_Click);
				Button witheventsField = _btnResetAllRetainCustom;
				if (witheventsField != null)
				{
					witheventsField.Click -= evH;
				}
				_btnResetAllRetainCustom = value;
				witheventsField = _btnResetAllRetainCustom;
				if (witheventsField != null)
				{
					witheventsField.Click += evH;
				}
			}
		}
        
		private System.Windows.Forms.Label _Label3;
        
		protected virtual System.Windows.Forms.Label Label3
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label3;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}
        
		private System.Windows.Forms.Panel _checkPanel;
        
		protected virtual System.Windows.Forms.Panel checkPanel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _checkPanel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_checkPanel = value;
			}
		}
        
		private System.Windows.Forms.Label _completedLabel;
        
		protected virtual System.Windows.Forms.Label completedLabel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _completedLabel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_completedLabel = value;
			}
		}
        
		private System.Windows.Forms.PictureBox _completedPicture;
        
		protected virtual System.Windows.Forms.PictureBox completedPicture
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _completedPicture;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_completedPicture = value;
			}
		}
        
		private System.Windows.Forms.Panel _offlinePanel;
        
		protected virtual System.Windows.Forms.Panel offlinePanel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _offlinePanel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offlinePanel = value;
			}
		}
        
		private System.Windows.Forms.Panel _resetPanel;
        
		protected virtual System.Windows.Forms.Panel resetPanel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _resetPanel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_resetPanel = value;
			}
		}
        
		private System.Windows.Forms.Label _Label2;
        
		protected virtual System.Windows.Forms.Label Label2
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label2;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}
        
		private System.Windows.Forms.RichTextBox _descriptionLabel;
        
		protected virtual System.Windows.Forms.RichTextBox descriptionLabel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _descriptionLabel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_descriptionLabel = value;
			}
		}
        
		private System.Windows.Forms.RichTextBox _explanationLabel;
        
		protected virtual System.Windows.Forms.RichTextBox explanationLabel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _explanationLabel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_explanationLabel = value;
			}
		}
        
		private System.Windows.Forms.Label _lblResetAllRetainCustom;
        
		internal virtual System.Windows.Forms.Label lblResetAllRetainCustom
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblResetAllRetainCustom;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblResetAllRetainCustom = value;
			}
		}
        
		private System.Windows.Forms.Label _lblResetAllIncludeCustom;
        
		internal virtual System.Windows.Forms.Label lblResetAllIncludeCustom
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblResetAllIncludeCustom;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblResetAllIncludeCustom = value;
			}
		}
        
		private System.Windows.Forms.Label _lblResetPower;
        
		internal virtual System.Windows.Forms.Label lblResetPower
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblResetPower;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblResetPower = value;
			}
		}
        
		private System.Windows.Forms.Button _btnResetPower;
        
		internal virtual System.Windows.Forms.Button btnResetPower
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnResetPower;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same rewiring as the other buttons: Click on the current button is routed to
				// btnResetPower_Click.
				EventHandler evH = new EventHandler(btnResetPower_Click);
				Button witheventsField = _btnResetPower;
				if (witheventsField != null)
				{
					witheventsField.Click -= evH;
				}
				_btnResetPower = value;
				witheventsField = _btnResetPower;
				if (witheventsField != null)
				{
					witheventsField.Click += evH;
				}
			}
		}
        
		private System.Windows.Forms.Button _btnResetIncludeCustom;
        
		internal virtual System.Windows.Forms.Button btnResetIncludeCustom
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnResetIncludeCustom;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same rewiring: Click on the current button is routed to
				// btnResetIncludeCustom_Click.
				EventHandler evH = new EventHandler(btnResetIncludeCustom_Click);
				Button witheventsField = _btnResetIncludeCustom;
				if (witheventsField != null)
				{
					witheventsField.Click -= evH;
				}
				_btnResetIncludeCustom = value;
				witheventsField = _btnResetIncludeCustom;
				if (witheventsField != null)
				{
					witheventsField.Click += evH;
				}
			}
		}
        
		private System.Windows.Forms.RichTextBox _offlineLabel;
        
		protected virtual System.Windows.Forms.RichTextBox offlineLabel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _offlineLabel;
			}
			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offlineLabel = value;
			}
		}
        

		/// <summary>
		/// Text, size and position come from the page's resources, keyed by each control's name.
		/// Layout is suspended until every control is added. checkPanel sits inside resetPanel, and
		/// resetPanel and offlinePanel share the page area; Setup makes one of them visible.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_ResetParameters_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.btnResetAllRetainCustom = new System.Windows.Forms.Button();
			this.Label3 = new System.Windows.Forms.Label();
			this.checkPanel = new System.Windows.Forms.Panel();
			this.completedLabel = new System.Windows.Forms.Label();
			this.completedPicture = new System.Windows.Forms.PictureBox();
			this.resetPanel = new System.Windows.Forms.Panel();
			this.lblResetAllRetainCustom = new System.Windows.Forms.Label();
			this.lblResetAllIncludeCustom = new System.Windows.Forms.Label();
			this.lblResetPower = new System.Windows.Forms.Label();
			this.btnResetPower = new System.Windows.Forms.Button();
			this.btnResetIncludeCustom = new System.Windows.Forms.Button();
			this.explanationLabel = new System.Windows.Forms.RichTextBox();
			this.descriptionLabel = new System.Windows.Forms.RichTextBox();
			this.offlinePanel = new System.Windows.Forms.Panel();
			this.offlineLabel = new System.Windows.Forms.RichTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.checkPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.completedPicture).BeginInit();
			this.resetPanel.SuspendLayout();
			this.offlinePanel.SuspendLayout();
			this.SuspendLayout();
			//
			//titleLabel
			//
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//btnResetAllRetainCustom
			//
			resources.ApplyResources(this.btnResetAllRetainCustom, "btnResetAllRetainCustom");
			this.btnResetAllRetainCustom.Name = "btnResetAllRetainCustom";
			//
			//Label3
			//
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			//
			//checkPanel
			//
			this.checkPanel.Controls.Add(this.completedLabel);
			this.checkPanel.Controls.Add(this.completedPicture);
			resources.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.Name = "checkPanel";
			//
			//completedLabel
			//
			resources.ApplyResources(this.completedLabel, "completedLabel");
			this.completedLabel.Name = "completedLabel";
			//
			//completedPicture
			//
			resources.ApplyResources(this.completedPicture, "completedPicture");
			this.completedPicture.Name = "completedPicture";
			this.completedPicture.TabStop = false;
			//
			//resetPanel
			//
			resources.ApplyResources(this.resetPanel, "resetPanel");
			this.resetPanel.Controls.Add(this.lblResetAllRetainCustom);
			this.resetPanel.Controls.Add(this.lblResetAllIncludeCustom);
			this.resetPanel.Controls.Add(this.lblResetPower);
			this.resetPanel.Controls.Add(this.btnResetPower);
			this.resetPanel.Controls.Add(this.btnResetIncludeCustom);
			this.resetPanel.Controls.Add(this.explanationLabel);
			this.resetPanel.Controls.Add(this.descriptionLabel);
			this.resetPanel.Controls.Add(this.btnResetAllRetainCustom);
			this.resetPanel.Controls.Add(this.checkPanel);
			this.resetPanel.Controls.Add(this.Label3);
			this.resetPanel.Name = "resetPanel";
			//
			//lblResetAllRetainCustom
			//
			resources.ApplyResources(this.lblResetAllRetainCustom, "lblResetAllRetainCustom");
			this.lblResetAllRetainCustom.Name = "lblResetAllRetainCustom";
			//
			//lblResetAllIncludeCustom
			//
			resources.ApplyResources(this.lblResetAllIncludeCustom, "lblResetAllIncludeCustom");
			this.lblResetAllIncludeCustom.Name = "lblResetAllIncludeCustom";
			//
			//lblResetPower
			//
			resources.ApplyResources(this.lblResetPower, "lblResetPower");
			this.lblResetPower.Name = "lblResetPower";
			//
			//btnResetPower
			//
			resources.ApplyResources(this.btnResetPower, "btnResetPower");
			this.btnResetPower.Name = "btnResetPower";
			this.btnResetPower.UseVisualStyleBackColor = true;
			//
			//btnResetIncludeCustom
			//
			resources.ApplyResources(this.btnResetIncludeCustom, "btnResetIncludeCustom");
			this.btnResetIncludeCustom.Name = "btnResetIncludeCustom";
			this.btnResetIncludeCustom.UseVisualStyleBackColor = true;
			//
			//explanationLabel
			//
			resources.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
			this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.ReadOnly = true;
			//
			//descriptionLabel
			//
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			//
			//offlinePanel
			//
			resources.ApplyResources(this.offlinePanel, "offlinePanel");
			this.offlinePanel.Controls.Add(this.offlineLabel);
			this.offlinePanel.Controls.Add(this.Label2);
			this.offlinePanel.Name = "offlinePanel";
			//
			//offlineLabel
			//
			resources.ApplyResources(this.offlineLabel, "offlineLabel");
			this.offlineLabel.BackColor = System.Drawing.SystemColors.Control;
			this.offlineLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.offlineLabel.Name = "offlineLabel";
			this.offlineLabel.ReadOnly = true;
			//
			//Label2
			//
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			//
			//PF525_ResetParameters_Page
			//
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.resetPanel);
			this.Controls.Add(this.offlinePanel);
			this.Name = "PF525_ResetParameters_Page";

			resources.ApplyResources(this, "$this");
			this.checkPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.completedPicture).EndInit();
			this.resetPanel.ResumeLayout(false);
			this.resetPanel.PerformLayout();
			this.offlinePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// In design mode myparent is left unset.
		/// </summary>
		public void SetParent(ref RADrvWizardControls.TreeWizardForm mywizard)
		{
			if (!DesignMode)
			{
				this.myparent = mywizard;
			}
		}

		/// <summary>
		/// Empty hook for derived pages; OnLoad calls it before the RTF text is loaded and before
		/// base.OnLoad.
		/// </summary>
		public virtual void OnLoadAddition()
		{

		}

		protected override void OnLoad(System.EventArgs e)
		{
			// In the designer only the base load runs, so no resources are loaded and the device
			// is not queried.
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			OnLoadAddition();

			//Start of normal on load procedure
            descriptionLabel.Rtf = My.Resources.PF525_ResetParameters_Page2.ResetDescription;
            explanationLabel.Rtf = My.Resources.PF525_ResetParameters_Page2.ResetExplanation;

			// Cleared after the RTF text is assigned and before base.OnLoad and Setup run.
			Dirty = false;

			base.OnLoad(e);

			//Start of regular procedures
			Setup();
			//End of regular procedures
		}


		/// <summary>
		/// Returns an empty list unless the most recent confirmed reset finished; ResetParameters
		/// clears the flag at the start of every confirmed attempt, so a later failed attempt drops
		/// the entry.
		/// </summary>
		public override ArrayList GetAppliedChanges()
		{
			ArrayList a = new ArrayList();

			if (m_bResetComplete)
			{
				a.Add(My.Resources.PF525_ResetParameters_Page2.ParametersReset);
			}


			return a;
		}

		/// <summary>
		/// Option 2 is written to parameter 53.
		/// </summary>
		private void btnResetIncludeCustom_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ResetParameters(2);
		}

		/// <summary>
		/// Option 3 is written to parameter 53.
		/// </summary>
		private void btnResetPower_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ResetParameters(3);
		}
		/// <summary>
		/// Set only when the status poll in ResetParameters succeeds; read by GetAppliedChanges.
		/// </summary>
		private bool m_bResetComplete = false;
		/// <summary>
		/// Read-only mode takes precedence over connection state: for example, online with
		/// ReadOnlyMode true fails the first test (the &amp; evaluates both sides) and the second,
		/// so the read-only message is shown.
		/// </summary>
		protected void Setup()
		{
			bool isOnline = false;
			DeviceAccessObj.IsDeviceOnline(out isOnline);

			if (isOnline & !DeviceAccessObj.ReadOnlyMode)
			{
				offlinePanel.Visible = false;
				resetPanel.Visible = true;
			}
			else if (!DeviceAccessObj.ReadOnlyMode)
			{
				offlineLabel.Rtf = My.Resources.PF525_ResetParameters_Page2.OfflineLabel;
				offlinePanel.Visible = true;
				resetPanel.Visible = false;
			}
            else
            {
                offlineLabel.Rtf = My.Resources.PF525_ResetParameters_Page2.ReadOnlyLabel;
                offlinePanel.Visible = true;
                resetPanel.Visible = false;
            }
		}

		/// <summary>
		/// number picks the confirmation text; a value other than 1, 2 or 3 leaves res at its
		/// default, which is not Yes, so nothing is sent.
		/// </summary>
		protected void ResetParameters(int number)
		{
			MsgBoxResult res = default(MsgBoxResult);

			if (number == 1)
			{
				res = Interaction.MsgBox(My.Resources.PF525_ResetParameters_Page2.ResetAllRetainCustomParametersQuestion, MsgBoxStyle.YesNo, My.Resources.PF525_ResetParameters_Page2.ResetParametersTitle);
			}
			else if (number == 2)
			{
				res = Interaction.MsgBox(My.Resources.PF525_ResetParameters_Page2.ResetAllIncludeCustomParametersQuestion, MsgBoxStyle.YesNo, My.Resources.PF525_ResetParameters_Page2.ResetParametersTitle);
			}
			else if (number == 3)
			{
				res = Interaction.MsgBox(My.Resources.PF525_ResetParameters_Page2.ResetPowerParametersQuestion, MsgBoxStyle.YesNo, My.Resources.PF525_ResetParameters_Page2.ResetParametersTitle);
			}

			if (res == MsgBoxResult.Yes)
			{
				// The tick and the flag are cleared before any device call, so a failure later in
				// this method cannot leave an earlier success on show.
				completedPicture.Visible = false;
				m_bResetComplete = false;

				//we expect that the user made an attempt to connect before allowing a reset
                DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                int curValue;
                DeviceAccessObj.GetParameterValue(portNumber, 53, out curValue);

                // Writes the option number (1, 2 or 3) into parameter 53; the button handlers
                // decide which value is sent. A non-zero return is treated as failure and ends
                // the attempt before the wait loop below.
                if (DeviceAccessObj.SetParameterValue(portNumber, 53, number) != 0)
				{

					// Returns before the wait cursor is set, so the cursor needs no restoring on
					// this path.
					Interaction.MsgBox(My.Resources.PF525_ResetParameters_Page2.ErrorOnReset, MsgBoxStyle.OkOnly);
					completedLabel.Text = "";
					return;
				}

				Cursor.Current = Cursors.WaitCursor;

				//we expect the wait bit to be set
				int trip = 0;
				// Mask for bit 7 (value 128) of the status value that the poll below tests.
				const int wait = 128;
				int val = 0;
				int artificalResponseCnt = 0;


				// First read happens before the loop; if bit 128 is already set, the loop is
				// skipped and trip stays 0.
				DeviceAccessObj.GetLogicStatusAndFeedBack(portNumber, out val, out artificalResponseCnt);

				//the drive could be in reset when we get here, so keep trying until the 'wait' bit is set.
				while (!((val & wait) == wait) & trip <= 10)
				{
					// Each pass re-reads the status, counts one attempt and sleeps one second on
					// the calling thread, so the page does not respond meanwhile. If the bit never
					// appears, the body runs for trip 0 through 10, which is 11 reads and about 11
					// seconds, and leaves trip at 11.
					DeviceAccessObj.GetLogicStatusAndFeedBack(portNumber, out val, out artificalResponseCnt);
					trip++;
					System.Threading.Thread.Sleep(1000);
				}

				// trip only exceeds 10 when the loop ran out of attempts, so this branch means bit
				// 128 was seen within the retry budget.
				if (trip <= 10) //power cycled
				{
					// The fault or event is cleared a second time after the reset, and then every
					// wizard page is refreshed so they reread the device.
					DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
					myparent.RefreshPages();

					// The cursor is restored on both outcomes of the poll.
					Cursor.Current = Cursors.Default;
					completedLabel.Text = My.Resources.PF525_ResetParameters_Page2.StatusResetYes;
					completedPicture.Visible = true;
					// GetAppliedChanges now reports the reset until the next confirmed attempt.
					m_bResetComplete = true;
				}
				else
				{
                    Cursor.Current = Cursors.Default;
					Interaction.MsgBox(My.Resources.PF525_ResetParameters_Page2.CannotReset, MsgBoxStyle.OkOnly);
					// The status text is cleared and the tick stays hidden, so the page shows no
					// completed reset.
					completedLabel.Text = "";
				}


			}
		}
		/// <summary>
		/// Option 1 is written to parameter 53.
		/// </summary>
		protected void btnResetAllRetainCustom_Click(object sender, System.EventArgs e)
		{
			ResetParameters(1);
		}
	}
}
