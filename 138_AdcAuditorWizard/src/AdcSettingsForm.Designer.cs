using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AdcAuditorWizard
{
    partial class AdcSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Button helpButton;
        private Panel panel1;
        private Button okButton;
        private Button cancelButton;
        private Button auditorButton;
        private Label auditorLabel;
        private DataGridView dataGridView1;
        private Label label2;
        private Panel pf750Panel;
        private AdcConfigControl adcConfigControl1;
        private Label label3;
        private AutoHelp autoHelp1;
        private MyDGVCheckBoxColumn myDGVCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn6;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn7;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn8;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn9;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn10;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn11;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn12;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn13;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn14;
        private MyDGVCheckBoxColumn PortAllCol;
        private DataGridViewCheckBoxColumn Port0Col;
        private DataGridViewCheckBoxColumn Port1Col;
        private DataGridViewCheckBoxColumn Port2Col;
        private DataGridViewCheckBoxColumn Port3Col;
        private DataGridViewCheckBoxColumn Port4Col;
        private DataGridViewCheckBoxColumn Port5Col;
        private DataGridViewCheckBoxColumn Port6Col;
        private DataGridViewCheckBoxColumn Port7Col;
        private DataGridViewCheckBoxColumn Port8Col;
        private DataGridViewCheckBoxColumn Port9Col;
        private DataGridViewCheckBoxColumn Port10Col;
        private DataGridViewCheckBoxColumn Port11Col;
        private DataGridViewCheckBoxColumn Port12Col;
        private DataGridViewCheckBoxColumn Port13Col;
        private DataGridViewCheckBoxColumn Port14Col;
        private TextBox passwordTextBox;
        private Panel safetyPanel;
        private GroupBox groupBox1;
        private Label label4;
        private Label label1;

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


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdcSettingsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.helpButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.auditorButton = new System.Windows.Forms.Button();
            this.auditorLabel = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.PortAllCol = new AdcAuditorWizard.MyDGVCheckBoxColumn();
            this.Port0Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port1Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port2Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port3Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port4Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port5Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port6Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port7Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port8Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port9Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port10Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port11Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port12Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port13Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Port14Col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.pf750Panel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.myDGVCheckBoxColumn1 = new AdcAuditorWizard.MyDGVCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn9 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn10 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn11 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn12 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn13 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn14 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.adcConfigControl1 = new AdcAuditorWizard.AdcConfigControl();
            this.autoHelp1 = new AutoHelp(this.components);
            this.safetyPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.pf750Panel.SuspendLayout();
            this.safetyPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.helpButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
            // 
            // auditorButton
            // 
            resources.ApplyResources(this.auditorButton, "auditorButton");
            this.auditorButton.Name = "auditorButton";
            this.auditorButton.UseVisualStyleBackColor = true;
            this.auditorButton.Click += new System.EventHandler(this.auditorButton_Click);
            // 
            // auditorLabel
            // 
            resources.ApplyResources(this.auditorLabel, "auditorLabel");
            this.auditorLabel.Name = "auditorLabel";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PortAllCol,
            this.Port0Col,
            this.Port1Col,
            this.Port2Col,
            this.Port3Col,
            this.Port4Col,
            this.Port5Col,
            this.Port6Col,
            this.Port7Col,
            this.Port8Col,
            this.Port9Col,
            this.Port10Col,
            this.Port11Col,
            this.Port12Col,
            this.Port13Col,
            this.Port14Col});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseUp);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // PortAllCol
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = false;
            this.PortAllCol.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.PortAllCol, "PortAllCol");
            this.PortAllCol.Name = "PortAllCol";
            this.PortAllCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PortAllCol.ThreeState = true;
            // 
            // Port0Col
            // 
            resources.ApplyResources(this.Port0Col, "Port0Col");
            this.Port0Col.Name = "Port0Col";
            this.Port0Col.ReadOnly = true;
            this.Port0Col.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Port0Col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Port1Col
            // 
            resources.ApplyResources(this.Port1Col, "Port1Col");
            this.Port1Col.Name = "Port1Col";
            // 
            // Port2Col
            // 
            resources.ApplyResources(this.Port2Col, "Port2Col");
            this.Port2Col.Name = "Port2Col";
            // 
            // Port3Col
            // 
            resources.ApplyResources(this.Port3Col, "Port3Col");
            this.Port3Col.Name = "Port3Col";
            // 
            // Port4Col
            // 
            resources.ApplyResources(this.Port4Col, "Port4Col");
            this.Port4Col.Name = "Port4Col";
            // 
            // Port5Col
            // 
            resources.ApplyResources(this.Port5Col, "Port5Col");
            this.Port5Col.Name = "Port5Col";
            // 
            // Port6Col
            // 
            resources.ApplyResources(this.Port6Col, "Port6Col");
            this.Port6Col.Name = "Port6Col";
            // 
            // Port7Col
            // 
            resources.ApplyResources(this.Port7Col, "Port7Col");
            this.Port7Col.Name = "Port7Col";
            // 
            // Port8Col
            // 
            resources.ApplyResources(this.Port8Col, "Port8Col");
            this.Port8Col.Name = "Port8Col";
            // 
            // Port9Col
            // 
            resources.ApplyResources(this.Port9Col, "Port9Col");
            this.Port9Col.Name = "Port9Col";
            // 
            // Port10Col
            // 
            resources.ApplyResources(this.Port10Col, "Port10Col");
            this.Port10Col.Name = "Port10Col";
            // 
            // Port11Col
            // 
            resources.ApplyResources(this.Port11Col, "Port11Col");
            this.Port11Col.Name = "Port11Col";
            // 
            // Port12Col
            // 
            resources.ApplyResources(this.Port12Col, "Port12Col");
            this.Port12Col.Name = "Port12Col";
            // 
            // Port13Col
            // 
            resources.ApplyResources(this.Port13Col, "Port13Col");
            this.Port13Col.Name = "Port13Col";
            // 
            // Port14Col
            // 
            resources.ApplyResources(this.Port14Col, "Port14Col");
            this.Port14Col.Name = "Port14Col";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pf750Panel
            // 
            this.pf750Panel.Controls.Add(this.label3);
            this.pf750Panel.Controls.Add(this.label2);
            this.pf750Panel.Controls.Add(this.auditorButton);
            this.pf750Panel.Controls.Add(this.dataGridView1);
            this.pf750Panel.Controls.Add(this.auditorLabel);
            resources.ApplyResources(this.pf750Panel, "pf750Panel");
            this.pf750Panel.Name = "pf750Panel";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // myDGVCheckBoxColumn1
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = false;
            this.myDGVCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.myDGVCheckBoxColumn1, "myDGVCheckBoxColumn1");
            this.myDGVCheckBoxColumn1.Name = "myDGVCheckBoxColumn1";
            this.myDGVCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.myDGVCheckBoxColumn1.ThreeState = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn2, "dataGridViewCheckBoxColumn2");
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            // 
            // dataGridViewCheckBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn3, "dataGridViewCheckBoxColumn3");
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            // 
            // dataGridViewCheckBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn4, "dataGridViewCheckBoxColumn4");
            this.dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            // 
            // dataGridViewCheckBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn5, "dataGridViewCheckBoxColumn5");
            this.dataGridViewCheckBoxColumn5.Name = "dataGridViewCheckBoxColumn5";
            // 
            // dataGridViewCheckBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn6, "dataGridViewCheckBoxColumn6");
            this.dataGridViewCheckBoxColumn6.Name = "dataGridViewCheckBoxColumn6";
            // 
            // dataGridViewCheckBoxColumn7
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn7, "dataGridViewCheckBoxColumn7");
            this.dataGridViewCheckBoxColumn7.Name = "dataGridViewCheckBoxColumn7";
            // 
            // dataGridViewCheckBoxColumn8
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn8, "dataGridViewCheckBoxColumn8");
            this.dataGridViewCheckBoxColumn8.Name = "dataGridViewCheckBoxColumn8";
            // 
            // dataGridViewCheckBoxColumn9
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn9, "dataGridViewCheckBoxColumn9");
            this.dataGridViewCheckBoxColumn9.Name = "dataGridViewCheckBoxColumn9";
            // 
            // dataGridViewCheckBoxColumn10
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn10, "dataGridViewCheckBoxColumn10");
            this.dataGridViewCheckBoxColumn10.Name = "dataGridViewCheckBoxColumn10";
            // 
            // dataGridViewCheckBoxColumn11
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn11, "dataGridViewCheckBoxColumn11");
            this.dataGridViewCheckBoxColumn11.Name = "dataGridViewCheckBoxColumn11";
            // 
            // dataGridViewCheckBoxColumn12
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn12, "dataGridViewCheckBoxColumn12");
            this.dataGridViewCheckBoxColumn12.Name = "dataGridViewCheckBoxColumn12";
            // 
            // dataGridViewCheckBoxColumn13
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn13, "dataGridViewCheckBoxColumn13");
            this.dataGridViewCheckBoxColumn13.Name = "dataGridViewCheckBoxColumn13";
            // 
            // dataGridViewCheckBoxColumn14
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn14, "dataGridViewCheckBoxColumn14");
            this.dataGridViewCheckBoxColumn14.Name = "dataGridViewCheckBoxColumn14";
            // 
            // adcConfigControl1
            // 
            resources.ApplyResources(this.adcConfigControl1, "adcConfigControl1");
            this.adcConfigControl1.Name = "adcConfigControl1";
            this.adcConfigControl1.SafetyCardPort = -1;
            this.adcConfigControl1.AdcSettingsChanged += new System.EventHandler<System.EventArgs>(this.adcConfigControl1_AdcSettingsChanged);
            // 
            // autoHelp1
            // 
            this.autoHelp1.OverrideHelpFileName = "PVDrives";
            if (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
            {
                this.autoHelp1.RegistryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Fenlevio Software\\DrivesAOP";
            }
            else
            {
                this.autoHelp1.RegistryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Fenlevio Software\\DrivesAOP";
            }
            this.autoHelp1.RegistryKeyValue = "PeripheralGroupsPath";
            // 
            // safetyPanel
            // 
            this.safetyPanel.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.safetyPanel, "safetyPanel");
            this.safetyPanel.Name = "safetyPanel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.passwordTextBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // AdcSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.adcConfigControl1);
            this.Controls.Add(this.safetyPanel);
            this.Controls.Add(this.pf750Panel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AdcSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.autoHelp1.SetUseAutoHelp(this, true);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.pf750Panel.ResumeLayout(false);
            this.pf750Panel.PerformLayout();
            this.safetyPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
