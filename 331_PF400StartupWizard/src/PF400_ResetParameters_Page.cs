/*
 * A wizard page that resets the drive's parameters when the user confirms, and reports whether the
 * reset finished. OnLoad fills in the page's text and calls Setup, which shows either the reset
 * panel or an offline or read-only notice, depending on what DeviceAccessObj reports. The reset
 * button's handler writes to parameter 41 and then polls the drive's logic status until a
 * completion bit is set. A confirmed reset is recorded in m_bResetComplete, which
 * GetAppliedChanges reads to tell the wizard what was changed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using RADrvWizardControls;
using global::PF400StartupWizard.My.Resources;
namespace PF400StartupWizard
{
	public class PF400_ResetParameters_Page : WizardPage
	{
		private IContainer components;

		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;

		[AccessedThroughProperty("defaultsButton")]
		private Button _defaultsButton;

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		[AccessedThroughProperty("checkPanel")]
		private Panel _checkPanel;

		[AccessedThroughProperty("completedLabel")]
		private Label _completedLabel;

		[AccessedThroughProperty("completedPicture")]
		private PictureBox _completedPicture;

		[AccessedThroughProperty("offlinePanel")]
		private Panel _offlinePanel;

		[AccessedThroughProperty("resetPanel")]
		private Panel _resetPanel;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("descriptionLabel")]
		private RichTextBox _descriptionLabel;

		[AccessedThroughProperty("explanationLabel")]
		private RichTextBox _explanationLabel;

		[AccessedThroughProperty("offlineLabel")]
		private RichTextBox _offlineLabel;

		/// <summary>
		/// Wizard that hosts this page; the click handler calls its RefreshPages after a successful
		/// reset.
		/// </summary>
		protected TreeWizardForm myparent;

		/// <summary>
		/// True only after a confirmed reset whose completion bit was seen in time; cleared at the
		/// start of every confirmed reset attempt.
		/// </summary>
		private bool m_bResetComplete;

		public PF400_ResetParameters_Page()
		{
			this.InitializeComponent();
			this.m_bResetComplete = false;
		}

		public PF400_ResetParameters_Page(TreeWizardForm parent)
		{
			this.InitializeComponent();
			this.m_bResetComplete = false;
			// SetParent must run before the cast below; the cast throws InvalidCastException if
			// parent is not a PF400StartupWizard.
			this.SetParent(ref parent);
			this.portNumber = ((PF400StartupWizard)parent).m_Port;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected virtual Label titleLabel
		{
			get
			{
				return this._titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._titleLabel = value;
			}
		}

		protected virtual Button defaultsButton
		{
			get
			{
				return this._defaultsButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Moves the Click handler off the old button and onto the new one, so the
				// assignment in InitializeComponent is what wires the button up.
				EventHandler eventHandler = new EventHandler(this.defaultsButton_Click);
				Button defaultsButton = this._defaultsButton;
				if (defaultsButton != null)
				{
					defaultsButton.Click -= eventHandler;
				}
				this._defaultsButton = value;
				defaultsButton = this._defaultsButton;
				if (defaultsButton != null)
				{
					defaultsButton.Click += eventHandler;
				}
			}
		}

		protected virtual Label Label3
		{
			get
			{
				return this._Label3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label3 = value;
			}
		}

		protected virtual Panel checkPanel
		{
			get
			{
				return this._checkPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._checkPanel = value;
			}
		}

		protected virtual Label completedLabel
		{
			get
			{
				return this._completedLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._completedLabel = value;
			}
		}

		protected virtual PictureBox completedPicture
		{
			get
			{
				return this._completedPicture;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._completedPicture = value;
			}
		}

		protected virtual Panel offlinePanel
		{
			get
			{
				return this._offlinePanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._offlinePanel = value;
			}
		}

		protected virtual Panel resetPanel
		{
			get
			{
				return this._resetPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._resetPanel = value;
			}
		}

		protected virtual Label Label2
		{
			get
			{
				return this._Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label2 = value;
			}
		}

		protected virtual RichTextBox descriptionLabel
		{
			get
			{
				return this._descriptionLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._descriptionLabel = value;
			}
		}

		protected virtual RichTextBox explanationLabel
		{
			get
			{
				return this._explanationLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._explanationLabel = value;
			}
		}

		protected virtual RichTextBox offlineLabel
		{
			get
			{
				return this._offlineLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._offlineLabel = value;
			}
		}

		/// <summary>
		/// Each control's layout and text come from the resource file, keyed by control name; which
		/// panel is visible is decided later, in Setup.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PF400_ResetParameters_Page));
			this.titleLabel = new Label();
			this.defaultsButton = new Button();
			this.Label3 = new Label();
			this.checkPanel = new Panel();
			this.completedLabel = new Label();
			this.completedPicture = new PictureBox();
			this.resetPanel = new Panel();
			this.explanationLabel = new RichTextBox();
			this.descriptionLabel = new RichTextBox();
			this.offlinePanel = new Panel();
			this.offlineLabel = new RichTextBox();
			this.Label2 = new Label();
			this.checkPanel.SuspendLayout();
			((ISupportInitialize)this.completedPicture).BeginInit();
			this.resetPanel.SuspendLayout();
			this.offlinePanel.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			componentResourceManager.ApplyResources(this.defaultsButton, "defaultsButton");
			this.defaultsButton.Name = "defaultsButton";
			componentResourceManager.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			this.checkPanel.Controls.Add(this.completedLabel);
			this.checkPanel.Controls.Add(this.completedPicture);
			componentResourceManager.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.Name = "checkPanel";
			componentResourceManager.ApplyResources(this.completedLabel, "completedLabel");
			this.completedLabel.Name = "completedLabel";
			componentResourceManager.ApplyResources(this.completedPicture, "completedPicture");
			this.completedPicture.Name = "completedPicture";
			this.completedPicture.TabStop = false;
			componentResourceManager.ApplyResources(this.resetPanel, "resetPanel");
			this.resetPanel.Controls.Add(this.explanationLabel);
			this.resetPanel.Controls.Add(this.descriptionLabel);
			this.resetPanel.Controls.Add(this.defaultsButton);
			this.resetPanel.Controls.Add(this.checkPanel);
			this.resetPanel.Controls.Add(this.Label3);
			this.resetPanel.Name = "resetPanel";
			componentResourceManager.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.BackColor = SystemColors.Control;
			this.explanationLabel.BorderStyle = BorderStyle.None;
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.ReadOnly = true;
			componentResourceManager.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.BackColor = SystemColors.Control;
			this.descriptionLabel.BorderStyle = BorderStyle.None;
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			componentResourceManager.ApplyResources(this.offlinePanel, "offlinePanel");
			this.offlinePanel.Controls.Add(this.offlineLabel);
			this.offlinePanel.Controls.Add(this.Label2);
			this.offlinePanel.Name = "offlinePanel";
			this.offlineLabel.BackColor = SystemColors.Control;
			this.offlineLabel.BorderStyle = BorderStyle.None;
			componentResourceManager.ApplyResources(this.offlineLabel, "offlineLabel");
			this.offlineLabel.Name = "offlineLabel";
			this.offlineLabel.ReadOnly = true;
			componentResourceManager.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			base.Controls.Add(this.titleLabel);
			base.Controls.Add(this.resetPanel);
			base.Controls.Add(this.offlinePanel);
			base.Name = "PF400_ResetParameters_Page";
			componentResourceManager.ApplyResources(this, "$this");
			this.checkPanel.ResumeLayout(false);
			((ISupportInitialize)this.completedPicture).EndInit();
			this.resetPanel.ResumeLayout(false);
			this.offlinePanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			bool designMode = base.DesignMode;
			if (designMode)
			{
				base.OnLoad(e);
			}
			else
			{
				// The hook runs before the resource text is assigned, so an override cannot
				// replace that text here.
				this.OnLoadAddition();
				this.descriptionLabel.Rtf = PF400_ResetParameters_Page2.ResetDescription;
				this.explanationLabel.Rtf = PF400_ResetParameters_Page2.ResetExplanation;
				// Clears the base page's Dirty flag after the text is filled in, so loading the
				// page does not count as an edit.
				base.Dirty = false;
				base.OnLoad(e);
				this.Setup();
			}
		}

		public override ArrayList GetAppliedChanges()
		{
			ArrayList arrayList = new ArrayList();
			// Gives an empty list when no reset has completed, or one resource string when it has.
			if (this.m_bResetComplete)
			{
				arrayList.Add(PF400_ResetParameters_Page2.ParametersReset);
			}
			return arrayList;
		}

		public void SetParent(ref TreeWizardForm mywizard)
		{
			bool designMode = base.DesignMode;
			if (!designMode)
			{
				// In design mode myparent stays null.
				this.myparent = mywizard;
			}
		}

		public virtual void OnLoadAddition()
		{
		}

		protected void defaultsButton_Click(object sender, EventArgs e)
		{
			if (Interaction.MsgBox(PF400_ResetParameters_Page2.ResetParametersQuestion, MsgBoxStyle.YesNo, PF400_ResetParameters_Page2.ResetParametersTitle) == MsgBoxResult.Yes)
			{
				this.completedPicture.Visible = false;
				this.m_bResetComplete = false;
				// Fault or event state is cleared before the write and again after a successful
				// reset.
				this.DeviceAccessObj.ClearDeviceFaultOrEvent(this.portNumber);
				int resetParameterValue;
				this.DeviceAccessObj.GetParameterValue(this.portNumber, 41, out resetParameterValue);
				// A return of 0 from the write is treated as success; any other value leads to the
				// ErrorOnReset message.
				int writeResult = this.DeviceAccessObj.SetParameterValue(this.portNumber, 41, 1);
				if (writeResult == 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					int attempts = 0;
					// 128 is bit 7 (0x80) of the logic status word; the loop waits for this bit.
					int completionBit = 128;
					int logicStatus = 0;
					int feedback = 0;
					this.DeviceAccessObj.GetLogicStatusAndFeedBack(this.portNumber, out logicStatus, out feedback);
					// The loop makes up to 11 more reads, one second apart. Example: the bit never
					// sets, so attempts climbs from 0 to 11 and the loop ends after about 11
					// seconds. The result is judged by the counter and not by the bit, so any exit
					// with attempts at 11 is reported as CannotReset.
					while (!((logicStatus & completionBit) == completionBit) & attempts <= 10)
					{
						feedback = 0;
						this.DeviceAccessObj.GetLogicStatusAndFeedBack(this.portNumber, out logicStatus, out feedback);
						attempts = checked(attempts + 1);
						System.Threading.Thread.Sleep(1000);
					}
					// If the bit was already set on the first read, attempts is 0 and the page
					// reports success without sleeping.
					if (attempts <= 10)
					{
						this.DeviceAccessObj.ClearDeviceFaultOrEvent(this.portNumber);
						// Other wizard pages are refreshed because the drive's parameter values
						// have just changed.
						this.myparent.RefreshPages();
						Cursor.Current = Cursors.Default;
						this.completedLabel.Text = PF400_ResetParameters_Page2.StatusResetYes;
						this.completedPicture.Visible = true;
						this.m_bResetComplete = true;
					}
					else
					{
						Cursor.Current = Cursors.Default;
						Interaction.MsgBox(PF400_ResetParameters_Page2.CannotReset, MsgBoxStyle.OkOnly, null);
						this.completedLabel.Text = "";
					}
				}
				else
				{
					Interaction.MsgBox(PF400_ResetParameters_Page2.ErrorOnReset, MsgBoxStyle.OkOnly, null);
					this.completedLabel.Text = "";
				}
			}
		}

		protected void Setup()
		{
			bool online;
			this.DeviceAccessObj.IsDeviceOnline(out online);
			bool readOnlyMode = this.DeviceAccessObj.ReadOnlyMode;
			// Read-only mode takes priority: it shows the ReadOnlyLabel text whether or not the
			// device is online. The reset panel is shown only when the device is online and
			// writable.
			if (online & !readOnlyMode)
			{
				this.offlinePanel.Visible = false;
				this.resetPanel.Visible = true;
			}
			else
			{
				if (!readOnlyMode)
				{
					this.offlineLabel.Rtf = PF400_ResetParameters_Page2.OfflineLabel;
					this.offlinePanel.Visible = true;
					this.resetPanel.Visible = false;
				}
				else
				{
					this.offlineLabel.Rtf = PF400_ResetParameters_Page2.ReadOnlyLabel;
					this.offlinePanel.Visible = true;
					this.resetPanel.Visible = false;
				}
			}
		}
	}
}
