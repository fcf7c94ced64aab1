using RADrvWizardControls;
using System.Windows.Forms;
namespace PF700VCProfileWizard.PF700VC_TuneSummaryPage
{
    partial class PF700VC_TuneSummary_Page
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_TuneSummary_Page));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SaveSummaryButton = new System.Windows.Forms.ToolStripButton();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.SpeedDesiredBWTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SpeedDesiredBWLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.KiSpeedLoopLabel = new System.Windows.Forms.Label();
            this.KiSpeedLoopTextBox = new RADrvWizardControls.ParameterTextBox();
            this.KpSpeedLoopLabel = new System.Windows.Forms.Label();
            this.KpSpeedLoopTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EncPosTolLabel = new System.Windows.Forms.Label();
            this.EncPosTolTextBox = new RADrvWizardControls.ParameterTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.PosRegGainLabel = new System.Windows.Forms.Label();
            this.PosRegGainTextBox = new RADrvWizardControls.ParameterTextBox();
            this.PosRegFilterLabel = new System.Windows.Forms.Label();
            this.PosRegFilterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.PosRegGainErrorPanel = new System.Windows.Forms.Panel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dgvParamTextBoxColumn1 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn2 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn3 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn4 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn5 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn6 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn7 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.dgvParamTextBoxColumn8 = new PF700VCProfileWizard.DGVParamTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveSummaryButton});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // SaveSummaryButton
            // 
            this.SaveSummaryButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.SaveSummaryButton, "SaveSummaryButton");
            this.SaveSummaryButton.Name = "SaveSummaryButton";
            this.SaveSummaryButton.Click += new System.EventHandler(this.SaveSummaryButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SpeedDesiredBWTextBox
            // 
            this.SpeedDesiredBWTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedDesiredBWTextBox, "SpeedDesiredBWTextBox");
            this.SpeedDesiredBWTextBox.Name = "SpeedDesiredBWTextBox";
            this.SpeedDesiredBWTextBox.OverrideParameterBounds = false;
            this.SpeedDesiredBWTextBox.ParameterID = new ZenmeTro.ParameterID(0, 449, ZenmeTro.ParameterType.RealParameter);
            this.SpeedDesiredBWTextBox.ParameterNumber = 449;
            this.SpeedDesiredBWTextBox.PortNumber = 0;
            this.SpeedDesiredBWTextBox.ReadOnly = true;
            this.SpeedDesiredBWTextBox.UserEngMaxValue = "0";
            this.SpeedDesiredBWTextBox.UserEngMinValue = "0";
            this.SpeedDesiredBWTextBox.UserInternalMaxValue = 0;
            this.SpeedDesiredBWTextBox.UserInternalMinValue = 0;
            // 
            // SpeedDesiredBWLabel
            // 
            resources.ApplyResources(this.SpeedDesiredBWLabel, "SpeedDesiredBWLabel");
            this.SpeedDesiredBWLabel.Name = "SpeedDesiredBWLabel";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // KiSpeedLoopLabel
            // 
            resources.ApplyResources(this.KiSpeedLoopLabel, "KiSpeedLoopLabel");
            this.KiSpeedLoopLabel.Name = "KiSpeedLoopLabel";
            // 
            // KiSpeedLoopTextBox
            // 
            this.KiSpeedLoopTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.KiSpeedLoopTextBox, "KiSpeedLoopTextBox");
            this.KiSpeedLoopTextBox.Name = "KiSpeedLoopTextBox";
            this.KiSpeedLoopTextBox.OverrideParameterBounds = false;
            this.KiSpeedLoopTextBox.ParameterID = new ZenmeTro.ParameterID(0, 445, ZenmeTro.ParameterType.RealParameter);
            this.KiSpeedLoopTextBox.ParameterNumber = 445;
            this.KiSpeedLoopTextBox.PortNumber = 0;
            this.KiSpeedLoopTextBox.ReadOnly = true;
            this.KiSpeedLoopTextBox.UserEngMaxValue = "0";
            this.KiSpeedLoopTextBox.UserEngMinValue = "0";
            this.KiSpeedLoopTextBox.UserInternalMaxValue = 0;
            this.KiSpeedLoopTextBox.UserInternalMinValue = 0;
            // 
            // KpSpeedLoopLabel
            // 
            resources.ApplyResources(this.KpSpeedLoopLabel, "KpSpeedLoopLabel");
            this.KpSpeedLoopLabel.Name = "KpSpeedLoopLabel";
            // 
            // KpSpeedLoopTextBox
            // 
            this.KpSpeedLoopTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.KpSpeedLoopTextBox, "KpSpeedLoopTextBox");
            this.KpSpeedLoopTextBox.Name = "KpSpeedLoopTextBox";
            this.KpSpeedLoopTextBox.OverrideParameterBounds = false;
            this.KpSpeedLoopTextBox.ParameterID = new ZenmeTro.ParameterID(0, 446, ZenmeTro.ParameterType.RealParameter);
            this.KpSpeedLoopTextBox.ParameterNumber = 446;
            this.KpSpeedLoopTextBox.PortNumber = 0;
            this.KpSpeedLoopTextBox.ReadOnly = true;
            this.KpSpeedLoopTextBox.UserEngMaxValue = "0";
            this.KpSpeedLoopTextBox.UserEngMinValue = "0";
            this.KpSpeedLoopTextBox.UserInternalMaxValue = 0;
            this.KpSpeedLoopTextBox.UserInternalMinValue = 0;
            // 
            // EncPosTolLabel
            // 
            resources.ApplyResources(this.EncPosTolLabel, "EncPosTolLabel");
            this.EncPosTolLabel.Name = "EncPosTolLabel";
            // 
            // EncPosTolTextBox
            // 
            this.EncPosTolTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EncPosTolTextBox, "EncPosTolTextBox");
            this.EncPosTolTextBox.Name = "EncPosTolTextBox";
            this.EncPosTolTextBox.OverrideParameterBounds = false;
            this.EncPosTolTextBox.ParameterID = new ZenmeTro.ParameterID(0, 707, ZenmeTro.ParameterType.RealParameter);
            this.EncPosTolTextBox.ParameterNumber = 707;
            this.EncPosTolTextBox.PortNumber = 0;
            this.EncPosTolTextBox.ReadOnly = true;
            this.EncPosTolTextBox.UserEngMaxValue = "0";
            this.EncPosTolTextBox.UserEngMinValue = "0";
            this.EncPosTolTextBox.UserInternalMaxValue = 0;
            this.EncPosTolTextBox.UserInternalMinValue = 0;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // PosRegGainLabel
            // 
            resources.ApplyResources(this.PosRegGainLabel, "PosRegGainLabel");
            this.PosRegGainLabel.Name = "PosRegGainLabel";
            // 
            // PosRegGainTextBox
            // 
            this.PosRegGainTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.PosRegGainTextBox, "PosRegGainTextBox");
            this.PosRegGainTextBox.Name = "PosRegGainTextBox";
            this.PosRegGainTextBox.OverrideParameterBounds = false;
            this.PosRegGainTextBox.ParameterID = new ZenmeTro.ParameterID(0, 719, ZenmeTro.ParameterType.RealParameter);
            this.PosRegGainTextBox.ParameterNumber = 719;
            this.PosRegGainTextBox.PortNumber = 0;
            this.PosRegGainTextBox.ReadOnly = true;
            this.PosRegGainTextBox.UserEngMaxValue = "0";
            this.PosRegGainTextBox.UserEngMinValue = "0";
            this.PosRegGainTextBox.UserInternalMaxValue = 0;
            this.PosRegGainTextBox.UserInternalMinValue = 0;
            // 
            // PosRegFilterLabel
            // 
            resources.ApplyResources(this.PosRegFilterLabel, "PosRegFilterLabel");
            this.PosRegFilterLabel.Name = "PosRegFilterLabel";
            // 
            // PosRegFilterTextBox
            // 
            this.PosRegFilterTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.PosRegFilterTextBox, "PosRegFilterTextBox");
            this.PosRegFilterTextBox.Name = "PosRegFilterTextBox";
            this.PosRegFilterTextBox.OverrideParameterBounds = false;
            this.PosRegFilterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 718, ZenmeTro.ParameterType.RealParameter);
            this.PosRegFilterTextBox.ParameterNumber = 718;
            this.PosRegFilterTextBox.PortNumber = 0;
            this.PosRegFilterTextBox.ReadOnly = true;
            this.PosRegFilterTextBox.UserEngMaxValue = "0";
            this.PosRegFilterTextBox.UserEngMinValue = "0";
            this.PosRegFilterTextBox.UserInternalMaxValue = 0;
            this.PosRegFilterTextBox.UserInternalMinValue = 0;
            // 
            // PosRegGainErrorPanel
            // 
            resources.ApplyResources(this.PosRegGainErrorPanel, "PosRegGainErrorPanel");
            this.PosRegGainErrorPanel.Name = "PosRegGainErrorPanel";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.FileName = "ProfileStepSummary.csv";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            // 
            // dgvParamTextBoxColumn1
            // 
            resources.ApplyResources(this.dgvParamTextBoxColumn1, "dgvParamTextBoxColumn1");
            this.dgvParamTextBoxColumn1.Name = "dgvParamTextBoxColumn1";
            // 
            // dgvParamTextBoxColumn2
            // 
            resources.ApplyResources(this.dgvParamTextBoxColumn2, "dgvParamTextBoxColumn2");
            this.dgvParamTextBoxColumn2.Name = "dgvParamTextBoxColumn2";
            // 
            // dgvParamTextBoxColumn3
            // 
            this.dgvParamTextBoxColumn3.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn3, "dgvParamTextBoxColumn3");
            this.dgvParamTextBoxColumn3.Name = "dgvParamTextBoxColumn3";
            this.dgvParamTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvParamTextBoxColumn4
            // 
            this.dgvParamTextBoxColumn4.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn4, "dgvParamTextBoxColumn4");
            this.dgvParamTextBoxColumn4.Name = "dgvParamTextBoxColumn4";
            // 
            // dgvParamTextBoxColumn5
            // 
            this.dgvParamTextBoxColumn5.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn5, "dgvParamTextBoxColumn5");
            this.dgvParamTextBoxColumn5.Name = "dgvParamTextBoxColumn5";
            // 
            // dgvParamTextBoxColumn6
            // 
            this.dgvParamTextBoxColumn6.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn6, "dgvParamTextBoxColumn6");
            this.dgvParamTextBoxColumn6.Name = "dgvParamTextBoxColumn6";
            // 
            // dgvParamTextBoxColumn7
            // 
            this.dgvParamTextBoxColumn7.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn7, "dgvParamTextBoxColumn7");
            this.dgvParamTextBoxColumn7.Name = "dgvParamTextBoxColumn7";
            // 
            // dgvParamTextBoxColumn8
            // 
            this.dgvParamTextBoxColumn8.FillWeight = 60F;
            resources.ApplyResources(this.dgvParamTextBoxColumn8, "dgvParamTextBoxColumn8");
            this.dgvParamTextBoxColumn8.Name = "dgvParamTextBoxColumn8";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // PF700VC_TuneSummary_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PosRegGainErrorPanel);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.KpSpeedLoopTextBox);
            this.Controls.Add(this.KpSpeedLoopLabel);
            this.Controls.Add(this.KiSpeedLoopTextBox);
            this.Controls.Add(this.KiSpeedLoopLabel);
            this.Controls.Add(this.PosRegFilterTextBox);
            this.Controls.Add(this.PosRegGainTextBox);
            this.Controls.Add(this.PosRegFilterLabel);
            this.Controls.Add(this.EncPosTolTextBox);
            this.Controls.Add(this.PosRegGainLabel);
            this.Controls.Add(this.SpeedDesiredBWTextBox);
            this.Controls.Add(this.EncPosTolLabel);
            this.Controls.Add(this.SpeedDesiredBWLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView1);
            this.Name = "PF700VC_TuneSummary_Page";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn1;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn2;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn3;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn4;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn5;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn6;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn7;
        private ParameterTextBox SpeedDesiredBWTextBox;
        protected System.Windows.Forms.Label SpeedDesiredBWLabel;
        private System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label KiSpeedLoopLabel;
        private ParameterTextBox KiSpeedLoopTextBox;
        protected System.Windows.Forms.Label KpSpeedLoopLabel;
        private ParameterTextBox KpSpeedLoopTextBox;
        protected System.Windows.Forms.Label EncPosTolLabel;
        private DGVParamTextBoxColumn dgvParamTextBoxColumn8;
        private ParameterTextBox EncPosTolTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        protected System.Windows.Forms.Label PosRegGainLabel;
        private ParameterTextBox PosRegGainTextBox;
        protected System.Windows.Forms.Label PosRegFilterLabel;
        private ParameterTextBox PosRegFilterTextBox;
        private Panel PosRegGainErrorPanel;
        private SaveFileDialog saveFileDialog1;
        private ToolStrip toolStrip1;
        private ToolStripButton SaveSummaryButton;
        private Panel panel1;
    }
}
