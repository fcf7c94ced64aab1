/*
 * A wizard page that binds each drive parameter to a combo box or text box, most on port 13 and
 * one, parameter 63, on port 0. Each control sits inside a ParameterDescUnits container with the
 * same ParameterID. OnLoad stops with an exception when bit 0x0002 of the drive's logic status is
 * set. Otherwise it runs the base load and hides the wizard's navigation tree. Each time the page
 * is shown its parameters are refreshed, and each time it is left Dirty is cleared.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using RegenConverterWizard.Properties;

namespace RegenConverterWizard
{
   //=======================================================================
   /// <summary>
   /// Summary for RegenSetupPage.
   /// </summary>
   //=======================================================================
   public class RegenSetupPage : WizardPage
   {
      public RegenSetupPage()
      {
         //
         // Required for designer support
         //
         InitializeComponent();
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (m_components != null)
               m_components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Each DescUnits field wraps the control declared just after it or the combo box added to it
      /// in InitializeComponent, and both carry the same port and parameter number.
      /// </summary>
      private Label m_headerLabel;
      private ParameterDescUnits m_nomLinFreqDescUnits;
      private ParameterDescUnits m_curLimDescUnits;
      private ParameterTextBox m_curLimTextBox;
      private ParameterDescUnits m_regPwrLimDescUnits;
      private ParameterTextBox m_regPwrLimTextBox;
      private ParameterDescUnits m_directCurrentBusVltRefSrcDescUnits;
      private ParameterDescUnits m_startModeDescUnits;
      private ParameterComboBox m_startModeComboBox;
      private ParameterDescUnits m_mtrPwrLimDescUnits;
      private ParameterTextBox m_mtrPwrLimTextBox;
      private ParameterDescUnits m_conDCBusCapDescUnits;
      private ParameterTextBox m_conDCBusCapTextBox;
      private ParameterDescUnits m_distTransImpDescUnits;
      private ParameterTextBox m_distTransImpTextBox;
      private ParameterComboBox m_nomLineFreqComboBox;
      private ParameterComboBox m_DCBusReferenceComboBox;
      private ParameterDescUnits m_apparentPowerDescUnits;
      private ParameterTextBox m_apparentPowerTextBox;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer m_components = null;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegenSetupPage));
         this.m_headerLabel = new System.Windows.Forms.Label();
         this.m_nomLinFreqDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_nomLineFreqComboBox = new RADrvWizardControls.ParameterComboBox();
         this.m_curLimDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_curLimTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_regPwrLimDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_regPwrLimTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_directCurrentBusVltRefSrcDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_DCBusReferenceComboBox = new RADrvWizardControls.ParameterComboBox();
         this.m_startModeDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_startModeComboBox = new RADrvWizardControls.ParameterComboBox();
         this.m_mtrPwrLimDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_mtrPwrLimTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_conDCBusCapDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_conDCBusCapTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_distTransImpDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_distTransImpTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_apparentPowerDescUnits = new RADrvWizardControls.ParameterDescUnits();
         this.m_apparentPowerTextBox = new RADrvWizardControls.ParameterTextBox();
         this.m_nomLinFreqDescUnits.SuspendLayout();
         this.m_curLimDescUnits.SuspendLayout();
         this.m_regPwrLimDescUnits.SuspendLayout();
         this.m_directCurrentBusVltRefSrcDescUnits.SuspendLayout();
         this.m_startModeDescUnits.SuspendLayout();
         this.m_mtrPwrLimDescUnits.SuspendLayout();
         this.m_conDCBusCapDescUnits.SuspendLayout();
         this.m_distTransImpDescUnits.SuspendLayout();
         this.m_apparentPowerDescUnits.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_headerLabel
         // 
         resources.ApplyResources(this.m_headerLabel, "m_headerLabel");
         this.m_headerLabel.Name = "m_headerLabel";
         // 
         // m_nomLinFreqDescUnits
         // 
         this.m_nomLinFreqDescUnits.Controls.Add(this.m_nomLineFreqComboBox);
         resources.ApplyResources(this.m_nomLinFreqDescUnits, "m_nomLinFreqDescUnits");
         this.m_nomLinFreqDescUnits.Name = "m_nomLinFreqDescUnits";
         this.m_nomLinFreqDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 30, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_nomLineFreqComboBox
         // 
         this.m_nomLineFreqComboBox.AllowReserved = false;
         this.m_nomLineFreqComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_nomLineFreqComboBox.FormattingEnabled = true;
         this.m_nomLineFreqComboBox.HideReserved = true;
         this.m_nomLineFreqComboBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_nomLineFreqComboBox, "m_nomLineFreqComboBox");
         this.m_nomLineFreqComboBox.Name = "m_nomLineFreqComboBox";
         this.m_nomLineFreqComboBox.ParameterID = new ZenmeTro.ParameterID(13, 30, ZenmeTro.ParameterType.RealParameter);
         this.m_nomLineFreqComboBox.ParameterNumber = 30;
         this.m_nomLineFreqComboBox.PortNumber = 13;
         this.m_nomLineFreqComboBox.SelectedEnum = -1;
         // 
         // m_curLimDescUnits
         // 
         this.m_curLimDescUnits.Controls.Add(this.m_curLimTextBox);
         resources.ApplyResources(this.m_curLimDescUnits, "m_curLimDescUnits");
         this.m_curLimDescUnits.Name = "m_curLimDescUnits";
         this.m_curLimDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 100, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_curLimTextBox
         // 
         this.m_curLimTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_curLimTextBox, "m_curLimTextBox");
         this.m_curLimTextBox.Name = "m_curLimTextBox";
         this.m_curLimTextBox.OverrideParameterBounds = false;
         this.m_curLimTextBox.ParameterID = new ZenmeTro.ParameterID(13, 100, ZenmeTro.ParameterType.RealParameter);
         this.m_curLimTextBox.ParameterNumber = 100;
         this.m_curLimTextBox.PortNumber = 13;
         this.m_curLimTextBox.UserEngMaxValue = "0";
         this.m_curLimTextBox.UserEngMinValue = "0";
         this.m_curLimTextBox.UserInternalMaxValue = 0;
         this.m_curLimTextBox.UserInternalMinValue = 0;
         // 
         // m_regPwrLimDescUnits
         // 
         this.m_regPwrLimDescUnits.Controls.Add(this.m_regPwrLimTextBox);
         resources.ApplyResources(this.m_regPwrLimDescUnits, "m_regPwrLimDescUnits");
         this.m_regPwrLimDescUnits.Name = "m_regPwrLimDescUnits";
         this.m_regPwrLimDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 104, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_regPwrLimTextBox
         // 
         this.m_regPwrLimTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_regPwrLimTextBox, "m_regPwrLimTextBox");
         this.m_regPwrLimTextBox.Name = "m_regPwrLimTextBox";
         this.m_regPwrLimTextBox.OverrideParameterBounds = false;
         this.m_regPwrLimTextBox.ParameterID = new ZenmeTro.ParameterID(13, 104, ZenmeTro.ParameterType.RealParameter);
         this.m_regPwrLimTextBox.ParameterNumber = 104;
         this.m_regPwrLimTextBox.PortNumber = 13;
         this.m_regPwrLimTextBox.UserEngMaxValue = "0";
         this.m_regPwrLimTextBox.UserEngMinValue = "0";
         this.m_regPwrLimTextBox.UserInternalMaxValue = 0;
         this.m_regPwrLimTextBox.UserInternalMinValue = 0;
         // 
         // m_directCurrentBusVltRefSrcDescUnits
         // 
         this.m_directCurrentBusVltRefSrcDescUnits.Controls.Add(this.m_DCBusReferenceComboBox);
         resources.ApplyResources(this.m_directCurrentBusVltRefSrcDescUnits, "m_directCurrentBusVltRefSrcDescUnits");
         this.m_directCurrentBusVltRefSrcDescUnits.Name = "m_directCurrentBusVltRefSrcDescUnits";
         this.m_directCurrentBusVltRefSrcDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 45, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_DCBusReferenceComboBox
         // 
         this.m_DCBusReferenceComboBox.AllowReserved = false;
         this.m_DCBusReferenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_DCBusReferenceComboBox.FormattingEnabled = true;
         this.m_DCBusReferenceComboBox.HideReserved = true;
         this.m_DCBusReferenceComboBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_DCBusReferenceComboBox, "m_DCBusReferenceComboBox");
         this.m_DCBusReferenceComboBox.Name = "m_DCBusReferenceComboBox";
         this.m_DCBusReferenceComboBox.ParameterID = new ZenmeTro.ParameterID(13, 45, ZenmeTro.ParameterType.RealParameter);
         this.m_DCBusReferenceComboBox.ParameterNumber = 45;
         this.m_DCBusReferenceComboBox.PortNumber = 13;
         this.m_DCBusReferenceComboBox.SelectedEnum = -1;
         this.m_DCBusReferenceComboBox.SelectedIndexChanged += new System.EventHandler(this.m_dcBusReferenceComboBox_SelectedIndexChanged);
         // 
         // m_startModeDescUnits
         // 
         this.m_startModeDescUnits.Controls.Add(this.m_startModeComboBox);
         resources.ApplyResources(this.m_startModeDescUnits, "m_startModeDescUnits");
         this.m_startModeDescUnits.Name = "m_startModeDescUnits";
         this.m_startModeDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 63, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_startModeComboBox
         // 
         this.m_startModeComboBox.AllowReserved = false;
         this.m_startModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_startModeComboBox.FormattingEnabled = true;
         this.m_startModeComboBox.HideReserved = true;
         this.m_startModeComboBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_startModeComboBox, "m_startModeComboBox");
         this.m_startModeComboBox.Name = "m_startModeComboBox";
         this.m_startModeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 63, ZenmeTro.ParameterType.RealParameter);
         this.m_startModeComboBox.ParameterNumber = 63;
         this.m_startModeComboBox.PortNumber = 0;
         this.m_startModeComboBox.SelectedEnum = -1;
         // 
         // m_mtrPwrLimDescUnits
         // 
         this.m_mtrPwrLimDescUnits.Controls.Add(this.m_mtrPwrLimTextBox);
         resources.ApplyResources(this.m_mtrPwrLimDescUnits, "m_mtrPwrLimDescUnits");
         this.m_mtrPwrLimDescUnits.Name = "m_mtrPwrLimDescUnits";
         this.m_mtrPwrLimDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 105, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_mtrPwrLimTextBox
         // 
         this.m_mtrPwrLimTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_mtrPwrLimTextBox, "m_mtrPwrLimTextBox");
         this.m_mtrPwrLimTextBox.Name = "m_mtrPwrLimTextBox";
         this.m_mtrPwrLimTextBox.OverrideParameterBounds = false;
         this.m_mtrPwrLimTextBox.ParameterID = new ZenmeTro.ParameterID(13, 105, ZenmeTro.ParameterType.RealParameter);
         this.m_mtrPwrLimTextBox.ParameterNumber = 105;
         this.m_mtrPwrLimTextBox.PortNumber = 13;
         this.m_mtrPwrLimTextBox.UserEngMaxValue = "0";
         this.m_mtrPwrLimTextBox.UserEngMinValue = "0";
         this.m_mtrPwrLimTextBox.UserInternalMaxValue = 0;
         this.m_mtrPwrLimTextBox.UserInternalMinValue = 0;
         // 
         // m_conDCBusCapDescUnits
         // 
         this.m_conDCBusCapDescUnits.Controls.Add(this.m_conDCBusCapTextBox);
         resources.ApplyResources(this.m_conDCBusCapDescUnits, "m_conDCBusCapDescUnits");
         this.m_conDCBusCapDescUnits.Name = "m_conDCBusCapDescUnits";
         this.m_conDCBusCapDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 52, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_conDCBusCapTextBox
         // 
         this.m_conDCBusCapTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_conDCBusCapTextBox, "m_conDCBusCapTextBox");
         this.m_conDCBusCapTextBox.Name = "m_conDCBusCapTextBox";
         this.m_conDCBusCapTextBox.OverrideParameterBounds = false;
         this.m_conDCBusCapTextBox.ParameterID = new ZenmeTro.ParameterID(13, 52, ZenmeTro.ParameterType.RealParameter);
         this.m_conDCBusCapTextBox.ParameterNumber = 52;
         this.m_conDCBusCapTextBox.PortNumber = 13;
         this.m_conDCBusCapTextBox.UserEngMaxValue = "0";
         this.m_conDCBusCapTextBox.UserEngMinValue = "0";
         this.m_conDCBusCapTextBox.UserInternalMaxValue = 0;
         this.m_conDCBusCapTextBox.UserInternalMinValue = 0;
         // 
         // m_distTransImpDescUnits
         // 
         this.m_distTransImpDescUnits.Controls.Add(this.m_distTransImpTextBox);
         resources.ApplyResources(this.m_distTransImpDescUnits, "m_distTransImpDescUnits");
         this.m_distTransImpDescUnits.Name = "m_distTransImpDescUnits";
         this.m_distTransImpDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 34, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_distTransImpTextBox
         // 
         this.m_distTransImpTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_distTransImpTextBox, "m_distTransImpTextBox");
         this.m_distTransImpTextBox.Name = "m_distTransImpTextBox";
         this.m_distTransImpTextBox.OverrideParameterBounds = false;
         this.m_distTransImpTextBox.ParameterID = new ZenmeTro.ParameterID(13, 34, ZenmeTro.ParameterType.RealParameter);
         this.m_distTransImpTextBox.ParameterNumber = 34;
         this.m_distTransImpTextBox.PortNumber = 13;
         this.m_distTransImpTextBox.UserEngMaxValue = "0";
         this.m_distTransImpTextBox.UserEngMinValue = "0";
         this.m_distTransImpTextBox.UserInternalMaxValue = 0;
         this.m_distTransImpTextBox.UserInternalMinValue = 0;
         // 
         // m_apparentPowerDescUnits
         // 
         this.m_apparentPowerDescUnits.Controls.Add(this.m_apparentPowerTextBox);
         resources.ApplyResources(this.m_apparentPowerDescUnits, "m_apparentPowerDescUnits");
         this.m_apparentPowerDescUnits.Name = "m_apparentPowerDescUnits";
         this.m_apparentPowerDescUnits.ParameterID = new ZenmeTro.ParameterID(13, 32, ZenmeTro.ParameterType.RealParameter);
         // 
         // m_apparentPowerTextBox
         // 
         this.m_apparentPowerTextBox.KeepFocusWhenInvalid = false;
         resources.ApplyResources(this.m_apparentPowerTextBox, "m_apparentPowerTextBox");
         this.m_apparentPowerTextBox.Name = "m_apparentPowerTextBox";
         this.m_apparentPowerTextBox.OverrideParameterBounds = false;
         this.m_apparentPowerTextBox.ParameterID = new ZenmeTro.ParameterID(13, 32, ZenmeTro.ParameterType.RealParameter);
         this.m_apparentPowerTextBox.ParameterNumber = 32;
         this.m_apparentPowerTextBox.PortNumber = 13;
         this.m_apparentPowerTextBox.UserEngMaxValue = "0";
         this.m_apparentPowerTextBox.UserEngMinValue = "0";
         this.m_apparentPowerTextBox.UserInternalMaxValue = 0;
         this.m_apparentPowerTextBox.UserInternalMinValue = 0;
         // 
         // RegenSetupPage
         // 
         this.Controls.Add(this.m_apparentPowerDescUnits);
         this.Controls.Add(this.m_headerLabel);
         this.Controls.Add(this.m_distTransImpDescUnits);
         this.Controls.Add(this.m_conDCBusCapDescUnits);
         this.Controls.Add(this.m_mtrPwrLimDescUnits);
         this.Controls.Add(this.m_startModeDescUnits);
         this.Controls.Add(this.m_directCurrentBusVltRefSrcDescUnits);
         this.Controls.Add(this.m_regPwrLimDescUnits);
         this.Controls.Add(this.m_curLimDescUnits);
         this.Controls.Add(this.m_nomLinFreqDescUnits);
         this.Name = "RegenSetupPage";
         resources.ApplyResources(this, "$this");
         this.m_nomLinFreqDescUnits.ResumeLayout(false);
         this.m_curLimDescUnits.ResumeLayout(false);
         this.m_curLimDescUnits.PerformLayout();
         this.m_regPwrLimDescUnits.ResumeLayout(false);
         this.m_regPwrLimDescUnits.PerformLayout();
         this.m_directCurrentBusVltRefSrcDescUnits.ResumeLayout(false);
         this.m_startModeDescUnits.ResumeLayout(false);
         this.m_mtrPwrLimDescUnits.ResumeLayout(false);
         this.m_mtrPwrLimDescUnits.PerformLayout();
         this.m_conDCBusCapDescUnits.ResumeLayout(false);
         this.m_conDCBusCapDescUnits.PerformLayout();
         this.m_distTransImpDescUnits.ResumeLayout(false);
         this.m_distTransImpDescUnits.PerformLayout();
         this.m_apparentPowerDescUnits.ResumeLayout(false);
         this.m_apparentPowerDescUnits.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      /// <summary>
      /// This function is called before the page is shown to the user
      /// within the wizard. The default behavior refreshes the controls 
      /// on the page and validates them all.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         if (DesignMode)
         {
            // Call the base class implementation of OnLoad
            base.OnLoad(e);
            return;
         }

         // Design mode never reaches this check, so the designer can open the page without a
         // device.
         int featuresBitField;
         int runningReferenceStopped;
         DeviceAccessObj.GetLogicStatusAndFeedBack(out featuresBitField, out runningReferenceStopped);
         // Only bit 0x0002 is tested: for example 0x0003 gives 0x0002 and throws, while 0x0001
         // gives 0 and the page loads.
         int Running = featuresBitField & 0x0002;
         if (Running != 0)
         {
            throw new System.Exception(My.Resources.RegenSetupPage2.DriveIsRunning);
         }
         
         // This runs only after the status check passes, so a failed check skips both the base
         // load and hiding the tree.
         base.OnLoad(e);

         // Hide the navigation tree
         this.wizardForm.ShowNavigationTree = false;
      }

      public override void OnPageShow()
      {
         RefreshPageParameters();
      }

      public override void OnPageUnshow()
      {
         // Dirty is reset on every unshow, whether or not any value changed.
         Dirty = false;
      }
      
      private void m_dcBusReferenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
      }

   }
}
