namespace PF755_StartupWizard
{
    partial class PF755_Encoder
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
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Encoder));
          this.titleLabel = new System.Windows.Forms.Label();
          this.E0ConfigDU4 = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
          this.E0ConfigDU1 = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
          this.E0ConfigDU2 = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
          this.E0ConfigDU0 = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
          this.E0ConfigDU5 = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigCheck5 = new RADrvWizardControls.ParameterCheckBox();
          this.Enc0PPRDU = new RADrvWizardControls.ParameterDescUnits();
          this.Enc0PPR = new RADrvWizardControls.ParameterTextBox();
          this.F0LossConfigDU = new RADrvWizardControls.ParameterDescUnits();
          this.F0LossConfigCB = new RADrvWizardControls.ParameterComboBox();
          this.Enc0GB = new System.Windows.Forms.GroupBox();
          this.E1ConfigCheck1 = new RADrvWizardControls.ParameterCheckBox();
          this.E1ConfigCheck4 = new RADrvWizardControls.ParameterCheckBox();
          this.E1ConfigCheck2 = new RADrvWizardControls.ParameterCheckBox();
          this.E1ConfigCheck5 = new RADrvWizardControls.ParameterCheckBox();
          this.HomingConfigCheck = new RADrvWizardControls.ParameterCheckBox();
          this.Enc1PPR = new RADrvWizardControls.ParameterTextBox();
          this.E1ConfigCheck0 = new RADrvWizardControls.ParameterCheckBox();
          this.F1LossConfigCB = new RADrvWizardControls.ParameterComboBox();
          this.Enc1GB = new System.Windows.Forms.GroupBox();
          this.E1ConfigDU0 = new RADrvWizardControls.ParameterDescUnits();
          this.F1LossConfigDU = new RADrvWizardControls.ParameterDescUnits();
          this.E1ConfigDU1 = new RADrvWizardControls.ParameterDescUnits();
          this.E1ConfigDU4 = new RADrvWizardControls.ParameterDescUnits();
          this.Enc1PPRDU = new RADrvWizardControls.ParameterDescUnits();
          this.E1ConfigDU2 = new RADrvWizardControls.ParameterDescUnits();
          this.E1ConfigDU5 = new RADrvWizardControls.ParameterDescUnits();
          this.HomingConfigDU = new RADrvWizardControls.ParameterDescUnits();
          this.E0ConfigDU4.SuspendLayout();
          this.E0ConfigDU1.SuspendLayout();
          this.E0ConfigDU2.SuspendLayout();
          this.E0ConfigDU0.SuspendLayout();
          this.E0ConfigDU5.SuspendLayout();
          this.Enc0PPRDU.SuspendLayout();
          this.F0LossConfigDU.SuspendLayout();
          this.Enc0GB.SuspendLayout();
          this.Enc1GB.SuspendLayout();
          this.E1ConfigDU0.SuspendLayout();
          this.F1LossConfigDU.SuspendLayout();
          this.E1ConfigDU1.SuspendLayout();
          this.E1ConfigDU4.SuspendLayout();
          this.Enc1PPRDU.SuspendLayout();
          this.E1ConfigDU2.SuspendLayout();
          this.E1ConfigDU5.SuspendLayout();
          this.HomingConfigDU.SuspendLayout();
          this.SuspendLayout();
          // 
          // titleLabel
          // 
          this.titleLabel.AccessibleDescription = null;
          this.titleLabel.AccessibleName = null;
          resources.ApplyResources(this.titleLabel, "titleLabel");
          this.titleLabel.Name = "titleLabel";
          // 
          // E0ConfigDU4
          // 
          this.E0ConfigDU4.AccessibleDescription = null;
          this.E0ConfigDU4.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigDU4, "E0ConfigDU4");
          this.E0ConfigDU4.BackgroundImage = null;
          this.E0ConfigDU4.Controls.Add(this.E0ConfigCheck4);
          this.E0ConfigDU4.Font = null;
          this.E0ConfigDU4.Name = "E0ConfigDU4";
          // 
          // E0ConfigCheck4
          // 
          this.E0ConfigCheck4.AccessibleDescription = null;
          this.E0ConfigCheck4.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigCheck4, "E0ConfigCheck4");
          this.E0ConfigCheck4.BackgroundImage = null;
          this.E0ConfigCheck4.BitNumber = 4;
          this.E0ConfigCheck4.Font = null;
          this.E0ConfigCheck4.KeepFocusWhenInvalid = false;
          this.E0ConfigCheck4.Name = "E0ConfigCheck4";
          this.E0ConfigCheck4.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E0ConfigCheck4.ParameterNumber = ((short)(1));
          this.E0ConfigCheck4.Tag = "";
          this.E0ConfigCheck4.UseVisualStyleBackColor = true;
          // 
          // E0ConfigDU1
          // 
          this.E0ConfigDU1.AccessibleDescription = null;
          this.E0ConfigDU1.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigDU1, "E0ConfigDU1");
          this.E0ConfigDU1.BackgroundImage = null;
          this.E0ConfigDU1.Controls.Add(this.E0ConfigCheck1);
          this.E0ConfigDU1.Font = null;
          this.E0ConfigDU1.Name = "E0ConfigDU1";
          // 
          // E0ConfigCheck1
          // 
          this.E0ConfigCheck1.AccessibleDescription = null;
          this.E0ConfigCheck1.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigCheck1, "E0ConfigCheck1");
          this.E0ConfigCheck1.BackgroundImage = null;
          this.E0ConfigCheck1.BitNumber = 1;
          this.E0ConfigCheck1.Font = null;
          this.E0ConfigCheck1.KeepFocusWhenInvalid = false;
          this.E0ConfigCheck1.Name = "E0ConfigCheck1";
          this.E0ConfigCheck1.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E0ConfigCheck1.ParameterNumber = ((short)(1));
          this.E0ConfigCheck1.Tag = "";
          this.E0ConfigCheck1.UseVisualStyleBackColor = true;
          // 
          // E0ConfigDU2
          // 
          this.E0ConfigDU2.AccessibleDescription = null;
          this.E0ConfigDU2.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigDU2, "E0ConfigDU2");
          this.E0ConfigDU2.BackgroundImage = null;
          this.E0ConfigDU2.Controls.Add(this.E0ConfigCheck2);
          this.E0ConfigDU2.Font = null;
          this.E0ConfigDU2.Name = "E0ConfigDU2";
          // 
          // E0ConfigCheck2
          // 
          this.E0ConfigCheck2.AccessibleDescription = null;
          this.E0ConfigCheck2.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigCheck2, "E0ConfigCheck2");
          this.E0ConfigCheck2.BackgroundImage = null;
          this.E0ConfigCheck2.BitNumber = 2;
          this.E0ConfigCheck2.Font = null;
          this.E0ConfigCheck2.KeepFocusWhenInvalid = false;
          this.E0ConfigCheck2.Name = "E0ConfigCheck2";
          this.E0ConfigCheck2.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E0ConfigCheck2.ParameterNumber = ((short)(1));
          this.E0ConfigCheck2.Tag = "";
          this.E0ConfigCheck2.UseVisualStyleBackColor = true;
          // 
          // E0ConfigDU0
          // 
          this.E0ConfigDU0.AccessibleDescription = null;
          this.E0ConfigDU0.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigDU0, "E0ConfigDU0");
          this.E0ConfigDU0.BackgroundImage = null;
          this.E0ConfigDU0.Controls.Add(this.E0ConfigCheck0);
          this.E0ConfigDU0.Font = null;
          this.E0ConfigDU0.Name = "E0ConfigDU0";
          // 
          // E0ConfigCheck0
          // 
          this.E0ConfigCheck0.AccessibleDescription = null;
          this.E0ConfigCheck0.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigCheck0, "E0ConfigCheck0");
          this.E0ConfigCheck0.BackgroundImage = null;
          this.E0ConfigCheck0.Font = null;
          this.E0ConfigCheck0.KeepFocusWhenInvalid = false;
          this.E0ConfigCheck0.Name = "E0ConfigCheck0";
          this.E0ConfigCheck0.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E0ConfigCheck0.ParameterNumber = ((short)(1));
          this.E0ConfigCheck0.Tag = "";
          this.E0ConfigCheck0.UseVisualStyleBackColor = true;
          // 
          // E0ConfigDU5
          // 
          this.E0ConfigDU5.AccessibleDescription = null;
          this.E0ConfigDU5.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigDU5, "E0ConfigDU5");
          this.E0ConfigDU5.BackgroundImage = null;
          this.E0ConfigDU5.Controls.Add(this.E0ConfigCheck5);
          this.E0ConfigDU5.Font = null;
          this.E0ConfigDU5.Name = "E0ConfigDU5";
          // 
          // E0ConfigCheck5
          // 
          this.E0ConfigCheck5.AccessibleDescription = null;
          this.E0ConfigCheck5.AccessibleName = null;
          resources.ApplyResources(this.E0ConfigCheck5, "E0ConfigCheck5");
          this.E0ConfigCheck5.BackgroundImage = null;
          this.E0ConfigCheck5.BitNumber = 5;
          this.E0ConfigCheck5.Font = null;
          this.E0ConfigCheck5.KeepFocusWhenInvalid = false;
          this.E0ConfigCheck5.Name = "E0ConfigCheck5";
          this.E0ConfigCheck5.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E0ConfigCheck5.ParameterNumber = ((short)(1));
          this.E0ConfigCheck5.Tag = "";
          this.E0ConfigCheck5.UseVisualStyleBackColor = true;
          // 
          // Enc0PPRDU
          // 
          this.Enc0PPRDU.AccessibleDescription = null;
          this.Enc0PPRDU.AccessibleName = null;
          resources.ApplyResources(this.Enc0PPRDU, "Enc0PPRDU");
          this.Enc0PPRDU.BackgroundImage = null;
          this.Enc0PPRDU.Controls.Add(this.Enc0PPR);
          this.Enc0PPRDU.Font = null;
          this.Enc0PPRDU.Name = "Enc0PPRDU";
          // 
          // Enc0PPR
          // 
          this.Enc0PPR.AccessibleDescription = null;
          this.Enc0PPR.AccessibleName = null;
          resources.ApplyResources(this.Enc0PPR, "Enc0PPR");
          this.Enc0PPR.BackgroundImage = null;
          this.Enc0PPR.Font = null;
          this.Enc0PPR.KeepFocusWhenInvalid = false;
          this.Enc0PPR.Name = "Enc0PPR";
          this.Enc0PPR.OverrideParameterBounds = false;
          this.Enc0PPR.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
          this.Enc0PPR.PortNumber = ((short)(0));
          this.Enc0PPR.UserEngMaxValue = "0";
          this.Enc0PPR.UserEngMinValue = "0";
          this.Enc0PPR.UserInternalMaxValue = 0;
          this.Enc0PPR.UserInternalMinValue = 0;
          // 
          // F0LossConfigDU
          // 
          this.F0LossConfigDU.AccessibleDescription = null;
          this.F0LossConfigDU.AccessibleName = null;
          resources.ApplyResources(this.F0LossConfigDU, "F0LossConfigDU");
          this.F0LossConfigDU.BackgroundImage = null;
          this.F0LossConfigDU.Controls.Add(this.F0LossConfigCB);
          this.F0LossConfigDU.Font = null;
          this.F0LossConfigDU.Name = "F0LossConfigDU";
          // 
          // F0LossConfigCB
          // 
          this.F0LossConfigCB.AccessibleDescription = null;
          this.F0LossConfigCB.AccessibleName = null;
          this.F0LossConfigCB.AllowReserved = false;
          resources.ApplyResources(this.F0LossConfigCB, "F0LossConfigCB");
          this.F0LossConfigCB.BackgroundImage = null;
          this.F0LossConfigCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.F0LossConfigCB.Font = null;
          this.F0LossConfigCB.FormattingEnabled = true;
          this.F0LossConfigCB.HideReserved = true;
          this.F0LossConfigCB.KeepFocusWhenInvalid = false;
          this.F0LossConfigCB.Name = "F0LossConfigCB";
          this.F0LossConfigCB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
          this.F0LossConfigCB.PortNumber = ((short)(0));
          this.F0LossConfigCB.SelectedEnum = -1;
          // 
          // Enc0GB
          // 
          this.Enc0GB.AccessibleDescription = null;
          this.Enc0GB.AccessibleName = null;
          resources.ApplyResources(this.Enc0GB, "Enc0GB");
          this.Enc0GB.BackgroundImage = null;
          this.Enc0GB.Controls.Add(this.E0ConfigDU0);
          this.Enc0GB.Controls.Add(this.F0LossConfigDU);
          this.Enc0GB.Controls.Add(this.E0ConfigDU2);
          this.Enc0GB.Controls.Add(this.Enc0PPRDU);
          this.Enc0GB.Controls.Add(this.E0ConfigDU1);
          this.Enc0GB.Controls.Add(this.E0ConfigDU5);
          this.Enc0GB.Controls.Add(this.E0ConfigDU4);
          this.Enc0GB.Font = null;
          this.Enc0GB.Name = "Enc0GB";
          this.Enc0GB.TabStop = false;
          // 
          // E1ConfigCheck1
          // 
          this.E1ConfigCheck1.AccessibleDescription = null;
          this.E1ConfigCheck1.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigCheck1, "E1ConfigCheck1");
          this.E1ConfigCheck1.BackgroundImage = null;
          this.E1ConfigCheck1.BitNumber = 1;
          this.E1ConfigCheck1.Font = null;
          this.E1ConfigCheck1.KeepFocusWhenInvalid = false;
          this.E1ConfigCheck1.Name = "E1ConfigCheck1";
          this.E1ConfigCheck1.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E1ConfigCheck1.ParameterNumber = ((short)(1));
          this.E1ConfigCheck1.Tag = "";
          this.E1ConfigCheck1.UseVisualStyleBackColor = true;
          // 
          // E1ConfigCheck4
          // 
          this.E1ConfigCheck4.AccessibleDescription = null;
          this.E1ConfigCheck4.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigCheck4, "E1ConfigCheck4");
          this.E1ConfigCheck4.BackgroundImage = null;
          this.E1ConfigCheck4.BitNumber = 4;
          this.E1ConfigCheck4.Font = null;
          this.E1ConfigCheck4.KeepFocusWhenInvalid = false;
          this.E1ConfigCheck4.Name = "E1ConfigCheck4";
          this.E1ConfigCheck4.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E1ConfigCheck4.ParameterNumber = ((short)(1));
          this.E1ConfigCheck4.Tag = "";
          this.E1ConfigCheck4.UseVisualStyleBackColor = true;
          // 
          // E1ConfigCheck2
          // 
          this.E1ConfigCheck2.AccessibleDescription = null;
          this.E1ConfigCheck2.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigCheck2, "E1ConfigCheck2");
          this.E1ConfigCheck2.BackgroundImage = null;
          this.E1ConfigCheck2.BitNumber = 2;
          this.E1ConfigCheck2.Font = null;
          this.E1ConfigCheck2.KeepFocusWhenInvalid = false;
          this.E1ConfigCheck2.Name = "E1ConfigCheck2";
          this.E1ConfigCheck2.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E1ConfigCheck2.ParameterNumber = ((short)(1));
          this.E1ConfigCheck2.Tag = "";
          this.E1ConfigCheck2.UseVisualStyleBackColor = true;
          // 
          // E1ConfigCheck5
          // 
          this.E1ConfigCheck5.AccessibleDescription = null;
          this.E1ConfigCheck5.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigCheck5, "E1ConfigCheck5");
          this.E1ConfigCheck5.BackgroundImage = null;
          this.E1ConfigCheck5.BitNumber = 5;
          this.E1ConfigCheck5.Font = null;
          this.E1ConfigCheck5.KeepFocusWhenInvalid = false;
          this.E1ConfigCheck5.Name = "E1ConfigCheck5";
          this.E1ConfigCheck5.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E1ConfigCheck5.ParameterNumber = ((short)(1));
          this.E1ConfigCheck5.Tag = "";
          this.E1ConfigCheck5.UseVisualStyleBackColor = true;
          // 
          // HomingConfigCheck
          // 
          this.HomingConfigCheck.AccessibleDescription = null;
          this.HomingConfigCheck.AccessibleName = null;
          resources.ApplyResources(this.HomingConfigCheck, "HomingConfigCheck");
          this.HomingConfigCheck.BackgroundImage = null;
          this.HomingConfigCheck.Font = null;
          this.HomingConfigCheck.KeepFocusWhenInvalid = false;
          this.HomingConfigCheck.Name = "HomingConfigCheck";
          this.HomingConfigCheck.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
          this.HomingConfigCheck.Tag = "";
          this.HomingConfigCheck.UseVisualStyleBackColor = true;
          // 
          // Enc1PPR
          // 
          this.Enc1PPR.AccessibleDescription = null;
          this.Enc1PPR.AccessibleName = null;
          resources.ApplyResources(this.Enc1PPR, "Enc1PPR");
          this.Enc1PPR.BackgroundImage = null;
          this.Enc1PPR.Font = null;
          this.Enc1PPR.KeepFocusWhenInvalid = false;
          this.Enc1PPR.Name = "Enc1PPR";
          this.Enc1PPR.OverrideParameterBounds = false;
          this.Enc1PPR.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
          this.Enc1PPR.PortNumber = ((short)(0));
          this.Enc1PPR.UserEngMaxValue = "0";
          this.Enc1PPR.UserEngMinValue = "0";
          this.Enc1PPR.UserInternalMaxValue = 0;
          this.Enc1PPR.UserInternalMinValue = 0;
          // 
          // E1ConfigCheck0
          // 
          this.E1ConfigCheck0.AccessibleDescription = null;
          this.E1ConfigCheck0.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigCheck0, "E1ConfigCheck0");
          this.E1ConfigCheck0.BackgroundImage = null;
          this.E1ConfigCheck0.Font = null;
          this.E1ConfigCheck0.KeepFocusWhenInvalid = false;
          this.E1ConfigCheck0.Name = "E1ConfigCheck0";
          this.E1ConfigCheck0.ParameterID = new ZenmeTro.ParameterID(0, 1, ZenmeTro.ParameterType.RealParameter);
          this.E1ConfigCheck0.ParameterNumber = ((short)(1));
          this.E1ConfigCheck0.Tag = "";
          this.E1ConfigCheck0.UseVisualStyleBackColor = true;
          // 
          // F1LossConfigCB
          // 
          this.F1LossConfigCB.AccessibleDescription = null;
          this.F1LossConfigCB.AccessibleName = null;
          this.F1LossConfigCB.AllowReserved = false;
          resources.ApplyResources(this.F1LossConfigCB, "F1LossConfigCB");
          this.F1LossConfigCB.BackgroundImage = null;
          this.F1LossConfigCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.F1LossConfigCB.Font = null;
          this.F1LossConfigCB.FormattingEnabled = true;
          this.F1LossConfigCB.HideReserved = true;
          this.F1LossConfigCB.KeepFocusWhenInvalid = false;
          this.F1LossConfigCB.Name = "F1LossConfigCB";
          this.F1LossConfigCB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
          this.F1LossConfigCB.PortNumber = ((short)(0));
          this.F1LossConfigCB.SelectedEnum = -1;
          // 
          // Enc1GB
          // 
          this.Enc1GB.AccessibleDescription = null;
          this.Enc1GB.AccessibleName = null;
          resources.ApplyResources(this.Enc1GB, "Enc1GB");
          this.Enc1GB.BackgroundImage = null;
          this.Enc1GB.Controls.Add(this.E1ConfigDU0);
          this.Enc1GB.Controls.Add(this.F1LossConfigDU);
          this.Enc1GB.Controls.Add(this.E1ConfigDU1);
          this.Enc1GB.Controls.Add(this.E1ConfigDU4);
          this.Enc1GB.Controls.Add(this.Enc1PPRDU);
          this.Enc1GB.Controls.Add(this.E1ConfigDU2);
          this.Enc1GB.Controls.Add(this.E1ConfigDU5);
          this.Enc1GB.Name = "Enc1GB";
          this.Enc1GB.TabStop = false;
          // 
          // E1ConfigDU0
          // 
          this.E1ConfigDU0.AccessibleDescription = null;
          this.E1ConfigDU0.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigDU0, "E1ConfigDU0");
          this.E1ConfigDU0.BackgroundImage = null;
          this.E1ConfigDU0.Controls.Add(this.E1ConfigCheck0);
          this.E1ConfigDU0.Font = null;
          this.E1ConfigDU0.Name = "E1ConfigDU0";
          // 
          // F1LossConfigDU
          // 
          this.F1LossConfigDU.AccessibleDescription = null;
          this.F1LossConfigDU.AccessibleName = null;
          resources.ApplyResources(this.F1LossConfigDU, "F1LossConfigDU");
          this.F1LossConfigDU.BackgroundImage = null;
          this.F1LossConfigDU.Controls.Add(this.F1LossConfigCB);
          this.F1LossConfigDU.Font = null;
          this.F1LossConfigDU.Name = "F1LossConfigDU";
          // 
          // E1ConfigDU1
          // 
          this.E1ConfigDU1.AccessibleDescription = null;
          this.E1ConfigDU1.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigDU1, "E1ConfigDU1");
          this.E1ConfigDU1.BackgroundImage = null;
          this.E1ConfigDU1.Controls.Add(this.E1ConfigCheck1);
          this.E1ConfigDU1.Font = null;
          this.E1ConfigDU1.Name = "E1ConfigDU1";
          // 
          // E1ConfigDU4
          // 
          this.E1ConfigDU4.AccessibleDescription = null;
          this.E1ConfigDU4.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigDU4, "E1ConfigDU4");
          this.E1ConfigDU4.BackgroundImage = null;
          this.E1ConfigDU4.Controls.Add(this.E1ConfigCheck4);
          this.E1ConfigDU4.Font = null;
          this.E1ConfigDU4.Name = "E1ConfigDU4";
          // 
          // Enc1PPRDU
          // 
          this.Enc1PPRDU.AccessibleDescription = null;
          this.Enc1PPRDU.AccessibleName = null;
          resources.ApplyResources(this.Enc1PPRDU, "Enc1PPRDU");
          this.Enc1PPRDU.BackgroundImage = null;
          this.Enc1PPRDU.Controls.Add(this.Enc1PPR);
          this.Enc1PPRDU.Font = null;
          this.Enc1PPRDU.Name = "Enc1PPRDU";
          // 
          // E1ConfigDU2
          // 
          this.E1ConfigDU2.AccessibleDescription = null;
          this.E1ConfigDU2.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigDU2, "E1ConfigDU2");
          this.E1ConfigDU2.BackgroundImage = null;
          this.E1ConfigDU2.Controls.Add(this.E1ConfigCheck2);
          this.E1ConfigDU2.Font = null;
          this.E1ConfigDU2.Name = "E1ConfigDU2";
          // 
          // E1ConfigDU5
          // 
          this.E1ConfigDU5.AccessibleDescription = null;
          this.E1ConfigDU5.AccessibleName = null;
          resources.ApplyResources(this.E1ConfigDU5, "E1ConfigDU5");
          this.E1ConfigDU5.BackgroundImage = null;
          this.E1ConfigDU5.Controls.Add(this.E1ConfigCheck5);
          this.E1ConfigDU5.Font = null;
          this.E1ConfigDU5.Name = "E1ConfigDU5";
          // 
          // HomingConfigDU
          // 
          this.HomingConfigDU.AccessibleDescription = null;
          this.HomingConfigDU.AccessibleName = null;
          resources.ApplyResources(this.HomingConfigDU, "HomingConfigDU");
          this.HomingConfigDU.BackgroundImage = null;
          this.HomingConfigDU.Controls.Add(this.HomingConfigCheck);
          this.HomingConfigDU.Font = null;
          this.HomingConfigDU.Name = "HomingConfigDU";
          // 
          // PF755_Encoder
          // 
          this.AccessibleDescription = null;
          this.AccessibleName = null;
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.BackgroundImage = null;
          this.Controls.Add(this.Enc0GB);
          this.Controls.Add(this.Enc1GB);
          this.Controls.Add(this.HomingConfigDU);
          this.Controls.Add(this.titleLabel);
          this.Font = null;
          this.Name = "PF755_Encoder";
          this.E0ConfigDU4.ResumeLayout(false);
          this.E0ConfigDU4.PerformLayout();
          this.E0ConfigDU1.ResumeLayout(false);
          this.E0ConfigDU1.PerformLayout();
          this.E0ConfigDU2.ResumeLayout(false);
          this.E0ConfigDU2.PerformLayout();
          this.E0ConfigDU0.ResumeLayout(false);
          this.E0ConfigDU0.PerformLayout();
          this.E0ConfigDU5.ResumeLayout(false);
          this.E0ConfigDU5.PerformLayout();
          this.Enc0PPRDU.ResumeLayout(false);
          this.Enc0PPRDU.PerformLayout();
          this.F0LossConfigDU.ResumeLayout(false);
          this.Enc0GB.ResumeLayout(false);
          this.Enc1GB.ResumeLayout(false);
          this.E1ConfigDU0.ResumeLayout(false);
          this.E1ConfigDU0.PerformLayout();
          this.F1LossConfigDU.ResumeLayout(false);
          this.E1ConfigDU1.ResumeLayout(false);
          this.E1ConfigDU1.PerformLayout();
          this.E1ConfigDU4.ResumeLayout(false);
          this.E1ConfigDU4.PerformLayout();
          this.Enc1PPRDU.ResumeLayout(false);
          this.Enc1PPRDU.PerformLayout();
          this.E1ConfigDU2.ResumeLayout(false);
          this.E1ConfigDU2.PerformLayout();
          this.E1ConfigDU5.ResumeLayout(false);
          this.E1ConfigDU5.PerformLayout();
          this.HomingConfigDU.ResumeLayout(false);
          this.HomingConfigDU.PerformLayout();
          this.ResumeLayout(false);
      }
    #endregion

      protected System.Windows.Forms.Label titleLabel;
      private RADrvWizardControls.ParameterDescUnits E0ConfigDU4;
      private RADrvWizardControls.ParameterCheckBox E0ConfigCheck4;
      private RADrvWizardControls.ParameterDescUnits E0ConfigDU1;
      private RADrvWizardControls.ParameterCheckBox E0ConfigCheck1;
      private RADrvWizardControls.ParameterDescUnits E0ConfigDU2;
      private RADrvWizardControls.ParameterCheckBox E0ConfigCheck2;
      private RADrvWizardControls.ParameterDescUnits E0ConfigDU0;
      private RADrvWizardControls.ParameterCheckBox E0ConfigCheck0;
      private RADrvWizardControls.ParameterDescUnits E0ConfigDU5;
      private RADrvWizardControls.ParameterCheckBox E0ConfigCheck5;
      private RADrvWizardControls.ParameterDescUnits Enc0PPRDU;
      private RADrvWizardControls.ParameterTextBox Enc0PPR;
      private RADrvWizardControls.ParameterDescUnits F0LossConfigDU;
      private RADrvWizardControls.ParameterComboBox F0LossConfigCB;
      protected System.Windows.Forms.GroupBox Enc0GB;
      private RADrvWizardControls.ParameterCheckBox E1ConfigCheck1;
      private RADrvWizardControls.ParameterCheckBox E1ConfigCheck4;
      private RADrvWizardControls.ParameterCheckBox E1ConfigCheck2;
      private RADrvWizardControls.ParameterCheckBox E1ConfigCheck5;
      private RADrvWizardControls.ParameterCheckBox HomingConfigCheck;
      private RADrvWizardControls.ParameterTextBox Enc1PPR;
      private RADrvWizardControls.ParameterCheckBox E1ConfigCheck0;
      private RADrvWizardControls.ParameterComboBox F1LossConfigCB;
      protected System.Windows.Forms.GroupBox Enc1GB;
      private RADrvWizardControls.ParameterDescUnits E1ConfigDU0;
      private RADrvWizardControls.ParameterDescUnits F1LossConfigDU;
      private RADrvWizardControls.ParameterDescUnits E1ConfigDU1;
      private RADrvWizardControls.ParameterDescUnits E1ConfigDU4;
      private RADrvWizardControls.ParameterDescUnits Enc1PPRDU;
      private RADrvWizardControls.ParameterDescUnits E1ConfigDU2;
      private RADrvWizardControls.ParameterDescUnits E1ConfigDU5;
      private RADrvWizardControls.ParameterDescUnits HomingConfigDU;
    }
}
