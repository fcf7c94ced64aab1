/*
 * Lets the user set up three digital outputs on port 0 of the drive. Each output has a combo box,
 * a bit text box and a link text box. OnLoad reads the cached link values into the link boxes and
 * enables each output's link and bit controls from its combo parameter. The combo and text-change
 * handlers keep those controls enabled or disabled and keep only digits in the boxes. ApplyChanges
 * runs the base write first, then writes each changed link value. OnPageUnshow calls ApplyChanges
 * unless OnWizardCancel has set closeClicked first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700S_StartupWizard
{
	/// <summary>
	/// Each output uses three consecutive parameter numbers on port 0: the combo's number, the next
	/// one for the link, and the one after that for the bit box (845–847, 850–852, 855–857).
	/// </summary>
	public class PF700S2_DigitalOutPage : WizardPage
	{
		protected System.Windows.Forms.Label PageDescriptionLabel;
		protected RADrvWizardControls.ParameterComboBox digitalOutput3ComboBox;
		protected RADrvWizardControls.ParameterComboBox digitalOutput2ComboBox;
		protected RADrvWizardControls.ParameterComboBox digitalOutput1ComboBox;
		protected RADrvWizardControls.ParameterTextBox digitalOutput1BitTextBox;
		protected RADrvWizardControls.ParameterTextBox digitalOutput2BitTextBox;
		protected RADrvWizardControls.ParameterTextBox digitalOutput3BitTextBox;
		/// <summary>
		/// Plain TextBoxes, not parameter controls; their values reach the device only through the
		/// SetParameterLinkValue calls in ApplyChanges.
		/// </summary>
		private System.Windows.Forms.TextBox digitalOutput1LinkTextBox;
		private System.Windows.Forms.TextBox digitalOutput2LinkTextBox;
		private System.Windows.Forms.TextBox digitalOutput3LinkTextBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Link values read in OnLoad and kept after each successful write. ApplyChanges compares
		/// against them and uses them to refill an emptied link box.
		/// </summary>
		private int oldDigitalOutput1Link;
		private int oldDigitalOutput2Link;
		private System.Windows.Forms.Label digitalOutput1ParameterLabel;
		private System.Windows.Forms.Label digitalOutput1BitLabel;
		private System.Windows.Forms.Label digitalOutput2BitLabel;
		private System.Windows.Forms.Label digitalOutput2ParameterLabel;
		private System.Windows.Forms.Label digitalOutput3BitLabel;
		private System.Windows.Forms.Label digitalOutput3ParameterLabel;
		private System.Windows.Forms.PictureBox digitalOutputPictureBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private int oldDigitalOutput3Link;

		/// <summary>
		/// Set by OnWizardCancel; it is private and nothing in this class clears it, so after a
		/// cancel every later OnPageUnshow skips ApplyChanges.
		/// </summary>
		private bool closeClicked;

		public PF700S2_DigitalOutPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_DigitalOutPage));
			this.PageDescriptionLabel = new System.Windows.Forms.Label();
			this.digitalOutputPictureBox = new System.Windows.Forms.PictureBox();
			this.digitalOutput3ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.digitalOutput2ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.digitalOutput1ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.digitalOutput1BitTextBox = new RADrvWizardControls.ParameterTextBox();
			this.digitalOutput2BitTextBox = new RADrvWizardControls.ParameterTextBox();
			this.digitalOutput3BitTextBox = new RADrvWizardControls.ParameterTextBox();
			this.digitalOutput1LinkTextBox = new System.Windows.Forms.TextBox();
			this.digitalOutput2LinkTextBox = new System.Windows.Forms.TextBox();
			this.digitalOutput3LinkTextBox = new System.Windows.Forms.TextBox();
			this.digitalOutput1ParameterLabel = new System.Windows.Forms.Label();
			this.digitalOutput1BitLabel = new System.Windows.Forms.Label();
			this.digitalOutput2BitLabel = new System.Windows.Forms.Label();
			this.digitalOutput2ParameterLabel = new System.Windows.Forms.Label();
			this.digitalOutput3BitLabel = new System.Windows.Forms.Label();
			this.digitalOutput3ParameterLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.digitalOutputPictureBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// PageDescriptionLabel
			// 
			resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
			this.PageDescriptionLabel.Name = "PageDescriptionLabel";
			// 
			// digitalOutputPictureBox
			// 
			resources.ApplyResources(this.digitalOutputPictureBox, "digitalOutputPictureBox");
			this.digitalOutputPictureBox.Name = "digitalOutputPictureBox";
			this.digitalOutputPictureBox.TabStop = false;
			// 
			// digitalOutput3ComboBox
			// 
			this.digitalOutput3ComboBox.AllowReserved = false;
			this.digitalOutput3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digitalOutput3ComboBox.HideReserved = true;
			this.digitalOutput3ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.digitalOutput3ComboBox, "digitalOutput3ComboBox");
			this.digitalOutput3ComboBox.Name = "digitalOutput3ComboBox";
			this.digitalOutput3ComboBox.ParameterNumber = 855;
			this.digitalOutput3ComboBox.PortNumber = 0;
			this.digitalOutput3ComboBox.SelectedEnum = -1;
			this.digitalOutput3ComboBox.SelectedValueChanged += new System.EventHandler(this.digitalOutput3ComboBox_SelectedValueChanged);
			// 
			// digitalOutput2ComboBox
			// 
			this.digitalOutput2ComboBox.AllowReserved = false;
			this.digitalOutput2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digitalOutput2ComboBox.HideReserved = true;
			this.digitalOutput2ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.digitalOutput2ComboBox, "digitalOutput2ComboBox");
			this.digitalOutput2ComboBox.Name = "digitalOutput2ComboBox";
			this.digitalOutput2ComboBox.ParameterNumber = 850;
			this.digitalOutput2ComboBox.PortNumber = 0;
			this.digitalOutput2ComboBox.SelectedEnum = -1;
			this.digitalOutput2ComboBox.SelectedValueChanged += new System.EventHandler(this.digitalOutput2ComboBox_SelectedValueChanged);
			// 
			// digitalOutput1ComboBox
			// 
			this.digitalOutput1ComboBox.AllowReserved = false;
			this.digitalOutput1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digitalOutput1ComboBox.HideReserved = true;
			this.digitalOutput1ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.digitalOutput1ComboBox, "digitalOutput1ComboBox");
			this.digitalOutput1ComboBox.Name = "digitalOutput1ComboBox";
			this.digitalOutput1ComboBox.ParameterNumber = 845;
			this.digitalOutput1ComboBox.PortNumber = 0;
			this.digitalOutput1ComboBox.SelectedEnum = -1;
			this.digitalOutput1ComboBox.SelectedValueChanged += new System.EventHandler(this.digitalOutput1ComboBox_SelectedValueChanged);
			// 
			// digitalOutput1BitTextBox
			// 
			resources.ApplyResources(this.digitalOutput1BitTextBox, "digitalOutput1BitTextBox");
			this.digitalOutput1BitTextBox.KeepFocusWhenInvalid = false;
			this.digitalOutput1BitTextBox.Name = "digitalOutput1BitTextBox";
			this.digitalOutput1BitTextBox.OverrideParameterBounds = false;
			this.digitalOutput1BitTextBox.ParameterNumber = 847;
			this.digitalOutput1BitTextBox.PortNumber = 0;
			this.digitalOutput1BitTextBox.UserEngMaxValue = "0";
			this.digitalOutput1BitTextBox.UserEngMinValue = "0";
			this.digitalOutput1BitTextBox.UserInternalMaxValue = 0;
			this.digitalOutput1BitTextBox.UserInternalMinValue = 0;
			this.digitalOutput1BitTextBox.TextChanged += new System.EventHandler(this.digitalOutput1BitTextBox_TextChanged);
			// 
			// digitalOutput2BitTextBox
			// 
			resources.ApplyResources(this.digitalOutput2BitTextBox, "digitalOutput2BitTextBox");
			this.digitalOutput2BitTextBox.KeepFocusWhenInvalid = false;
			this.digitalOutput2BitTextBox.Name = "digitalOutput2BitTextBox";
			this.digitalOutput2BitTextBox.OverrideParameterBounds = false;
			this.digitalOutput2BitTextBox.ParameterNumber = 852;
			this.digitalOutput2BitTextBox.PortNumber = 0;
			this.digitalOutput2BitTextBox.UserEngMaxValue = "0";
			this.digitalOutput2BitTextBox.UserEngMinValue = "0";
			this.digitalOutput2BitTextBox.UserInternalMaxValue = 0;
			this.digitalOutput2BitTextBox.UserInternalMinValue = 0;
			this.digitalOutput2BitTextBox.TextChanged += new System.EventHandler(this.digitalOutput2BitTextBox_TextChanged);
			// 
			// digitalOutput3BitTextBox
			// 
			resources.ApplyResources(this.digitalOutput3BitTextBox, "digitalOutput3BitTextBox");
			this.digitalOutput3BitTextBox.KeepFocusWhenInvalid = false;
			this.digitalOutput3BitTextBox.Name = "digitalOutput3BitTextBox";
			this.digitalOutput3BitTextBox.OverrideParameterBounds = false;
			this.digitalOutput3BitTextBox.ParameterNumber = 857;
			this.digitalOutput3BitTextBox.PortNumber = 0;
			this.digitalOutput3BitTextBox.UserEngMaxValue = "0";
			this.digitalOutput3BitTextBox.UserEngMinValue = "0";
			this.digitalOutput3BitTextBox.UserInternalMaxValue = 0;
			this.digitalOutput3BitTextBox.UserInternalMinValue = 0;
			this.digitalOutput3BitTextBox.TextChanged += new System.EventHandler(this.digitalOutput3BitTextBox_TextChanged);
			// 
			// digitalOutput1LinkTextBox
			// 
			resources.ApplyResources(this.digitalOutput1LinkTextBox, "digitalOutput1LinkTextBox");
			this.digitalOutput1LinkTextBox.Name = "digitalOutput1LinkTextBox";
			this.digitalOutput1LinkTextBox.TextChanged += new System.EventHandler(this.digitalOutput1LinkTextBox_TextChanged);
			// 
			// digitalOutput2LinkTextBox
			// 
			resources.ApplyResources(this.digitalOutput2LinkTextBox, "digitalOutput2LinkTextBox");
			this.digitalOutput2LinkTextBox.Name = "digitalOutput2LinkTextBox";
			this.digitalOutput2LinkTextBox.TextChanged += new System.EventHandler(this.digitalOutput2LinkTextBox_TextChanged);
			// 
			// digitalOutput3LinkTextBox
			// 
			resources.ApplyResources(this.digitalOutput3LinkTextBox, "digitalOutput3LinkTextBox");
			this.digitalOutput3LinkTextBox.Name = "digitalOutput3LinkTextBox";
			this.digitalOutput3LinkTextBox.TextChanged += new System.EventHandler(this.digitalOutput3LinkTextBox_TextChanged);
			// 
			// digitalOutput1ParameterLabel
			// 
			resources.ApplyResources(this.digitalOutput1ParameterLabel, "digitalOutput1ParameterLabel");
			this.digitalOutput1ParameterLabel.Name = "digitalOutput1ParameterLabel";
			// 
			// digitalOutput1BitLabel
			// 
			resources.ApplyResources(this.digitalOutput1BitLabel, "digitalOutput1BitLabel");
			this.digitalOutput1BitLabel.Name = "digitalOutput1BitLabel";
			// 
			// digitalOutput2BitLabel
			// 
			resources.ApplyResources(this.digitalOutput2BitLabel, "digitalOutput2BitLabel");
			this.digitalOutput2BitLabel.Name = "digitalOutput2BitLabel";
			// 
			// digitalOutput2ParameterLabel
			// 
			resources.ApplyResources(this.digitalOutput2ParameterLabel, "digitalOutput2ParameterLabel");
			this.digitalOutput2ParameterLabel.Name = "digitalOutput2ParameterLabel";
			// 
			// digitalOutput3BitLabel
			// 
			resources.ApplyResources(this.digitalOutput3BitLabel, "digitalOutput3BitLabel");
			this.digitalOutput3BitLabel.Name = "digitalOutput3BitLabel";
			// 
			// digitalOutput3ParameterLabel
			// 
			resources.ApplyResources(this.digitalOutput3ParameterLabel, "digitalOutput3ParameterLabel");
			this.digitalOutput3ParameterLabel.Name = "digitalOutput3ParameterLabel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.digitalOutput1ParameterLabel);
			this.groupBox1.Controls.Add(this.digitalOutput1BitLabel);
			this.groupBox1.Controls.Add(this.digitalOutput1ComboBox);
			this.groupBox1.Controls.Add(this.digitalOutput1LinkTextBox);
			this.groupBox1.Controls.Add(this.digitalOutput1BitTextBox);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.digitalOutput2BitTextBox);
			this.groupBox2.Controls.Add(this.digitalOutput2ComboBox);
			this.groupBox2.Controls.Add(this.digitalOutput2LinkTextBox);
			this.groupBox2.Controls.Add(this.digitalOutput2BitLabel);
			this.groupBox2.Controls.Add(this.digitalOutput2ParameterLabel);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.digitalOutput3BitTextBox);
			this.groupBox3.Controls.Add(this.digitalOutput3ParameterLabel);
			this.groupBox3.Controls.Add(this.digitalOutput3BitLabel);
			this.groupBox3.Controls.Add(this.digitalOutput3LinkTextBox);
			this.groupBox3.Controls.Add(this.digitalOutput3ComboBox);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// PF700S2_DigitalOutPage
			// 
			this.Controls.Add(this.label9);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.digitalOutputPictureBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.PageDescriptionLabel);
			this.Name = "PF700S2_DigitalOutPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.digitalOutputPictureBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		/************************************************************************
		* OnLoad - Event handler for the Form.Load Event.                       *
		************************************************************************/
		protected override void OnLoad(EventArgs e)
		{
			// Don't automatically store these link values (We'll store them in ApplyChanges.)
			oldDigitalOutput1Link = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 846).pi.nLinkValue;
			// Setting Text raises TextChanged, so StripNonDigits runs on the loaded value at once.
			digitalOutput1LinkTextBox.Text = oldDigitalOutput1Link.ToString();

			// Update the controls to show who's enabled.
			if(((RADrvAPIForm)Wizard).GetCachedParameter(digitalOutput1ComboBox.PortNumber, digitalOutput1ComboBox.ParameterNumber).InternalValue
				== 0)
			{
				// The link and bit controls are enabled only when the combo's cached internal
				// value is 0. After load, the SelectedValueChanged handlers apply the same switch
				// by selected index.
				digitalOutput1ParameterLabel.Enabled = true;
				digitalOutput1BitLabel.Enabled = true;
				digitalOutput1LinkTextBox.Enabled = true;
				digitalOutput1BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput1ParameterLabel.Enabled = false;
				digitalOutput1BitLabel.Enabled = false;
				digitalOutput1LinkTextBox.Enabled = false;
				digitalOutput1BitTextBox.Enabled = false; 
			}

			// Don't automatically store these link values (We'll store them in ApplyChanges.)
			oldDigitalOutput2Link = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 851).pi.nLinkValue;
			digitalOutput2LinkTextBox.Text = oldDigitalOutput2Link.ToString();

			// Update the controls to show who's enabled.
			if(((RADrvAPIForm)Wizard).GetCachedParameter(digitalOutput2ComboBox.PortNumber, digitalOutput2ComboBox.ParameterNumber).InternalValue
				== 0)
			{
				digitalOutput2ParameterLabel.Enabled = true;
				digitalOutput2BitLabel.Enabled = true;
				digitalOutput2LinkTextBox.Enabled = true;
				digitalOutput2BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput2ParameterLabel.Enabled = false;
				digitalOutput2BitLabel.Enabled = false;
				digitalOutput2LinkTextBox.Enabled = false;
				digitalOutput2BitTextBox.Enabled = false; 
			}

			// Don't automatically store these link values (We'll store them in ApplyChanges.)
			oldDigitalOutput3Link = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 856).pi.nLinkValue;
			digitalOutput3LinkTextBox.Text = oldDigitalOutput3Link.ToString();

			// Update the controls to show who's enabled.
			if(((RADrvAPIForm)Wizard).GetCachedParameter(digitalOutput3ComboBox.PortNumber, digitalOutput3ComboBox.ParameterNumber).InternalValue
				== 0)
			{
				digitalOutput3ParameterLabel.Enabled = true;
				digitalOutput3BitLabel.Enabled = true;
				digitalOutput3LinkTextBox.Enabled = true;
				digitalOutput3BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput3ParameterLabel.Enabled = false;
				digitalOutput3BitLabel.Enabled = false;
				digitalOutput3LinkTextBox.Enabled = false;
				digitalOutput3BitTextBox.Enabled = false; 
			}

			// The base OnLoad runs after all three link values and enabled states are set.
			base.OnLoad (e);
		}
		#endregion

		#region Overridden WizardPage Methods
		/************************************************************************
		* ApplyChanges - Make sure changes are ready to be written to the       *
		*                device.	 					        *
		* returns: the result of writing the changes.                           *
		************************************************************************/
		public override WriteResult ApplyChanges()
		{
			// If the page was never shown, an empty result is returned and nothing, not even the
			// base write, is sent to the device.
			if(!WizardPageShown)
				return new WriteResult();

			// The base write runs before the link writes; on major errors the link values are left
			// unwritten and the base result is returned as is.
			WriteResult result = base.ApplyChanges();
			if(result.HasMajorErrors)
				return result;

			// A disabled link box is skipped, so a value typed before its combo left the first
			// entry is never written.
			if(digitalOutput1LinkTextBox.Enabled)
			{
				// An emptied box is refilled with the last known link, so int.Parse gets a number
				// and the comparison below finds no change.
				if(digitalOutput1LinkTextBox.Text.Length == 0)
					digitalOutput1LinkTextBox.Text = oldDigitalOutput1Link.ToString();

				int outputLink1 = int.Parse(digitalOutput1LinkTextBox.Text);
				// A write happens only on a change. For example, old 0 and box "12" writes 12 to
				// parameter 846; on success the old value becomes 12, so a second ApplyChanges
				// does not write it again.
				if(oldDigitalOutput1Link != outputLink1)
				{
					// Any nonzero return from SetParameterLinkValue counts as a failed write, and
					// the old value is kept so the next apply tries again.
					if(DeviceAccessObj.SetParameterLinkValue(0, 846, outputLink1) != 0)
					{
						digitalOutput1LinkTextBox.Focus();
						digitalOutput1LinkTextBox.SelectAll();
						// The flag is OR-ed in so that flags from the base write survive.
						// ControlWithError and focus are overwritten by any later failing output,
						// so if outputs 1 and 3 both fail, box 3 is the one reported.
						result.ResultType |= WriteResult.WriteResultType.NotAllSuccessful;
						result.ControlWithError = digitalOutput1LinkTextBox;
					}
					else
						oldDigitalOutput1Link = outputLink1;
				}
			}

			if(digitalOutput2LinkTextBox.Enabled)
			{
				if(digitalOutput2LinkTextBox.Text.Length == 0)
					digitalOutput2LinkTextBox.Text = oldDigitalOutput2Link.ToString();

				int outputLink2 = int.Parse(digitalOutput2LinkTextBox.Text);
				if(oldDigitalOutput2Link != outputLink2)
				{
					if(DeviceAccessObj.SetParameterLinkValue(0, 851, outputLink2) != 0)
					{
						digitalOutput2LinkTextBox.Focus();
						digitalOutput2LinkTextBox.SelectAll();
						result.ResultType |= WriteResult.WriteResultType.NotAllSuccessful;
						result.ControlWithError = digitalOutput2LinkTextBox;
					}
					else
						oldDigitalOutput2Link = outputLink2;
				}
			}

			if(digitalOutput3LinkTextBox.Enabled)
			{
				if(digitalOutput3LinkTextBox.Text.Length == 0)
					digitalOutput3LinkTextBox.Text = oldDigitalOutput3Link.ToString();

				int outputLink3 = int.Parse(digitalOutput3LinkTextBox.Text);
				if(oldDigitalOutput3Link != outputLink3)
				{
					if(DeviceAccessObj.SetParameterLinkValue(0, 856, outputLink3) != 0)
					{
						digitalOutput3LinkTextBox.Focus();
						digitalOutput3LinkTextBox.SelectAll();
						result.ResultType |= WriteResult.WriteResultType.NotAllSuccessful;
						result.ControlWithError = digitalOutput3LinkTextBox;
					}
					else
						oldDigitalOutput3Link = outputLink3;
				}
			}

			// The result combines the base write with any link failures.
			return result;
		}


		/************************************************************************
		* IsPageLegal - Tells the wizard if it's okay to leave this page.       *
		* returns: true if the page is ready to move to the next page.          *
		************************************************************************/
		public override bool IsPageLegal()
		{
			// Leaving the page is not allowed until the wizard marks it loaded; after that the
			// base rules decide.
			if(!WizardPageLoaded)
				return false;
			return base.IsPageLegal ();
		}

		/************************************************************************
		* OnPageShow - Refresh the page parameters and load the combo boxes.    *
		************************************************************************/
		public override void OnPageShow()
		{
			// The wait cursor covers the parameter refresh and the three combo loads, and is reset
			// at the end.
			Cursor.Current = Cursors.WaitCursor;

			// Parameters are refreshed before the combos load, so the combos fill from current
			// values.
			RefreshPageParameters();
			
			// Call the load combo box function now, because we're ready for combo box focus events.
			digitalOutput1ComboBox.LoadParameterComboBox();
			// The combos are loaded here, when the page is shown, rather than in OnLoad. Focus
			// then goes to the first output's combo.
			digitalOutput2ComboBox.LoadParameterComboBox();
			digitalOutput3ComboBox.LoadParameterComboBox();
			digitalOutput1ComboBox.Focus();

			Cursor.Current = Cursors.Default;
		}

		/************************************************************************
		* OnWizardCancel - The Wizard has been Cancelled, so don't apply        *
		* anything.						  		*
		************************************************************************/
		public override void OnWizardCancel()
		{
			// The flag must be set before base.OnWizardCancel, so that an OnPageUnshow raised
			// during the cancel already skips ApplyChanges.
			closeClicked = true;
			base.OnWizardCancel();
		}
                
		/************************************************************************
		* OnPageUnshow - Apply changes unless we're leaving this page because   *
		*		 the wizard was cancelled.		  		*
		************************************************************************/
		public override void OnPageUnshow()
		{
			// Leaving the page normally writes pending changes. The result is dropped here, so
			// failures are not reported by this path.
			if(!closeClicked)
				ApplyChanges();
			// Dirty is cleared on every unshow, whether or not anything was written.
			Dirty = false;
		}
		#endregion

		#region ComboBox Event Handlers
		private void digitalOutput1ComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The first entry in the list enables the link and bit controls; any other entry
			// disables them.
			if(digitalOutput1ComboBox.SelectedIndex == 0)
			{
				digitalOutput1ParameterLabel.Enabled = true;
				digitalOutput1BitLabel.Enabled = true;
				digitalOutput1LinkTextBox.Enabled = true;
				digitalOutput1BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput1ParameterLabel.Enabled = false;
				digitalOutput1BitLabel.Enabled = false;
				digitalOutput1LinkTextBox.Enabled = false;
				digitalOutput1BitTextBox.Enabled = false; 
			}
		}

		private void digitalOutput2ComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(digitalOutput2ComboBox.SelectedIndex == 0)
			{
				digitalOutput2ParameterLabel.Enabled = true;
				digitalOutput2BitLabel.Enabled = true;
				digitalOutput2LinkTextBox.Enabled = true;
				digitalOutput2BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput2ParameterLabel.Enabled = false;
				digitalOutput2BitLabel.Enabled = false;
				digitalOutput2LinkTextBox.Enabled = false;
				digitalOutput2BitTextBox.Enabled = false; 
			}
		
		}

		private void digitalOutput3ComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(digitalOutput3ComboBox.SelectedIndex == 0)
			{
				digitalOutput3ParameterLabel.Enabled = true;
				digitalOutput3BitLabel.Enabled = true;
				digitalOutput3LinkTextBox.Enabled = true;
				digitalOutput3BitTextBox.Enabled = true;
			}
			else
			{
				digitalOutput3ParameterLabel.Enabled = false;
				digitalOutput3BitLabel.Enabled = false;
				digitalOutput3LinkTextBox.Enabled = false;
				digitalOutput3BitTextBox.Enabled = false; 
			}		
		}
		#endregion

		#region TextBox Event Handlers
		private void digitalOutput1LinkTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Every link and bit box runs the same digit filter on each text change.
			StripNonDigits(digitalOutput1LinkTextBox);
		}
	
		private void digitalOutput1BitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			StripNonDigits(digitalOutput1BitTextBox);
		}

		private void digitalOutput2LinkTextBox_TextChanged(object sender, System.EventArgs e)
		{
			StripNonDigits(digitalOutput2LinkTextBox);
		}

		private void digitalOutput2BitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			StripNonDigits(digitalOutput2BitTextBox);
		}

		private void digitalOutput3LinkTextBox_TextChanged(object sender, System.EventArgs e)
		{
			StripNonDigits(digitalOutput3LinkTextBox);
		}

		private void digitalOutput3BitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			StripNonDigits(digitalOutput3BitTextBox);
		}

		#endregion

		#region Non-digit Stripper
		private void StripNonDigits(TextBox textBox)
		{
			const string digitList = "0123456789";
			// 8 is only the starting capacity; the builder grows for longer text.
			System.Text.StringBuilder stringData = new System.Text.StringBuilder(8);
			
			// Only the ASCII characters 0–9 are kept, so a minus sign, a decimal point or a space
			// is dropped.
			for(int i=0; i < textBox.Text.Length; i++)
				if(digitList.IndexOf(textBox.Text[i]) >= 0)
					stringData.Append(textBox.Text[i]);

			// Text is reassigned only when something was removed. The assignment raises
			// TextChanged again, but on that second pass the text is already clean and nothing
			// more happens.
			if(stringData.ToString() != textBox.Text)
			{
				// This assumes one bad character was just typed before the caret. For example,
				// typing "x" at the end of "45" gives "45x" with the caret at 3; the text becomes
				// "45" and the caret is placed at 2.
				int selectionStart = textBox.SelectionStart - 1;
				int selectionLength = textBox.SelectionLength;
				textBox.Text = stringData.ToString();
				textBox.Select(selectionStart, selectionLength);			// put the beginning of it back where we found it.
			}

		}
		#endregion
	}
}
