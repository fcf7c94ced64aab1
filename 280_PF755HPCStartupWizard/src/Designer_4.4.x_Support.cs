/*
 * Builds the direction-test page's controls from localized resources, nests the result tabs inside
 * the results panel, and wires the Start, Stop, Clear Faults and Apply clicks to their handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    public partial class PF755HPC_DirectionTest
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, and only when a container was
            // created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_DirectionTest));
            this.StatusLabel = new System.Windows.Forms.Label();
            this.SpeedValueLabel = new System.Windows.Forms.Label();
            this.SpeedFeedbackLabel = new System.Windows.Forms.Label();
            this.StatusValueLabel = new System.Windows.Forms.Label();
            this.ButtonStop = new System.Windows.Forms.Button();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.SpeedUnitsLabel2 = new System.Windows.Forms.Label();
            this.RunMotorDirectionLabel = new System.Windows.Forms.Label();
            this.LinePerform = new System.Windows.Forms.Label();
            this.PerformTestLabel = new System.Windows.Forms.Label();
            this.LabelEFValue = new System.Windows.Forms.Label();
            this.LabelEncoderFeedback = new System.Windows.Forms.Label();
            this.ParameterUnitsTorque = new RADrvWizardControls.ParameterDescUnits();
            this.ParameterATTorque = new RADrvWizardControls.ParameterTextBox();
            this.LineTestSettings = new System.Windows.Forms.Label();
            this.TestSettingsLabel = new System.Windows.Forms.Label();
            this.ResultsLine = new System.Windows.Forms.Label();
            this.ResultsLabel = new System.Windows.Forms.Label();
            this.ResultsPanel = new System.Windows.Forms.Panel();
            this.LabelEFUnits = new System.Windows.Forms.Label();
            this.ClearFaultsButton = new System.Windows.Forms.Button();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.DirectionTestTabControl = new HPCWizardTabControl();
            this.MotorForwardTab = new System.Windows.Forms.TabPage();
            this.MotorForwardGroupBox = new System.Windows.Forms.GroupBox();
            this.MotorForwardRadioNo = new System.Windows.Forms.RadioButton();
            this.MotorForwardRadioYes = new System.Windows.Forms.RadioButton();
            this.MotorForwardLabel = new System.Windows.Forms.Label();
            this.MotorApplyButton = new System.Windows.Forms.Button();
            this.TestSuccessTab = new System.Windows.Forms.TabPage();
            this.InfoIcon2 = new System.Windows.Forms.PictureBox();
            this.TestCompleteLabel = new System.Windows.Forms.Label();
            this.ChangedDirectionTab = new System.Windows.Forms.TabPage();
            this.ChangedDirectionLabel = new System.Windows.Forms.Label();
            this.InfoIcon = new System.Windows.Forms.PictureBox();
            this.NotChangedDirectionTab = new System.Windows.Forms.TabPage();
            this.InfoIcon3 = new System.Windows.Forms.PictureBox();
            this.NotChangedDirectionLabel = new System.Windows.Forms.Label();
            this.FeedbackPolarityInverted = new System.Windows.Forms.TabPage();
            this.InfoIcon4 = new System.Windows.Forms.PictureBox();
            this.InvertedPolarityLabel = new System.Windows.Forms.Label();
            this.NotChangedPolarityTab = new System.Windows.Forms.TabPage();
            this.InfoIcon5 = new System.Windows.Forms.PictureBox();
            this.NotInvertPolarityLabel = new System.Windows.Forms.Label();
            this.NoChangeNegativeTab = new System.Windows.Forms.TabPage();
            this.InfoIcon6 = new System.Windows.Forms.PictureBox();
            this.NoChangedEncNegativeLabel = new System.Windows.Forms.Label();
            this.ParameterUnitsTorque.SuspendLayout();
            this.ResultsPanel.SuspendLayout();
            this.DirectionTestTabControl.SuspendLayout();
            this.MotorForwardTab.SuspendLayout();
            this.MotorForwardGroupBox.SuspendLayout();
            this.TestSuccessTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon2)).BeginInit();
            this.ChangedDirectionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon)).BeginInit();
            this.NotChangedDirectionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon3)).BeginInit();
            this.FeedbackPolarityInverted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon4)).BeginInit();
            this.NotChangedPolarityTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon5)).BeginInit();
            this.NoChangeNegativeTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon6)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // SpeedValueLabel
            // 
            resources.ApplyResources(this.SpeedValueLabel, "SpeedValueLabel");
            this.SpeedValueLabel.Name = "SpeedValueLabel";
            // 
            // SpeedFeedbackLabel
            // 
            resources.ApplyResources(this.SpeedFeedbackLabel, "SpeedFeedbackLabel");
            this.SpeedFeedbackLabel.Name = "SpeedFeedbackLabel";
            // 
            // StatusValueLabel
            // 
            resources.ApplyResources(this.StatusValueLabel, "StatusValueLabel");
            this.StatusValueLabel.Name = "StatusValueLabel";
            // 
            // ButtonStop
            // 
            this.ButtonStop.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButtonStop.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStop, "ButtonStop");
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.UseMnemonic = false;
            this.ButtonStop.UseVisualStyleBackColor = false;
            this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // SpeedUnitsLabel2
            // 
            resources.ApplyResources(this.SpeedUnitsLabel2, "SpeedUnitsLabel2");
            this.SpeedUnitsLabel2.Name = "SpeedUnitsLabel2";
            // 
            // RunMotorDirectionLabel
            // 
            resources.ApplyResources(this.RunMotorDirectionLabel, "RunMotorDirectionLabel");
            this.RunMotorDirectionLabel.Name = "RunMotorDirectionLabel";
            // 
            // LinePerform
            // 
            resources.ApplyResources(this.LinePerform, "LinePerform");
            this.LinePerform.Cursor = System.Windows.Forms.Cursors.Default;
            this.LinePerform.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.LinePerform.Name = "LinePerform";
            // 
            // PerformTestLabel
            // 
            resources.ApplyResources(this.PerformTestLabel, "PerformTestLabel");
            this.PerformTestLabel.Name = "PerformTestLabel";
            // 
            // LabelEFValue
            // 
            resources.ApplyResources(this.LabelEFValue, "LabelEFValue");
            this.LabelEFValue.Name = "LabelEFValue";
            // 
            // LabelEncoderFeedback
            // 
            resources.ApplyResources(this.LabelEncoderFeedback, "LabelEncoderFeedback");
            this.LabelEncoderFeedback.Name = "LabelEncoderFeedback";
            // 
            // ParameterUnitsTorque
            // 
            this.ParameterUnitsTorque.BackColor = System.Drawing.SystemColors.Window;
            this.ParameterUnitsTorque.Controls.Add(this.ParameterATTorque);
            resources.ApplyResources(this.ParameterUnitsTorque, "ParameterUnitsTorque");
            this.ParameterUnitsTorque.Name = "ParameterUnitsTorque";
            this.ParameterUnitsTorque.ParameterID = new ZenmeTro.ParameterID(10, 913, ZenmeTro.ParameterType.RealParameter);
            this.ParameterUnitsTorque.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ParameterATTorque
            // 
            resources.ApplyResources(this.ParameterATTorque, "ParameterATTorque");
            this.ParameterATTorque.KeepFocusWhenInvalid = false;
            this.ParameterATTorque.Name = "ParameterATTorque";
            this.ParameterATTorque.OverrideParameterBounds = false;
            this.ParameterATTorque.ParameterID = new ZenmeTro.ParameterID(10, 913, ZenmeTro.ParameterType.RealParameter);
            this.ParameterATTorque.ParameterNumber = 913;
            this.ParameterATTorque.PortNumber = 10;
            this.ParameterATTorque.UserEngMaxValue = "0";
            this.ParameterATTorque.UserEngMinValue = "0";
            this.ParameterATTorque.UserInternalMaxValue = 0;
            this.ParameterATTorque.UserInternalMinValue = 0;
            // 
            // LineTestSettings
            // 
            resources.ApplyResources(this.LineTestSettings, "LineTestSettings");
            this.LineTestSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.LineTestSettings.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.LineTestSettings.Name = "LineTestSettings";
            // 
            // TestSettingsLabel
            // 
            resources.ApplyResources(this.TestSettingsLabel, "TestSettingsLabel");
            this.TestSettingsLabel.Name = "TestSettingsLabel";
            // 
            // ResultsLine
            // 
            resources.ApplyResources(this.ResultsLine, "ResultsLine");
            this.ResultsLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.ResultsLine.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.ResultsLine.Name = "ResultsLine";
            // 
            // ResultsLabel
            // 
            resources.ApplyResources(this.ResultsLabel, "ResultsLabel");
            this.ResultsLabel.Name = "ResultsLabel";
            // 
            // ResultsPanel
            // 
            this.ResultsPanel.Controls.Add(this.ResultsLabel);
            this.ResultsPanel.Controls.Add(this.DirectionTestTabControl);
            this.ResultsPanel.Controls.Add(this.ResultsLine);
            resources.ApplyResources(this.ResultsPanel, "ResultsPanel");
            this.ResultsPanel.Name = "ResultsPanel";
            // 
            // LabelEFUnits
            // 
            resources.ApplyResources(this.LabelEFUnits, "LabelEFUnits");
            this.LabelEFUnits.Name = "LabelEFUnits";
            // 
            // ClearFaultsButton
            // 
            this.ClearFaultsButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClearFaultsButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ClearFaultsButton, "ClearFaultsButton");
            this.ClearFaultsButton.Name = "ClearFaultsButton";
            this.ClearFaultsButton.UseMnemonic = false;
            this.ClearFaultsButton.UseVisualStyleBackColor = false;
            this.ClearFaultsButton.Click += new System.EventHandler(this.ClearFaultsButton_Click);
            // 
            // ButtonStart
            // 
            this.ButtonStart.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButtonStart.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.ButtonStart, "ButtonStart");
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.UseMnemonic = false;
            this.ButtonStart.UseVisualStyleBackColor = false;
            this.ButtonStart.Click += new System.EventHandler(this.ButtonStart_Click);
            // 
            // DirectionTestTabControl
            // 
            resources.ApplyResources(this.DirectionTestTabControl, "DirectionTestTabControl");
            this.DirectionTestTabControl.Controls.Add(this.MotorForwardTab);
            this.DirectionTestTabControl.Controls.Add(this.TestSuccessTab);
            this.DirectionTestTabControl.Controls.Add(this.ChangedDirectionTab);
            this.DirectionTestTabControl.Controls.Add(this.NotChangedDirectionTab);
            this.DirectionTestTabControl.Controls.Add(this.FeedbackPolarityInverted);
            this.DirectionTestTabControl.Controls.Add(this.NotChangedPolarityTab);
            this.DirectionTestTabControl.Controls.Add(this.NoChangeNegativeTab);
            this.DirectionTestTabControl.Multiline = true;
            this.DirectionTestTabControl.Name = "DirectionTestTabControl";
            this.DirectionTestTabControl.SelectedIndex = 0;
            this.DirectionTestTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // MotorForwardTab
            // 
            this.MotorForwardTab.BackColor = System.Drawing.SystemColors.Window;
            this.MotorForwardTab.Controls.Add(this.MotorForwardGroupBox);
            this.MotorForwardTab.Controls.Add(this.MotorForwardLabel);
            this.MotorForwardTab.Controls.Add(this.MotorApplyButton);
            resources.ApplyResources(this.MotorForwardTab, "MotorForwardTab");
            this.MotorForwardTab.Name = "MotorForwardTab";
            // 
            // MotorForwardGroupBox
            // 
            this.MotorForwardGroupBox.Controls.Add(this.MotorForwardRadioNo);
            this.MotorForwardGroupBox.Controls.Add(this.MotorForwardRadioYes);
            resources.ApplyResources(this.MotorForwardGroupBox, "MotorForwardGroupBox");
            this.MotorForwardGroupBox.Name = "MotorForwardGroupBox";
            this.MotorForwardGroupBox.TabStop = false;
            // 
            // MotorForwardRadioNo
            // 
            resources.ApplyResources(this.MotorForwardRadioNo, "MotorForwardRadioNo");
            this.MotorForwardRadioNo.Name = "MotorForwardRadioNo";
            this.MotorForwardRadioNo.TabStop = true;
            this.MotorForwardRadioNo.UseVisualStyleBackColor = true;
            // 
            // MotorForwardRadioYes
            // 
            resources.ApplyResources(this.MotorForwardRadioYes, "MotorForwardRadioYes");
            this.MotorForwardRadioYes.Name = "MotorForwardRadioYes";
            this.MotorForwardRadioYes.TabStop = true;
            this.MotorForwardRadioYes.UseVisualStyleBackColor = true;
            // 
            // MotorForwardLabel
            // 
            resources.ApplyResources(this.MotorForwardLabel, "MotorForwardLabel");
            this.MotorForwardLabel.Name = "MotorForwardLabel";
            // 
            // MotorApplyButton
            // 
            resources.ApplyResources(this.MotorApplyButton, "MotorApplyButton");
            this.MotorApplyButton.Name = "MotorApplyButton";
            this.MotorApplyButton.UseVisualStyleBackColor = true;
            this.MotorApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // TestSuccessTab
            // 
            this.TestSuccessTab.BackColor = System.Drawing.SystemColors.Window;
            this.TestSuccessTab.Controls.Add(this.InfoIcon2);
            this.TestSuccessTab.Controls.Add(this.TestCompleteLabel);
            resources.ApplyResources(this.TestSuccessTab, "TestSuccessTab");
            this.TestSuccessTab.Name = "TestSuccessTab";
            // 
            // InfoIcon2
            // 
            this.InfoIcon2.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon2, "InfoIcon2");
            this.InfoIcon2.Name = "InfoIcon2";
            this.InfoIcon2.TabStop = false;
            // 
            // TestCompleteLabel
            // 
            resources.ApplyResources(this.TestCompleteLabel, "TestCompleteLabel");
            this.TestCompleteLabel.Name = "TestCompleteLabel";
            // 
            // ChangedDirectionTab
            // 
            this.ChangedDirectionTab.BackColor = System.Drawing.SystemColors.Window;
            this.ChangedDirectionTab.Controls.Add(this.ChangedDirectionLabel);
            this.ChangedDirectionTab.Controls.Add(this.InfoIcon);
            resources.ApplyResources(this.ChangedDirectionTab, "ChangedDirectionTab");
            this.ChangedDirectionTab.Name = "ChangedDirectionTab";
            // 
            // ChangedDirectionLabel
            // 
            resources.ApplyResources(this.ChangedDirectionLabel, "ChangedDirectionLabel");
            this.ChangedDirectionLabel.Name = "ChangedDirectionLabel";
            // 
            // InfoIcon
            // 
            this.InfoIcon.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon, "InfoIcon");
            this.InfoIcon.Name = "InfoIcon";
            this.InfoIcon.TabStop = false;
            // 
            // NotChangedDirectionTab
            // 
            this.NotChangedDirectionTab.BackColor = System.Drawing.SystemColors.Window;
            this.NotChangedDirectionTab.Controls.Add(this.InfoIcon3);
            this.NotChangedDirectionTab.Controls.Add(this.NotChangedDirectionLabel);
            resources.ApplyResources(this.NotChangedDirectionTab, "NotChangedDirectionTab");
            this.NotChangedDirectionTab.Name = "NotChangedDirectionTab";
            // 
            // InfoIcon3
            // 
            this.InfoIcon3.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon3, "InfoIcon3");
            this.InfoIcon3.Name = "InfoIcon3";
            this.InfoIcon3.TabStop = false;
            // 
            // NotChangedDirectionLabel
            // 
            resources.ApplyResources(this.NotChangedDirectionLabel, "NotChangedDirectionLabel");
            this.NotChangedDirectionLabel.Name = "NotChangedDirectionLabel";
            // 
            // FeedbackPolarityInverted
            // 
            this.FeedbackPolarityInverted.BackColor = System.Drawing.SystemColors.Window;
            this.FeedbackPolarityInverted.Controls.Add(this.InfoIcon4);
            this.FeedbackPolarityInverted.Controls.Add(this.InvertedPolarityLabel);
            resources.ApplyResources(this.FeedbackPolarityInverted, "FeedbackPolarityInverted");
            this.FeedbackPolarityInverted.Name = "FeedbackPolarityInverted";
            // 
            // InfoIcon4
            // 
            this.InfoIcon4.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon4, "InfoIcon4");
            this.InfoIcon4.Name = "InfoIcon4";
            this.InfoIcon4.TabStop = false;
            // 
            // InvertedPolarityLabel
            // 
            resources.ApplyResources(this.InvertedPolarityLabel, "InvertedPolarityLabel");
            this.InvertedPolarityLabel.Name = "InvertedPolarityLabel";
            // 
            // NotChangedPolarityTab
            // 
            this.NotChangedPolarityTab.BackColor = System.Drawing.SystemColors.Window;
            this.NotChangedPolarityTab.Controls.Add(this.InfoIcon5);
            this.NotChangedPolarityTab.Controls.Add(this.NotInvertPolarityLabel);
            resources.ApplyResources(this.NotChangedPolarityTab, "NotChangedPolarityTab");
            this.NotChangedPolarityTab.Name = "NotChangedPolarityTab";
            // 
            // InfoIcon5
            // 
            this.InfoIcon5.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon5, "InfoIcon5");
            this.InfoIcon5.Name = "InfoIcon5";
            this.InfoIcon5.TabStop = false;
            // 
            // NotInvertPolarityLabel
            // 
            resources.ApplyResources(this.NotInvertPolarityLabel, "NotInvertPolarityLabel");
            this.NotInvertPolarityLabel.Name = "NotInvertPolarityLabel";
            // 
            // NoChangeNegativeTab
            // 
            this.NoChangeNegativeTab.BackColor = System.Drawing.SystemColors.Window;
            this.NoChangeNegativeTab.Controls.Add(this.InfoIcon6);
            this.NoChangeNegativeTab.Controls.Add(this.NoChangedEncNegativeLabel);
            resources.ApplyResources(this.NoChangeNegativeTab, "NoChangeNegativeTab");
            this.NoChangeNegativeTab.Name = "NoChangeNegativeTab";
            // 
            // InfoIcon6
            // 
            this.InfoIcon6.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.InfoIcon6, "InfoIcon6");
            this.InfoIcon6.Name = "InfoIcon6";
            this.InfoIcon6.TabStop = false;
            // 
            // NoChangedEncNegativeLabel
            // 
            resources.ApplyResources(this.NoChangedEncNegativeLabel, "NoChangedEncNegativeLabel");
            this.NoChangedEncNegativeLabel.Name = "NoChangedEncNegativeLabel";
            // 
            // PF755HPC_DirectionTest
            // 
            this.Controls.Add(this.ClearFaultsButton);
            this.Controls.Add(this.LabelEFUnits);
            this.Controls.Add(this.ResultsPanel);
            this.Controls.Add(this.LineTestSettings);
            this.Controls.Add(this.TestSettingsLabel);
            this.Controls.Add(this.ParameterUnitsTorque);
            this.Controls.Add(this.LabelEFValue);
            this.Controls.Add(this.LabelEncoderFeedback);
            this.Controls.Add(this.LinePerform);
            this.Controls.Add(this.PerformTestLabel);
            this.Controls.Add(this.ButtonStop);
            this.Controls.Add(this.RunMotorDirectionLabel);
            this.Controls.Add(this.SpeedUnitsLabel2);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.SpeedValueLabel);
            this.Controls.Add(this.SpeedFeedbackLabel);
            this.Controls.Add(this.StatusValueLabel);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.ButtonStart);
            this.Name = "PF755HPC_DirectionTest";
            resources.ApplyResources(this, "$this");
            this.ParameterUnitsTorque.ResumeLayout(false);
            this.ParameterUnitsTorque.PerformLayout();
            this.ResultsPanel.ResumeLayout(false);
            this.ResultsPanel.PerformLayout();
            this.DirectionTestTabControl.ResumeLayout(false);
            this.MotorForwardTab.ResumeLayout(false);
            this.MotorForwardGroupBox.ResumeLayout(false);
            this.MotorForwardGroupBox.PerformLayout();
            this.TestSuccessTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon2)).EndInit();
            this.ChangedDirectionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon)).EndInit();
            this.NotChangedDirectionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon3)).EndInit();
            this.FeedbackPolarityInverted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon4)).EndInit();
            this.NotChangedPolarityTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon5)).EndInit();
            this.NoChangeNegativeTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoIcon6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
