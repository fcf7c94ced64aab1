/*
 * Shows drive settings for accel and decel times, S-curves, forward and reverse speed limits and
 * direction mode. Each setting is an editor nested inside a description-and-units control, and
 * both are bound to the same parameter on port 0xA. Both constructors build and bind these
 * controls through InitializeComponent. Each time the page is shown, one device parameter picks
 * RPM or Hz as the unit for the four speed limits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Resources;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
	/// <summary>
	/// Summary description for RampRatesPage.
	/// </summary>
	public class PF755HPC_RampRatesPage : WizardPageHPC
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each DescUnits field hosts the editor declared after it as a child, and the pair carries
		/// the same parameter ID and number, e.g. 0x76a and 1898 for MaxForward.
		/// </summary>
		private RADrvWizardControls.ParameterDescUnits MinForwardDescUnits;
		private RADrvWizardControls.ParameterTextBox MinForwardTextBox;
		private RADrvWizardControls.ParameterDescUnits MaxForwardDescUnits;
		private RADrvWizardControls.ParameterTextBox MaxForwardTextBox;
		private RADrvWizardControls.ParameterDescUnits DecelSCurveDescUnits;
		private RADrvWizardControls.ParameterTextBox DecelSCurveTextBox;
		private RADrvWizardControls.ParameterDescUnits DecelTimeDescUnits;
		private RADrvWizardControls.ParameterTextBox DecelTimeTextBox;
		private RADrvWizardControls.ParameterDescUnits AccSCurveDescUnits;
		private RADrvWizardControls.ParameterTextBox AccSCurveTextBox;
		private RADrvWizardControls.ParameterDescUnits AccTimeDescUnits;
		private RADrvWizardControls.ParameterTextBox AccTimeTextBox;
		private System.Windows.Forms.Label LabelHeader;
		private RADrvWizardControls.ParameterDescUnits MinReverseDescUnits;
		private RADrvWizardControls.ParameterTextBox MinReverseTextBox;
		private RADrvWizardControls.ParameterDescUnits MaxReverseDescUnits;
		private RADrvWizardControls.ParameterTextBox MaxReverseTextBox;
		private RADrvWizardControls.ParameterDescUnits DirectionModeDescUnits;
		private RADrvWizardControls.ParameterComboBox DirectionModeComboBox;
	
		#region Constructors
		public PF755HPC_RampRatesPage()
			:
			base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Passes the owning tree wizard form to the base page before building the controls.
		/// </summary>
		public PF755HPC_RampRatesPage(TreeWizardFormHPC t)
			: base(t)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		#endregion

		#region Override WizardPageHPC members

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		public override void OnPageShow()
		{
			base.OnPageShow();

			// set units display to RPM or Hz
			int bUse1824 = 0;
			// Reads parameter 46 on port 0 into an int on every show, so a change made on another
			// page is picked up when this page is shown again.
			DeviceAccessObj.GetParameterValue( new ParameterID(0x00,46,ParameterType.RealParameter), out bUse1824);
			// Any nonzero value selects RPM and zero selects Hz; the time, S-curve and direction
			// labels are left unchanged.
			if (bUse1824 != 0  )
			{
				MaxForwardDescUnits.Units =  PF755HPC_StartupWizard.Properties.Resources.RPM;
				MinForwardDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.RPM;
				MaxReverseDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.RPM;
				MinReverseDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.RPM;
			}
			else
			{
				MaxForwardDescUnits.Units =  PF755HPC_StartupWizard.Properties.Resources.Hz;
				MinForwardDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.Hz;
				MaxReverseDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.Hz;
				MinReverseDescUnits.Units = PF755HPC_StartupWizard.Properties.Resources.Hz;
			}
		}

		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
		}

		#endregion


		public override string HelpInfo()
		{
			// Returns the page's help text as an RTF string from the project resources.
			return PF755HPC_StartupWizard.Properties.Resources.RampRatesRTF;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, while
			// base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_RampRatesPage));
			this.DirectionModeDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.DirectionModeComboBox = new RADrvWizardControls.ParameterComboBox();
			this.MinReverseDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.MinReverseTextBox = new RADrvWizardControls.ParameterTextBox();
			this.MaxReverseDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.MaxReverseTextBox = new RADrvWizardControls.ParameterTextBox();
			this.LabelHeader = new System.Windows.Forms.Label();
			this.MinForwardDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.MinForwardTextBox = new RADrvWizardControls.ParameterTextBox();
			this.MaxForwardDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.MaxForwardTextBox = new RADrvWizardControls.ParameterTextBox();
			this.DecelSCurveDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.DecelSCurveTextBox = new RADrvWizardControls.ParameterTextBox();
			this.DecelTimeDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.DecelTimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.AccSCurveDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.AccSCurveTextBox = new RADrvWizardControls.ParameterTextBox();
			this.AccTimeDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.AccTimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.DirectionModeDescUnits.SuspendLayout();
			this.MinReverseDescUnits.SuspendLayout();
			this.MaxReverseDescUnits.SuspendLayout();
			this.MinForwardDescUnits.SuspendLayout();
			this.MaxForwardDescUnits.SuspendLayout();
			this.DecelSCurveDescUnits.SuspendLayout();
			this.DecelTimeDescUnits.SuspendLayout();
			this.AccSCurveDescUnits.SuspendLayout();
			this.AccTimeDescUnits.SuspendLayout();
			this.SuspendLayout();
			// 
			// DirectionModeDescUnits
			// 
			this.DirectionModeDescUnits.Controls.Add(this.DirectionModeComboBox);
			resources.ApplyResources(this.DirectionModeDescUnits, "DirectionModeDescUnits");
			this.DirectionModeDescUnits.Name = "DirectionModeDescUnits";
			this.DirectionModeDescUnits.ParameterID = new ParameterID(0xa, 0x3a2, ParameterType.RealParameter);
			this.DirectionModeDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// DirectionModeComboBox
			// 
			this.DirectionModeComboBox.AllowReserved = false;
			this.DirectionModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.DirectionModeComboBox, "DirectionModeComboBox");
			this.DirectionModeComboBox.FormattingEnabled = true;
			this.DirectionModeComboBox.HideReserved = true;
			this.DirectionModeComboBox.KeepFocusWhenInvalid = false;
			this.DirectionModeComboBox.Name = "DirectionModeComboBox";
			this.DirectionModeComboBox.ParameterID = new ParameterID(0xA, 930, ParameterType.RealParameter);
			this.DirectionModeComboBox.ParameterNumber = ((ushort)(930));
			this.DirectionModeComboBox.PortNumber = ((byte)(0xA));
			this.DirectionModeComboBox.SelectedEnum = -1;
			// 
			// MinReverseDescUnits
			// 
			this.MinReverseDescUnits.Controls.Add(this.MinReverseTextBox);
			resources.ApplyResources(this.MinReverseDescUnits, "MinReverseDescUnits");
			this.MinReverseDescUnits.Name = "MinReverseDescUnits";
			this.MinReverseDescUnits.ParameterID = new ParameterID(0xa, 0x76d, ParameterType.RealParameter);
			this.MinReverseDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// MinReverseTextBox
			// 
			resources.ApplyResources(this.MinReverseTextBox, "MinReverseTextBox");
			this.MinReverseTextBox.KeepFocusWhenInvalid = false;
			this.MinReverseTextBox.Name = "MinReverseTextBox";
			this.MinReverseTextBox.OverrideParameterBounds = false;
			this.MinReverseTextBox.ParameterID = new ParameterID(0xa, 0x76d, ParameterType.RealParameter);
			this.MinReverseTextBox.ParameterNumber = ((ushort)(1901));
			this.MinReverseTextBox.PortNumber = ((byte)(0xa));
			this.MinReverseTextBox.UserEngMaxValue = "0";
			this.MinReverseTextBox.UserEngMinValue = "0";
			this.MinReverseTextBox.UserInternalMaxValue = 0;
			this.MinReverseTextBox.UserInternalMinValue = 0;
			// 
			// MaxReverseDescUnits
			// 
			this.MaxReverseDescUnits.Controls.Add(this.MaxReverseTextBox);
			resources.ApplyResources(this.MaxReverseDescUnits, "MaxReverseDescUnits");
			this.MaxReverseDescUnits.Name = "MaxReverseDescUnits";
			this.MaxReverseDescUnits.ParameterID = new ParameterID(0xa, 0x76b, ParameterType.RealParameter);
			this.MaxReverseDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// MaxReverseTextBox
			// 
			resources.ApplyResources(this.MaxReverseTextBox, "MaxReverseTextBox");
			this.MaxReverseTextBox.KeepFocusWhenInvalid = false;
			this.MaxReverseTextBox.Name = "MaxReverseTextBox";
			this.MaxReverseTextBox.OverrideParameterBounds = false;
			this.MaxReverseTextBox.ParameterID = new ParameterID(0xa, 0x76b, ParameterType.RealParameter);
			this.MaxReverseTextBox.ParameterNumber = ((ushort)(1899));
			this.MaxReverseTextBox.PortNumber = ((byte)(0xa));
			this.MaxReverseTextBox.UserEngMaxValue = "0";
			this.MaxReverseTextBox.UserEngMinValue = "0";
			this.MaxReverseTextBox.UserInternalMaxValue = 0;
			this.MaxReverseTextBox.UserInternalMinValue = 0;
			// 
			// LabelHeader
			// 
			resources.ApplyResources(this.LabelHeader, "LabelHeader");
			this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			this.LabelHeader.Name = "LabelHeader";
			// 
			// MinForwardDescUnits
			// 
			this.MinForwardDescUnits.Controls.Add(this.MinForwardTextBox);
			resources.ApplyResources(this.MinForwardDescUnits, "MinForwardDescUnits");
			this.MinForwardDescUnits.Name = "MinForwardDescUnits";
			this.MinForwardDescUnits.ParameterID = new ParameterID(0xa, 0x76c, ParameterType.RealParameter);
			this.MinForwardDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// MinForwardTextBox
			// 
			resources.ApplyResources(this.MinForwardTextBox, "MinForwardTextBox");
			this.MinForwardTextBox.KeepFocusWhenInvalid = false;
			this.MinForwardTextBox.Name = "MinForwardTextBox";
			this.MinForwardTextBox.OverrideParameterBounds = false;
			this.MinForwardTextBox.ParameterID = new ParameterID(0xa, 0x76c, ParameterType.RealParameter);
			this.MinForwardTextBox.ParameterNumber = ((ushort)(1900));
			this.MinForwardTextBox.PortNumber = ((byte)(0xa));
			this.MinForwardTextBox.UserEngMaxValue = "0";
			this.MinForwardTextBox.UserEngMinValue = "0";
			this.MinForwardTextBox.UserInternalMaxValue = 0;
			this.MinForwardTextBox.UserInternalMinValue = 0;
			// 
			// MaxForwardDescUnits
			// 
			this.MaxForwardDescUnits.Controls.Add(this.MaxForwardTextBox);
			resources.ApplyResources(this.MaxForwardDescUnits, "MaxForwardDescUnits");
			this.MaxForwardDescUnits.Name = "MaxForwardDescUnits";
			this.MaxForwardDescUnits.ParameterID = new ParameterID(0xa, 0x76a, ParameterType.RealParameter);
			this.MaxForwardDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// MaxForwardTextBox
			// 
			resources.ApplyResources(this.MaxForwardTextBox, "MaxForwardTextBox");
			this.MaxForwardTextBox.KeepFocusWhenInvalid = false;
			this.MaxForwardTextBox.Name = "MaxForwardTextBox";
			this.MaxForwardTextBox.OverrideParameterBounds = false;
			this.MaxForwardTextBox.ParameterID = new ParameterID(0xa, 0x76a, ParameterType.RealParameter);
			this.MaxForwardTextBox.ParameterNumber = ((ushort)(1898));
			this.MaxForwardTextBox.PortNumber = ((byte)(0xa));
			this.MaxForwardTextBox.UserEngMaxValue = "0";
			this.MaxForwardTextBox.UserEngMinValue = "0";
			this.MaxForwardTextBox.UserInternalMaxValue = 0;
			this.MaxForwardTextBox.UserInternalMinValue = 0;
			// 
			// DecelSCurveDescUnits
			// 
			this.DecelSCurveDescUnits.Controls.Add(this.DecelSCurveTextBox);
			resources.ApplyResources(this.DecelSCurveDescUnits, "DecelSCurveDescUnits");
			this.DecelSCurveDescUnits.Name = "DecelSCurveDescUnits";
			this.DecelSCurveDescUnits.ParameterID = new ParameterID(0xa, 0x780, ParameterType.RealParameter);
			this.DecelSCurveDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// DecelSCurveTextBox
			// 
			resources.ApplyResources(this.DecelSCurveTextBox, "DecelSCurveTextBox");
			this.DecelSCurveTextBox.KeepFocusWhenInvalid = false;
			this.DecelSCurveTextBox.Name = "DecelSCurveTextBox";
			this.DecelSCurveTextBox.OverrideParameterBounds = false;
			this.DecelSCurveTextBox.ParameterID = new ParameterID(0xa, 0x780, ParameterType.RealParameter);
			this.DecelSCurveTextBox.ParameterNumber = ((ushort)(1920));
			this.DecelSCurveTextBox.PortNumber = ((byte)(0xa));
			this.DecelSCurveTextBox.UserEngMaxValue = "0";
			this.DecelSCurveTextBox.UserEngMinValue = "0";
			this.DecelSCurveTextBox.UserInternalMaxValue = 0;
			this.DecelSCurveTextBox.UserInternalMinValue = 0;
			// 
			// DecelTimeDescUnits
			// 
			this.DecelTimeDescUnits.Controls.Add(this.DecelTimeTextBox);
			resources.ApplyResources(this.DecelTimeDescUnits, "DecelTimeDescUnits");
			this.DecelTimeDescUnits.Name = "DecelTimeDescUnits";
			this.DecelTimeDescUnits.ParameterID = new ParameterID(0xa, 0x77d, ParameterType.RealParameter);
			this.DecelTimeDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// DecelTimeTextBox
			// 
			resources.ApplyResources(this.DecelTimeTextBox, "DecelTimeTextBox");
			this.DecelTimeTextBox.KeepFocusWhenInvalid = false;
			this.DecelTimeTextBox.Name = "DecelTimeTextBox";
			this.DecelTimeTextBox.OverrideParameterBounds = false;
			this.DecelTimeTextBox.ParameterID = new ParameterID(0xa, 0x77d, ParameterType.RealParameter);
			this.DecelTimeTextBox.ParameterNumber = ((ushort)(1917));
			this.DecelTimeTextBox.PortNumber = ((byte)(0xa));
			this.DecelTimeTextBox.UserEngMaxValue = "0";
			this.DecelTimeTextBox.UserEngMinValue = "0";
			this.DecelTimeTextBox.UserInternalMaxValue = 0;
			this.DecelTimeTextBox.UserInternalMinValue = 0;
			// 
			// AccSCurveDescUnits
			// 
			this.AccSCurveDescUnits.Controls.Add(this.AccSCurveTextBox);
			resources.ApplyResources(this.AccSCurveDescUnits, "AccSCurveDescUnits");
			this.AccSCurveDescUnits.Name = "AccSCurveDescUnits";
			this.AccSCurveDescUnits.ParameterID = new ParameterID(0xa, 0x77f, ParameterType.RealParameter);
			this.AccSCurveDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// AccSCurveTextBox
			// 
			resources.ApplyResources(this.AccSCurveTextBox, "AccSCurveTextBox");
			this.AccSCurveTextBox.KeepFocusWhenInvalid = false;
			this.AccSCurveTextBox.Name = "AccSCurveTextBox";
			this.AccSCurveTextBox.OverrideParameterBounds = false;
			this.AccSCurveTextBox.ParameterID = new ParameterID(0xa, 0x77f, ParameterType.RealParameter);
			this.AccSCurveTextBox.ParameterNumber = ((ushort)(1919));
			this.AccSCurveTextBox.PortNumber = ((byte)(0xa));
			this.AccSCurveTextBox.UserEngMaxValue = "0";
			this.AccSCurveTextBox.UserEngMinValue = "0";
			this.AccSCurveTextBox.UserInternalMaxValue = 0;
			this.AccSCurveTextBox.UserInternalMinValue = 0;
			// 
			// AccTimeDescUnits
			// 
			this.AccTimeDescUnits.Controls.Add(this.AccTimeTextBox);
			resources.ApplyResources(this.AccTimeDescUnits, "AccTimeDescUnits");
			this.AccTimeDescUnits.Name = "AccTimeDescUnits";
			this.AccTimeDescUnits.ParameterID = new ParameterID(0xa, 0x77b, ParameterType.RealParameter);
			this.AccTimeDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			// 
			// AccTimeTextBox
			// 
			resources.ApplyResources(this.AccTimeTextBox, "AccTimeTextBox");
			this.AccTimeTextBox.KeepFocusWhenInvalid = false;
			this.AccTimeTextBox.Name = "AccTimeTextBox";
			this.AccTimeTextBox.OverrideParameterBounds = false;
			this.AccTimeTextBox.ParameterID = new ParameterID(0xa, 0x77b, ParameterType.RealParameter);
			this.AccTimeTextBox.ParameterNumber = ((ushort)(1915));
			this.AccTimeTextBox.PortNumber = ((byte)(0xa));
			this.AccTimeTextBox.UserEngMaxValue = "0";
			this.AccTimeTextBox.UserEngMinValue = "0";
			this.AccTimeTextBox.UserInternalMaxValue = 0;
			this.AccTimeTextBox.UserInternalMinValue = 0;
			// 
			// PF755HPC_RampRatesPage
			// 
			this.Controls.Add(this.DirectionModeDescUnits);
			this.Controls.Add(this.MinReverseDescUnits);
			this.Controls.Add(this.MaxReverseDescUnits);
			this.Controls.Add(this.LabelHeader);
			this.Controls.Add(this.MinForwardDescUnits);
			this.Controls.Add(this.MaxForwardDescUnits);
			this.Controls.Add(this.DecelSCurveDescUnits);
			this.Controls.Add(this.DecelTimeDescUnits);
			this.Controls.Add(this.AccSCurveDescUnits);
			this.Controls.Add(this.AccTimeDescUnits);
			this.Name = "PF755HPC_RampRatesPage";
			resources.ApplyResources(this, "$this");
			this.DirectionModeDescUnits.ResumeLayout(false);
			this.MinReverseDescUnits.ResumeLayout(false);
			this.MinReverseDescUnits.PerformLayout();
			this.MaxReverseDescUnits.ResumeLayout(false);
			this.MaxReverseDescUnits.PerformLayout();
			this.MinForwardDescUnits.ResumeLayout(false);
			this.MinForwardDescUnits.PerformLayout();
			this.MaxForwardDescUnits.ResumeLayout(false);
			this.MaxForwardDescUnits.PerformLayout();
			this.DecelSCurveDescUnits.ResumeLayout(false);
			this.DecelSCurveDescUnits.PerformLayout();
			this.DecelTimeDescUnits.ResumeLayout(false);
			this.DecelTimeDescUnits.PerformLayout();
			this.AccSCurveDescUnits.ResumeLayout(false);
			this.AccSCurveDescUnits.PerformLayout();
			this.AccTimeDescUnits.ResumeLayout(false);
			this.AccTimeDescUnits.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
