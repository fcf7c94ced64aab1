/*
 * Wizard page that binds parameter-aware combo boxes, check boxes and text boxes, each hosted in a
 * description/units panel, to drive parameters on one port. The constructor taking a ParameterID
 * first builds the designer layout and then calls SetupParameters, which picks one of two
 * parameter-number blocks from the linked parameter's number, rewrites the captions, binds the
 * encoder-output controls and applies the advanced-check enable state. When the user changes the
 * feedback select combo, SetupParamEnables reads that parameter's cached value from the owning
 * wizard and switches groups of panels on or off to match it. The parameterless constructor leaves
 * every control on the designer's port 0, number 0 ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
	/// <summary>
	/// One page instance is created per linked parameter, so a drive can show several copies of
	/// this page that differ only in port and parameter block.
	/// </summary>
	public class PF755_UniversalFeedback : WizardPage
	{
		private IContainer components;
		protected Label titleLabel;
		/// <summary>
		/// Each ParameterDescUnits panel wraps exactly one input control; the enable logic below
		/// toggles these panels rather than the inner controls.
		/// </summary>
		private ParameterDescUnits FSelectDU;
		private ParameterComboBox FSelectCB;
		private ParameterDescUnits FConfigDU0;
		/// <summary>
		/// FConfigCheck0 to FConfigCheck3 are all bound to the same parameter in SetupParameters;
		/// the designer gives Check1 to Check3 BitNumber 1, 2 and 3, while Check0 has no BitNumber
		/// set there.
		/// </summary>
		private ParameterCheckBox FConfigCheck0;
		private ParameterDescUnits FConfigDU1;
		private ParameterCheckBox FConfigCheck1;
		private ParameterDescUnits FConfigDU2;
		private ParameterCheckBox FConfigCheck2;
		private ParameterDescUnits FConfigDU3;
		private ParameterCheckBox FConfigCheck3;
		private ParameterComboBox FLossConfigCB;
		private ParameterDescUnits FLossConfigDU;
		private ParameterDescUnits FIncSCPPRDU;
		private ParameterTextBox FIncSCPPRTB;
		private ParameterDescUnits FIncConfigDU4;
		/// <summary>
		/// The four incremental check boxes share one parameter; the designer sets bits 4, 2 and 1
		/// on Check4, Check2 and Check1, and none on Check0.
		/// </summary>
		private ParameterCheckBox FIncConfigCheck4;
		private ParameterDescUnits FIncConfigDU2;
		private ParameterCheckBox FIncConfigCheck2;
		private ParameterDescUnits FIncConfigDU1;
		private ParameterCheckBox FIncConfigCheck1;
		private ParameterDescUnits FIncConfigDU0;
		private ParameterCheckBox FIncConfigCheck0;
		private ParameterDescUnits FSSIConfigDU4;
		/// <summary>
		/// The four SSI check boxes share one parameter; the designer sets bits 4, 3 and 2 on
		/// Check4, Check3 and Check2, and none on Check0.
		/// </summary>
		private ParameterCheckBox FSSIConfigCheck4;
		private ParameterDescUnits FSSIConfigDU3;
		private ParameterCheckBox FSSIConfigCheck3;
		private ParameterDescUnits FSSIConfigDU2;
		private ParameterCheckBox FSSIConfigCheck2;
		private ParameterDescUnits FSSIConfigDU0;
		private ParameterCheckBox FSSIConfigCheck0;
		private ParameterDescUnits FLinearUpdRateDU;
		private ParameterComboBox FLinearUpdRateCB;
		private ParameterDescUnits FSSITurnsDU;
		private ParameterTextBox FSSITurnsTB;
		private ParameterDescUnits FLinearCPRDU;
		private ParameterTextBox FLinearCPRTB;
		private ParameterDescUnits FSSIResolutionDU;
		private ParameterTextBox FSSIResolutionTB;
		protected GroupBox GroupBox2;
		/// <summary>
		/// Its Checked state gates the five encoder-output panels and the four FConfigDU panels
		/// through EncOutYesCheck_CheckedChanged.
		/// </summary>
		protected CheckBox AdvancedConfigCheck;
		private ParameterDescUnits EncOutSelDU;
		private ParameterComboBox EncOutSelCB;
		private ParameterDescUnits EncOutModeDU;
		private ParameterComboBox EncOutModeCB;
		private ParameterDescUnits EncOutFDPPRDU;
		private ParameterComboBox EncOutFDPPRCB;
		private ParameterDescUnits EncOutZPPRDU;
		private ParameterComboBox EncOutZPPRCB;
		private ParameterDescUnits EncOutZOffsetDU;
		private ParameterTextBox 	EncOutZOffsetTB;

		/// <summary>
		/// Used when no linked parameter is available; the controls keep the placeholder
		/// ParameterIDs from InitializeComponent and captions keep their "..." text.
		/// </summary>
		public PF755_UniversalFeedback()
		{
			InitializeComponent();
		}

		public PF755_UniversalFeedback(ParameterID linkedPID)
		{
			// InitializeComponent must run first because SetupParameters writes to the controls it
			// creates and reads their resource-loaded captions.
			InitializeComponent();

			// Now that parameters have been found, we can create controls for them
			SetupParameters(linkedPID);		
		}

		/// <summary>
		/// Sets up the wizard pages parameters. The linkedPID member of a page
		/// will hold the port information that a driver can have multiple
		/// copies on. This method is called for each instance of
		/// a page.
		/// </summary>
		protected void SetupParameters(ParameterID linkedPID)
		{
			// Numbers up to 5 select block 0 and anything higher selects block 1. For example
			// Number 3 gives index 0 and binds the select combo to parameter 6, while Number 10
			// gives index 1 and binds it to 36.
			int index = (linkedPID.Number <= 5) ? 0 : 1;

			switch (index)
			{
			case 0:
				// Only the port is taken from linkedPID here; the parameter numbers are fixed per
				// block.
				FSelectCB.ParameterID			= new ParameterID(linkedPID.Port, 6, ParameterType.RealParameter);
				// All four config check boxes point at the same parameter and are told apart only
				// by their designer BitNumber.
				FConfigCheck0.ParameterID		= new ParameterID(linkedPID.Port, 8, ParameterType.RealParameter);
				FConfigCheck1.ParameterID		= new ParameterID(linkedPID.Port, 8, ParameterType.RealParameter);
				FConfigCheck2.ParameterID		= new ParameterID(linkedPID.Port, 8, ParameterType.RealParameter);
				FConfigCheck3.ParameterID		= new ParameterID(linkedPID.Port, 8, ParameterType.RealParameter);
				FLossConfigCB.ParameterID		= new ParameterID(linkedPID.Port, 9, ParameterType.RealParameter);
				FIncSCPPRTB.ParameterID			= new ParameterID(linkedPID.Port, 15, ParameterType.RealParameter);
				FIncConfigCheck0.ParameterID	= new ParameterID(linkedPID.Port, 16, ParameterType.RealParameter);
				FIncConfigCheck1.ParameterID	= new ParameterID(linkedPID.Port, 16, ParameterType.RealParameter);
				FIncConfigCheck2.ParameterID	= new ParameterID(linkedPID.Port, 16, ParameterType.RealParameter);
				FIncConfigCheck4.ParameterID	= new ParameterID(linkedPID.Port, 16, ParameterType.RealParameter);
				FSSIConfigCheck0.ParameterID	= new ParameterID(linkedPID.Port, 20, ParameterType.RealParameter);
				FSSIConfigCheck2.ParameterID	= new ParameterID(linkedPID.Port, 20, ParameterType.RealParameter);
				FSSIConfigCheck3.ParameterID	= new ParameterID(linkedPID.Port, 20, ParameterType.RealParameter);
				FSSIConfigCheck4.ParameterID	= new ParameterID(linkedPID.Port, 20, ParameterType.RealParameter);
				FSSIResolutionTB.ParameterID	= new ParameterID(linkedPID.Port, 21, ParameterType.RealParameter);
				FSSITurnsTB.ParameterID			= new ParameterID(linkedPID.Port, 22, ParameterType.RealParameter);
				FLinearCPRTB.ParameterID		= new ParameterID(linkedPID.Port, 25, ParameterType.RealParameter);
				FLinearUpdRateCB.ParameterID	= new ParameterID(linkedPID.Port, 26, ParameterType.RealParameter);
				break;
			case 1:
				// Every block 1 number is the block 0 number plus 30: 6 becomes 36, 8 becomes 38,
				// 26 becomes 56.
				FSelectCB.ParameterID			= new ParameterID(linkedPID.Port, 36, ParameterType.RealParameter);
				FConfigCheck0.ParameterID		= new ParameterID(linkedPID.Port, 38, ParameterType.RealParameter);
				FConfigCheck1.ParameterID		= new ParameterID(linkedPID.Port, 38, ParameterType.RealParameter);
				FConfigCheck2.ParameterID		= new ParameterID(linkedPID.Port, 38, ParameterType.RealParameter);
				FConfigCheck3.ParameterID		= new ParameterID(linkedPID.Port, 38, ParameterType.RealParameter);
				FLossConfigCB.ParameterID		= new ParameterID(linkedPID.Port, 39, ParameterType.RealParameter);
				FIncSCPPRTB.ParameterID			= new ParameterID(linkedPID.Port, 45, ParameterType.RealParameter);
				FIncConfigCheck0.ParameterID	= new ParameterID(linkedPID.Port, 46, ParameterType.RealParameter);
				FIncConfigCheck1.ParameterID	= new ParameterID(linkedPID.Port, 46, ParameterType.RealParameter);
				FIncConfigCheck2.ParameterID	= new ParameterID(linkedPID.Port, 46, ParameterType.RealParameter);
				FIncConfigCheck4.ParameterID	= new ParameterID(linkedPID.Port, 46, ParameterType.RealParameter);
				FSSIConfigCheck0.ParameterID	= new ParameterID(linkedPID.Port, 50, ParameterType.RealParameter);
				FSSIConfigCheck2.ParameterID	= new ParameterID(linkedPID.Port, 50, ParameterType.RealParameter);
				FSSIConfigCheck3.ParameterID	= new ParameterID(linkedPID.Port, 50, ParameterType.RealParameter);
				FSSIConfigCheck4.ParameterID	= new ParameterID(linkedPID.Port, 50, ParameterType.RealParameter);
				FSSIResolutionTB.ParameterID	= new ParameterID(linkedPID.Port, 51, ParameterType.RealParameter);
				FSSITurnsTB.ParameterID			= new ParameterID(linkedPID.Port, 52, ParameterType.RealParameter);
				FLinearCPRTB.ParameterID		= new ParameterID(linkedPID.Port, 55, ParameterType.RealParameter);
				FLinearUpdRateCB.ParameterID	= new ParameterID(linkedPID.Port, 56, ParameterType.RealParameter);
				break;
			}

			// Each "..." placeholder in a resource caption is replaced by the block index, giving
			// "0" or "1". Only the first panel of each check-box group is retitled; the other
			// panels keep their captions as loaded.
			FSelectDU.Description	= FSelectDU.Description.Replace(		"...", index.ToString());
			FConfigDU0.Description	= FConfigDU0.Description.Replace(		"...", index.ToString());
			FLossConfigDU.Description = FLossConfigDU.Description.Replace(	"...", index.ToString());
			FIncSCPPRDU.Description	= FIncSCPPRDU.Description.Replace(		"...", index.ToString());
			FIncConfigDU0.Description = FIncConfigDU0.Description.Replace(	"...", index.ToString());
			FSSIConfigDU0.Description= FSSIConfigDU0.Description.Replace(	"...", index.ToString());
			FSSIResolutionDU.Description = FSSIResolutionDU.Description.Replace("...", index.ToString());
			FSSITurnsDU.Description	= FSSITurnsDU.Description.Replace(		"...", index.ToString());
			FLinearCPRDU.Description = FLinearCPRDU.Description.Replace(	"...", index.ToString());
			FLinearUpdRateDU.Description = FLinearUpdRateDU.Description.Replace("...", index.ToString());
			titleLabel.Text			= titleLabel.Text.Replace(				"...", index.ToString());
			// Unlike the captions above, the tree item text gets the port number rather than the
			// block index, so port 4 yields "4".
			TreeItemText			= TreeItemText.Replace(					"...", linkedPID.Port.ToString());

			// The encoder-output controls use parameters 80 to 84 regardless of block, so two
			// pages on the same port bind the same five parameters.
			EncOutSelCB.ParameterID = new ParameterID(linkedPID.Port, 80, ParameterType.RealParameter);
			EncOutModeCB.ParameterID = new ParameterID(linkedPID.Port, 81, ParameterType.RealParameter);
			EncOutFDPPRCB.ParameterID = new ParameterID(linkedPID.Port, 82, ParameterType.RealParameter);
			EncOutZOffsetTB.ParameterID = new ParameterID(linkedPID.Port, 83, ParameterType.RealParameter);
			EncOutZPPRCB.ParameterID = new ParameterID(linkedPID.Port, 84, ParameterType.RealParameter);
			
		
			// The handler is invoked directly so that the initial enable state follows
			// AdvancedConfigCheck's designer value before the user touches it.
			EncOutYesCheck_CheckedChanged(this, new EventArgs());
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Mirrors AdvancedConfigCheck.Checked onto nine panels and ignores sender and e, which is
		/// why SetupParameters can call it with this and an empty EventArgs.
		/// </summary>
		private void EncOutYesCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			EncOutSelDU.Enabled = AdvancedConfigCheck.Checked;
			EncOutModeDU.Enabled = AdvancedConfigCheck.Checked;
			EncOutFDPPRDU.Enabled = AdvancedConfigCheck.Checked;
			EncOutZOffsetDU.Enabled = AdvancedConfigCheck.Checked;
			EncOutZPPRDU.Enabled = AdvancedConfigCheck.Checked;
			FConfigDU0.Enabled = AdvancedConfigCheck.Checked;
			FConfigDU1.Enabled = AdvancedConfigCheck.Checked;
			FConfigDU2.Enabled = AdvancedConfigCheck.Checked;
			FConfigDU3.Enabled = AdvancedConfigCheck.Checked;
		}		
		
		/// <summary>
		/// Wired in InitializeComponent; within this file it is the only caller of
		/// SetupParamEnables, so the feedback panel enables are recomputed only when the selection
		/// changes.
		/// </summary>
		private void FSelectCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetupParamEnables();		
		}		

		protected void SetupParamEnables()
		{
			// Leaves every enable state untouched when the select combo's ParameterID reports
			// itself invalid.
			if (FSelectCB.ParameterID.IsValid == false)
				return;

			// Wizard is cast to RADrvAPIForm to reach the parameter cache; the value read is the
			// cached one, not a fresh read from the drive.
			CachedParameter param = ((RADrvAPIForm) Wizard).GetCachedParameter(FSelectCB.ParameterID);

			// FSelectDU is enabled here for any nonzero value and is not disabled anywhere in this
			// method; for zero, FLossConfigDU is disabled by case 0 below.
			if (param.pi.nValue != 0)
			{
				FSelectDU.Enabled		= true;
				FLossConfigDU.Enabled	= true;
			}

			// Each case sets all thirteen feedback-type panels (incremental PPR, four incremental
			// config bits, four SSI config bits, SSI resolution, SSI turns, linear CPR, linear
			// update rate). For example value 12 turns on the five incremental panels and turns
			// the other eight off.
			switch (param.pi.nValue)
			{
			// Value 4 enables the incremental PPR panel together with every SSI panel and the
			// update rate, while the incremental config bits and linear CPR are off.
			case 4:
				FIncSCPPRDU.Enabled		= true;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= true;
				FSSIConfigDU2.Enabled	= true;
				FSSIConfigDU3.Enabled	= true;
				FSSIConfigDU4.Enabled	= true;
				FSSIResolutionDU.Enabled= true;
				FSSITurnsDU.Enabled		= true;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= true;
				break;
			// Value 11 leaves only the incremental PPR panel enabled.
			case 11:
				FIncSCPPRDU.Enabled		= true;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= false;
				FSSIConfigDU2.Enabled	= false;
				FSSIConfigDU3.Enabled	= false;
				FSSIConfigDU4.Enabled	= false;
				FSSIResolutionDU.Enabled= false;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= false;
				break;
			case 12:
			// Values 12 and 13 share one branch: the incremental PPR and all four incremental
			// config panels on, everything else off.
			case 13:
				FIncSCPPRDU.Enabled		= true;
				FIncConfigDU0.Enabled	= true ;
				FIncConfigDU1.Enabled	= true ;
				FIncConfigDU2.Enabled	= true ;
				FIncConfigDU4.Enabled	= true ;
				FSSIConfigDU0.Enabled	= false;
				FSSIConfigDU2.Enabled	= false;
				FSSIConfigDU3.Enabled	= false;
				FSSIConfigDU4.Enabled	= false;
				FSSIResolutionDU.Enabled= false;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= false;
				break;
			case 14:
			case 15:
			case 16:
			// Values 14 to 17 enable just the linear CPR and linear update rate panels.
			case 17:
				FIncSCPPRDU.Enabled		= false;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= false;
				FSSIConfigDU2.Enabled	= false;
				FSSIConfigDU3.Enabled	= false;
				FSSIConfigDU4.Enabled	= false;
				FSSIResolutionDU.Enabled= false;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= true;
				FLinearUpdRateDU.Enabled= true;
				break;
			case 18:
			// Values 18 and 19 enable the SSI config bits, resolution and update rate but keep SSI
			// turns off, unlike value 4.
			case 19:
				FIncSCPPRDU.Enabled		= false;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= true ;
				FSSIConfigDU2.Enabled	= true ;
				FSSIConfigDU3.Enabled	= true ;
				FSSIConfigDU4.Enabled	= true ;
				FSSIResolutionDU.Enabled= true ;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= true;
				break;
			case 1:
			case 2:
			case 3:
			case 5:
			case 6:
			case 7:
			// These seven values turn off all thirteen panels but, unlike case 0, leave
			// FLossConfigDU enabled by the check above.
			case 8:
				FIncSCPPRDU.Enabled		= false;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= false;
				FSSIConfigDU2.Enabled	= false;
				FSSIConfigDU3.Enabled	= false;
				FSSIConfigDU4.Enabled	= false;
				FSSIResolutionDU.Enabled= false;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= false;
				break;
			// Zero is the only case that also disables the loss configuration panel.
			case 0:		// Disabled
				FLossConfigDU.Enabled	= false;
				FIncSCPPRDU.Enabled		= false;
				FIncConfigDU0.Enabled	= false;
				FIncConfigDU1.Enabled	= false;
				FIncConfigDU2.Enabled	= false;
				FIncConfigDU4.Enabled	= false;
				FSSIConfigDU0.Enabled	= false;
				FSSIConfigDU2.Enabled	= false;
				FSSIConfigDU3.Enabled	= false;
				FSSIConfigDU4.Enabled	= false;
				FSSIResolutionDU.Enabled= false;
				FSSITurnsDU.Enabled		= false;
				FLinearCPRDU.Enabled	= false;
				FLinearUpdRateDU.Enabled= false;
				break;
			// Any value not listed, such as 9, 10, 20 or a negative number, enables all thirteen
			// panels plus the loss configuration panel.
			default:
				FLossConfigDU.Enabled	= true;
				FIncSCPPRDU.Enabled		= true;
				FIncConfigDU0.Enabled	= true ;
				FIncConfigDU1.Enabled	= true ;
				FIncConfigDU2.Enabled	= true ;
				FIncConfigDU4.Enabled	= true ;
				FSSIConfigDU0.Enabled	= true ;
				FSSIConfigDU2.Enabled	= true ;
				FSSIConfigDU3.Enabled	= true ;
				FSSIConfigDU4.Enabled	= true ;
				FSSIResolutionDU.Enabled= true ;
				FSSITurnsDU.Enabled		= true ;
				FLinearCPRDU.Enabled	= true ;
				FLinearUpdRateDU.Enabled= true ;
				break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on an explicit dispose; the base class is
			// always called afterwards to release the page's own controls.
			if (disposing)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_UniversalFeedback));
			this.titleLabel = new System.Windows.Forms.Label();
			this.FSelectDU = new RADrvWizardControls.ParameterDescUnits();
			this.FSelectCB = new RADrvWizardControls.ParameterComboBox();
			this.FConfigDU0 = new RADrvWizardControls.ParameterDescUnits();
			this.FConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.FConfigDU1 = new RADrvWizardControls.ParameterDescUnits();
			this.FConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
			this.FConfigDU2 = new RADrvWizardControls.ParameterDescUnits();
			this.FConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.FConfigDU3 = new RADrvWizardControls.ParameterDescUnits();
			this.FConfigCheck3 = new RADrvWizardControls.ParameterCheckBox();
			this.FLossConfigCB = new RADrvWizardControls.ParameterComboBox();
			this.FLossConfigDU = new RADrvWizardControls.ParameterDescUnits();
			this.FIncSCPPRDU = new RADrvWizardControls.ParameterDescUnits();
			this.FIncSCPPRTB = new RADrvWizardControls.ParameterTextBox();
			this.FIncConfigDU4 = new RADrvWizardControls.ParameterDescUnits();
			this.FIncConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
			this.FIncConfigDU2 = new RADrvWizardControls.ParameterDescUnits();
			this.FIncConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.FIncConfigDU1 = new RADrvWizardControls.ParameterDescUnits();
			this.FIncConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
			this.FIncConfigDU0 = new RADrvWizardControls.ParameterDescUnits();
			this.FIncConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.FSSIConfigDU4 = new RADrvWizardControls.ParameterDescUnits();
			this.FSSIConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
			this.FSSIConfigDU3 = new RADrvWizardControls.ParameterDescUnits();
			this.FSSIConfigCheck3 = new RADrvWizardControls.ParameterCheckBox();
			this.FSSIConfigDU2 = new RADrvWizardControls.ParameterDescUnits();
			this.FSSIConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
			this.FSSIConfigDU0 = new RADrvWizardControls.ParameterDescUnits();
			this.FSSIConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
			this.FLinearUpdRateDU = new RADrvWizardControls.ParameterDescUnits();
			this.FLinearUpdRateCB = new RADrvWizardControls.ParameterComboBox();
			this.FSSITurnsDU = new RADrvWizardControls.ParameterDescUnits();
			this.FSSITurnsTB = new RADrvWizardControls.ParameterTextBox();
			this.FLinearCPRDU = new RADrvWizardControls.ParameterDescUnits();
			this.FLinearCPRTB = new RADrvWizardControls.ParameterTextBox();
			this.FSSIResolutionDU = new RADrvWizardControls.ParameterDescUnits();
			this.FSSIResolutionTB = new RADrvWizardControls.ParameterTextBox();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.AdvancedConfigCheck = new System.Windows.Forms.CheckBox();
			this.EncOutSelDU = new RADrvWizardControls.ParameterDescUnits();
			this.EncOutSelCB = new RADrvWizardControls.ParameterComboBox();
			this.EncOutModeDU = new RADrvWizardControls.ParameterDescUnits();
			this.EncOutModeCB = new RADrvWizardControls.ParameterComboBox();
			this.EncOutFDPPRDU = new RADrvWizardControls.ParameterDescUnits();
			this.EncOutFDPPRCB = new RADrvWizardControls.ParameterComboBox();
			this.EncOutZPPRDU = new RADrvWizardControls.ParameterDescUnits();
			this.EncOutZPPRCB = new RADrvWizardControls.ParameterComboBox();
			this.EncOutZOffsetDU = new RADrvWizardControls.ParameterDescUnits();
			this.EncOutZOffsetTB = new RADrvWizardControls.ParameterTextBox();
			this.FSelectDU.SuspendLayout();
			this.FConfigDU0.SuspendLayout();
			this.FConfigDU1.SuspendLayout();
			this.FConfigDU2.SuspendLayout();
			this.FConfigDU3.SuspendLayout();
			this.FLossConfigDU.SuspendLayout();
			this.FIncSCPPRDU.SuspendLayout();
			this.FIncConfigDU4.SuspendLayout();
			this.FIncConfigDU2.SuspendLayout();
			this.FIncConfigDU1.SuspendLayout();
			this.FIncConfigDU0.SuspendLayout();
			this.FSSIConfigDU4.SuspendLayout();
			this.FSSIConfigDU3.SuspendLayout();
			this.FSSIConfigDU2.SuspendLayout();
			this.FSSIConfigDU0.SuspendLayout();
			this.FLinearUpdRateDU.SuspendLayout();
			this.FSSITurnsDU.SuspendLayout();
			this.FLinearCPRDU.SuspendLayout();
			this.FSSIResolutionDU.SuspendLayout();
			this.EncOutSelDU.SuspendLayout();
			this.EncOutModeDU.SuspendLayout();
			this.EncOutFDPPRDU.SuspendLayout();
			this.EncOutZPPRDU.SuspendLayout();
			this.EncOutZOffsetDU.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// FSelectDU
			// 
			this.FSelectDU.Controls.Add(this.FSelectCB);
			resources.ApplyResources(this.FSelectDU, "FSelectDU");
			this.FSelectDU.Name = "FSelectDU";
			// 
			// FSelectCB
			// 
			this.FSelectCB.AllowReserved = false;
			this.FSelectCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FSelectCB.FormattingEnabled = true;
			this.FSelectCB.HideReserved = true;
			this.FSelectCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FSelectCB, "FSelectCB");
			this.FSelectCB.Name = "FSelectCB";
			this.FSelectCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSelectCB.PortNumber = ((byte)(0));
			this.FSelectCB.SelectedEnum = -1;
			this.FSelectCB.SelectedIndexChanged += new System.EventHandler(this.FSelectCB_SelectedIndexChanged);
			// 
			// FConfigDU0
			// 
			this.FConfigDU0.Controls.Add(this.FConfigCheck0);
			resources.ApplyResources(this.FConfigDU0, "FConfigDU0");
			this.FConfigDU0.Name = "FConfigDU0";
			// 
			// FConfigCheck0
			// 
			resources.ApplyResources(this.FConfigCheck0, "FConfigCheck0");
			this.FConfigCheck0.KeepFocusWhenInvalid = false;
			this.FConfigCheck0.Name = "FConfigCheck0";
			this.FConfigCheck0.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FConfigCheck0.Tag = "";
			this.FConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// FConfigDU1
			// 
			this.FConfigDU1.Controls.Add(this.FConfigCheck1);
			resources.ApplyResources(this.FConfigDU1, "FConfigDU1");
			this.FConfigDU1.Name = "FConfigDU1";
			// 
			// FConfigCheck1
			// 
			this.FConfigCheck1.BitNumber = 1;
			resources.ApplyResources(this.FConfigCheck1, "FConfigCheck1");
			this.FConfigCheck1.KeepFocusWhenInvalid = false;
			this.FConfigCheck1.Name = "FConfigCheck1";
			this.FConfigCheck1.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FConfigCheck1.Tag = "";
			this.FConfigCheck1.UseVisualStyleBackColor = true;
			// 
			// FConfigDU2
			// 
			this.FConfigDU2.Controls.Add(this.FConfigCheck2);
			resources.ApplyResources(this.FConfigDU2, "FConfigDU2");
			this.FConfigDU2.Name = "FConfigDU2";
			// 
			// FConfigCheck2
			// 
			this.FConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.FConfigCheck2, "FConfigCheck2");
			this.FConfigCheck2.KeepFocusWhenInvalid = false;
			this.FConfigCheck2.Name = "FConfigCheck2";
			this.FConfigCheck2.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FConfigCheck2.Tag = "";
			this.FConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// FConfigDU3
			// 
			this.FConfigDU3.Controls.Add(this.FConfigCheck3);
			resources.ApplyResources(this.FConfigDU3, "FConfigDU3");
			this.FConfigDU3.Name = "FConfigDU3";
			// 
			// FConfigCheck3
			// 
			this.FConfigCheck3.BitNumber = 3;
			resources.ApplyResources(this.FConfigCheck3, "FConfigCheck3");
			this.FConfigCheck3.KeepFocusWhenInvalid = false;
			this.FConfigCheck3.Name = "FConfigCheck3";
			this.FConfigCheck3.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FConfigCheck3.Tag = "";
			this.FConfigCheck3.UseVisualStyleBackColor = true;
			// 
			// FLossConfigCB
			// 
			this.FLossConfigCB.AllowReserved = false;
			this.FLossConfigCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FLossConfigCB.FormattingEnabled = true;
			this.FLossConfigCB.HideReserved = true;
			this.FLossConfigCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FLossConfigCB, "FLossConfigCB");
			this.FLossConfigCB.Name = "FLossConfigCB";
			this.FLossConfigCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FLossConfigCB.PortNumber = ((byte)(0));
			this.FLossConfigCB.SelectedEnum = -1;
			// 
			// FLossConfigDU
			// 
			this.FLossConfigDU.Controls.Add(this.FLossConfigCB);
			resources.ApplyResources(this.FLossConfigDU, "FLossConfigDU");
			this.FLossConfigDU.Name = "FLossConfigDU";
			// 
			// FIncSCPPRDU
			// 
			this.FIncSCPPRDU.Controls.Add(this.FIncSCPPRTB);
			resources.ApplyResources(this.FIncSCPPRDU, "FIncSCPPRDU");
			this.FIncSCPPRDU.Name = "FIncSCPPRDU";
			// 
			// FIncSCPPRTB
			// 
			this.FIncSCPPRTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FIncSCPPRTB, "FIncSCPPRTB");
			this.FIncSCPPRTB.Name = "FIncSCPPRTB";
			this.FIncSCPPRTB.OverrideParameterBounds = false;
			this.FIncSCPPRTB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FIncSCPPRTB.PortNumber = ((byte)(0));
			this.FIncSCPPRTB.UserEngMaxValue = "0";
			this.FIncSCPPRTB.UserEngMinValue = "0";
			this.FIncSCPPRTB.UserInternalMaxValue = 0;
			this.FIncSCPPRTB.UserInternalMinValue = 0;
			// 
			// FIncConfigDU4
			// 
			this.FIncConfigDU4.Controls.Add(this.FIncConfigCheck4);
			resources.ApplyResources(this.FIncConfigDU4, "FIncConfigDU4");
			this.FIncConfigDU4.Name = "FIncConfigDU4";
			// 
			// FIncConfigCheck4
			// 
			this.FIncConfigCheck4.BitNumber = 4;
			resources.ApplyResources(this.FIncConfigCheck4, "FIncConfigCheck4");
			this.FIncConfigCheck4.KeepFocusWhenInvalid = false;
			this.FIncConfigCheck4.Name = "FIncConfigCheck4";
			this.FIncConfigCheck4.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FIncConfigCheck4.Tag = "";
			this.FIncConfigCheck4.UseVisualStyleBackColor = true;
			// 
			// FIncConfigDU2
			// 
			this.FIncConfigDU2.Controls.Add(this.FIncConfigCheck2);
			resources.ApplyResources(this.FIncConfigDU2, "FIncConfigDU2");
			this.FIncConfigDU2.Name = "FIncConfigDU2";
			// 
			// FIncConfigCheck2
			// 
			this.FIncConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.FIncConfigCheck2, "FIncConfigCheck2");
			this.FIncConfigCheck2.KeepFocusWhenInvalid = false;
			this.FIncConfigCheck2.Name = "FIncConfigCheck2";
			this.FIncConfigCheck2.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FIncConfigCheck2.Tag = "";
			this.FIncConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// FIncConfigDU1
			// 
			this.FIncConfigDU1.Controls.Add(this.FIncConfigCheck1);
			resources.ApplyResources(this.FIncConfigDU1, "FIncConfigDU1");
			this.FIncConfigDU1.Name = "FIncConfigDU1";
			// 
			// FIncConfigCheck1
			// 
			this.FIncConfigCheck1.BitNumber = 1;
			resources.ApplyResources(this.FIncConfigCheck1, "FIncConfigCheck1");
			this.FIncConfigCheck1.KeepFocusWhenInvalid = false;
			this.FIncConfigCheck1.Name = "FIncConfigCheck1";
			this.FIncConfigCheck1.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FIncConfigCheck1.Tag = "";
			this.FIncConfigCheck1.UseVisualStyleBackColor = true;
			// 
			// FIncConfigDU0
			// 
			this.FIncConfigDU0.Controls.Add(this.FIncConfigCheck0);
			resources.ApplyResources(this.FIncConfigDU0, "FIncConfigDU0");
			this.FIncConfigDU0.Name = "FIncConfigDU0";
			// 
			// FIncConfigCheck0
			// 
			resources.ApplyResources(this.FIncConfigCheck0, "FIncConfigCheck0");
			this.FIncConfigCheck0.KeepFocusWhenInvalid = false;
			this.FIncConfigCheck0.Name = "FIncConfigCheck0";
			this.FIncConfigCheck0.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FIncConfigCheck0.Tag = "";
			this.FIncConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// FSSIConfigDU4
			// 
			this.FSSIConfigDU4.Controls.Add(this.FSSIConfigCheck4);
			resources.ApplyResources(this.FSSIConfigDU4, "FSSIConfigDU4");
			this.FSSIConfigDU4.Name = "FSSIConfigDU4";
			// 
			// FSSIConfigCheck4
			// 
			this.FSSIConfigCheck4.BitNumber = 4;
			resources.ApplyResources(this.FSSIConfigCheck4, "FSSIConfigCheck4");
			this.FSSIConfigCheck4.KeepFocusWhenInvalid = false;
			this.FSSIConfigCheck4.Name = "FSSIConfigCheck4";
			this.FSSIConfigCheck4.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSIConfigCheck4.Tag = "";
			this.FSSIConfigCheck4.UseVisualStyleBackColor = true;
			// 
			// FSSIConfigDU3
			// 
			this.FSSIConfigDU3.Controls.Add(this.FSSIConfigCheck3);
			resources.ApplyResources(this.FSSIConfigDU3, "FSSIConfigDU3");
			this.FSSIConfigDU3.Name = "FSSIConfigDU3";
			// 
			// FSSIConfigCheck3
			// 
			this.FSSIConfigCheck3.BitNumber = 3;
			resources.ApplyResources(this.FSSIConfigCheck3, "FSSIConfigCheck3");
			this.FSSIConfigCheck3.KeepFocusWhenInvalid = false;
			this.FSSIConfigCheck3.Name = "FSSIConfigCheck3";
			this.FSSIConfigCheck3.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSIConfigCheck3.Tag = "";
			this.FSSIConfigCheck3.UseVisualStyleBackColor = true;
			// 
			// FSSIConfigDU2
			// 
			this.FSSIConfigDU2.Controls.Add(this.FSSIConfigCheck2);
			resources.ApplyResources(this.FSSIConfigDU2, "FSSIConfigDU2");
			this.FSSIConfigDU2.Name = "FSSIConfigDU2";
			// 
			// FSSIConfigCheck2
			// 
			this.FSSIConfigCheck2.BitNumber = 2;
			resources.ApplyResources(this.FSSIConfigCheck2, "FSSIConfigCheck2");
			this.FSSIConfigCheck2.KeepFocusWhenInvalid = false;
			this.FSSIConfigCheck2.Name = "FSSIConfigCheck2";
			this.FSSIConfigCheck2.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSIConfigCheck2.Tag = "";
			this.FSSIConfigCheck2.UseVisualStyleBackColor = true;
			// 
			// FSSIConfigDU0
			// 
			this.FSSIConfigDU0.Controls.Add(this.FSSIConfigCheck0);
			resources.ApplyResources(this.FSSIConfigDU0, "FSSIConfigDU0");
			this.FSSIConfigDU0.Name = "FSSIConfigDU0";
			// 
			// FSSIConfigCheck0
			// 
			resources.ApplyResources(this.FSSIConfigCheck0, "FSSIConfigCheck0");
			this.FSSIConfigCheck0.KeepFocusWhenInvalid = false;
			this.FSSIConfigCheck0.Name = "FSSIConfigCheck0";
			this.FSSIConfigCheck0.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSIConfigCheck0.Tag = "";
			this.FSSIConfigCheck0.UseVisualStyleBackColor = true;
			// 
			// FLinearUpdRateDU
			// 
			this.FLinearUpdRateDU.Controls.Add(this.FLinearUpdRateCB);
			resources.ApplyResources(this.FLinearUpdRateDU, "FLinearUpdRateDU");
			this.FLinearUpdRateDU.Name = "FLinearUpdRateDU";
			// 
			// FLinearUpdRateCB
			// 
			this.FLinearUpdRateCB.AllowReserved = false;
			this.FLinearUpdRateCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FLinearUpdRateCB.FormattingEnabled = true;
			this.FLinearUpdRateCB.HideReserved = true;
			this.FLinearUpdRateCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FLinearUpdRateCB, "FLinearUpdRateCB");
			this.FLinearUpdRateCB.Name = "FLinearUpdRateCB";
			this.FLinearUpdRateCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FLinearUpdRateCB.PortNumber = ((byte)(0));
			this.FLinearUpdRateCB.SelectedEnum = -1;
			// 
			// FSSITurnsDU
			// 
			this.FSSITurnsDU.Controls.Add(this.FSSITurnsTB);
			resources.ApplyResources(this.FSSITurnsDU, "FSSITurnsDU");
			this.FSSITurnsDU.Name = "FSSITurnsDU";
			// 
			// FSSITurnsTB
			// 
			this.FSSITurnsTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FSSITurnsTB, "FSSITurnsTB");
			this.FSSITurnsTB.Name = "FSSITurnsTB";
			this.FSSITurnsTB.OverrideParameterBounds = false;
			this.FSSITurnsTB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSITurnsTB.PortNumber = ((byte)(0));
			this.FSSITurnsTB.UserEngMaxValue = "0";
			this.FSSITurnsTB.UserEngMinValue = "0";
			this.FSSITurnsTB.UserInternalMaxValue = 0;
			this.FSSITurnsTB.UserInternalMinValue = 0;
			// 
			// FLinearCPRDU
			// 
			this.FLinearCPRDU.Controls.Add(this.FLinearCPRTB);
			resources.ApplyResources(this.FLinearCPRDU, "FLinearCPRDU");
			this.FLinearCPRDU.Name = "FLinearCPRDU";
			// 
			// FLinearCPRTB
			// 
			this.FLinearCPRTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FLinearCPRTB, "FLinearCPRTB");
			this.FLinearCPRTB.Name = "FLinearCPRTB";
			this.FLinearCPRTB.OverrideParameterBounds = false;
			this.FLinearCPRTB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FLinearCPRTB.PortNumber = ((byte)(0));
			this.FLinearCPRTB.UserEngMaxValue = "0";
			this.FLinearCPRTB.UserEngMinValue = "0";
			this.FLinearCPRTB.UserInternalMaxValue = 0;
			this.FLinearCPRTB.UserInternalMinValue = 0;
			// 
			// FSSIResolutionDU
			// 
			this.FSSIResolutionDU.Controls.Add(this.FSSIResolutionTB);
			resources.ApplyResources(this.FSSIResolutionDU, "FSSIResolutionDU");
			this.FSSIResolutionDU.Name = "FSSIResolutionDU";
			// 
			// FSSIResolutionTB
			// 
			this.FSSIResolutionTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.FSSIResolutionTB, "FSSIResolutionTB");
			this.FSSIResolutionTB.Name = "FSSIResolutionTB";
			this.FSSIResolutionTB.OverrideParameterBounds = false;
			this.FSSIResolutionTB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.FSSIResolutionTB.PortNumber = ((byte)(0));
			this.FSSIResolutionTB.UserEngMaxValue = "0";
			this.FSSIResolutionTB.UserEngMinValue = "0";
			this.FSSIResolutionTB.UserInternalMaxValue = 0;
			this.FSSIResolutionTB.UserInternalMinValue = 0;
			// 
			// GroupBox2
			// 
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			// 
			// AdvancedConfigCheck
			// 
			resources.ApplyResources(this.AdvancedConfigCheck, "AdvancedConfigCheck");
			this.AdvancedConfigCheck.Name = "AdvancedConfigCheck";
			this.AdvancedConfigCheck.CheckedChanged += new System.EventHandler(this.EncOutYesCheck_CheckedChanged);
			// 
			// EncOutSelDU
			// 
			this.EncOutSelDU.Controls.Add(this.EncOutSelCB);
			resources.ApplyResources(this.EncOutSelDU, "EncOutSelDU");
			this.EncOutSelDU.Name = "EncOutSelDU";
			// 
			// EncOutSelCB
			// 
			this.EncOutSelCB.AllowReserved = false;
			this.EncOutSelCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncOutSelCB.FormattingEnabled = true;
			this.EncOutSelCB.HideReserved = true;
			this.EncOutSelCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncOutSelCB, "EncOutSelCB");
			this.EncOutSelCB.Name = "EncOutSelCB";
			this.EncOutSelCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.EncOutSelCB.PortNumber = ((byte)(0));
			this.EncOutSelCB.SelectedEnum = -1;
			// 
			// EncOutModeDU
			// 
			this.EncOutModeDU.Controls.Add(this.EncOutModeCB);
			resources.ApplyResources(this.EncOutModeDU, "EncOutModeDU");
			this.EncOutModeDU.Name = "EncOutModeDU";
			// 
			// EncOutModeCB
			// 
			this.EncOutModeCB.AllowReserved = false;
			this.EncOutModeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncOutModeCB.FormattingEnabled = true;
			this.EncOutModeCB.HideReserved = true;
			this.EncOutModeCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncOutModeCB, "EncOutModeCB");
			this.EncOutModeCB.Name = "EncOutModeCB";
			this.EncOutModeCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.EncOutModeCB.PortNumber = ((byte)(0));
			this.EncOutModeCB.SelectedEnum = -1;
			// 
			// EncOutFDPPRDU
			// 
			this.EncOutFDPPRDU.Controls.Add(this.EncOutFDPPRCB);
			resources.ApplyResources(this.EncOutFDPPRDU, "EncOutFDPPRDU");
			this.EncOutFDPPRDU.Name = "EncOutFDPPRDU";
			// 
			// EncOutFDPPRCB
			// 
			this.EncOutFDPPRCB.AllowReserved = false;
			this.EncOutFDPPRCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncOutFDPPRCB.FormattingEnabled = true;
			this.EncOutFDPPRCB.HideReserved = true;
			this.EncOutFDPPRCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncOutFDPPRCB, "EncOutFDPPRCB");
			this.EncOutFDPPRCB.Name = "EncOutFDPPRCB";
			this.EncOutFDPPRCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.EncOutFDPPRCB.PortNumber = ((byte)(0));
			this.EncOutFDPPRCB.SelectedEnum = -1;
			// 
			// EncOutZPPRDU
			// 
			this.EncOutZPPRDU.Controls.Add(this.EncOutZPPRCB);
			resources.ApplyResources(this.EncOutZPPRDU, "EncOutZPPRDU");
			this.EncOutZPPRDU.Name = "EncOutZPPRDU";
			// 
			// EncOutZPPRCB
			// 
			this.EncOutZPPRCB.AllowReserved = false;
			this.EncOutZPPRCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncOutZPPRCB.FormattingEnabled = true;
			this.EncOutZPPRCB.HideReserved = true;
			this.EncOutZPPRCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncOutZPPRCB, "EncOutZPPRCB");
			this.EncOutZPPRCB.Name = "EncOutZPPRCB";
			this.EncOutZPPRCB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.EncOutZPPRCB.PortNumber = ((byte)(0));
			this.EncOutZPPRCB.SelectedEnum = -1;
			// 
			// EncOutZOffsetDU
			// 
			this.EncOutZOffsetDU.Controls.Add(this.EncOutZOffsetTB);
			resources.ApplyResources(this.EncOutZOffsetDU, "EncOutZOffsetDU");
			this.EncOutZOffsetDU.Name = "EncOutZOffsetDU";
			// 
			// EncOutZOffsetTB
			// 
			this.EncOutZOffsetTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EncOutZOffsetTB, "EncOutZOffsetTB");
			this.EncOutZOffsetTB.Name = "EncOutZOffsetTB";
			this.EncOutZOffsetTB.OverrideParameterBounds = false;
			this.EncOutZOffsetTB.ParameterID = new ZenmeTro.ParameterID(((byte)(0)), 0, ZenmeTro.ParameterType.RealParameter);
			this.EncOutZOffsetTB.PortNumber = ((byte)(0));
			this.EncOutZOffsetTB.UserEngMaxValue = "0";
			this.EncOutZOffsetTB.UserEngMinValue = "0";
			this.EncOutZOffsetTB.UserInternalMaxValue = 0;
			this.EncOutZOffsetTB.UserInternalMinValue = 0;
			// 
			// PF755_UniversalFeedback
			// 
			this.Controls.Add(this.EncOutZOffsetDU);
			this.Controls.Add(this.EncOutZPPRDU);
			this.Controls.Add(this.EncOutFDPPRDU);
			this.Controls.Add(this.EncOutModeDU);
			this.Controls.Add(this.EncOutSelDU);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.AdvancedConfigCheck);
			this.Controls.Add(this.FSSIResolutionDU);
			this.Controls.Add(this.FLinearCPRDU);
			this.Controls.Add(this.FSSITurnsDU);
			this.Controls.Add(this.FLinearUpdRateDU);
			this.Controls.Add(this.FSSIConfigDU4);
			this.Controls.Add(this.FSSIConfigDU3);
			this.Controls.Add(this.FSSIConfigDU2);
			this.Controls.Add(this.FSSIConfigDU0);
			this.Controls.Add(this.FIncConfigDU4);
			this.Controls.Add(this.FIncConfigDU2);
			this.Controls.Add(this.FIncConfigDU1);
			this.Controls.Add(this.FIncConfigDU0);
			this.Controls.Add(this.FIncSCPPRDU);
			this.Controls.Add(this.FLossConfigDU);
			this.Controls.Add(this.FConfigDU3);
			this.Controls.Add(this.FConfigDU2);
			this.Controls.Add(this.FConfigDU1);
			this.Controls.Add(this.FConfigDU0);
			this.Controls.Add(this.FSelectDU);
			this.Controls.Add(this.titleLabel);
			this.Name = "PF755_UniversalFeedback";
			resources.ApplyResources(this, "$this");
			this.FSelectDU.ResumeLayout(false);
			this.FConfigDU0.ResumeLayout(false);
			this.FConfigDU0.PerformLayout();
			this.FConfigDU1.ResumeLayout(false);
			this.FConfigDU1.PerformLayout();
			this.FConfigDU2.ResumeLayout(false);
			this.FConfigDU2.PerformLayout();
			this.FConfigDU3.ResumeLayout(false);
			this.FConfigDU3.PerformLayout();
			this.FLossConfigDU.ResumeLayout(false);
			this.FIncSCPPRDU.ResumeLayout(false);
			this.FIncSCPPRDU.PerformLayout();
			this.FIncConfigDU4.ResumeLayout(false);
			this.FIncConfigDU4.PerformLayout();
			this.FIncConfigDU2.ResumeLayout(false);
			this.FIncConfigDU2.PerformLayout();
			this.FIncConfigDU1.ResumeLayout(false);
			this.FIncConfigDU1.PerformLayout();
			this.FIncConfigDU0.ResumeLayout(false);
			this.FIncConfigDU0.PerformLayout();
			this.FSSIConfigDU4.ResumeLayout(false);
			this.FSSIConfigDU4.PerformLayout();
			this.FSSIConfigDU3.ResumeLayout(false);
			this.FSSIConfigDU3.PerformLayout();
			this.FSSIConfigDU2.ResumeLayout(false);
			this.FSSIConfigDU2.PerformLayout();
			this.FSSIConfigDU0.ResumeLayout(false);
			this.FSSIConfigDU0.PerformLayout();
			this.FLinearUpdRateDU.ResumeLayout(false);
			this.FSSITurnsDU.ResumeLayout(false);
			this.FSSITurnsDU.PerformLayout();
			this.FLinearCPRDU.ResumeLayout(false);
			this.FLinearCPRDU.PerformLayout();
			this.FSSIResolutionDU.ResumeLayout(false);
			this.FSSIResolutionDU.PerformLayout();
			this.EncOutSelDU.ResumeLayout(false);
			this.EncOutModeDU.ResumeLayout(false);
			this.EncOutFDPPRDU.ResumeLayout(false);
			this.EncOutZPPRDU.ResumeLayout(false);
			this.EncOutZOffsetDU.ResumeLayout(false);
			this.EncOutZOffsetDU.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
