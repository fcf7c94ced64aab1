/*
 * A wizard page for one analog input, configured by InputNumber, the public parameter-number
 * fields and JumperText before it loads. OnLoad titles the page and its navigation tree item,
 * numbers the two terminal lines, rebinds the designer's parameter controls to the supplied
 * numbers, adds name tooltips, and disables tuning when the device is offline or read-only. The
 * tune button runs a write-and-poll handshake on TuneParameter and then refreshes the tune-scale
 * value. The config combo's selection feeds both the jumper hint icon and this input's circuit
 * board wiring entry.
 */
namespace PFDCStartupWizard
{
    namespace PFDC_AnalogIn_Page
    {
        using RADrvWizardControls;
        using System;
        using System.Collections.Generic;
        using System.ComponentModel;
        using System.Diagnostics;
        using System.Drawing;
        using System.Threading;
        using System.Windows.Forms;

        public class PFDC_AnalogIn_Page : PFDC_WizardPage
        {
            public int PortNumber;
            /// <summary>
            /// OnLoad copies these onto the controls, replacing the designer numbers; any left at 0
            /// bind their control to parameter 0. TuneParameter has no control: the tune button
            /// writes it, and only the tune label's tooltip names it.
            /// </summary>
            public int SelectParameter;
            public int ConfigParameter;
            public int ScaleParameter;
            public int TuneScaleParameter;
            public int OffsetParameter;
            public int TuneParameter;
            private IContainer components;
            internal Label Label1;
            private TableLayoutPanel AnalogOut1;
            protected Label AnalogIn1SelectLabel;
            private Panel panel2;
            protected Label label5;
            protected PictureBox line2;
            protected Label LineNumLabel2;
            private Panel panel1;
            protected Label label3;
            protected PictureBox line1;
            protected Label LineNumLabel1;
            protected Label AnalogIn1ScaleLabel;
            protected PictureBox pictureBox14;
            protected PictureBox pictureBox15;
            private ParameterComboBox AnalogIn1SelectComboBox;
            private ParameterTextBox AnalogIn1ScaleTextBox;
            private ParameterComboBox AnalogIn1ConfigComboBox;
            private ParameterTextBox AnalogIn1OffsetTextBox;
            private ParameterTextBox AnalogIn1TuneScaleTextBox;
            protected Label AnalogIn1ConfigLabel;
            protected Label AnalogIn1OffsetLabel;
            protected Label AnalogIn1TuneLabel;
            protected Label AnalogIn1TuneScaleLabel;
            private Button AnalogIn1TuneButton;
            protected Label label2;
            /// <summary>
            /// Input index, 1 by default. It is used in the title and hint texts, sets the terminal
            /// line numbers and picks the wiring key, where only 1 to 3 are mapped.
            /// </summary>
            public int InputNumber = 1;
            /// <summary>
            /// Second format argument of the voltage and current jumper hint strings.
            /// </summary>
            public string JumperText = "";


            public PFDC_AnalogIn_Page()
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
                ComponentResourceManager resources = new ComponentResourceManager(typeof(PFDC_AnalogIn_Page));
                this.Label1 = new Label();
                this.AnalogOut1 = new TableLayoutPanel();
                this.pictureBox15 = new PictureBox();
                this.panel1 = new Panel();
                this.label3 = new Label();
                this.line1 = new PictureBox();
                this.LineNumLabel1 = new Label();
                this.pictureBox14 = new PictureBox();
                this.panel2 = new Panel();
                this.label5 = new Label();
                this.line2 = new PictureBox();
                this.LineNumLabel2 = new Label();
                this.AnalogIn1SelectLabel = new Label();
                this.AnalogIn1ScaleLabel = new Label();
                this.AnalogIn1SelectComboBox = new ParameterComboBox();
                this.AnalogIn1ScaleTextBox = new ParameterTextBox();
                this.AnalogIn1ConfigComboBox = new ParameterComboBox();
                this.AnalogIn1OffsetTextBox = new ParameterTextBox();
                this.AnalogIn1TuneScaleTextBox = new ParameterTextBox();
                this.AnalogIn1ConfigLabel = new Label();
                this.AnalogIn1OffsetLabel = new Label();
                this.AnalogIn1TuneLabel = new Label();
                this.AnalogIn1TuneScaleLabel = new Label();
                this.AnalogIn1TuneButton = new Button();
                this.label2 = new Label();
                this.AnalogOut1.SuspendLayout();
                ((ISupportInitialize)this.pictureBox15).BeginInit();
                this.panel1.SuspendLayout();
                ((ISupportInitialize)this.line1).BeginInit();
                ((ISupportInitialize)this.pictureBox14).BeginInit();
                this.panel2.SuspendLayout();
                ((ISupportInitialize)this.line2).BeginInit();
                base.SuspendLayout();
                resources.ApplyResources(this.Label1, "Label1");
                this.Label1.Name = "Label1";
                resources.ApplyResources(this.AnalogOut1, "AnalogOut1");
                this.AnalogOut1.Controls.Add(this.pictureBox15, 0, 1);
                this.AnalogOut1.Controls.Add(this.panel1, 1, 0);
                this.AnalogOut1.Controls.Add(this.pictureBox14, 0, 0);
                this.AnalogOut1.Controls.Add(this.panel2, 1, 1);
                this.AnalogOut1.Name = "AnalogOut1";
                resources.ApplyResources(this.pictureBox15, "pictureBox15");
                this.pictureBox15.Image = My.Resources.Resources.terminal_33_33;
                this.pictureBox15.Name = "pictureBox15";
                this.pictureBox15.TabStop = false;
                resources.ApplyResources(this.panel1, "panel1");
                this.panel1.Controls.Add(this.label3);
                this.panel1.Controls.Add(this.line1);
                this.panel1.Controls.Add(this.LineNumLabel1);
                this.panel1.Name = "panel1";
                resources.ApplyResources(this.label3, "label3");
                this.label3.Name = "label3";
                resources.ApplyResources(this.line1, "line1");
                this.line1.BorderStyle = BorderStyle.FixedSingle;
                this.line1.Name = "line1";
                this.line1.TabStop = false;
                resources.ApplyResources(this.LineNumLabel1, "LineNumLabel1");
                this.LineNumLabel1.Name = "LineNumLabel1";
                resources.ApplyResources(this.pictureBox14, "pictureBox14");
                this.pictureBox14.Image = My.Resources.Resources.terminal_33_33;
                this.pictureBox14.Name = "pictureBox14";
                this.pictureBox14.TabStop = false;
                resources.ApplyResources(this.panel2, "panel2");
                this.panel2.Controls.Add(this.label5);
                this.panel2.Controls.Add(this.line2);
                this.panel2.Controls.Add(this.LineNumLabel2);
                this.panel2.Name = "panel2";
                resources.ApplyResources(this.label5, "label5");
                this.label5.Name = "label5";
                resources.ApplyResources(this.line2, "line2");
                this.line2.BorderStyle = BorderStyle.FixedSingle;
                this.line2.Name = "line2";
                this.line2.TabStop = false;
                resources.ApplyResources(this.LineNumLabel2, "LineNumLabel2");
                this.LineNumLabel2.Name = "LineNumLabel2";
                resources.ApplyResources(this.AnalogIn1SelectLabel, "AnalogIn1SelectLabel");
                this.AnalogIn1SelectLabel.Name = "AnalogIn1SelectLabel";
                resources.ApplyResources(this.AnalogIn1ScaleLabel, "AnalogIn1ScaleLabel");
                this.AnalogIn1ScaleLabel.Name = "AnalogIn1ScaleLabel";
                this.AnalogIn1SelectComboBox.AllowReserved = false;
                this.AnalogIn1SelectComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.AnalogIn1SelectComboBox.FormattingEnabled = true;
                this.AnalogIn1SelectComboBox.HideReserved = true;
                this.AnalogIn1SelectComboBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.AnalogIn1SelectComboBox, "AnalogIn1SelectComboBox");
                this.AnalogIn1SelectComboBox.Name = "AnalogIn1SelectComboBox";
                this.AnalogIn1SelectComboBox.ParameterNumber = 70;
                this.AnalogIn1SelectComboBox.PortNumber = 0;
                this.AnalogIn1SelectComboBox.SelectedEnum = -1;
                this.AnalogIn1ScaleTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.AnalogIn1ScaleTextBox, "AnalogIn1ScaleTextBox");
                this.AnalogIn1ScaleTextBox.Name = "AnalogIn1ScaleTextBox";
                this.AnalogIn1ScaleTextBox.OverrideParameterBounds = false;
                this.AnalogIn1ScaleTextBox.ParameterNumber = 72;
                this.AnalogIn1ScaleTextBox.PortNumber = 0;
                this.AnalogIn1ScaleTextBox.UserEngMaxValue = "0";
                this.AnalogIn1ScaleTextBox.UserEngMinValue = "0";
                this.AnalogIn1ScaleTextBox.UserInternalMaxValue = 0;
                this.AnalogIn1ScaleTextBox.UserInternalMinValue = 0;
                this.AnalogIn1ConfigComboBox.AllowReserved = false;
                this.AnalogIn1ConfigComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.AnalogIn1ConfigComboBox.FormattingEnabled = true;
                this.AnalogIn1ConfigComboBox.HideReserved = true;
                this.AnalogIn1ConfigComboBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.AnalogIn1ConfigComboBox, "AnalogIn1ConfigComboBox");
                this.AnalogIn1ConfigComboBox.Name = "AnalogIn1ConfigComboBox";
                this.AnalogIn1ConfigComboBox.ParameterNumber = 0x47;
                this.AnalogIn1ConfigComboBox.PortNumber = 0;
                this.AnalogIn1ConfigComboBox.SelectedEnum = -1;
                this.AnalogIn1ConfigComboBox.SelectedIndexChanged += new EventHandler(this.AnalogIn1ConfigComboBox_SelectedIndexChanged);
                this.AnalogIn1OffsetTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.AnalogIn1OffsetTextBox, "AnalogIn1OffsetTextBox");
                this.AnalogIn1OffsetTextBox.Name = "AnalogIn1OffsetTextBox";
                this.AnalogIn1OffsetTextBox.OverrideParameterBounds = false;
                this.AnalogIn1OffsetTextBox.ParameterNumber = 0x4a;
                this.AnalogIn1OffsetTextBox.PortNumber = 0;
                this.AnalogIn1OffsetTextBox.UserEngMaxValue = "0";
                this.AnalogIn1OffsetTextBox.UserEngMinValue = "0";
                this.AnalogIn1OffsetTextBox.UserInternalMaxValue = 0;
                this.AnalogIn1OffsetTextBox.UserInternalMinValue = 0;
                resources.ApplyResources(this.AnalogIn1TuneScaleTextBox, "AnalogIn1TuneScaleTextBox");
                this.AnalogIn1TuneScaleTextBox.KeepFocusWhenInvalid = false;
                this.AnalogIn1TuneScaleTextBox.Name = "AnalogIn1TuneScaleTextBox";
                this.AnalogIn1TuneScaleTextBox.OverrideParameterBounds = false;
                this.AnalogIn1TuneScaleTextBox.ParameterNumber = 0x49;
                this.AnalogIn1TuneScaleTextBox.PortNumber = 0;
                this.AnalogIn1TuneScaleTextBox.UserEngMaxValue = "0";
                this.AnalogIn1TuneScaleTextBox.UserEngMinValue = "0";
                this.AnalogIn1TuneScaleTextBox.UserInternalMaxValue = 0;
                this.AnalogIn1TuneScaleTextBox.UserInternalMinValue = 0;
                resources.ApplyResources(this.AnalogIn1ConfigLabel, "AnalogIn1ConfigLabel");
                this.AnalogIn1ConfigLabel.Name = "AnalogIn1ConfigLabel";
                resources.ApplyResources(this.AnalogIn1OffsetLabel, "AnalogIn1OffsetLabel");
                this.AnalogIn1OffsetLabel.Name = "AnalogIn1OffsetLabel";
                resources.ApplyResources(this.AnalogIn1TuneLabel, "AnalogIn1TuneLabel");
                this.AnalogIn1TuneLabel.Name = "AnalogIn1TuneLabel";
                resources.ApplyResources(this.AnalogIn1TuneScaleLabel, "AnalogIn1TuneScaleLabel");
                this.AnalogIn1TuneScaleLabel.Name = "AnalogIn1TuneScaleLabel";
                resources.ApplyResources(this.AnalogIn1TuneButton, "AnalogIn1TuneButton");
                this.AnalogIn1TuneButton.Name = "AnalogIn1TuneButton";
                this.AnalogIn1TuneButton.UseVisualStyleBackColor = true;
                this.AnalogIn1TuneButton.Click += new EventHandler(this.AnalogIn1TuneButton_Click);
                resources.ApplyResources(this.label2, "label2");
                this.label2.Name = "label2";
                resources.ApplyResources(this, "$this");
                base.AutoScaleMode = AutoScaleMode.Font;
                base.Controls.Add(this.AnalogIn1TuneButton);
                base.Controls.Add(this.AnalogIn1TuneScaleTextBox);
                base.Controls.Add(this.Label1);
                base.Controls.Add(this.AnalogIn1ScaleLabel);
                base.Controls.Add(this.AnalogIn1SelectLabel);
                base.Controls.Add(this.AnalogIn1OffsetTextBox);
                base.Controls.Add(this.AnalogIn1OffsetLabel);
                base.Controls.Add(this.AnalogIn1ConfigLabel);
                base.Controls.Add(this.AnalogIn1ScaleTextBox);
                base.Controls.Add(this.AnalogIn1SelectComboBox);
                base.Controls.Add(this.label2);
                base.Controls.Add(this.AnalogIn1TuneLabel);
                base.Controls.Add(this.AnalogOut1);
                base.Controls.Add(this.AnalogIn1ConfigComboBox);
                base.Controls.Add(this.AnalogIn1TuneScaleLabel);
                base.Name = "PFDC_AnalogIn_Page";
                this.AnalogOut1.ResumeLayout(false);
                ((ISupportInitialize)this.pictureBox15).EndInit();
                this.panel1.ResumeLayout(false);
                ((ISupportInitialize)this.line1).EndInit();
                ((ISupportInitialize)this.pictureBox14).EndInit();
                this.panel2.ResumeLayout(false);
                ((ISupportInitialize)this.line2).EndInit();
                base.ResumeLayout(false);
                base.PerformLayout();
            }

            protected override void OnLoad(EventArgs e)
            {
                if (base.DesignMode)
                {
                    base.OnLoad(e);
                }
                else
                {
                    int index;
                    string str = string.Format(My.Resources.PFDC_AnalogIn_Page2.AnalogInputText, InputNumber);
                    this.Label1.Text = str;
                    base.TreeItemText = str;
                    base.Wizard.UpdateNavTreeItemTextForPage(this);
                    // Each input owns two consecutive terminal lines: input 1 gives 1 and 2, input
                    // 3 gives 5 and 6.
                    this.LineNumLabel1.Text = (this.InputNumber * 2 - 1).ToString();
                    this.LineNumLabel2.Text = (this.InputNumber * 2).ToString();
                    // Rebinding must come before the tooltip loop, which reads the parameter
                    // numbers back from the controls.
                    this.AnalogIn1ConfigComboBox.ParameterNumber = this.ConfigParameter;
                    this.AnalogIn1OffsetTextBox.ParameterNumber = this.OffsetParameter;
                    this.AnalogIn1ScaleTextBox.ParameterNumber = this.ScaleParameter;
                    this.AnalogIn1SelectComboBox.ParameterNumber = this.SelectParameter;
                    this.AnalogIn1TuneScaleTextBox.ParameterNumber = this.TuneScaleParameter;
                    this.line1.Height = 2;
                    this.line2.Height = 2;
                    // The two arrays are paired by index, so they must keep the same length and
                    // order. Each label's tooltip names the first parameter its control reports.
                    IParameterControl[] controls = new IParameterControl[] { this.AnalogIn1SelectComboBox, this.AnalogIn1ConfigComboBox, this.AnalogIn1ScaleTextBox, this.AnalogIn1OffsetTextBox, this.AnalogIn1TuneScaleTextBox };
                    Label[] labels = new Label[] { this.AnalogIn1SelectLabel, this.AnalogIn1ConfigLabel, this.AnalogIn1ScaleLabel, this.AnalogIn1OffsetLabel, this.AnalogIn1TuneScaleLabel };
                    int lastIndex = controls.Length - 1;
                    index = 0;
                    while (index <= lastIndex)
                    {
                        int number = controls[index].GetUsedParameterIDs()[0].Number;
                        base.Wizard.WizardToolTip.SetToolTip(labels[index], "[P" + number.ToString() + " - " + base.Wizard.GetCachedParameter(0, number).pi.strName + "]");
                        index++;
                    }
                    // The tune label has no bound control, so its tooltip is built directly from
                    // TuneParameter.
                    base.Wizard.WizardToolTip.SetToolTip(this.AnalogIn1TuneLabel, "[P" + this.TuneParameter.ToString() + " - " + base.Wizard.GetCachedParameter(0, this.TuneParameter).pi.strName + "]");
                    bool pOnline = false;
                    // A negative status from the online check counts as failure and aborts loading
                    // with the device's last error text.
                    if (base.DeviceAccessObj.IsDeviceOnline(out pOnline) < 0)
                    {
                        throw new Exception(base.DeviceAccessObj.LastError);
                    }
                    // Tuning writes to the device, so the button stays enabled only when the
                    // device is online and not in read-only mode.
                    if (!(pOnline && !base.DeviceAccessObj.ReadOnlyMode))
                    {
                        this.AnalogIn1TuneButton.Enabled = false;
                    }
                    // The base handler raises Load, so Load subscribers see the page only after
                    // all the setup above.
                    base.OnLoad(e);
                }
            }

            private void AnalogIn1ConfigComboBox_SelectedIndexChanged(object sender, EventArgs e)
            {
                this.UpdateConfigInfoIcon(this.AnalogIn1ConfigComboBox, this.JumperText);
            }

            private void AnalogIn1TuneButton_Click(object sender, EventArgs e)
            {
                int nParameter = this.TuneParameter;
                // Once tuning has finished or timed out and the value has been refreshed, the
                // tune-scale box is enabled for editing.
                this.DoTuneParameter(nParameter, this.TuneScaleParameter);
                this.AnalogIn1TuneScaleTextBox.Enabled = true;
            }

            /// <summary>
            /// Starts a device-side routine by writing 1 to nParameter, then polls it every 50 ms
            /// while it still reads 1. It gives up after 20 polls, about one second of sleeping.
            /// Either way it then refreshes the cached value of nRefresh and restores the default
            /// cursor.
            /// </summary>
            private void DoTuneParameter(int nParameter, int nRefresh)
            {
                int pValue;
                int port = portNumber;
                base.DeviceAccessObj.SetParameterValue(port, nParameter, 1);
                Cursor.Current = Cursors.WaitCursor;
                // Yields the rest of the thread's time slice before polling starts.
                Thread.Sleep(0);
                int polls = 0;
                while (true)
                {
                    if (polls < 20)
                    {
                        base.DeviceAccessObj.GetParameterValue(port, nParameter, out pValue);
                        if (pValue == 1)
                        {
                            Thread.Sleep(50);
                            polls++;
                            continue;
                        }
                    }
                    base.Wizard.GetCachedParameter(0, nRefresh).Refresh();
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            /// <summary>
            /// Selections 0 and 1, the volt ranges in AnalogInConfig, use the voltage jumper text,
            /// and 2 and 3, the mA ranges, use the current one. Any other value, such as -1 for no
            /// selection, stores an empty string.
            /// </summary>
            public override void GetCircuitBoardWiring(ref Dictionary<CircuitBoardChanges, string> Wirings)
            {
                string str = "";
                switch (this.AnalogIn1ConfigComboBox.SelectedEnum)
                {
                    case 0:
                    case 1:
                        str = string.Format(My.Resources.PFDC_AnalogIn_Page2.Circuit_JumperSetting_V, InputNumber, this.JumperText);
                        break;

                    case 2:
                    case 3:
                        str = string.Format(My.Resources.PFDC_AnalogIn_Page2.Circuit_JumperSetting_C, InputNumber, this.JumperText);
                        break;
                }
                // Only inputs 1 to 3 have a wiring key; any other InputNumber leaves the
                // dictionary unchanged. The indexer replaces an existing entry for the key.
                switch (this.InputNumber)
                {
                    case 1:
                        Wirings[CircuitBoardChanges.AnalogIn1Switch] = str;
                        return;

                    case 2:
                        Wirings[CircuitBoardChanges.AnalogIn2Switch] = str;
                        return;

                    case 3:
                        Wirings[CircuitBoardChanges.AnalogIn3Switch] = str;
                        return;

                    default:
                        return;
                }
            }

            /// <summary>
            /// Uses the same selection-to-text mapping as GetCircuitBoardWiring. It shows the
            /// result through the wizard's info provider on the combo box, passing empty text for
            /// unmapped selections.
            /// </summary>
            private void UpdateConfigInfoIcon(ParameterComboBox comboBox, string sJumperText)
            {
                string tooltipText = "";
                switch (comboBox.SelectedEnum)
                {
                    case 0:
                    case 1:
                        tooltipText = string.Format(My.Resources.PFDC_AnalogIn_Page2.Circuit_JumperSetting_V, InputNumber, sJumperText);
                        break;

                    case 2:
                    case 3:
                        tooltipText = string.Format(My.Resources.PFDC_AnalogIn_Page2.Circuit_JumperSetting_C, InputNumber, sJumperText);
                        break;
                }
                base.Wizard.WizardInfoProvider.SetError(comboBox, tooltipText);
            }

            /// <summary>
            /// Values match the raw SelectedEnum numbers that the switches above test.
            /// </summary>
            public enum AnalogInConfig
            {
                p_m_10V = 0,
                _0_10V = 1,
                _0_20mA = 2,
                _4_20mA = 3
            }
        }
    }
}
