namespace PF40PStartupWizard
{
    partial class PF40P_OptoOut_Page
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_OptoOut_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.optoout1levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.optoout1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout1levelLabel = new System.Windows.Forms.Label();
            this.optoout1Label = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.optooutlevel1Label = new System.Windows.Forms.Label();
            this.opto1Panel = new System.Windows.Forms.Panel();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.optoout2levelLabel = new System.Windows.Forms.Label();
            this.optoout2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout2levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.optooutlevel2Label = new System.Windows.Forms.Label();
            this.optoout2Label = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.optooutLogicComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optooutLogicLabel = new System.Windows.Forms.Label();
            this.opto1Panel.SuspendLayout();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // optoout1levelTextBox
            // 
            this.optoout1levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout1levelTextBox, "optoout1levelTextBox");
            this.optoout1levelTextBox.Name = "optoout1levelTextBox";
            this.optoout1levelTextBox.OverrideParameterBounds = false;
            this.optoout1levelTextBox.ParameterNumber = 59;
            this.optoout1levelTextBox.PortNumber = 0;
            this.optoout1levelTextBox.UserEngMaxValue = "0";
            this.optoout1levelTextBox.UserEngMinValue = "0";
            this.optoout1levelTextBox.UserInternalMaxValue = 0;
            this.optoout1levelTextBox.UserInternalMinValue = 0;
            // 
            // optoout1ComboBox
            // 
            this.optoout1ComboBox.AllowReserved = false;
            this.optoout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optoout1ComboBox.HideReserved = true;
            this.optoout1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout1ComboBox, "optoout1ComboBox");
            this.optoout1ComboBox.Name = "optoout1ComboBox";
            this.optoout1ComboBox.ParameterNumber = 58;
            this.optoout1ComboBox.PortNumber = 0;
            this.optoout1ComboBox.SelectedEnum = -1;
            this.optoout1ComboBox.SelectedIndexChanged += new System.EventHandler(this.digout1ComboBox_SelectedIndexChanged);
            // 
            // optoout1levelLabel
            // 
            resources.ApplyResources(this.optoout1levelLabel, "optoout1levelLabel");
            this.optoout1levelLabel.Name = "optoout1levelLabel";
            // 
            // optoout1Label
            // 
            resources.ApplyResources(this.optoout1Label, "optoout1Label");
            this.optoout1Label.Name = "optoout1Label";
            // 
            // GroupBox2
            // 
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // optooutlevel1Label
            // 
            resources.ApplyResources(this.optooutlevel1Label, "optooutlevel1Label");
            this.optooutlevel1Label.Name = "optooutlevel1Label";
            // 
            // opto1Panel
            // 
            resources.ApplyResources(this.opto1Panel, "opto1Panel");
            this.opto1Panel.Controls.Add(this.optoout1levelLabel);
            this.opto1Panel.Controls.Add(this.optoout1ComboBox);
            this.opto1Panel.Controls.Add(this.optoout1levelTextBox);
            this.opto1Panel.Controls.Add(this.optooutlevel1Label);
            this.opto1Panel.Controls.Add(this.optoout1Label);
            this.opto1Panel.Controls.Add(this.GroupBox2);
            this.opto1Panel.Name = "opto1Panel";
            // 
            // Panel1
            // 
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.Controls.Add(this.optoout2levelLabel);
            this.Panel1.Controls.Add(this.optoout2ComboBox);
            this.Panel1.Controls.Add(this.optoout2levelTextBox);
            this.Panel1.Controls.Add(this.optooutlevel2Label);
            this.Panel1.Controls.Add(this.optoout2Label);
            this.Panel1.Controls.Add(this.GroupBox1);
            this.Panel1.Name = "Panel1";
            // 
            // optoout2levelLabel
            // 
            resources.ApplyResources(this.optoout2levelLabel, "optoout2levelLabel");
            this.optoout2levelLabel.Name = "optoout2levelLabel";
            // 
            // optoout2ComboBox
            // 
            this.optoout2ComboBox.AllowReserved = false;
            this.optoout2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optoout2ComboBox.HideReserved = true;
            this.optoout2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout2ComboBox, "optoout2ComboBox");
            this.optoout2ComboBox.Name = "optoout2ComboBox";
            this.optoout2ComboBox.ParameterNumber = 61;
            this.optoout2ComboBox.PortNumber = 0;
            this.optoout2ComboBox.SelectedEnum = -1;
            this.optoout2ComboBox.SelectedIndexChanged += new System.EventHandler(this.optoout2ComboBox_SelectedIndexChanged);
            // 
            // optoout2levelTextBox
            // 
            this.optoout2levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout2levelTextBox, "optoout2levelTextBox");
            this.optoout2levelTextBox.Name = "optoout2levelTextBox";
            this.optoout2levelTextBox.OverrideParameterBounds = false;
            this.optoout2levelTextBox.ParameterNumber = 62;
            this.optoout2levelTextBox.PortNumber = 0;
            this.optoout2levelTextBox.UserEngMaxValue = "0";
            this.optoout2levelTextBox.UserEngMinValue = "0";
            this.optoout2levelTextBox.UserInternalMaxValue = 0;
            this.optoout2levelTextBox.UserInternalMinValue = 0;
            // 
            // optooutlevel2Label
            // 
            resources.ApplyResources(this.optooutlevel2Label, "optooutlevel2Label");
            this.optooutlevel2Label.Name = "optooutlevel2Label";
            // 
            // optoout2Label
            // 
            resources.ApplyResources(this.optoout2Label, "optoout2Label");
            this.optoout2Label.Name = "optoout2Label";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // optooutLogicComboBox
            // 
            this.optooutLogicComboBox.AllowReserved = false;
            this.optooutLogicComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optooutLogicComboBox.HideReserved = true;
            this.optooutLogicComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optooutLogicComboBox, "optooutLogicComboBox");
            this.optooutLogicComboBox.Name = "optooutLogicComboBox";
            this.optooutLogicComboBox.ParameterNumber = 64;
            this.optooutLogicComboBox.PortNumber = 0;
            this.optooutLogicComboBox.SelectedEnum = -1;
            // 
            // optooutLogicLabel
            // 
            resources.ApplyResources(this.optooutLogicLabel, "optooutLogicLabel");
            this.optooutLogicLabel.Name = "optooutLogicLabel";
            // 
            // PF40P_OptoOut_Page
            // 
            this.Controls.Add(this.optooutLogicLabel);
            this.Controls.Add(this.optooutLogicComboBox);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.opto1Panel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF40P_OptoOut_Page";
            resources.ApplyResources(this, "$this");
            this.opto1Panel.ResumeLayout(false);
            this.opto1Panel.PerformLayout();
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label titleLabel;
        private RADrvWizardControls.ParameterTextBox optoout1levelTextBox;
        private RADrvWizardControls.ParameterComboBox optoout1ComboBox;
        private System.Windows.Forms.Label optoout1levelLabel;
        private System.Windows.Forms.GroupBox GroupBox2;
        private System.Windows.Forms.Label optooutlevel1Label;
        private System.Windows.Forms.Label optoout1Label;
        private System.Windows.Forms.Panel Panel1;
        private System.Windows.Forms.Label optoout2levelLabel;
        private RADrvWizardControls.ParameterComboBox optoout2ComboBox;
        private RADrvWizardControls.ParameterTextBox optoout2levelTextBox;
        private System.Windows.Forms.Label optooutlevel2Label;
        private System.Windows.Forms.Label optoout2Label;
        private System.Windows.Forms.GroupBox GroupBox1;
        private RADrvWizardControls.ParameterComboBox optooutLogicComboBox;
        private System.Windows.Forms.Label optooutLogicLabel;
        private System.Windows.Forms.Panel opto1Panel;
    }
}
