/*
 * A wizard page that shows parameter 146 in a combo box inside a hidden-by-button advanced group,
 * and bit 11 of parameter 147 as a radio button. Toggling that bit changes the p146 selection,
 * writes the page and resets the drive. When checked, the selection goes back to the one recorded
 * at load. When cleared, it goes to index 0. The page then polls the drive until it answers.
 * Leaving the page writes its changes unless cancel was pressed first.
 */
using System;
using System.Windows.Forms;using RADrvWizardControls;
namespace PF700S_StartupWizard
{
	public class PF700S2_Emulation : WizardPage
	{
		private Label EmulationLabel;

		private System.ComponentModel.IContainer components;

		protected Label PageDescriptionLabel;

		protected ParameterComboBox p146ComboBox;

		protected ParameterRadioButton p147Bit11RadioButton;

		private Label taskLabel;

		private Label taskIntervalLabel;

		private Button advancedButton;

		protected GroupBox advancedGroupBox;
		/// <summary>
		/// The p146 index captured in OnLoad right after Initialize, before any user change, and
		/// put back when bit 11 is checked again.
		/// </summary>
		private int p146_OriginalSelection;

        /// <summary>
        /// Set only by OnWizardCancel and never cleared here, so once cancel is pressed this page
        /// stops writing on unshow.
        /// </summary>
        private bool closeClicked;

		public PF700S2_Emulation() : base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_Emulation));
			this.EmulationLabel = new System.Windows.Forms.Label();
			this.p146ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.p147Bit11RadioButton = new RADrvWizardControls.ParameterRadioButton();
			this.taskIntervalLabel = new System.Windows.Forms.Label();
			this.taskLabel = new System.Windows.Forms.Label();
			this.advancedGroupBox = new System.Windows.Forms.GroupBox();
			this.advancedButton = new System.Windows.Forms.Button();
			this.advancedGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			//EmulationLabel
			//
			resources.ApplyResources(this.EmulationLabel, "EmulationLabel");
			this.EmulationLabel.Name = "EmulationLabel";
			//
			//p146ComboBox
			//
			this.p146ComboBox.AllowReserved = false;
			this.p146ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.p146ComboBox.HideReserved = true;
			this.p146ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.p146ComboBox, "p146ComboBox");
			this.p146ComboBox.Name = "p146ComboBox";
			this.p146ComboBox.ParameterNumber = 146;
			this.p146ComboBox.PortNumber = 0;
			this.p146ComboBox.SelectedEnum =  - 1;
			//
			//PageDescriptionLabel
			//
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			//
			//p147Bit11RadioButton
			//
			this.p147Bit11RadioButton.BitNumber = 11;
			resources.ApplyResources(this.p147Bit11RadioButton, "p147Bit11RadioButton");
			this.p147Bit11RadioButton.KeepFocusWhenInvalid = false;
			this.p147Bit11RadioButton.Name = "p147Bit11RadioButton";
			this.p147Bit11RadioButton.ParameterNumber = 147;
			this.p147Bit11RadioButton.BitStateChanged += new System.EventHandler(this.p147Bit11RadioButton_BitStateChanged);
			//
			//taskIntervalLabel
			//
			resources.ApplyResources(this.taskIntervalLabel, "taskIntervalLabel");
			this.taskIntervalLabel.Name = "taskIntervalLabel";
			//
			//taskLabel
			//
			resources.ApplyResources(this.taskLabel, "taskLabel");
			this.taskLabel.Name = "taskLabel";
			//
			//advancedGroupBox
			//
			resources.ApplyResources(this.advancedGroupBox, "advancedGroupBox");
			this.advancedGroupBox.Controls.Add(this.taskLabel);
			this.advancedGroupBox.Controls.Add(this.taskIntervalLabel);
			this.advancedGroupBox.Controls.Add(this.p146ComboBox);
			this.advancedGroupBox.Name = "advancedGroupBox";
			this.advancedGroupBox.TabStop = false;
			//
			//advancedButton
			//
			resources.ApplyResources(this.advancedButton, "advancedButton");
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
			//
			//PF700S2_Emulation
			//
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.advancedGroupBox);
			this.Controls.Add(this.p147Bit11RadioButton);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Controls.Add(this.EmulationLabel);
			this.Name = "PF700S2_Emulation";
			resources.ApplyResources(this, "$this");
			this.advancedGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void OnLoad(System.EventArgs e)
		{
			if (this.DesignMode)
			{
                base.OnLoad(e);
				return;
			}
			p146ComboBox.Initialize();
			// Must follow Initialize; read earlier, the combo box would not yet hold the drive's
			// value.
			p146_OriginalSelection = p146ComboBox.SelectedIndex;
			p147Bit11RadioButton.Initialize();
            base.OnLoad(e);
		}

		public override void OnPageShow()
		{
			Cursor.Current = Cursors.WaitCursor;
			RefreshPageParameters();
			p146ComboBox.LoadParameterComboBox();
			p146ComboBox.Focus();
			Cursor.Current = Cursors.Default;
		}

        public override void OnWizardCancel()
        {
            this.closeClicked = true;
            base.OnWizardCancel();
        }

        public override void OnPageUnshow()
		{
            // Changes are written on every normal page exit, and Dirty is cleared even when cancel
            // skipped the write.
            if (!this.closeClicked)
            {
                ApplyChanges();
            }
			Dirty = false;
		}

		private void p147Bit11RadioButton_BitStateChanged(object sender, System.EventArgs e)
		{
			// Each branch writes and resets only if the selection actually changes. A repeated
			// event with the same state therefore triggers no second drive reset.
			if (p147Bit11RadioButton.Checked)
			{
				//Set p146 back to Old value
				if (p146ComboBox.SelectedIndex != p146_OriginalSelection)
				{
					p146ComboBox.SelectedIndex = p146_OriginalSelection;
					WriteParametersAndResetDrive();
				}
			}
			else
			{
				//Set p146 to 0
				if (p146ComboBox.SelectedIndex != 0)
				{
					p146ComboBox.SelectedIndex = 0;
					WriteParametersAndResetDrive();
				}
			}
		}

		private void WriteParametersAndResetDrive()
		{
            WriteResult res = ApplyChanges();
            // A write with major errors stops here, so no reset message is shown and the drive is
            // not reset.
            if (res.HasMajorErrors)
            {
                return;
            }

			MessageBox.Show(My.Resources.PF700S2_Emulation2.DriveResetting);
			Cursor.Current = Cursors.WaitCursor;

            DeviceAccessObj.ResetDevice(0);

			//Wait for the drive to come back
			int i = 0;
			int readResult;
			// Reads parameter 1 until the read returns 0 or 100 attempts pass. With the 100 ms
			// sleep, that is at most about 10 seconds. The method continues either way.
			do
			{
				int val;
				readResult = DeviceAccessObj.GetParameterValue(portNumber, 1, out val);
				i += 1;
				//We need to sleep since this loop will finish below 10 ms after the drive reset
				System.Threading.Thread.Sleep(100);
			} while (i < 100 && readResult != 0);

			// clear the cache
			Wizard.RefreshPages();
			Cursor.Current = Cursors.Default;
		}
		private void advancedButton_Click(System.Object sender, System.EventArgs e)
		{
			// The button text names the view a click will switch to: Advanced while the group is
			// hidden, Standard while it shows.
			if (advancedGroupBox.Visible)
			{
				advancedGroupBox.Visible = false;
				advancedButton.Text = My.Resources.PF700S2_Emulation2.Advanced;
			}
			else
			{
				advancedGroupBox.Visible = true;
				advancedButton.Text = My.Resources.PF700S2_Emulation2.Standard;
			}
		}
	}
}
