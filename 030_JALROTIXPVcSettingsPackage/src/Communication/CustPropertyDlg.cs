/*
 * Builds a modal dialog that shows one composite property's sub-properties as rows, each a label
 * beside an editor. When the form closes, the edited values are written back into the JSON text
 * held in CommsConfigWriter.CurCommsconfig. SetupCustomProperties uses a ComboBox for a
 * sub-property with an enum list, a CheckBox for XS_BOOLEAN and a TextBox otherwise, and tags each
 * editor with its CustPropDesc. Each sub-property's Tag keeps the last accepted value, so rejected
 * text can be restored. AutoDemotion and Timing get extra enable rules, and Timing may add or
 * remove a key in the device JSON while the rows are built. On closing, every tagged editor's
 * value is copied into its CustPropDesc and stored by property path.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;

namespace JALROTIX.PVcSettingsPackage.Communication
{
	public class CustPropertyDlg : Form
	{
		/// <summary>
		/// The composite property being edited; its SubProperties list supplies one table row per
		/// entry.
		/// </summary>
		private readonly CustPropDesc _custProperty;
			/// <summary>
			/// Grid cell that opened the dialog; its RowIndex picks the device entry in the JSON
			/// device array for any property path containing ";Device;". Only the two-argument
			/// constructor sets it.
			/// </summary>
			private readonly DataGridViewCell _curParentCell;
			/// <summary>
			/// True only when the property is UnsolicitedEthernetEncapsulation and the servermain
			/// parser reports its no-config flag; SetupCustomProperties then disables the
			/// NetworkAdapter row.
			/// </summary>
			private readonly bool _isUnEENoConfig;
                private IContainer components;
                private TableLayoutPanel tableLayoutPanel1;
                private Button _btnClose;
        /// <summary>
        /// Runs the servermain parser before SetupCustomProperties because setup reads
        /// _isUnEENoConfig; _curParentCell is left unset by this constructor.
        /// </summary>
        public CustPropertyDlg(CustPropDesc custProperty)
        {
            InitializeComponent();
            _custProperty = custProperty;
            var servermainParser = new ServermainParser();
            servermainParser.Process();
            _isUnEENoConfig = custProperty.Name == "UnsolicitedEthernetEncapsulation" && servermainParser.IsUnsolocitedEENoConfig;
            SetupCustomProperties();
            Text = custProperty.DispName;
        }

                        /// <summary>
                        /// Constructor used by the grid's button cell; it skips the servermain
                        /// parse, so _isUnEENoConfig stays false and no row is disabled by it.
                        /// </summary>
                        public CustPropertyDlg(CustPropDesc custProperty, DataGridViewCell curCell)
        {
            InitializeComponent();
            _custProperty = custProperty;
            _curParentCell = curCell;
            SetupCustomProperties();
            Text = custProperty.DispName;
        }

        /// <summary>
        /// Works in two passes. The first finds the widest enum display name across all
        /// sub-properties, adds room for the drop-down and caps the result at 400 pixels. For
        /// example, a widest name of 150 px with a 17 px scroll bar gives 150 + 17 + 8 = 175. The
        /// second pass adds one label and one editor per sub-property, in list order, to a
        /// two-column table.
        /// </summary>
        private void SetupCustomProperties()
        {
            float? ctrlWidth = null;
            Graphics g = CreateGraphics();
            Font controlFont = new Font(SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Size);

            var subProperties = _custProperty.SubProperties;
            foreach (CustPropDesc subProperty in subProperties)
            {
                if (subProperty.EnumList.Count != 0)
                {
                    foreach (var enm in subProperty.EnumList)
                    {
                        SizeF stringSize = g.MeasureString(enm.DisplayName, controlFont);
                        // Room for the combo box's scroll bar plus an 8-pixel margin, so the
                        // longest entry is not clipped.
                        int extraSize = SystemInformation.VerticalScrollBarWidth + 8;
                        if(ctrlWidth != null)
                            ctrlWidth = ctrlWidth > stringSize.Width + extraSize ? ctrlWidth : stringSize.Width + extraSize;
                        else
                        {
                            ctrlWidth = stringSize.Width + extraSize;
                        }
                    }
                }
            }

            // A very long enum name cannot stretch the editors past 400 pixels; ctrlWidth stays
            // null when no sub-property has an enum list.
            const float maxWidth = 400f;

            if (ctrlWidth != null && ctrlWidth.Value > maxWidth)
                ctrlWidth = maxWidth;

            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.RowCount = subProperties.Count;

            for (int rowIndex = 0; rowIndex < subProperties.Count; ++rowIndex)
            {
                CustPropDesc subProperty = subProperties[rowIndex];
                // Snapshot of the starting value; validation restores this text when input is
                // rejected, and txtbox_Click refreshes it.
                subProperty.Tag = subProperty.Value;

                var enableControl = true;
                if (subProperty.Name == "NetworkAdapter" && _isUnEENoConfig)
                {
                    enableControl = false;
                }
	            Label label = new Label
	            {
		            AutoSize = true,
		            Text = subProperty.DispName + ":"
	            };

	            // Chinese UI text uses the full-width colon instead of the ASCII one.
	            if (CultureInfo.CurrentUICulture.Name == "zh-CN")
                {
                    label.Text = subProperty.DispName + "：";
                }
                
	            tableLayoutPanel1.Controls.Add(label, 0, rowIndex);
                label.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
                label.TextAlign = ContentAlignment.MiddleLeft;

                if (subProperty.EnumList.Count != 0)
                {
                    var enumList = subProperty.EnumList;

                    var guiComboBox = new ComboBox()
                    {
                        Dock = DockStyle.Fill,
                        DropDownStyle = ComboBoxStyle.DropDownList
                    };
                    tableLayoutPanel1.Controls.Add(guiComboBox, 1, rowIndex);
                    // Binding shows each entry's DisplayName and makes SelectedValue return its
                    // Value, which FormClosing later stores.
                    guiComboBox.DataSource = enumList;
                    guiComboBox.DisplayMember = "DisplayName";
                    guiComboBox.ValueMember = "Value";
                    guiComboBox.Name = subProperty.Name;

                    if (ctrlWidth != null)
                        guiComboBox.Width = (int)ctrlWidth;

                    // Selects the entry whose Value, as a string, equals the stored value; if none
                    // matches, the selection made by the data binding is kept.
                    for (int i = 0; i < enumList.Count; ++i)
                    {
                        var enum2 = enumList[i];
                        if (enum2.Value.ToString().Equals(subProperty.Value))
                        {
                            guiComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                    // The Tag links the editor back to its sub-property; FormClosing and the event
                    // handlers rely on it.
                    guiComboBox.Tag = subProperty;
                    guiComboBox.Enabled = enableControl;
                }
                else if (subProperty.ValueType == EnumValueType.XS_BOOLEAN)
                {
                    var guiCheckbox = new CheckBox()
                    {
                        AutoSize = true,
                        Name = subProperty.Name
                    };

                    // Only the exact lowercase string "true" checks the box; any other value
                    // leaves it unchecked.
                    if (subProperty.Value == "true")
                        guiCheckbox.Checked = true;

                    tableLayoutPanel1.Controls.Add(guiCheckbox, 1, rowIndex);
                    guiCheckbox.Tag = subProperty;
                    guiCheckbox.Enabled = enableControl;

                    // In AutoDemotion the Enabled checkbox drives the others: its handler
                    // re-applies the enable rule to every control, while each other checkbox gets
                    // its state from the current Enabled value.
                    if (_custProperty.Name == "AutoDemotion")
                    {
                        if (subProperty.Name == "Enabled")
                            guiCheckbox.CheckedChanged += checkbox_CheckedChanged;
                        else
                            ApplyAutoDemotionRulesToControl(guiCheckbox);
                    }
                }
                else
                {
                    var guiTextbox = new TextBox()
                    {
                        Name = subProperty.Name,
                        Text = subProperty.Value,
                        Dock = DockStyle.Fill
                    };
                    if (ctrlWidth != null)
                        guiTextbox.Width = (int)ctrlWidth;

                    tableLayoutPanel1.Controls.Add(guiTextbox, 1, rowIndex);
                    guiTextbox.Tag = subProperty;
                    guiTextbox.Enabled = enableControl;

                    // AutoDemotion text boxes follow the Enabled rule; Timing text boxes may be
                    // disabled and have their text replaced by the value UpdateJsonString returns.
                    if (_custProperty.Name == "AutoDemotion")
                    {
                        ApplyAutoDemotionRulesToControl(guiTextbox);
                    }
                    else if (_custProperty.Name == "Timing")
                        guiTextbox.Text = ApplyTimingRulesToControl(guiTextbox, subProperty);
                    // Validating rejects bad input and restores the saved text; Click records the
                    // current text as the value to restore.
                    guiTextbox.Validating += txtbox_Validating;
                    guiTextbox.Click += txtbox_Click;
                }
            }
            g.Dispose();
            controlFont.Dispose();
        }

        /// <summary>
        /// Saves the box's current text into the sub-property's Tag, so a later failed validation
        /// falls back to what was there when the user clicked in.
        /// </summary>
        private void txtbox_Click(object sender, EventArgs e)
        {
            TextBox curTxtBox = sender as TextBox;
            if (curTxtBox.Tag != null)
            {
                CustPropDesc subProperty = curTxtBox.Tag as CustPropDesc;
                subProperty.Tag = curTxtBox.Text;
            }
        }

        private void txtbox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox curTxtBox = sender as TextBox;
            InputValidating(e, curTxtBox);
        }

        /// <summary>
        /// MinValue and MaxValue are parsed as ints, defaulting to 0 and int.MaxValue when empty.
        /// For XS_STRING they bound the text length; for XS_UNSIGNEDINT they bound the parsed
        /// number. Other value types are not checked. On failure a warning is shown, the Tag text
        /// is restored and e.Cancel keeps focus in the box. Example: with Min "1" and Max "10",
        /// "abc" (length 3) passes and an empty box (length 0) gets the below-minimum message.
        /// </summary>
        private void InputValidating(System.ComponentModel.CancelEventArgs e, TextBox curTxtBox)
        {
            if (curTxtBox.Tag != null)
            {
                string text = curTxtBox.Text;
                CustPropDesc subProperty = curTxtBox.Tag as CustPropDesc;
                var intMinValue = 0;
                var intMaxValue = int.MaxValue;

                if (!string.IsNullOrEmpty(subProperty.MinValue))
                    intMinValue = int.Parse(subProperty.MinValue);

                if (!string.IsNullOrEmpty(subProperty.MaxValue))
                    intMaxValue = int.Parse(subProperty.MaxValue);

                if (subProperty.ValueType == EnumValueType.XS_STRING)
                {
                    int strLen = text.Length;
                    if (strLen < intMinValue || strLen > intMaxValue)
                    {

                        var errorMessage = string.Format(PVcSettingsPkgStrRes.InvalidStringLengthSmallerThanMinMessage, subProperty.DispName, intMinValue, intMaxValue);

                        // The longer-than-maximum message replaces the default below-minimum one
                        // only when the upper bound was the one broken.
                        if (strLen > intMaxValue)
                        {
                            errorMessage = string.Format(PVcSettingsPkgStrRes.InvalidStringLengthLargerThanMaxMessage, subProperty.DispName, intMinValue, intMaxValue);
                        }

                        MessageBox.Show(
                        errorMessage,
                           PVcSettingsPkgStrRes.ValidationWarning,
                           MessageBoxButtons
                               .OK,
                           MessageBoxIcon
                               .Exclamation);
                        if (subProperty.Tag.ToString() != null)
                        {
                            curTxtBox.Text = subProperty.Tag.ToString();
                        }
                        e.Cancel = true;
                        return;

                    }
                }
                else if (subProperty.ValueType == EnumValueType.XS_UNSIGNEDINT)
                {
                    int intValue;
                    // Non-numeric text fails TryParse and takes the same error path as an
                    // out-of-range number.
                    var isInt = Int32.TryParse(text, out intValue);
                    var validatingFailed = true;
                    if (isInt && intValue >= intMinValue && intValue <= intMaxValue)
                    {
                        validatingFailed = false;
                    }
                    if (validatingFailed)
                    {
                        var invalidMessage = string.Format(
                           PVcSettingsPkgStrRes.InvlidWholeNumberMessage,
                           subProperty.DispName,
                           text,
                           intMinValue,
                           intMaxValue);
                        MessageBox.Show(
                           invalidMessage,
                           PVcSettingsPkgStrRes.ValidationWarning,
                           MessageBoxButtons
                               .OK,
                           MessageBoxIcon
                               .Exclamation);
                        if (subProperty.Tag.ToString() != null)
                        {
                            curTxtBox.Text = subProperty.Tag.ToString();
                        }
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        //Check multiple of 8 for output and input fields
                        if (curTxtBox.Name == "Output" || curTxtBox.Name == "Input")
                        {
                            if (intValue % 8 != 0)
                            {
                                var invalidMessage = string.Format(
                                   PVcSettingsPkgStrRes.VlaueMustBeMultipleOf8Message,
                                   subProperty.DispName,
                                   text,
                                   intMinValue,
                                   intMaxValue);
                                MessageBox.Show(
                                   invalidMessage,
                                   PVcSettingsPkgStrRes.ValidationWarning,
                                   MessageBoxButtons
                                       .OK,
                                   MessageBoxIcon
                                       .Exclamation);
                                if (subProperty.Tag.ToString() != null)
                                {
                                    curTxtBox.Text = subProperty.Tag.ToString();
                                }
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

                /// <summary>
                /// Applies only to sub-properties whose name ends a path in TokensNoSaveIfDisabled.
                /// ConnectionTimeoutSeconds and InterRequestDelayMilliseconds take their enabled
                /// state from SchemaParser flags, and other matches stay enabled. Returns the value
                /// the text box should show, which may be the default written by UpdateJsonString.
                /// </summary>
                private string ApplyTimingRulesToControl(TextBox txtbox, CustPropDesc custProp)
        {
            String outputValue = custProp.Value;
            if (IsInTokensNoSaveIfDisabled(custProp.Name))
            {
                bool enableControl = true;

                if (custProp.Name == "ConnectionTimeoutSeconds")
                    enableControl = SchemaParser.EnableConnectTimeOut;
                else if (custProp.Name == "InterRequestDelayMilliseconds")
                    enableControl = SchemaParser.EnableInterRequest;

                txtbox.Enabled = enableControl;

                outputValue = UpdateJsonString(custProp, enableControl);
            }
            return outputValue;
        }

        /// <summary>
        /// Parses CurCommsconfig and, for device-scoped paths, finds the Timing object of the
        /// device at the parent cell's row. An existing key is removed when the control is
        /// disabled. A missing key is added with DefaultValue when enabled, and that default is
        /// returned. The JSON is then stored back compactly. Paths without ";Device;" return Value
        /// unchanged.
        /// </summary>
        private string UpdateJsonString(CustPropDesc custProp, bool enableControl)
        {
            var newVal = custProp.Value;
            var curLine = CommsConfigWriter.CurCommsconfig;
            var curLineJson = JObject.Parse(curLine);

            var propPath = custProp.PropPath;
            if (propPath.Contains(";Device;"))
            {
                var curRow = _curParentCell.RowIndex;
                var jsonArray = CommsConfigReader.GetJArrayOfDevices(curLineJson);
                if (jsonArray != null)
                {
                    var deviceJNode = jsonArray[curRow]["Device"];
                    if (deviceJNode != null)
                    {
                        var timing = deviceJNode["Timing"];
                        if (timing != null)
                        {
                            var workingNode = timing[custProp.Name];
                            if (workingNode != null)
                            {
                                // workingNode is the value token, and its Parent is the JProperty,
                                // so removing the parent drops the whole key from Timing.
                                if (!enableControl && workingNode.Parent != null)
                                    workingNode.Parent.Remove();
                            }
                            else if (enableControl)
                            {
                                var newJProp = new JProperty(custProp.Name, custProp.DefaultValue);
                                var timingNode = (JObject)timing;
				timingNode.Add(newJProp);
				newVal = custProp.DefaultValue;
                }

                            // Stores the edited JSON back as one line without indentation,
                            // matching how FormClosing writes it.
                            CommsConfigWriter.CurCommsconfig = curLineJson.ToString(Formatting.None);
            }
        }
    }
            }
            return newVal;
        }

        /// <summary>
        /// Parses the servermain data on each call; it matches by suffix, so any token path ending
        /// with the name counts.
        /// </summary>
        private bool IsInTokensNoSaveIfDisabled(string propName)
        {
            var retVal = false;
            var servermainParser = new ServermainParser();
            servermainParser.Process();

            foreach (string tokenPath in servermainParser.TokensNoSaveIfDisabled)
            {
                if (tokenPath.EndsWith(propName))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads the Enabled sub-property's Value: "false", a quoted "false" or "0" disables
        /// DemoteAfter, DemoteForMilliseconds and DiscardWrites, and any other value enables them.
        /// Other controls are left untouched. It reads the model, not the checkbox, so
        /// checkbox_CheckedChanged must update Value first.
        /// </summary>
        private void ApplyAutoDemotionRulesToControl(Control curCol)
        {
            if (_custProperty.Name == "AutoDemotion")
            {
                var curColName = curCol.Name;
                var enableControl = true;
                foreach (CustPropDesc subProperty in _custProperty.SubProperties)
                {
                    if (subProperty.Name == "Enabled")
                        if (subProperty.Value == "false" || subProperty.Value == "\"false\"" || subProperty.Value == "0")
                            enableControl = false;
                }

                if (curColName == "DemoteAfter" || curColName == "DemoteForMilliseconds" || curColName == "DiscardWrites")
                    curCol.Enabled = enableControl;
            }
        }

        /// <summary>
        /// Writes "true" or "false" into the Enabled sub-property immediately, so the rule pass
        /// below already sees the new state.
        /// </summary>
        private void checkbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox curGuiCheckbox = sender as CheckBox;
            if (curGuiCheckbox.Tag != null)
            {
				CustPropDesc subProperty = curGuiCheckbox.Tag as CustPropDesc;

                if (curGuiCheckbox.Checked)
                    subProperty.Value = "true";
                else
                    subProperty.Value = "false";
            }

            foreach (Control curCol in tableLayoutPanel1.Controls)
            {
                ApplyAutoDemotionRulesToControl(curCol);
            }
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// For each non-label editor with a Tag, the value is copied into its sub-property, with
        /// TextBox text trimmed first. CurCommsconfig is then re-parsed, updated at the property
        /// path and serialized back. Doing this per control means each write builds on the JSON
        /// left by the previous one.
        /// </summary>
        private void CustPropertyDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
			foreach (Control curCol in tableLayoutPanel1.Controls)
            {
                if (curCol.GetType() != typeof(Label))
                {
                    if (curCol.Tag != null)
                    {
						CustPropDesc subProperty = curCol.Tag as CustPropDesc;
                        if (curCol.GetType() == typeof(CheckBox))
                        {
                            CheckBox curGuiCheckbox = (CheckBox)curCol;
                            subProperty.Value = curGuiCheckbox.Checked ? "true" : "false";
                        }
                        if (curCol.GetType() == typeof(TextBox))
                        {
                            TextBox curGuiTextbox = (TextBox)curCol;
                            curGuiTextbox.Text = curGuiTextbox.Text.Trim();
                            subProperty.Value = curGuiTextbox.Text;
                        }
                        if (curCol.GetType() == typeof(ComboBox))
                        {
                            ComboBox curComboBox = (ComboBox)curCol;
                            // SelectedValue comes from the "Value" member set at binding time.
                            subProperty.Value = curComboBox.SelectedValue.ToString();
                        }

                        var curLine = CommsConfigWriter.CurCommsconfig;
                        var curLineJson = JObject.Parse(curLine);

                        var propPath = subProperty.PropPath;
                        // Device-scoped paths are written under the device entry at the parent
                        // cell's row, not at the document root.
                        if (propPath.Contains(";Device;"))
                        {
                            var curRow = _curParentCell.RowIndex;
                            var jsonArray = CommsConfigReader.GetJArrayOfDevices(curLineJson);
                            if (jsonArray != null)
                            {
                                var deviceJNode = jsonArray[curRow]["Device"];
                                if (deviceJNode != null)
                                {
                                    CommsConfigWriter.SetDevPropValueByPath(propPath, deviceJNode, subProperty.Value);
                                }
                            }
                        }
                        else
                        {
                            // Other paths are set from the document root; the JObject is passed by
                            // ref so the writer can update it.
                            CommsConfigWriter.SetValueByPropertyPath(propPath, ref curLineJson, subProperty.Value);
                        }
                        CommsConfigWriter.CurCommsconfig = curLineJson.ToString(Formatting.None);

                    }

                }

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and positions come from the form's resources. The control box is hidden, leaving
        /// the Close button to close the dialog, and any close raises FormClosing, which is what
        /// commits the edits.
        /// </summary>
        private void InitializeComponent()
        {
	        var resources = new ComponentResourceManager(typeof(CustPropertyDlg));
	        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
	        this._btnClose = new System.Windows.Forms.Button();
	        this.SuspendLayout();
	        // 
	        // tableLayoutPanel1
	        // 
	        this.tableLayoutPanel1.AccessibleDescription = null;
	        this.tableLayoutPanel1.AccessibleName = null;
	        resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
	        this.tableLayoutPanel1.BackgroundImage = null;
	        this.tableLayoutPanel1.Font = null;
	        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
	        // 
	        // _btnClose
	        // 
	        this._btnClose.AccessibleDescription = null;
	        this._btnClose.AccessibleName = null;
	        resources.ApplyResources(this._btnClose, "_btnClose");
	        this._btnClose.BackgroundImage = null;
	        this._btnClose.Font = null;
	        this._btnClose.Name = "_btnClose";
	        this._btnClose.UseVisualStyleBackColor = true;
	        this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
	        // 
	        // CustPropertyDlg
	        // 
	        this.AccessibleDescription = null;
	        this.AccessibleName = null;
	        resources.ApplyResources(this, "$this");
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.BackgroundImage = null;
	        this.ControlBox = false;
	        this.Controls.Add(this._btnClose);
	        this.Controls.Add(this.tableLayoutPanel1);
	        this.Font = null;
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	        this.Icon = null;
	        this.MaximizeBox = false;
	        this.MinimizeBox = false;
	        this.Name = "CustPropertyDlg";
	        this.ShowIcon = false;
	        this.ShowInTaskbar = false;
	        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustPropertyDlg_FormClosing);
	        this.ResumeLayout(false);
	        this.PerformLayout();
        }
    }
}
