using System.Resources;
using ZenmeTro;

namespace PF755_PCAMWizard.PF755_AxisGeneralPage
{
    partial class PF755_AxisGeneral_Page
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_AxisGeneral_Page));
			this.TitleLabel = new System.Windows.Forms.Label();
			this.EnableYScaleSelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.EnableYScaleSelectHolder = new RADrvWizardControls.PopupParameterHolder();
			this.EnableYScaleSelectIC = new RADrvWizardControls.ParameterIndirectControl();
			this.YScaleDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.YScaleTextBox = new RADrvWizardControls.ParameterTextBox();
			this.EnableXAxisSelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.EnableXAxisSelectHolder = new RADrvWizardControls.PopupParameterHolder();
			this.EnableXAxisSelectIC = new RADrvWizardControls.ParameterIndirectControl();
			this.SetPointDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.SetPointTextBox = new RADrvWizardControls.ParameterTextBox();
			this.VelocityScaleSelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.VelocityScaleSelectHolder = new RADrvWizardControls.PopupParameterHolder();
			this.VelocityScaleSelectIC = new RADrvWizardControls.ParameterIndirectControl();
			this.CamVelocityDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.CamVelocityTextBox = new RADrvWizardControls.ParameterTextBox();
			this.SpanXAxisDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.SpanXAxisTextBox = new RADrvWizardControls.ParameterTextBox();
			this.SpanYAxisDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.SpanYAxisTextBox = new RADrvWizardControls.ParameterTextBox();
			this.XScaleDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.XScaleTextBox = new RADrvWizardControls.ParameterTextBox();
			this.OffsetPositionDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.OffsetPositionTextBox = new RADrvWizardControls.ParameterTextBox();
			this.OffsetCorrectionDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.OffsetCorrectionTextBox = new RADrvWizardControls.ParameterTextBox();
			this.PCAMPictureBox = new System.Windows.Forms.PictureBox();
			this.EnableYScaleSelectDescUnits.SuspendLayout();
			this.YScaleDescUnits.SuspendLayout();
			this.EnableXAxisSelectDescUnits.SuspendLayout();
			this.SetPointDescUnits.SuspendLayout();
			this.VelocityScaleSelectDescUnits.SuspendLayout();
			this.CamVelocityDescUnits.SuspendLayout();
			this.SpanXAxisDescUnits.SuspendLayout();
			this.SpanYAxisDescUnits.SuspendLayout();
			this.XScaleDescUnits.SuspendLayout();
			this.OffsetPositionDescUnits.SuspendLayout();
			this.OffsetCorrectionDescUnits.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PCAMPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			resources.ApplyResources(this.TitleLabel, "TitleLabel");
			this.TitleLabel.Name = "TitleLabel";
			// 
			// EnableYScaleSelectDescUnits
			// 
			this.EnableYScaleSelectDescUnits.Controls.Add(this.EnableYScaleSelectHolder);
			resources.ApplyResources(this.EnableYScaleSelectDescUnits, "EnableYScaleSelectDescUnits");
			this.EnableYScaleSelectDescUnits.Name = "EnableYScaleSelectDescUnits";
			this.EnableYScaleSelectDescUnits.ParameterID = new ParameterID(0, 1399, ParameterType.RealParameter);
			// 
			// EnableYScaleSelectHolder
			// 
			this.EnableYScaleSelectHolder.CollapsibleControl = this.EnableYScaleSelectIC;
			resources.ApplyResources(this.EnableYScaleSelectHolder, "EnableYScaleSelectHolder");
			this.EnableYScaleSelectHolder.Name = "EnableYScaleSelectHolder";
			// 
			// EnableYScaleSelectIC
			// 
			this.EnableYScaleSelectIC.HideReserved = true;
			this.EnableYScaleSelectIC.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EnableYScaleSelectIC, "EnableYScaleSelectIC");
			this.EnableYScaleSelectIC.Name = "EnableYScaleSelectIC";
			this.EnableYScaleSelectIC.ParameterID = new ParameterID(0, 1399, ParameterType.RealParameter);
			// 
			// YScaleDescUnits
			// 
			this.YScaleDescUnits.Controls.Add(this.YScaleTextBox);
			resources.ApplyResources(this.YScaleDescUnits, "YScaleDescUnits");
			this.YScaleDescUnits.Name = "YScaleDescUnits";
			// 
			// YScaleTextBox
			// 
			this.YScaleTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.YScaleTextBox, "YScaleTextBox");
			this.YScaleTextBox.Name = "YScaleTextBox";
			this.YScaleTextBox.OverrideParameterBounds = false;
			this.YScaleTextBox.ParameterID = new ParameterID(0, 1400, ParameterType.RealParameter);
			this.YScaleTextBox.ParameterNumber = 1400;
			this.YScaleTextBox.PortNumber = ((byte)(0));
			this.YScaleTextBox.UserEngMaxValue = "0";
			this.YScaleTextBox.UserEngMinValue = "0";
			this.YScaleTextBox.UserInternalMaxValue = 0;
			this.YScaleTextBox.UserInternalMinValue = 0;
			// 
			// EnableXAxisSelectDescUnits
			// 
			this.EnableXAxisSelectDescUnits.Controls.Add(this.EnableXAxisSelectHolder);
			resources.ApplyResources(this.EnableXAxisSelectDescUnits, "EnableXAxisSelectDescUnits");
			this.EnableXAxisSelectDescUnits.Name = "EnableXAxisSelectDescUnits";
			this.EnableXAxisSelectDescUnits.ParameterID = new ParameterID(0, 1392, ParameterType.RealParameter);
			// 
			// EnableXAxisSelectHolder
			// 
			this.EnableXAxisSelectHolder.CollapsibleControl = this.EnableXAxisSelectIC;
			resources.ApplyResources(this.EnableXAxisSelectHolder, "EnableXAxisSelectHolder");
			this.EnableXAxisSelectHolder.Name = "EnableXAxisSelectHolder";
			// 
			// EnableXAxisSelectIC
			// 
			this.EnableXAxisSelectIC.HideReserved = true;
			this.EnableXAxisSelectIC.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.EnableXAxisSelectIC, "EnableXAxisSelectIC");
			this.EnableXAxisSelectIC.Name = "EnableXAxisSelectIC";
			this.EnableXAxisSelectIC.ParameterID = new ParameterID(0, 1392, ParameterType.RealParameter);
			// 
			// SetPointDescUnits
			// 
			this.SetPointDescUnits.Controls.Add(this.SetPointTextBox);
			resources.ApplyResources(this.SetPointDescUnits, "SetPointDescUnits");
			this.SetPointDescUnits.Name = "SetPointDescUnits";
			// 
			// SetPointTextBox
			// 
			this.SetPointTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SetPointTextBox, "SetPointTextBox");
			this.SetPointTextBox.Name = "SetPointTextBox";
			this.SetPointTextBox.OverrideParameterBounds = false;
			this.SetPointTextBox.ParameterID = new ParameterID(0, 1393, ParameterType.RealParameter);
			this.SetPointTextBox.ParameterNumber = 1393;
			this.SetPointTextBox.PortNumber = ((byte)(0));
			this.SetPointTextBox.UserEngMaxValue = "0";
			this.SetPointTextBox.UserEngMinValue = "0";
			this.SetPointTextBox.UserInternalMaxValue = 0;
			this.SetPointTextBox.UserInternalMinValue = 0;
			// 
			// VelocityScaleSelectDescUnits
			// 
			this.VelocityScaleSelectDescUnits.Controls.Add(this.VelocityScaleSelectHolder);
			resources.ApplyResources(this.VelocityScaleSelectDescUnits, "VelocityScaleSelectDescUnits");
			this.VelocityScaleSelectDescUnits.Name = "VelocityScaleSelectDescUnits";
			this.VelocityScaleSelectDescUnits.ParameterID = new ParameterID(0, 1401, ParameterType.RealParameter);
			// 
			// VelocityScaleSelectHolder
			// 
			this.VelocityScaleSelectHolder.CollapsibleControl = this.VelocityScaleSelectIC;
			resources.ApplyResources(this.VelocityScaleSelectHolder, "VelocityScaleSelectHolder");
			this.VelocityScaleSelectHolder.Name = "VelocityScaleSelectHolder";
			// 
			// VelocityScaleSelectIC
			// 
			this.VelocityScaleSelectIC.HideReserved = true;
			this.VelocityScaleSelectIC.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.VelocityScaleSelectIC, "VelocityScaleSelectIC");
			this.VelocityScaleSelectIC.Name = "VelocityScaleSelectIC";
			this.VelocityScaleSelectIC.ParameterID = new ParameterID(0, 1401, ParameterType.RealParameter);
			// 
			// CamVelocityDescUnits
			// 
			this.CamVelocityDescUnits.Controls.Add(this.CamVelocityTextBox);
			resources.ApplyResources(this.CamVelocityDescUnits, "CamVelocityDescUnits");
			this.CamVelocityDescUnits.Name = "CamVelocityDescUnits";
			// 
			// CamVelocityTextBox
			// 
			this.CamVelocityTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.CamVelocityTextBox, "CamVelocityTextBox");
			this.CamVelocityTextBox.Name = "CamVelocityTextBox";
			this.CamVelocityTextBox.OverrideParameterBounds = false;
			this.CamVelocityTextBox.ParameterID = new ParameterID(0, 1402, ParameterType.RealParameter);
			this.CamVelocityTextBox.ParameterNumber = 1402;
			this.CamVelocityTextBox.PortNumber = ((byte)(0));
			this.CamVelocityTextBox.UserEngMaxValue = "0";
			this.CamVelocityTextBox.UserEngMinValue = "0";
			this.CamVelocityTextBox.UserInternalMaxValue = 0;
			this.CamVelocityTextBox.UserInternalMinValue = 0;
			// 
			// SpanXAxisDescUnits
			// 
			this.SpanXAxisDescUnits.Controls.Add(this.SpanXAxisTextBox);
			resources.ApplyResources(this.SpanXAxisDescUnits, "SpanXAxisDescUnits");
			this.SpanXAxisDescUnits.Name = "SpanXAxisDescUnits";
			// 
			// SpanXAxisTextBox
			// 
			this.SpanXAxisTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SpanXAxisTextBox, "SpanXAxisTextBox");
			this.SpanXAxisTextBox.Name = "SpanXAxisTextBox";
			this.SpanXAxisTextBox.OverrideParameterBounds = false;
			this.SpanXAxisTextBox.ParameterID = new ParameterID(0, 1396, ParameterType.RealParameter);
			this.SpanXAxisTextBox.ParameterNumber = 1396;
			this.SpanXAxisTextBox.PortNumber = ((byte)(0));
			this.SpanXAxisTextBox.UserEngMaxValue = "0";
			this.SpanXAxisTextBox.UserEngMinValue = "0";
			this.SpanXAxisTextBox.UserInternalMaxValue = 0;
			this.SpanXAxisTextBox.UserInternalMinValue = 0;
			this.SpanXAxisTextBox.TextChanged += new System.EventHandler(this.SpanXAxisTextBox_TextChanged);
			// 
			// SpanYAxisDescUnits
			// 
			this.SpanYAxisDescUnits.Controls.Add(this.SpanYAxisTextBox);
			resources.ApplyResources(this.SpanYAxisDescUnits, "SpanYAxisDescUnits");
			this.SpanYAxisDescUnits.Name = "SpanYAxisDescUnits";
			// 
			// SpanYAxisTextBox
			// 
			this.SpanYAxisTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SpanYAxisTextBox, "SpanYAxisTextBox");
			this.SpanYAxisTextBox.Name = "SpanYAxisTextBox";
			this.SpanYAxisTextBox.OverrideParameterBounds = false;
			this.SpanYAxisTextBox.ParameterID = new ParameterID(0, 1398, ParameterType.RealParameter);
			this.SpanYAxisTextBox.ParameterNumber = 1398;
			this.SpanYAxisTextBox.PortNumber = ((byte)(0));
			this.SpanYAxisTextBox.UserEngMaxValue = "0";
			this.SpanYAxisTextBox.UserEngMinValue = "0";
			this.SpanYAxisTextBox.UserInternalMaxValue = 0;
			this.SpanYAxisTextBox.UserInternalMinValue = 0;
			// 
			// XScaleDescUnits
			// 
			this.XScaleDescUnits.Controls.Add(this.XScaleTextBox);
			resources.ApplyResources(this.XScaleDescUnits, "XScaleDescUnits");
			this.XScaleDescUnits.Name = "XScaleDescUnits";
			// 
			// XScaleTextBox
			// 
			this.XScaleTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.XScaleTextBox, "XScaleTextBox");
			this.XScaleTextBox.Name = "XScaleTextBox";
			this.XScaleTextBox.OverrideParameterBounds = false;
			this.XScaleTextBox.ParameterID = new ParameterID(0, 1397, ParameterType.RealParameter);
			this.XScaleTextBox.ParameterNumber = 1397;
			this.XScaleTextBox.PortNumber = ((byte)(0));
			this.XScaleTextBox.UserEngMaxValue = "0";
			this.XScaleTextBox.UserEngMinValue = "0";
			this.XScaleTextBox.UserInternalMaxValue = 0;
			this.XScaleTextBox.UserInternalMinValue = 0;
			// 
			// OffsetPositionDescUnits
			// 
			this.OffsetPositionDescUnits.Controls.Add(this.OffsetPositionTextBox);
			resources.ApplyResources(this.OffsetPositionDescUnits, "OffsetPositionDescUnits");
			this.OffsetPositionDescUnits.Name = "OffsetPositionDescUnits";
			this.OffsetPositionDescUnits.Paint += new System.Windows.Forms.PaintEventHandler(this.OffsetPositionDescUnits_Paint);
			// 
			// OffsetPositionTextBox
			// 
			this.OffsetPositionTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.OffsetPositionTextBox, "OffsetPositionTextBox");
			this.OffsetPositionTextBox.Name = "OffsetPositionTextBox";
			this.OffsetPositionTextBox.OverrideParameterBounds = false;
			this.OffsetPositionTextBox.ParameterID = new ParameterID(0, 1394, ParameterType.RealParameter);
			this.OffsetPositionTextBox.ParameterNumber = 1394;
			this.OffsetPositionTextBox.PortNumber = ((byte)(0));
			this.OffsetPositionTextBox.UserEngMaxValue = "0";
			this.OffsetPositionTextBox.UserEngMinValue = "0";
			this.OffsetPositionTextBox.UserInternalMaxValue = 0;
			this.OffsetPositionTextBox.UserInternalMinValue = 0;
			// 
			// OffsetCorrectionDescUnits
			// 
			this.OffsetCorrectionDescUnits.Controls.Add(this.OffsetCorrectionTextBox);
			resources.ApplyResources(this.OffsetCorrectionDescUnits, "OffsetCorrectionDescUnits");
			this.OffsetCorrectionDescUnits.Name = "OffsetCorrectionDescUnits";
			this.OffsetCorrectionDescUnits.Paint += new System.Windows.Forms.PaintEventHandler(this.OffsetCorrectionDescUnits_Paint);
			// 
			// OffsetCorrectionTextBox
			// 
			this.OffsetCorrectionTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.OffsetCorrectionTextBox, "OffsetCorrectionTextBox");
			this.OffsetCorrectionTextBox.Name = "OffsetCorrectionTextBox";
			this.OffsetCorrectionTextBox.OverrideParameterBounds = false;
			this.OffsetCorrectionTextBox.ParameterID = new ParameterID(0, 1395, ParameterType.RealParameter);
			this.OffsetCorrectionTextBox.ParameterNumber = 1395;
			this.OffsetCorrectionTextBox.PortNumber = ((byte)(0));
			this.OffsetCorrectionTextBox.UserEngMaxValue = "0";
			this.OffsetCorrectionTextBox.UserEngMinValue = "0";
			this.OffsetCorrectionTextBox.UserInternalMaxValue = 0;
			this.OffsetCorrectionTextBox.UserInternalMinValue = 0;
			// 
			// PCAMPictureBox
			// 
			resources.ApplyResources(this.PCAMPictureBox, "PCAMPictureBox");
			this.PCAMPictureBox.Name = "PCAMPictureBox";
			this.PCAMPictureBox.TabStop = false;
			// 
			// PF755_AxisGeneral_Page
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.PCAMPictureBox);
			this.Controls.Add(this.OffsetCorrectionDescUnits);
			this.Controls.Add(this.OffsetPositionDescUnits);
			this.Controls.Add(this.XScaleDescUnits);
			this.Controls.Add(this.SpanYAxisDescUnits);
			this.Controls.Add(this.SpanXAxisDescUnits);
			this.Controls.Add(this.CamVelocityDescUnits);
			this.Controls.Add(this.VelocityScaleSelectDescUnits);
			this.Controls.Add(this.SetPointDescUnits);
			this.Controls.Add(this.EnableXAxisSelectDescUnits);
			this.Controls.Add(this.YScaleDescUnits);
			this.Controls.Add(this.EnableYScaleSelectDescUnits);
			this.Controls.Add(this.TitleLabel);
			this.Name = "PF755_AxisGeneral_Page";
			this.EnableYScaleSelectDescUnits.ResumeLayout(false);
			this.YScaleDescUnits.ResumeLayout(false);
			this.YScaleDescUnits.PerformLayout();
			this.EnableXAxisSelectDescUnits.ResumeLayout(false);
			this.SetPointDescUnits.ResumeLayout(false);
			this.SetPointDescUnits.PerformLayout();
			this.VelocityScaleSelectDescUnits.ResumeLayout(false);
			this.CamVelocityDescUnits.ResumeLayout(false);
			this.CamVelocityDescUnits.PerformLayout();
			this.SpanXAxisDescUnits.ResumeLayout(false);
			this.SpanXAxisDescUnits.PerformLayout();
			this.SpanYAxisDescUnits.ResumeLayout(false);
			this.SpanYAxisDescUnits.PerformLayout();
			this.XScaleDescUnits.ResumeLayout(false);
			this.XScaleDescUnits.PerformLayout();
			this.OffsetPositionDescUnits.ResumeLayout(false);
			this.OffsetPositionDescUnits.PerformLayout();
			this.OffsetCorrectionDescUnits.ResumeLayout(false);
			this.OffsetCorrectionDescUnits.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PCAMPictureBox)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Label TitleLabel;
        private RADrvWizardControls.ParameterDescUnits EnableYScaleSelectDescUnits;
        private RADrvWizardControls.PopupParameterHolder EnableYScaleSelectHolder;
        private RADrvWizardControls.ParameterIndirectControl EnableYScaleSelectIC;
        private RADrvWizardControls.ParameterDescUnits YScaleDescUnits;
        private RADrvWizardControls.ParameterTextBox YScaleTextBox;
        private RADrvWizardControls.ParameterDescUnits EnableXAxisSelectDescUnits;
        private RADrvWizardControls.PopupParameterHolder EnableXAxisSelectHolder;
        private RADrvWizardControls.ParameterIndirectControl EnableXAxisSelectIC;
        private RADrvWizardControls.ParameterDescUnits SetPointDescUnits;
        private RADrvWizardControls.ParameterTextBox SetPointTextBox;
        private RADrvWizardControls.ParameterDescUnits VelocityScaleSelectDescUnits;
        private RADrvWizardControls.PopupParameterHolder VelocityScaleSelectHolder;
        private RADrvWizardControls.ParameterIndirectControl VelocityScaleSelectIC;
        private RADrvWizardControls.ParameterDescUnits CamVelocityDescUnits;
        private RADrvWizardControls.ParameterTextBox CamVelocityTextBox;
        private RADrvWizardControls.ParameterDescUnits SpanXAxisDescUnits;
        private RADrvWizardControls.ParameterTextBox SpanXAxisTextBox;
        private RADrvWizardControls.ParameterDescUnits SpanYAxisDescUnits;
        private RADrvWizardControls.ParameterTextBox SpanYAxisTextBox;
        private RADrvWizardControls.ParameterDescUnits XScaleDescUnits;
        private RADrvWizardControls.ParameterTextBox XScaleTextBox;
        private RADrvWizardControls.ParameterDescUnits OffsetPositionDescUnits;
        private RADrvWizardControls.ParameterTextBox OffsetPositionTextBox;
        private RADrvWizardControls.ParameterDescUnits OffsetCorrectionDescUnits;
        private RADrvWizardControls.ParameterTextBox OffsetCorrectionTextBox;
        private System.Windows.Forms.PictureBox PCAMPictureBox;
    }
}
