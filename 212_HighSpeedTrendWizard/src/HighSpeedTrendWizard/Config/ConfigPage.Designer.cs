using ZenmeTro;
using RADrvWizardControls;
using HighSpeedTrendWizard.My.Resources;
using Resources = HighSpeedTrendWizard.My.Resources;
using HighSpeedTrendWizard.TrendForm;

namespace HighSpeedTrendWizard.Config
{
    partial class ConfigPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            m_isDisposed = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigPage));
            this.trendBuffersGrid = new System.Windows.Forms.DataGridView();
            this.DgvUseColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DgvParameterColumn = new TrendParamEditColumn();
            this.DgvBitPosColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.trendModeComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.driveStatusTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.trendStatusTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.triggerConditionComboBox = new System.Windows.Forms.ComboBox();
            this.preTriggerUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.intervalUpDown = new System.Windows.Forms.NumericUpDown();
            this.intervalUnitsLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.parBRadioButton = new System.Windows.Forms.RadioButton();
            this.triggerValRadioButton = new System.Windows.Forms.RadioButton();
            this.triggerBitDropDown = new System.Windows.Forms.ComboBox();
            this.triggerValueUnitsLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BitComboBoxB = new System.Windows.Forms.ComboBox();
            this.BitComboBoxA = new System.Windows.Forms.ComboBox();
            this.triggerIndirectHolder = new RADrvWizardControls.PopupParameterHolder();
            this.triggerIndirectSelector = new RADrvWizardControls.ParameterIndirectControl();
            this.triggerParRefHolder = new RADrvWizardControls.PopupParameterHolder();
            this.triggerParRefSelector = new RADrvWizardControls.ParameterReferenceSelector();
            this.triggerComboBox = new RADrvWizardControls.ParameterComboBox();
            this.triggerValueParTextBox = new RADrvWizardControls.ParameterTextBox();
            this.paramBHolder = new RADrvWizardControls.PopupParameterHolder();
            this.paramBSelector = new CollapseParSelector();
            this.paramAHolder = new RADrvWizardControls.PopupParameterHolder();
            this.paramASelector = new CollapseParSelector();
            this.trendBufferGroupBox = new System.Windows.Forms.GroupBox();
            this.trendParamEditColumn1 = new TrendParamEditColumn();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ButtonResultLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.downloadButton = new PressImageTextButton();
            this.uploadButton = new PressImageTextButton();
            this.startButton = new PressImageTextButton();
            this.stopButton = new PressImageTextButton();
            this.sampleIntervalTimeLabel = new System.Windows.Forms.Label();
            this.preTriggerTimeLabel = new System.Windows.Forms.Label();
            this.SaveConfigButton = new System.Windows.Forms.Button();
            this.LoadConfigButton = new System.Windows.Forms.Button();
            this.PersistentTriggerCheckbox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trendBuffersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preTriggerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.trendBufferGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // trendBuffersGrid
            // 
            this.trendBuffersGrid.AllowUserToAddRows = false;
            this.trendBuffersGrid.AllowUserToDeleteRows = false;
            this.trendBuffersGrid.AllowUserToResizeColumns = false;
            this.trendBuffersGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.trendBuffersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.trendBuffersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.trendBuffersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DgvUseColumn,
            this.DgvParameterColumn,
            this.DgvBitPosColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.trendBuffersGrid.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.trendBuffersGrid, "trendBuffersGrid");
            this.trendBuffersGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.trendBuffersGrid.MultiSelect = false;
            this.trendBuffersGrid.Name = "trendBuffersGrid";
            this.trendBuffersGrid.RowHeadersVisible = false;
            this.trendBuffersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.trendBuffersGrid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.trendBuffersGrid_CellValidated);
            this.trendBuffersGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.trendBuffersGrid_CellValueChanged);
            this.trendBuffersGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.trendBuffersGrid_CurrentCellDirtyStateChanged);
            // 
            // DgvUseColumn
            // 
            this.DgvUseColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.DgvUseColumn, "DgvUseColumn");
            this.DgvUseColumn.Name = "DgvUseColumn";
            // 
            // DgvParameterColumn
            // 
            this.DgvParameterColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.DgvParameterColumn, "DgvParameterColumn");
            this.DgvParameterColumn.Name = "DgvParameterColumn";
            this.DgvParameterColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DgvBitPosColumn
            // 
            this.DgvBitPosColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.DgvBitPosColumn, "DgvBitPosColumn");
            this.DgvBitPosColumn.Name = "DgvBitPosColumn";
            this.DgvBitPosColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // trendModeComboBox
            // 
            this.trendModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.trendModeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.trendModeComboBox, "trendModeComboBox");
            this.trendModeComboBox.Name = "trendModeComboBox";
            this.trendModeComboBox.SelectedIndexChanged += new System.EventHandler(this.trendModeComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // driveStatusTextBox
            // 
            this.driveStatusTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.driveStatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.driveStatusTextBox, "driveStatusTextBox");
            this.driveStatusTextBox.Name = "driveStatusTextBox";
            this.driveStatusTextBox.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // trendStatusTextBox
            // 
            this.trendStatusTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.trendStatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.trendStatusTextBox, "trendStatusTextBox");
            this.trendStatusTextBox.Name = "trendStatusTextBox";
            this.trendStatusTextBox.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // triggerConditionComboBox
            // 
            this.triggerConditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.triggerConditionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.triggerConditionComboBox, "triggerConditionComboBox");
            this.triggerConditionComboBox.Name = "triggerConditionComboBox";
            this.triggerConditionComboBox.SelectedIndexChanged += new System.EventHandler(this.triggerConditionComboBox_SelectedIndexChanged);
            // 
            // preTriggerUpDown
            // 
            resources.ApplyResources(this.preTriggerUpDown, "preTriggerUpDown");
            this.preTriggerUpDown.Name = "preTriggerUpDown";
            this.preTriggerUpDown.ValueChanged += new System.EventHandler(this.preTriggerUpDown_ValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // intervalUpDown
            // 
            resources.ApplyResources(this.intervalUpDown, "intervalUpDown");
            this.intervalUpDown.Name = "intervalUpDown";
            this.intervalUpDown.ValueChanged += new System.EventHandler(this.intervalUpDown_ValueChanged);
            this.intervalUpDown.Validated += new System.EventHandler(this.intervalUpDown_Validated);
            // 
            // intervalUnitsLabel
            // 
            resources.ApplyResources(this.intervalUnitsLabel, "intervalUnitsLabel");
            this.intervalUnitsLabel.Name = "intervalUnitsLabel";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // parBRadioButton
            // 
            resources.ApplyResources(this.parBRadioButton, "parBRadioButton");
            this.parBRadioButton.Checked = true;
            this.parBRadioButton.Name = "parBRadioButton";
            this.parBRadioButton.TabStop = true;
            this.parBRadioButton.UseVisualStyleBackColor = true;
            this.parBRadioButton.CheckedChanged += new System.EventHandler(this.parBRadioButton_CheckedChanged);
            // 
            // triggerValRadioButton
            // 
            resources.ApplyResources(this.triggerValRadioButton, "triggerValRadioButton");
            this.triggerValRadioButton.Name = "triggerValRadioButton";
            this.triggerValRadioButton.UseVisualStyleBackColor = true;
            // 
            // triggerBitDropDown
            // 
            this.triggerBitDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.triggerBitDropDown, "triggerBitDropDown");
            this.triggerBitDropDown.FormattingEnabled = true;
            this.triggerBitDropDown.Name = "triggerBitDropDown";
            this.triggerBitDropDown.SelectedIndexChanged += new System.EventHandler(this.triggerBitDropDown_SelectedIndexChanged);
            // 
            // triggerValueUnitsLabel
            // 
            resources.ApplyResources(this.triggerValueUnitsLabel, "triggerValueUnitsLabel");
            this.triggerValueUnitsLabel.Name = "triggerValueUnitsLabel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BitComboBoxB);
            this.groupBox1.Controls.Add(this.BitComboBoxA);
            this.groupBox1.Controls.Add(this.triggerIndirectHolder);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.triggerBitDropDown);
            this.groupBox1.Controls.Add(this.triggerParRefHolder);
            this.groupBox1.Controls.Add(this.triggerComboBox);
            this.groupBox1.Controls.Add(this.triggerConditionComboBox);
            this.groupBox1.Controls.Add(this.triggerValRadioButton);
            this.groupBox1.Controls.Add(this.triggerValueParTextBox);
            this.groupBox1.Controls.Add(this.triggerValueUnitsLabel);
            this.groupBox1.Controls.Add(this.parBRadioButton);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.paramBHolder);
            this.groupBox1.Controls.Add(this.paramAHolder);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // BitComboBoxB
            // 
            this.BitComboBoxB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.BitComboBoxB, "BitComboBoxB");
            this.BitComboBoxB.FormattingEnabled = true;
            this.BitComboBoxB.Name = "BitComboBoxB";
            // 
            // BitComboBoxA
            // 
            this.BitComboBoxA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.BitComboBoxA, "BitComboBoxA");
            this.BitComboBoxA.FormattingEnabled = true;
            this.BitComboBoxA.Name = "BitComboBoxA";
            // 
            // triggerIndirectHolder
            // 
            this.triggerIndirectHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.triggerIndirectHolder.CollapsibleControl = this.triggerIndirectSelector;
            resources.ApplyResources(this.triggerIndirectHolder, "triggerIndirectHolder");
            this.triggerIndirectHolder.Name = "triggerIndirectHolder";
            // 
            // triggerIndirectSelector
            // 
            resources.ApplyResources(this.triggerIndirectSelector, "triggerIndirectSelector");
            this.triggerIndirectSelector.HideReserved = true;
            this.triggerIndirectSelector.KeepFocusWhenInvalid = false;
            this.triggerIndirectSelector.Name = "triggerIndirectSelector";
            this.triggerIndirectSelector.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.triggerIndirectSelector.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.triggerIndirectSelector_ParameterLinkChangeEvent);
            // 
            // triggerParRefHolder
            // 
            this.triggerParRefHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.triggerParRefHolder.CollapsibleControl = this.triggerParRefSelector;
            resources.ApplyResources(this.triggerParRefHolder, "triggerParRefHolder");
            this.triggerParRefHolder.Name = "triggerParRefHolder";
            // 
            // triggerParRefSelector
            // 
            this.triggerParRefSelector.AllowIndirectSelection = true;
            this.triggerParRefSelector.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.triggerParRefSelector, "triggerParRefSelector");
            this.triggerParRefSelector.Name = "triggerParRefSelector";
            this.triggerParRefSelector.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.triggerParRefSelector.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.triggerParRefSelector_ParameterLinkChangeEvent);
            // 
            // triggerComboBox
            // 
            this.triggerComboBox.AllowReserved = false;
            this.triggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.triggerComboBox, "triggerComboBox");
            this.triggerComboBox.FormattingEnabled = true;
            this.triggerComboBox.HideReserved = true;
            this.triggerComboBox.KeepFocusWhenInvalid = false;
            this.triggerComboBox.Name = "triggerComboBox";
            this.triggerComboBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.triggerComboBox.PortNumber = 0;
            this.triggerComboBox.SelectedEnum = -1;
            this.triggerComboBox.SelectedIndexChanged += new System.EventHandler(this.triggerComboBox_SelectedIndexChanged);
            // 
            // triggerValueParTextBox
            // 
            resources.ApplyResources(this.triggerValueParTextBox, "triggerValueParTextBox");
            this.triggerValueParTextBox.KeepFocusWhenInvalid = false;
            this.triggerValueParTextBox.Name = "triggerValueParTextBox";
            this.triggerValueParTextBox.OverrideParameterBounds = false;
            this.triggerValueParTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.triggerValueParTextBox.PortNumber = 0;
            this.triggerValueParTextBox.UserEngMaxValue = "0";
            this.triggerValueParTextBox.UserEngMinValue = "0";
            this.triggerValueParTextBox.UserInternalMaxValue = 0;
            this.triggerValueParTextBox.UserInternalMinValue = 0;
            this.triggerValueParTextBox.Validated += new System.EventHandler(this.triggerValueParTextBox_Validated);
            // 
            // paramBHolder
            // 
            this.paramBHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.paramBHolder.CollapsibleControl = this.paramBSelector;
            resources.ApplyResources(this.paramBHolder, "paramBHolder");
            this.paramBHolder.Name = "paramBHolder";
            // 
            // paramBSelector
            // 
            this.paramBSelector.AuxiliaryError = "";
            this.paramBSelector.BackColor = System.Drawing.SystemColors.Window;
            this.paramBSelector.ErrorOnBadSelect = true;
            this.paramBSelector.ErrorOnNoSelect = true;
            this.paramBSelector.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.paramBSelector, "paramBSelector");
            this.paramBSelector.Name = "paramBSelector";
            this.paramBSelector.SelectedParameterChanged += new System.EventHandler<System.EventArgs>(this.paramBSelector_SelectedParameterChanged);
            // 
            // paramAHolder
            // 
            this.paramAHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.paramAHolder.CollapsibleControl = this.paramASelector;
            resources.ApplyResources(this.paramAHolder, "paramAHolder");
            this.paramAHolder.Name = "paramAHolder";
            // 
            // paramASelector
            // 
            this.paramASelector.AuxiliaryError = "";
            this.paramASelector.BackColor = System.Drawing.SystemColors.Window;
            this.paramASelector.ErrorOnBadSelect = true;
            this.paramASelector.ErrorOnNoSelect = true;
            this.paramASelector.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.paramASelector, "paramASelector");
            this.paramASelector.Name = "paramASelector";
            this.paramASelector.ValueSet += new System.EventHandler<System.EventArgs>(this.paramASelector_ValueSet);
            // 
            // trendBufferGroupBox
            // 
            resources.ApplyResources(this.trendBufferGroupBox, "trendBufferGroupBox");
            this.trendBufferGroupBox.Controls.Add(this.trendBuffersGrid);
            this.trendBufferGroupBox.Name = "trendBufferGroupBox";
            this.trendBufferGroupBox.TabStop = false;
            // 
            // trendParamEditColumn1
            // 
            this.trendParamEditColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.trendParamEditColumn1, "trendParamEditColumn1");
            this.trendParamEditColumn1.Name = "trendParamEditColumn1";
            this.trendParamEditColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trendParamEditColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.FileName = "Untitled.csv";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            // 
            // ButtonResultLabel
            // 
            resources.ApplyResources(this.ButtonResultLabel, "ButtonResultLabel");
            this.ButtonResultLabel.Name = "ButtonResultLabel";
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // downloadButton
            // 
            resources.ApplyResources(this.downloadButton, "downloadButton");
            this.downloadButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.PressedImage = Resources.Resources.trend_download_pressed;
            this.downloadButton.UnpressedImage = Resources.Resources.trend_download_unpressed;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // uploadButton
            // 
            resources.ApplyResources(this.uploadButton, "uploadButton");
            this.uploadButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.PressedImage = Resources.Resources.trend_upload_pressed;
            this.uploadButton.UnpressedImage = Resources.Resources.trend_upload_unpressed;
            this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
            // 
            // startButton
            // 
            resources.ApplyResources(this.startButton, "startButton");
            this.startButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.startButton.Name = "startButton";
            this.startButton.PressedImage = Resources.Resources.trend_record_pressed;
            this.startButton.UnpressedImage = Resources.Resources.trend_record_unpressed;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stopButton
            // 
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.stopButton.Name = "stopButton";
            this.stopButton.PressedImage = Resources.Resources.trend_stop_pressed;
            this.stopButton.UnpressedImage = Resources.Resources.trend_stop_unpressed;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // sampleIntervalTimeLabel
            // 
            resources.ApplyResources(this.sampleIntervalTimeLabel, "sampleIntervalTimeLabel");
            this.sampleIntervalTimeLabel.Name = "sampleIntervalTimeLabel";
            // 
            // preTriggerTimeLabel
            // 
            resources.ApplyResources(this.preTriggerTimeLabel, "preTriggerTimeLabel");
            this.preTriggerTimeLabel.Name = "preTriggerTimeLabel";
            // 
            // SaveConfigButton
            // 
            resources.ApplyResources(this.SaveConfigButton, "SaveConfigButton");
            this.SaveConfigButton.Name = "SaveConfigButton";
            this.SaveConfigButton.UseVisualStyleBackColor = true;
            this.SaveConfigButton.Click += new System.EventHandler(this.SaveConfigButton_Click);
            // 
            // LoadConfigButton
            // 
            resources.ApplyResources(this.LoadConfigButton, "LoadConfigButton");
            this.LoadConfigButton.Name = "LoadConfigButton";
            this.LoadConfigButton.UseVisualStyleBackColor = true;
            this.LoadConfigButton.Click += new System.EventHandler(this.LoadConfigButton_Click);
            // 
            // PersistentTriggerCheckbox
            // 
            resources.ApplyResources(this.PersistentTriggerCheckbox, "PersistentTriggerCheckbox");
            this.PersistentTriggerCheckbox.Name = "PersistentTriggerCheckbox";
            this.PersistentTriggerCheckbox.UseVisualStyleBackColor = true;
            // 
            // ConfigPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PersistentTriggerCheckbox);
            this.Controls.Add(this.ButtonResultLabel);
            this.Controls.Add(this.LoadConfigButton);
            this.Controls.Add(this.SaveConfigButton);
            this.Controls.Add(this.preTriggerTimeLabel);
            this.Controls.Add(this.sampleIntervalTimeLabel);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.uploadButton);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.trendBufferGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.preTriggerUpDown);
            this.Controls.Add(this.trendStatusTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.driveStatusTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.trendModeComboBox);
            this.Controls.Add(this.intervalUpDown);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.intervalUnitsLabel);
            this.Name = "ConfigPage";
            ((System.ComponentModel.ISupportInitialize)(this.trendBuffersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preTriggerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.trendBufferGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox trendModeComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox driveStatusTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox trendStatusTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox triggerConditionComboBox;
        private System.Windows.Forms.NumericUpDown preTriggerUpDown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown intervalUpDown;
        private System.Windows.Forms.Label intervalUnitsLabel;
        private RADrvWizardControls.PopupParameterHolder paramAHolder;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton parBRadioButton;
        private System.Windows.Forms.RadioButton triggerValRadioButton;
        private System.Windows.Forms.ComboBox triggerBitDropDown;
        private System.Windows.Forms.Label triggerValueUnitsLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox trendBufferGroupBox;
        private RADrvWizardControls.PopupParameterHolder paramBHolder;
        private CollapseParSelector paramASelector;
        private CollapseParSelector paramBSelector;
        private RADrvWizardControls.ParameterTextBox triggerValueParTextBox;
        private RADrvWizardControls.ParameterReferenceSelector triggerParRefSelector;
        private RADrvWizardControls.PopupParameterHolder triggerParRefHolder;
        private RADrvWizardControls.ParameterComboBox triggerComboBox;
        private RADrvWizardControls.ParameterIndirectControl triggerIndirectSelector;
        private RADrvWizardControls.PopupParameterHolder triggerIndirectHolder;
        private TrendParamEditColumn trendParamEditColumn1;
        private System.Windows.Forms.DataGridView trendBuffersGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DgvUseColumn;
        private TrendParamEditColumn DgvParameterColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn DgvBitPosColumn;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label ButtonResultLabel;
        private System.Windows.Forms.Timer timer1;
        private PressImageTextButton downloadButton;
        private PressImageTextButton uploadButton;
        private PressImageTextButton startButton;
        private PressImageTextButton stopButton;
        private System.Windows.Forms.Label sampleIntervalTimeLabel;
        private System.Windows.Forms.Label preTriggerTimeLabel;
        private System.Windows.Forms.Button SaveConfigButton;
        private System.Windows.Forms.Button LoadConfigButton;
        private System.Windows.Forms.CheckBox PersistentTriggerCheckbox;
        private System.Windows.Forms.ComboBox BitComboBoxB;
        private System.Windows.Forms.ComboBox BitComboBoxA;
    }
}
