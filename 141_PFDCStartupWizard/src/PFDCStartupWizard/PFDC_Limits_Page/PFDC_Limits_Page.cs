/*
 * Builds a wizard page with labelled text boxes for the positive and negative current limits,
 * bound to parameters 8 and 9 on port 0, with text and layout taken from resources. On load at run
 * time, each limit label gets a tooltip naming its parameter.
 */
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_Limits_Page
{
    public class PFDC_Limits_Page : PFDC_WizardPage
    {
        private IContainer components;
        internal Label Label1;
        protected Label NegCurLimLabel;
        protected Label PosCurLimLabel;
        protected Label NegCurLimUnitsLabel;
        private ParameterTextBox NegCurLimTextBox;
        protected Label PosCurLimUnitsLabel;
        private ParameterTextBox PosCurLimTextBox;

        public PFDC_Limits_Page()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while resources are applied and the controls are added, then resumed
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PFDC_Limits_Page));
            this.Label1 = new Label();
            this.NegCurLimLabel = new Label();
            this.PosCurLimLabel = new Label();
            this.NegCurLimUnitsLabel = new Label();
            this.NegCurLimTextBox = new ParameterTextBox();
            this.PosCurLimUnitsLabel = new Label();
            this.PosCurLimTextBox = new ParameterTextBox();
            this.SuspendLayout();
            componentResourceManager.ApplyResources((object)this.Label1, "Label1");
            this.Label1.Name = "Label1";
            componentResourceManager.ApplyResources((object)this.NegCurLimLabel, "NegCurLimLabel");
            this.NegCurLimLabel.Name = "NegCurLimLabel";
            componentResourceManager.ApplyResources((object)this.PosCurLimLabel, "PosCurLimLabel");
            this.PosCurLimLabel.Name = "PosCurLimLabel";
            componentResourceManager.ApplyResources((object)this.NegCurLimUnitsLabel, "NegCurLimUnitsLabel");
            this.NegCurLimUnitsLabel.Name = "NegCurLimUnitsLabel";
            this.NegCurLimTextBox.KeepFocusWhenInvalid = false;
            componentResourceManager.ApplyResources((object)this.NegCurLimTextBox, "NegCurLimTextBox");
            this.NegCurLimTextBox.Name = "NegCurLimTextBox";
            this.NegCurLimTextBox.OverrideParameterBounds = false;
            this.NegCurLimTextBox.ParameterNumber = 9;
            this.NegCurLimTextBox.PortNumber = 0;
            this.NegCurLimTextBox.UserEngMaxValue = "0";
            this.NegCurLimTextBox.UserEngMinValue = "0";
            this.NegCurLimTextBox.UserInternalMaxValue = 0;
            this.NegCurLimTextBox.UserInternalMinValue = 0;
            componentResourceManager.ApplyResources((object)this.PosCurLimUnitsLabel, "PosCurLimUnitsLabel");
            this.PosCurLimUnitsLabel.Name = "PosCurLimUnitsLabel";
            this.PosCurLimTextBox.KeepFocusWhenInvalid = false;
            componentResourceManager.ApplyResources((object)this.PosCurLimTextBox, "PosCurLimTextBox");
            this.PosCurLimTextBox.Name = "PosCurLimTextBox";
            this.PosCurLimTextBox.OverrideParameterBounds = false;
            this.PosCurLimTextBox.ParameterNumber = 8;
            this.PosCurLimTextBox.PortNumber = 0;
            this.PosCurLimTextBox.UserEngMaxValue = "0";
            this.PosCurLimTextBox.UserEngMinValue = "0";
            this.PosCurLimTextBox.UserInternalMaxValue = 0;
            this.PosCurLimTextBox.UserInternalMinValue = 0;
            componentResourceManager.ApplyResources((object)this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control)this.PosCurLimTextBox);
            this.Controls.Add((Control)this.PosCurLimUnitsLabel);
            this.Controls.Add((Control)this.NegCurLimTextBox);
            this.Controls.Add((Control)this.NegCurLimUnitsLabel);
            this.Controls.Add((Control)this.PosCurLimLabel);
            this.Controls.Add((Control)this.NegCurLimLabel);
            this.Controls.Add((Control)this.Label1);
            this.Name = nameof(PFDC_Limits_Page);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, the method returns before it casts the Wizard or reads any cached
            // parameter.
            if (this.DesignMode)
                return;
            // The tooltip text is built from the text box's parameter number and its cached name,
            // for example "[P8 - " + name + "]" for the positive limit.
            int parameterNumber = this.PosCurLimTextBox.ParameterNumber;
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip((Control)this.PosCurLimLabel, "[P" + parameterNumber.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, parameterNumber).pi.strName + "]");
            int negLimitParameterNumber = this.NegCurLimTextBox.ParameterNumber;
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip((Control)this.NegCurLimLabel, "[P" + negLimitParameterNumber.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, negLimitParameterNumber).pi.strName + "]");
        }
    }
}
