/*
 * A wizard page with two port 0 parameter text boxes, one for an under threshold and one for an
 * over threshold, each with a caption label and a units label. The designer code binds each box to
 * a fixed parameter number. When the page loads outside the designer, each caption label gets a
 * tooltip naming its parameter.
 */
namespace PFDCStartupWizard
{
    namespace PFDC_Alarms_Page
    {
        using RADrvWizardControls;
        using System;
        using System.ComponentModel;
        using System.Diagnostics;
        using System.Windows.Forms;

        public class PFDC_Alarms_Page : PFDC_WizardPage
        {
            private IContainer components;
            internal Label Label1;
            private ParameterTextBox UnderThreshTextBox;
            protected Label UnderThreshUnitsLabel;
            protected Label UnderThreshLabel;
            protected Label OverThreshLabel;
            protected Label OverThreshUnitsLabel;
            private ParameterTextBox OverThreshTextBox;

            public PFDC_Alarms_Page()
            {
                this.InitializeComponent();
            }

            [DebuggerStepThrough]
            protected override void Dispose(bool disposing)
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(PFDC_Alarms_Page));
                this.Label1 = new Label();
                this.UnderThreshTextBox = new ParameterTextBox();
                this.UnderThreshUnitsLabel = new Label();
                this.UnderThreshLabel = new Label();
                this.OverThreshLabel = new Label();
                this.OverThreshUnitsLabel = new Label();
                this.OverThreshTextBox = new ParameterTextBox();
                base.SuspendLayout();
                resources.ApplyResources(this.Label1, "Label1");
                this.Label1.Name = "Label1";
                this.UnderThreshTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.UnderThreshTextBox, "UnderThreshTextBox");
                this.UnderThreshTextBox.Name = "UnderThreshTextBox";
                this.UnderThreshTextBox.OverrideParameterBounds = false;
                this.UnderThreshTextBox.ParameterNumber = 0x1e1;
                this.UnderThreshTextBox.PortNumber = 0;
                this.UnderThreshTextBox.UserEngMaxValue = "0";
                this.UnderThreshTextBox.UserEngMinValue = "0";
                this.UnderThreshTextBox.UserInternalMaxValue = 0;
                this.UnderThreshTextBox.UserInternalMinValue = 0;
                resources.ApplyResources(this.UnderThreshUnitsLabel, "UnderThreshUnitsLabel");
                this.UnderThreshUnitsLabel.Name = "UnderThreshUnitsLabel";
                resources.ApplyResources(this.UnderThreshLabel, "UnderThreshLabel");
                this.UnderThreshLabel.Name = "UnderThreshLabel";
                resources.ApplyResources(this.OverThreshLabel, "OverThreshLabel");
                this.OverThreshLabel.Name = "OverThreshLabel";
                resources.ApplyResources(this.OverThreshUnitsLabel, "OverThreshUnitsLabel");
                this.OverThreshUnitsLabel.Name = "OverThreshUnitsLabel";
                this.OverThreshTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.OverThreshTextBox, "OverThreshTextBox");
                this.OverThreshTextBox.Name = "OverThreshTextBox";
                this.OverThreshTextBox.OverrideParameterBounds = false;
                this.OverThreshTextBox.ParameterNumber = 0x248;
                this.OverThreshTextBox.PortNumber = 0;
                this.OverThreshTextBox.UserEngMaxValue = "0";
                this.OverThreshTextBox.UserEngMinValue = "0";
                this.OverThreshTextBox.UserInternalMaxValue = 0;
                this.OverThreshTextBox.UserInternalMinValue = 0;
                resources.ApplyResources(this, "$this");
                base.AutoScaleMode = AutoScaleMode.Font;
                base.Controls.Add(this.OverThreshTextBox);
                base.Controls.Add(this.OverThreshUnitsLabel);
                base.Controls.Add(this.UnderThreshTextBox);
                base.Controls.Add(this.OverThreshLabel);
                base.Controls.Add(this.UnderThreshUnitsLabel);
                base.Controls.Add(this.UnderThreshLabel);
                base.Controls.Add(this.Label1);
                base.Name = "PFDC_Alarms_Page";
                base.ResumeLayout(false);
                base.PerformLayout();
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // The designer has no live wizard to supply parameter names, so the tooltips are
                // set only at run time.
                if (!base.DesignMode)
                {
                    // The number shown is read back from each text box, so the tooltip follows any
                    // change to ParameterNumber. The name comes from the wizard's cached port 0
                    // parameter.
                    int parameterNumber = this.UnderThreshTextBox.ParameterNumber;
                    base.Wizard.WizardToolTip.SetToolTip(this.UnderThreshLabel, "[P" + parameterNumber.ToString() + " - " + base.Wizard.GetCachedParameter(0, parameterNumber).pi.strName + "]");
                    parameterNumber = this.OverThreshTextBox.ParameterNumber;
                    base.Wizard.WizardToolTip.SetToolTip(this.OverThreshLabel, "[P" + parameterNumber.ToString() + " - " + base.Wizard.GetCachedParameter(0, parameterNumber).pi.strName + "]");
                }
            }
        }
    }
}
