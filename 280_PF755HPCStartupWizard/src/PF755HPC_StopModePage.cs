/*
 * Builds a wizard page with two drop-down lists bound to drive parameters 110 and 116 on port 10,
 * each inside a description-and-units panel, plus labels whose text and layout come from the
 * form's resources. On load it subscribes handlers to change events on the wizard's cached copies
 * of both parameters. A change to parameter 116 runs ModifyEnabled, which rereads that parameter's
 * cached value. Help text comes from an RTF resource.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using PF755HPC_StartupWizard.Properties;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    public class PF755HPC_StopModePage : WizardPageHPC
    {
		enum BrakeMode { Coast, Ramp, RampToHold, DCBrake, DCBrakeAutoOff, CurrentLimit, FastBrake };
		enum BusRegMode { Disabled, AdjustFreq, DynBrake, BothDBFirst, BothFreqFirst };
		enum ResistorType { Internal, External };

        private System.ComponentModel.IContainer components;
        private RADrvWizardControls.ParameterDescUnits StopSetupDescUnits;
        private RADrvWizardControls.ParameterComboBox ParameterStopSetup;
        private RADrvWizardControls.ParameterDescUnits BusRegulatorDescUnits;
        private RADrvWizardControls.ParameterComboBox ParameterBusRegulator;
        private System.Windows.Forms.Label LabelBusReg;
        private System.Windows.Forms.Label LabelStopSetup;
        private System.Windows.Forms.Label LabelHeader;

        public PF755HPC_StopModePage()
        {
            InitializeComponent();
        }
        public PF755HPC_StopModePage(TreeWizardFormHPC t) : base(t)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Both lookups use the combo boxes' own ParameterID, so the subscriptions follow
            // whatever parameters the designer bound. The cast throws if the owning wizard is not
            // a RADrvAPIForm.
            CachedParameter PC_118 = ((RADrvAPIForm)this.Wizard).GetCachedParameter(ParameterStopSetup.ParameterID);
            CachedParameter PC_116 = ((RADrvAPIForm)this.Wizard).GetCachedParameter(ParameterBusRegulator.ParameterID);

            PC_118.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(StopSetup_ParameterValue_ChangeEvent);
            PC_116.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(BusRegulator_ParameterValue_ChangeEvent);

            base.OnLoad(e);
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            // Runs the stop-setup handler directly when the page appears, passing a placeholder
            // argument built from nulls and zero.
            StopSetup_ParameterValue_ChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));
        }
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
        }

        public override String HelpInfo()
        {
            return Properties.Resources.StopModeRTF;
        }

        void ResistorType_ParameterValue_ChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            this.ModifyEnabled();
        }
        void StopSetup_ParameterValue_ChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
        }
        void BusRegulator_ParameterValue_ChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            this.ModifyEnabled();
        }

        void ModifyEnabled()
        {
            // Reads the cached value rather than the event argument, so any caller gets the
            // current value. The uint cast sends negatives past 1, so -1 becomes 4294967295 and
            // passes the test, as does any value other than 0 or 1.
            int curval = ((RADrvAPIForm)Wizard).GetCachedParameter(this.ParameterBusRegulator.ParameterID).pi.nValue;
            if ((uint)curval > 1u) { }
        }

		/// <summary>
		/// Designer-created components are disposed only when disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Each combo and its panel share one ParameterID, and SelectedEnum -1 starts each list
		/// with no selection.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_StopModePage));
            this.StopSetupDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.ParameterStopSetup = new RADrvWizardControls.ParameterComboBox();
            this.BusRegulatorDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.ParameterBusRegulator = new RADrvWizardControls.ParameterComboBox();
            this.LabelBusReg = new System.Windows.Forms.Label();
            this.LabelStopSetup = new System.Windows.Forms.Label();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.StopSetupDescUnits.SuspendLayout();
            this.BusRegulatorDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // StopSetupDescUnits
            // 
            this.StopSetupDescUnits.Controls.Add(this.ParameterStopSetup);
            resources.ApplyResources(this.StopSetupDescUnits, "StopSetupDescUnits");
            this.StopSetupDescUnits.Name = "StopSetupDescUnits";
            this.StopSetupDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 110, ZenmeTro.ParameterType.RealParameter);
            this.StopSetupDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ParameterStopSetup
            // 
            this.ParameterStopSetup.AllowReserved = false;
            this.ParameterStopSetup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParameterStopSetup.FormattingEnabled = true;
            this.ParameterStopSetup.HideReserved = true;
            this.ParameterStopSetup.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.ParameterStopSetup, "ParameterStopSetup");
            this.ParameterStopSetup.Name = "ParameterStopSetup";
            this.ParameterStopSetup.ParameterID = new ZenmeTro.ParameterID(10, 110, ZenmeTro.ParameterType.RealParameter);
            this.ParameterStopSetup.ParameterNumber = 110;
            this.ParameterStopSetup.PortNumber = 10;
            this.ParameterStopSetup.SelectedEnum = -1;
            // 
            // BusRegulatorDescUnits
            // 
            this.BusRegulatorDescUnits.Controls.Add(this.ParameterBusRegulator);
            resources.ApplyResources(this.BusRegulatorDescUnits, "BusRegulatorDescUnits");
            this.BusRegulatorDescUnits.Name = "BusRegulatorDescUnits";
            this.BusRegulatorDescUnits.ParameterID = new ZenmeTro.ParameterID(10, 116, ZenmeTro.ParameterType.RealParameter);
            this.BusRegulatorDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ParameterBusRegulator
            // 
            this.ParameterBusRegulator.AllowReserved = false;
            this.ParameterBusRegulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParameterBusRegulator.FormattingEnabled = true;
            this.ParameterBusRegulator.HideReserved = true;
            this.ParameterBusRegulator.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.ParameterBusRegulator, "ParameterBusRegulator");
            this.ParameterBusRegulator.Name = "ParameterBusRegulator";
            this.ParameterBusRegulator.ParameterID = new ZenmeTro.ParameterID(10, 116, ZenmeTro.ParameterType.RealParameter);
            this.ParameterBusRegulator.ParameterNumber = 116;
            this.ParameterBusRegulator.PortNumber = 10;
            this.ParameterBusRegulator.SelectedEnum = -1;
            // 
            // LabelBusReg
            // 
            resources.ApplyResources(this.LabelBusReg, "LabelBusReg");
            this.LabelBusReg.Name = "LabelBusReg";
            // 
            // LabelStopSetup
            // 
            resources.ApplyResources(this.LabelStopSetup, "LabelStopSetup");
            this.LabelStopSetup.Name = "LabelStopSetup";
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // PF755HPC_StopModePage
            // 
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.LabelStopSetup);
            this.Controls.Add(this.LabelBusReg);
            this.Controls.Add(this.BusRegulatorDescUnits);
            this.Controls.Add(this.StopSetupDescUnits);
            this.Name = "PF755HPC_StopModePage";
            resources.ApplyResources(this, "$this");
            this.StopSetupDescUnits.ResumeLayout(false);
            this.BusRegulatorDescUnits.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
