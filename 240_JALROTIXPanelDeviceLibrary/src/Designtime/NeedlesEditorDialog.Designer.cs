using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class NeedlesEditorDialog : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// GUI label.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Contains values of selected needles.
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Label for name of object which is being edited.
        /// </summary>
        private System.Windows.Forms.Label nameLabel;
        /// <summary>
        /// Label for type of object which is being edited.
        /// </summary>
        private System.Windows.Forms.Label typeLabel;
        /// <summary>
        /// Button for adding new needle.
        /// </summary>
        private System.Windows.Forms.Button addButton;
        /// <summary>
        /// Button for delete selected needles.
        /// </summary>
        private System.Windows.Forms.Button deleteButton;
        /// <summary>
        /// Contains list of needle in the view forms.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewNeedles;
        /// <summary>
        /// Button for click OK case.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Button for click Cancel case.
        /// </summary>
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Copy paste context menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip copyPasteContextMenuStrip;
        /// <summary>
        /// Copy menu item.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Paste menu item.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;

        #region FIELD
        /// <summary>
        /// Minimum angle value for edit control.
        /// </summary>
        private const float MINIMUM_ANGLE = -720;
        /// <summary>
        /// Maximum angle value for edit control.
        /// </summary>
        private const float MAXIMUM_ANGLE = 720;
        /// <summary>
        /// Minimum length/thickness value for edit control.
        /// </summary>
        private const int MINIMUM_LENGTH_THICKNESS = 1;
        /// <summary>
        /// Maximum length/thickness value for edit control.
        /// </summary>
        private const int MAXIMUM_LENGTH_THICKNESS = 400;
        /// <summary>
        /// Minimum sharpness value for edit control.
        /// </summary>
        private const float MINIMUM_SHARPNESS = 0;
        /// <summary>
        /// Maximum sharpness value for edit control.
        /// </summary>
        private const float MAXIMUM_SHARPNESS = 2;
        /// <summary>
        /// Minimum major tick and minor tick value for edit control.
        /// </summary>
        private const int MINIMUM_MAJOR_MINOR_TICK = 0;
        /// <summary>
        /// Maximum major tick and minor tick value for edit control.
        /// </summary>
        private const int MAXIMUM_MAJOR_MINOR_TICK = 100;
        /// <summary>
        /// Maximum row value.
        /// </summary>
        private const int MAX_ROWS = 4;
        /// <summary>
        /// Minimum row value.
        /// </summary>
        private const int MIN_ROWS = 1;
        /// <summary>
        /// Minimum Center X and Center Y value.
        /// </summary>
        private const long MIN_CENTERXY = -800;
        /// <summary>
        /// Maximum Center X and Center Y value.
        /// </summary>
        private const long MAX_CENTERXY = 1600;
        /// <summary>
        /// Check if form is closed without change content.
        /// </summary>
        private bool saveFormClosed = true;
        /// <summary>
        /// Set true if copy operation success else false.
        /// </summary>
        private bool copySucceed = true;
        #endregion

        #region Propertes
        /// <summary>
        /// A list of the needles shown in the grid.
        /// </summary>
        private System.ComponentModel.BindingList<MetaObjects.Needle> m_Needles
        {
            get;
            set;
        }
        /// <summary>
        /// A list of the needles with their edit flags.
        /// </summary>
        private List<MetaObjects.Needle> m_NeedlesWithFlag
        {
            get;
            set;
        }
        /// <summary>
        /// Metadata of the object that is being edited.
        /// </summary>
        public MetaObjects.Needles m_NeedlesOrignal
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Constructor for NeedlesEditorDialog class.
        /// </summary>
        /// <param name="value">A needles container.</param>
        public NeedlesEditorDialog(MetaObjects.Needles value)
        {
            this.InitializeComponent();
            this.m_NeedlesOrignal = value;
            this.m_Needles = new System.ComponentModel.BindingList<MetaObjects.Needle>();
            this.m_NeedlesWithFlag = new List<MetaObjects.Needle>();
            foreach (MetaObjects.Needle item in this.m_NeedlesOrignal.Items)
            {
                MetaObjects.Needle tempNeedle = new MetaObjects.Needle();
                CopyToDestination(item, ref tempNeedle, false, false);
                this.m_Needles.Add(tempNeedle);

                MetaObjects.Needle tempStateWithFlag = new MetaObjects.Needle();
                CopyToDestination(item, ref tempStateWithFlag, false, false);
                this.m_NeedlesWithFlag.Add(tempStateWithFlag);
            }
        }

        #region FORM EVENT HANDLER
        /// <summary>
        /// Handles the Load event for NeedlesEditorDialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void NeedlesEditorDialog_Load(object sender, EventArgs e)
        {
            this.dataGridViewNeedles.AllowUserToAddRows = false;
            this.dataGridViewNeedles.AllowUserToDeleteRows = false;
            this.dataGridViewNeedles.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            string name = this.m_NeedlesOrignal.DeviceName;
            DeviceManager.EnumPanelDeviceType type = this.m_NeedlesOrignal.DeviceType;
            this.nameLabel.Text = name;
            this.typeLabel.Text = DeviceManager.FindPanelDeviceInfoByDeviceEnum(type).DisplayName;
            LoadGridValuesFromListOfStates();
            //Update Current cell and enable/disable button.
            UpdateCurCellAndButtonVisible(0);
        }

        #region OK, Cancel BUTTON EVENT HANDLER
        /// <summary>
        /// Handles the Click event for the okayButton Button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event for the cancelButton Button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.saveFormClosed = false;
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region ADD, DELETE BUTTON EVENT HANDLER
        /// <summary>
        /// Handles the Click event for the addButton Button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void addButton_Click(object sender, EventArgs e)
        {
            AddOneNewRowForDatasource(this.m_Needles.Count - 1);
            UpdateCurCellAndButtonVisible(this.m_Needles.Count - 1);
        }        

        /// <summary>
        /// Handles the Click event for the deleteButton Button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            int selectedRow = this.dataGridViewNeedles.SelectedRows.Count;
#region DELETE BUTTON CLICK
            if (selectedRow == 0)
            {
                if (this.dataGridViewNeedles.Rows.Count >= MIN_ROWS + 1)
                {
                    if (MessageBox.Show(PVcPanelDeviceLibStrRes.DeleteCurrentStateMessage, PVcPanelDeviceLibStrRes.Delete, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        int curRow = this.dataGridViewNeedles.CurrentRow.Index;
                        this.m_Needles.Remove(this.m_Needles[curRow]);
                        int curIndex = GetPositionInListWithFlag(curRow);
                        MetaObjects.Needle curStateWithFlag = this.m_NeedlesWithFlag[curIndex];
                        if (!curStateWithFlag.Id.HasValue)
                        {
                            this.m_NeedlesWithFlag.Remove(curStateWithFlag);
                        }
                        else
                        {
                            curStateWithFlag.Flag = PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.D;
                        }
                        UpdateCurCellAndButtonVisible(0);
                    }
                }
                else
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
#endregion
            {
                if (this.dataGridViewNeedles.Rows.Count >= selectedRow + MIN_ROWS)
                {
                    if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage, PVcPanelDeviceLibStrRes.Delete, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        DeleteSelectedRows();
                    }
                }
                else
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        #endregion

        #region CELL VALIDATING/FORMATTING, ROW POST PAINT EVENT HANDLER
        /// <summary>
        /// Handles CellValidating event of DataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void dataGridViewNeedles_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn curColumn = this.dataGridViewNeedles.Columns[e.ColumnIndex];
            string gridDataPropertyName = curColumn.DataPropertyName;
            var nTemp = new MetaObjects.Needle();
            if (!gridDataPropertyName.Equals(GetPropertyName(()=>nTemp.MinValue))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MaxValue))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MinAngle))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MaxAngle))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Length))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Thickness))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Sharpness))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.CenterX))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.CenterY))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MajorTicks))
                && !gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MinorTicks)))
                return;
            DataGridViewCell curCell = this.dataGridViewNeedles.Rows[e.RowIndex].Cells[e.ColumnIndex];
            string inputValue = e.FormattedValue.ToString();

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MinValue)))
            {
                e.Cancel = IsInvalidMinMaxValue(inputValue, PVcPanelDeviceLibStrRes.MinimumValue, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MaxValue)))
            {
                e.Cancel = IsInvalidMinMaxValue(inputValue, PVcPanelDeviceLibStrRes.MaximumValue, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MinAngle)))
            {
                e.Cancel = IsInvalidMinMaxAngle(inputValue, PVcPanelDeviceLibStrRes.MinimumAngle, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MaxAngle)))
            {
                e.Cancel = IsInvalidMinMaxAngle(inputValue, PVcPanelDeviceLibStrRes.MaximumAngle, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Length)))
            {
                e.Cancel = IsInvalidLengthThickness(inputValue, PVcPanelDeviceLibStrRes.AppearanceLength, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Thickness)))
            {
                e.Cancel = IsInvalidLengthThickness(inputValue, PVcPanelDeviceLibStrRes.AppearanceThickness, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.Sharpness)))
            {
                e.Cancel = IsInvalidSharpness(inputValue, PVcPanelDeviceLibStrRes.ApperanceSharpness, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.CenterX)) || gridDataPropertyName.Equals(GetPropertyName(() => nTemp.CenterY)))
            {
                e.Cancel = IsInvalidCenterXY(inputValue, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MajorTicks)))
            {
                e.Cancel = IsInvalidMajorMinorTick(inputValue, PVcPanelDeviceLibStrRes.ScaleMajorTicksMarks, curCell, false);
                return;
            }

            if (gridDataPropertyName.Equals(GetPropertyName(() => nTemp.MinorTicks)))
            {
                e.Cancel = IsInvalidMajorMinorTick(inputValue, PVcPanelDeviceLibStrRes.ScaleMinorTicksMarks, curCell, false);
            }
        }

        /// <summary>
        /// Handles RowPostPaint event of DataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A DataGridViewRowPostPaintEventArgs that contains the event data.</param>
        private void dataGridViewNeedles_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            //Show row number at row header if dgridViewNeedles in needleEditor
            String rowIdx = (e.RowIndex + 1).ToString();
            for (string rowCount = this.dataGridViewNeedles.Rows.Count.ToString().Trim(); rowIdx.Length < rowCount.Length; rowIdx = "0" + rowIdx)
                ;

            SizeF size = e.Graphics.MeasureString(rowIdx, this.Font);
            if (this.dataGridViewNeedles.RowHeadersWidth < (int)(size.Width + 20.0))
            {
                this.dataGridViewNeedles.RowHeadersWidth = (int)(size.Width + 20.0);
            }
            Brush b = SystemBrushes.ControlText;
            e.Graphics.DrawString(rowIdx, this.Font, b, e.RowBounds.Location.X + 15, e.RowBounds.Location.Y + ((e.RowBounds.Height - size.Height) / 2.0f));
        }

        /// <summary>
        /// Handles CellValueChanged event of DataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A DataGridViewCellEventArgs that contains the event data.</param>
        private void dataGridViewNeedles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.dataGridViewNeedles.Rows[e.RowIndex].ErrorText = string.Empty;

            int curIndex = this.dataGridViewNeedles.CurrentCell.RowIndex;
            int realIndex = GetPositionInListWithFlag(curIndex);
            MetaObjects.Needle curNeedleWithFlag = this.m_NeedlesWithFlag[realIndex];
            CopyToDestination(this.m_Needles[curIndex], ref curNeedleWithFlag, false, true);

            if (curNeedleWithFlag.Flag == PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.U)
                curNeedleWithFlag.Flag = PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.M;
        }      

        /// <summary>
        /// Handles CellClick event of DataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A DataGridViewCellEventArgs that contains the event data.</param>
        private void dataGridViewNeedles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dataGridViewNeedles.SelectedCells.Count > 0)
            {
                this.dataGridViewNeedles.ContextMenuStrip = this.copyPasteContextMenuStrip;
            }
        }
        #endregion

        /// <summary>
        /// Handles FormClose event of NeedlesEditorDialog .
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A FormClosedEventArgs that contains the event data.</param>
        private void NeedlesEditorDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.saveFormClosed && this.DialogResult == DialogResult.OK)
                this.m_NeedlesOrignal.Items = this.m_NeedlesWithFlag;
        }
        #endregion

        #region CELL VALIDATE - CHECK INVALID CONTENT
        /// <summary>
        /// Check if Major Minor Tick has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="variableName">Variable name.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidMajorMinorTick(string inputValue, string variableName, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidWholeNumber = false;
            string messageInvalid = string.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumberWithPropNameMessage, variableName, inputValue, MINIMUM_MAJOR_MINOR_TICK, MAXIMUM_MAJOR_MINOR_TICK);

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidWholeNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                int outputValue;
                bool success = Int32.TryParse(inputValue, out outputValue);
                if (!success || outputValue > MAXIMUM_MAJOR_MINOR_TICK || outputValue < MINIMUM_MAJOR_MINOR_TICK)
                {
                    isInvalidWholeNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidWholeNumber;
        }

        /// <summary>
        /// Check if Center X, Center value has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidCenterXY(string inputValue, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidRealNumber = false;
            string messageInvalid = PVcPanelDeviceLibStrRes.FailedToSetPropertyMessage;

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidRealNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                long outputValue;
                bool success = Int64.TryParse(inputValue, out outputValue);
                if (!success || outputValue > MAX_CENTERXY || outputValue < MIN_CENTERXY)
                {
                    isInvalidRealNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidRealNumber;
        }



        /// <summary>
        /// Check if Sharpness has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="variableName">Variable name.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidSharpness(string inputValue, string variableName, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidRealNumber = false;
            string messageInvalid = string.Format(PVcPanelDeviceLibStrRes.InvalidRealNumberWithPropNameMessage, variableName, inputValue, MINIMUM_SHARPNESS, MAXIMUM_SHARPNESS);

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidRealNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                float outputValue;
                bool success = float.TryParse(inputValue, out outputValue);
                if (!success || !(outputValue >= MINIMUM_SHARPNESS) || !(outputValue <= MAXIMUM_SHARPNESS))
                {
                    isInvalidRealNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidRealNumber;
        }



        /// <summary>
        /// Check if Length or Thickness has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="variableName">Variable name.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidLengthThickness(string inputValue, string variableName, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidWholeNumber = false;
            string messageInvalid = string.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumberWithPropNameMessage, variableName, inputValue, MINIMUM_LENGTH_THICKNESS, MAXIMUM_LENGTH_THICKNESS);

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidWholeNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                int outputValue;
                bool success = Int32.TryParse(inputValue, out outputValue);
                if (!success || outputValue < MINIMUM_LENGTH_THICKNESS || outputValue > MAXIMUM_LENGTH_THICKNESS)
                {
                    isInvalidWholeNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidWholeNumber;
        }



        /// <summary>
        /// Check if minAngle or maxAngle has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="variableName">Variable name.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidMinMaxAngle(string inputValue, string variableName, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidRealNumber = false;
            string messageInvalid = string.Format(PVcPanelDeviceLibStrRes.InvalidRealNumberWithPropNameMessage, variableName, inputValue, MINIMUM_ANGLE, MAXIMUM_ANGLE);

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidRealNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                float outputValue;
                bool success = float.TryParse(inputValue, out outputValue);
                if (!success || !(outputValue >= MINIMUM_ANGLE) || !(outputValue <= MAXIMUM_ANGLE))
                {
                    isInvalidRealNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidRealNumber;
        }

        /// <summary>
        /// Check if minValue or maxValue has invalid value.
        /// </summary>
        /// <param name="inputValue">Value to check.</param>
        /// <param name="variableName">Variable name.</param>
        /// <param name="curCell">Cur cell.</param>
        /// <param name="isPaste">Paste operation or no.</param>
        /// <returns>Bool value.</returns>
        private bool IsInvalidMinMaxValue(string inputValue, string variableName, DataGridViewCell curCell, bool isPaste)
        {
            Boolean isInvalidRealNumber = false;
            string messageInvalid = string.Format(PVcPanelDeviceLibStrRes.InvalidRealNumberWithoutMinMaxMessage, variableName, inputValue);

            if (string.IsNullOrEmpty(inputValue))
            {
                isInvalidRealNumber = true;
                if (!isPaste)
                {
                    MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (curCell.Value != null)
                    {
                        string curValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curValue))
                            dataGridViewNeedles.EditingControl.Text = curValue;
                    }
                }
            }
            else
            {
                float outputValue;
                bool success = float.TryParse(inputValue, out outputValue);
                if (!success || outputValue > 1e+15f || outputValue < -1e+15f)
                {
                    isInvalidRealNumber = true;
                    if (!isPaste)
                    {
                        MessageBox.Show(messageInvalid, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string curValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(curValue))
                                dataGridViewNeedles.EditingControl.Text = curValue;
                        }
                    }
                }
            }
            return isInvalidRealNumber;
        }
        #endregion

        #region CHANGE VALUE IN CELL
        /// <summary>
        /// Handles CurrentCellDirtyStateChanged event of dataGridViewNeedles
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A EventArgs that contains the event data.</param>
        private void dataGridViewNeedles_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell curCell = this.dataGridViewNeedles.CurrentCell;

            if (this.dataGridViewNeedles.Columns[curCell.ColumnIndex].Name == "ShowScale" && this.dataGridViewNeedles.IsCurrentCellDirty)
            {
                this.dataGridViewNeedles.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Handles CellFormatting event of dataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A DataGridViewCellFormattingEventArgs that contains the event data.</param>
        private void dataGridViewNeedles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int rowIdx = e.RowIndex;
            int colIdx = e.ColumnIndex;

            if (rowIdx >= 0 && colIdx >= 0)
            {
                string curColumn = this.dataGridViewNeedles.Columns[colIdx].Name;
                if (curColumn == "MajorTicks" || curColumn == "MinorTicks")
                {

                    DataGridViewTextBoxCell curMinorOrMajorTickCell = (DataGridViewTextBoxCell)dataGridViewNeedles.Rows[rowIdx].Cells[colIdx];

                    bool isShowScaleChecked = false;
                    string showScaleColumnName = "ShowScale";
                    foreach (DataGridViewColumn column in this.dataGridViewNeedles.Columns)
                    {
                        if (column.Name == showScaleColumnName)
                        {
                            isShowScaleChecked = true;
                            break;
                        }
                    }

                    if (isShowScaleChecked)
                    {
                        DataGridViewCheckBoxCell showScaleCheckcell = (DataGridViewCheckBoxCell)this.dataGridViewNeedles.Rows[rowIdx].Cells[showScaleColumnName];
                        var hasShowScale = (Boolean)showScaleCheckcell.Value;
                        if (!hasShowScale)
                        {
                            curMinorOrMajorTickCell.ReadOnly = true;
                            curMinorOrMajorTickCell.Style.BackColor = System.Drawing.Color.LightGray;
                        }
                        else
                        {
                            curMinorOrMajorTickCell.ReadOnly = false;
                            curMinorOrMajorTickCell.Style.BackColor = System.Drawing.Color.Empty;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles MouseDown event of dataGridNeedles
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A MouseEventArgs that contains the event data and current X, Y value of mouse.</param>
        private void dataGridViewNeedles_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hTestInfo = this.dataGridViewNeedles.HitTest(e.X, e.Y);

            if (hTestInfo.ColumnIndex == -1 && hTestInfo.RowIndex >= 0)
            {
                if (this.dataGridViewNeedles.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                    this.dataGridViewNeedles.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            }
            else if (hTestInfo.RowIndex == -1 && hTestInfo.ColumnIndex >= 0)
            {
                if (this.dataGridViewNeedles.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                    this.dataGridViewNeedles.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            }
        }

        /// <summary>
        /// Handles SelectionChanged event of dataGridViewNeedles.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void dataGridViewNeedles_SelectionChanged(object sender, EventArgs e)
        {
            this.deleteButton.Enabled = this.m_Needles.Count > MIN_ROWS && this.dataGridViewNeedles.SelectedRows.Count >= 1;
        }

        #region PRIVATE METHOD
        /// <summary>
        /// Add one new row for data source.
        /// </summary>
        /// <param name="copyFromIndex">Index will be copied.</param>
        private void AddOneNewRowForDatasource(int copyFromIndex)
        {
            var cloneState = new MetaObjects.Needle();
            CopyToDestination(this.m_Needles[copyFromIndex], ref cloneState, true, false);
            this.m_Needles.Insert(copyFromIndex + 1, cloneState);

            var cloneStateWithFlag = new MetaObjects.Needle();
            CopyToDestination(this.m_Needles[copyFromIndex], ref cloneStateWithFlag, true, false);
            cloneStateWithFlag.Flag = PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.N;
            this.m_NeedlesWithFlag.Insert(GetPositionInListWithFlag(copyFromIndex) + 1, cloneStateWithFlag);
        }

        /// <summary>
        /// Copy needle value to the needle that NeedlesEditorDialog need.
        /// </summary>
        /// <param name="original">An orginal needle.</param>
        /// <param name="destination">An destination needle.</param>
        /// <param name="isNewAdded">True if copy operation call by AddOneNewRowForDatasource else false.</param>
        /// <param name="isForEndEdit">True if copy operation call by CellValueChanged else false.</param>
        private void CopyToDestination(MetaObjects.Needle original, ref MetaObjects.Needle destination, Boolean isNewAdded, Boolean isForEndEdit)
        {
            destination.BackColor = original.BackColor;
            destination.BiColor = original.BiColor;
            destination.CenterX = original.CenterX;
            destination.CenterY = original.CenterY;
            destination.ForeColor = original.ForeColor;
            destination.Length = original.Length;
            destination.MajorTicks = original.MajorTicks;
            destination.MaxAngle = original.MaxAngle;
            destination.MaxValue = original.MaxValue;
            destination.MinAngle = original.MinAngle;
            destination.MinorTicks = original.MinorTicks;
            destination.MinValue = original.MinValue;
            destination.Pegged = original.Pegged;
            destination.ReadTag = original.ReadTag;
            destination.ScaleVisible = original.ScaleVisible;
            destination.Shadow = original.Shadow;
            destination.Sharpness = original.Sharpness;
            destination.Thickness = original.Thickness;
            if (!isForEndEdit)
            {
                if (isNewAdded)
                {
                    destination.Id = null;
                }
                else
                {
                    destination.Id = original.Id;
                    destination.Flag = original.Flag;
                }
            }
        }

        /// <summary>
        /// Get the index of new list which has flag.
        /// </summary>
        /// <param name="indexInListNoFlag">The index in new list without flag.</param>
        /// <returns>Index in clone list.</returns>
        private int GetPositionInListWithFlag(int indexInListNoFlag)
        {
            int curPostion = 0;
            for (int i = 0; i < this.m_NeedlesWithFlag.Count; i++)
            {
                MetaObjects.Needle retState = this.m_NeedlesWithFlag[i];
                if (!retState.Flag.Equals(PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.D))
                {
                    if (indexInListNoFlag == curPostion)
                        return i;
                    curPostion++;
                }
            }
            return curPostion;
        }

        /// <summary>
        /// Load data from list to dataView.
        /// </summary>
        private void LoadGridValuesFromListOfStates()
        {
            this.dataGridViewNeedles.SuspendLayout();
            this.dataGridViewNeedles.AutoGenerateColumns = false;
            this.dataGridViewNeedles.DataSource = this.m_Needles;

            int clmIdx = 0;
            DataGridViewComboBoxColumn colReadTag = new DataGridViewComboBoxColumn();
            colReadTag.Name = "ReadTag";
            colReadTag.HeaderText = PVcPanelDeviceLibStrRes.ReadTag;

            List<string> valueList = this.m_NeedlesOrignal.TagList;

            foreach (string value in valueList)
            {
                colReadTag.Items.Add(value);
            }

            clmIdx = this.dataGridViewNeedles.Columns.Add(colReadTag);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "ReadTag";
            this.dataGridViewNeedles.Columns[clmIdx].ValueType = typeof(string);
            this.dataGridViewNeedles.Columns[clmIdx].Frozen = true;
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colMinValue = new DataGridViewTextBoxColumn();
            colMinValue.Name = "MinimumValue";
            colMinValue.HeaderText = PVcPanelDeviceLibStrRes.MinimumValue;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMinValue);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MinValue";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colMaxValue = new DataGridViewTextBoxColumn();
            colMaxValue.Name = "MaximumValue";
            colMaxValue.HeaderText = PVcPanelDeviceLibStrRes.MaximumValue;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMaxValue);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MaxValue";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colMinAngle = new DataGridViewTextBoxColumn();
            colMinAngle.Name = "MinimumAngle";
            colMinAngle.HeaderText = PVcPanelDeviceLibStrRes.MinimumAngle;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMinAngle);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MinAngle";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            var colMaxAngle = new DataGridViewTextBoxColumn();
            colMaxAngle.Name = "MaximumAngle";
            colMaxAngle.HeaderText = PVcPanelDeviceLibStrRes.MaximumAngle;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMaxAngle);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MaxAngle";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colPegged = new DataGridViewCheckBoxColumn();
            colPegged.Name = "Pegged";
            colPegged.HeaderText = PVcPanelDeviceLibStrRes.Pegged;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colPegged);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "Pegged";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colShowScale = new DataGridViewCheckBoxColumn();
            colShowScale.Name = "ShowScale";
            colShowScale.HeaderText = PVcPanelDeviceLibStrRes.ShowScale;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colShowScale);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "ScaleVisible";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colForeColor = new CommonLibrary.Designtime.DataGridView.ColorPickerColumn();
            colForeColor.Name = "ForeColor";
            colForeColor.HeaderText = PVcPanelDeviceLibStrRes.AppearanceForegroundColor;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colForeColor);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "ForeColor";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colBackColor = new CommonLibrary.Designtime.DataGridView.ColorPickerColumn();
            colBackColor.Name = "BackColor";
            colBackColor.HeaderText = PVcPanelDeviceLibStrRes.AppearanceBackgroundColor;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colBackColor);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "BackColor";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colLength = new DataGridViewTextBoxColumn();
            colLength.Name = "Length";
            colLength.HeaderText = PVcPanelDeviceLibStrRes.AppearanceLength;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colLength);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "Length";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colThickness = new DataGridViewTextBoxColumn();
            colThickness.Name = "Thickness";
            colThickness.HeaderText = PVcPanelDeviceLibStrRes.AppearanceThickness;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colThickness);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "Thickness";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colSharpness = new DataGridViewTextBoxColumn();
            colSharpness.Name = "Sharpness";
            colSharpness.HeaderText = PVcPanelDeviceLibStrRes.ApperanceSharpness;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colSharpness);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "Sharpness";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colCenterX = new DataGridViewTextBoxColumn();
            colCenterX.Name = "CenterX";
            colCenterX.HeaderText = PVcPanelDeviceLibStrRes.AppearanceCenterX;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colCenterX);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "CenterX";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colCenterY = new DataGridViewTextBoxColumn();
            colCenterY.Name = "CenterY";
            colCenterY.HeaderText = PVcPanelDeviceLibStrRes.AppearanceCenterY;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colCenterY);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "CenterY";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colBiColor = new DataGridViewCheckBoxColumn();
            colBiColor.Name = "BiColor";
            colBiColor.HeaderText = PVcPanelDeviceLibStrRes.AppearanceBicolor;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colBiColor);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "BiColor";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colShadow = new DataGridViewCheckBoxColumn();
            colShadow.Name = "Shadow";
            colShadow.HeaderText = PVcPanelDeviceLibStrRes.AppearanceShadow;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colShadow);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "Shadow";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colMajorTicks = new DataGridViewTextBoxColumn();
            colMajorTicks.Name = "MajorTicks";
            colMajorTicks.HeaderText = PVcPanelDeviceLibStrRes.ScaleMajorTicksMarks;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMajorTicks);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MajorTicks";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            var colMinorTicks = new DataGridViewTextBoxColumn();
            colMinorTicks.Name = "MinorTicks";
            colMinorTicks.HeaderText = PVcPanelDeviceLibStrRes.ScaleMinorTicksMarks;
            clmIdx = this.dataGridViewNeedles.Columns.Add(colMinorTicks);
            this.dataGridViewNeedles.Columns[clmIdx].DataPropertyName = "MinorTicks";
            this.dataGridViewNeedles.Columns[clmIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

            this.dataGridViewNeedles.ResumeLayout();
        }

        /// <summary>
        /// Get property name by expression Func&lt;T&gt;.
        /// </summary>
        /// <typeparam name="T">Generic type for property.</typeparam>
        /// <param name="expr">Expression need get name.</param>
        /// <returns>Name of property.</returns>
        private static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T>> expr)
        {
            System.Linq.Expressions.MemberExpression me = (System.Linq.Expressions.MemberExpression)expr.Body;
            return me.Member.Name;
        }

        /// <summary>
        /// Delete selected row.
        /// </summary>
        private void DeleteSelectedRows()
        {
            DataGridViewSelectedRowCollection dspList = this.dataGridViewNeedles.SelectedRows;
            List<int> selectedRowIndex = new List<int>();
            foreach (DataGridViewRow row in dspList)
            {
                selectedRowIndex.Add(row.Index);
            }
            selectedRowIndex.Sort();
            for (int len = selectedRowIndex.Count - 1; len >= 0; len--)
            {
                int indexToRemove = selectedRowIndex[len];
                this.m_Needles.Remove(this.m_Needles[indexToRemove]);
                int curIndex = GetPositionInListWithFlag(indexToRemove);
                MetaObjects.Needle curStateWithFlag = this.m_NeedlesWithFlag[curIndex];
                if (!curStateWithFlag.Id.HasValue)
                {
                    this.m_NeedlesWithFlag.Remove(curStateWithFlag);
                }
                else
                {
                    curStateWithFlag.Flag = PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.D;
                }
            }
            UpdateCurCellAndButtonVisible(0);
        }

        /// <summary>
        /// Change current cell and update status button.
        /// </summary>
        /// <param name="CurRowIndex">Current row index.</param>
        private void UpdateCurCellAndButtonVisible(int CurRowIndex)
        {
            //UnSelect rows and cells for current cell changed.
            foreach (DataGridViewRow row in this.dataGridViewNeedles.Rows)
            {
                row.Selected = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Selected = false;
                }
            }

            //Set current cell (Selected cell and row header) to the first cell of the row.
            this.dataGridViewNeedles.CurrentCell = this.dataGridViewNeedles.Rows[CurRowIndex].Cells[0];

            //Disable/ Enable buttons according to the number of states.
            this.addButton.Enabled = this.m_Needles.Count < MAX_ROWS;
            this.deleteButton.Enabled = this.m_Needles.Count > MIN_ROWS && this.dataGridViewNeedles.SelectedRows.Count > 0;
        }
        #endregion

        #region COPY, PASTE
        /// <summary>
        /// Copy-paste custom context menu.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Handles Click event for PasteToolStripMenuItem.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteClipboardValue();
        }

        /// <summary>
        /// Handles KeyDown event of dataGridViewNeedles
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A KeyEvenArgs that contains the event data.</param>
        private void dataGridViewNeedles_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.C)
                {
                    CopyToClipboard();
                    e.Handled = true;
                }
                else if (e.Control && e.KeyCode == Keys.V)
                {
                    PasteClipboardValue();
                }
                else if (e.Control && e.KeyCode == Keys.X)
                {
                    int selectedRow = this.dataGridViewNeedles.SelectedRows.Count;
                    if (selectedRow > 0)
                    {
                        if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            if (this.dataGridViewNeedles.Rows.Count >= selectedRow + MIN_ROWS)
                            {
                                CopyToClipboard();
                                DeleteSelectedRows();
                                e.Handled = true;
                            }
                            else
                                MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            MessageBox.Show(PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage, PVcPanelDeviceLibStrRes.Informational, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    int selectedRow = this.dataGridViewNeedles.SelectedRows.Count;
                    if (selectedRow > 0)
                    {
                        if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            if (this.dataGridViewNeedles.Rows.Count >= selectedRow + MIN_ROWS)
                            {
                                DeleteSelectedRows();
                                e.Handled = true;
                            }
                            else
                                MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            MessageBox.Show(PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage, PVcPanelDeviceLibStrRes.Informational, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                string errorMessages = PVcPanelDeviceLibStrRes.FailedCopyPaste + error.Message;
                string errorTitle = PVcPanelDeviceLibStrRes.CopyPaste;
                MessageBox.Show(errorMessages, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Copy value to clip board.
        /// </summary>
        private void CopyToClipboard()
        {
            DataObject dataObj = this.dataGridViewNeedles.GetClipboardContent();
            if (dataObj != null)
            {
                Clipboard.SetDataObject(dataObj);
                this.copySucceed = true;
            }
            else
                this.copySucceed = false;
        }

        /// <summary>
        /// Paste clip board value.
        /// </summary>
        private void PasteClipboardValue()
        {
            if (this.copySucceed)
            {
                if (this.dataGridViewNeedles.SelectedCells.Count == 0)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.SelectCellBeforePasteMessage, PVcPanelDeviceLibStrRes.Paste, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                DataGridViewCell startCell = GetStartCell(dataGridViewNeedles);
                Dictionary<int, Dictionary<int, string>> clipBoardValue = ClipBoardValues(Clipboard.GetText());

                Boolean dataGridViewDataWasChanged = false;

                int iRowIndex = startCell.RowIndex;
                string curGridValueStr = string.Empty;

                foreach (int rKey in clipBoardValue.Keys)
                {
                    Boolean isChanged = false;
                    int realIndex = GetPositionInListWithFlag(iRowIndex);
                    for (int cKey = 0, iColIndex = startCell.ColumnIndex; cKey <= clipBoardValue[rKey].Count - 1; cKey++, iColIndex++)
                    {
                        curGridValueStr = clipBoardValue[rKey][cKey];
                        if (iColIndex <= dataGridViewNeedles.Columns.Count - 1 && iRowIndex <= dataGridViewNeedles.Rows.Count - 1)
                        {
                            DataGridViewCell curCell = dataGridViewNeedles[iColIndex, iRowIndex];
                            string gridDataPropertyName = dataGridViewNeedles.Columns[iColIndex].DataPropertyName;

                            if (curCell.Selected)
                            {
                                string strValue = clipBoardValue[rKey][cKey];

                                #region Handle Values

                                if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].BackColor)))
                                {
                                    uint backColorValue;
                                    Boolean success = UInt32.TryParse(strValue, out backColorValue);
                                    if (success)
                                    {
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            uint curBackColorValue = (uint)curCell.Value;
                                            needChangeValue |= !curBackColorValue.Equals(backColorValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].BackColor = backColorValue;
                                            m_NeedlesWithFlag[realIndex].BackColor = backColorValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].BiColor)))
                                {
                                    string smallStr = strValue.ToLower();
                                    Boolean isValidValueCheckBox = strValue.Equals("1") || strValue.Equals("0") || smallStr.Equals("true") || smallStr.Equals("false");
                                    if (isValidValueCheckBox)
                                    {
                                        Boolean biColorValue = strValue.Equals("1") || smallStr.Equals("true");
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            Boolean curBiColorValue = (Boolean)curCell.Value;
                                            needChangeValue |= !curBiColorValue.Equals(biColorValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].BiColor = biColorValue;
                                            m_NeedlesWithFlag[realIndex].BiColor = biColorValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].CenterX)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidCenterXY(strValue, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        long centerXValue;
                                        Boolean success = Int64.TryParse(strValue, out centerXValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                Int64 curCenterXValue = (Int64)curCell.Value;
                                                needChangeValue |= !curCenterXValue.Equals(centerXValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].CenterX = centerXValue;
                                                m_NeedlesWithFlag[realIndex].CenterX = centerXValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].CenterY)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidCenterXY(strValue, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        long centerYValue;
                                        Boolean success = Int64.TryParse(strValue, out centerYValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                Int64 curCenterYValue = (Int64)curCell.Value;
                                                needChangeValue |= !curCenterYValue.Equals(centerYValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].CenterY = centerYValue;
                                                m_NeedlesWithFlag[realIndex].CenterY = centerYValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].ForeColor)))
                                {
                                    uint foreColorValue;
                                    Boolean success = UInt32.TryParse(strValue, out foreColorValue);
                                    if (success)
                                    {
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            uint curForeColorValue = (uint)curCell.Value;
                                            needChangeValue |= !curForeColorValue.Equals(foreColorValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].ForeColor = foreColorValue;
                                            m_NeedlesWithFlag[realIndex].ForeColor = foreColorValue;
                                            isChanged = true;
                                        }

                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].Length)))
                                {
                                    Boolean isInvalidWholeNumber = IsInvalidLengthThickness(strValue, string.Empty, curCell, true);
                                    if (!isInvalidWholeNumber)
                                    {
                                        uint lengthValue;
                                        Boolean success = UInt32.TryParse(strValue, out lengthValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                uint curLengthValue = (uint)curCell.Value;
                                                needChangeValue |= !curLengthValue.Equals(lengthValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].Length = lengthValue;
                                                m_NeedlesWithFlag[realIndex].Length = lengthValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MajorTicks)))
                                {
                                    Boolean isInvalidWholeNumber = IsInvalidMajorMinorTick(strValue, string.Empty, curCell, true);
                                    if (!isInvalidWholeNumber)
                                    {
                                        uint majorTicksValue;
                                        Boolean success = UInt32.TryParse(strValue, out majorTicksValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                uint curMajorTicksValue = (uint)curCell.Value;
                                                needChangeValue |= !curMajorTicksValue.Equals(majorTicksValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MajorTicks = majorTicksValue;
                                                m_NeedlesWithFlag[realIndex].MajorTicks = majorTicksValue;
                                                isChanged = true;
                                            }    
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MaxAngle)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidMinMaxAngle(strValue, string.Empty, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        float maxAngleValue;
                                        Boolean success = Single.TryParse(strValue, out maxAngleValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                float curMaxAngleValue = (float)curCell.Value;
                                                needChangeValue |= !curMaxAngleValue.Equals(maxAngleValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MaxAngle = maxAngleValue;
                                                m_NeedlesWithFlag[realIndex].MaxAngle = maxAngleValue;
                                                isChanged = true;  
                                            }  
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MaxValue)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidMinMaxValue(strValue, string.Empty, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        float maxValue;
                                        Boolean success = Single.TryParse(strValue, out maxValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                float curMaxValue = (float)curCell.Value;
                                                needChangeValue |= !curMaxValue.Equals(maxValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MaxValue = maxValue;
                                                m_NeedlesWithFlag[realIndex].MaxValue = maxValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MinAngle)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidMinMaxAngle(strValue, string.Empty, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        float minAngleValue;
                                        Boolean success = Single.TryParse(strValue, out minAngleValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                float curMinAngleValue = (float)curCell.Value;
                                                needChangeValue |= !curMinAngleValue.Equals(minAngleValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MinAngle = minAngleValue;
                                                m_NeedlesWithFlag[realIndex].MinAngle = minAngleValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MinorTicks)))
                                {
                                    Boolean isInvalidWholeNumber = IsInvalidMajorMinorTick(strValue, string.Empty, curCell, true);
                                    if (!isInvalidWholeNumber)
                                    {
                                        uint minorTicksValue;
                                        Boolean success = UInt32.TryParse(strValue, out minorTicksValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                uint curMinorTicksValue = (uint)curCell.Value;
                                                needChangeValue |= !curMinorTicksValue.Equals(minorTicksValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MinorTicks = minorTicksValue;
                                                m_NeedlesWithFlag[realIndex].MinorTicks = minorTicksValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].MinValue)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidMinMaxValue(strValue, string.Empty, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        float minValue;
                                        Boolean success = Single.TryParse(strValue, out minValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                float curMinValue = (float)curCell.Value;
                                                needChangeValue |= !curMinValue.Equals(minValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].MinValue = minValue;
                                                m_NeedlesWithFlag[realIndex].MinValue = minValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].Pegged)))
                                {
                                    string smallStr = strValue.ToLower();
                                    Boolean isValidValueCheckBox = strValue.Equals("1") || strValue.Equals("0") || smallStr.Equals("true") || smallStr.Equals("false");
                                    if (isValidValueCheckBox)
                                    {
                                        Boolean peggedValue = (strValue.Equals("1") || smallStr.Equals("true")) ? true : false;
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            Boolean curPeggedValue = (Boolean)curCell.Value;
                                            needChangeValue |= !curPeggedValue.Equals(peggedValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].Pegged = peggedValue;
                                            m_NeedlesWithFlag[realIndex].Pegged = peggedValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].ReadTag)))
                                {
                                    string readTagValue = strValue;
                                    if (IsCurValueInTagList(strValue))
                                    {
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            string curReadTagValue = (string)curCell.Value;
                                            needChangeValue |= !curReadTagValue.Equals(readTagValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].ReadTag = readTagValue;
                                            m_NeedlesWithFlag[realIndex].ReadTag = readTagValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].ScaleVisible)))
                                {
                                    string smallStr = strValue.ToLower();
                                    Boolean isValidValueCheckBox = strValue.Equals("1") || strValue.Equals("0") || smallStr.Equals("true") || smallStr.Equals("false");
                                    if (isValidValueCheckBox)
                                    {
                                        Boolean scaleVisibleValue = (strValue.Equals("1") || smallStr.Equals("true")) ? true : false;
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            Boolean curScaleVisibleValue = (Boolean)curCell.Value;
                                            needChangeValue |= !curScaleVisibleValue.Equals(scaleVisibleValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].ScaleVisible = scaleVisibleValue;
                                            m_NeedlesWithFlag[realIndex].ScaleVisible = scaleVisibleValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].Shadow)))
                                {
                                    string smallStr = strValue.ToLower();
                                    Boolean isValidValueCheckBox = strValue.Equals("1") || strValue.Equals("0") || smallStr.Equals("true") || smallStr.Equals("false");
                                    if (isValidValueCheckBox)
                                    {
                                        Boolean shadowValue = (strValue.Equals("1") || smallStr.Equals("true")) ? true : false;
                                        Boolean needChangeValue = curCell.Value == null;
                                        if (curCell.Value != null)
                                        {
                                            Boolean curShadowValue = (Boolean)curCell.Value;
                                            needChangeValue |= !curShadowValue.Equals(shadowValue);
                                        }
                                        if (needChangeValue)
                                        {
                                            m_Needles[iRowIndex].Shadow = shadowValue;
                                            m_NeedlesWithFlag[realIndex].Shadow = shadowValue;
                                            isChanged = true;
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].Sharpness)))
                                {
                                    Boolean isInvalidRealNumber = IsInvalidSharpness(strValue, string.Empty, curCell, true);
                                    if (!isInvalidRealNumber)
                                    {
                                        float sharpnessValue;
                                        Boolean success = Single.TryParse(strValue, out sharpnessValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                float curSharpnessValue = (float)curCell.Value;
                                                needChangeValue |= !curSharpnessValue.Equals(sharpnessValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].Sharpness = sharpnessValue;
                                                m_NeedlesWithFlag[realIndex].Sharpness = sharpnessValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }

                                else if (gridDataPropertyName.Equals(GetPropertyName(() => m_Needles[iRowIndex].Thickness)))
                                {
                                    Boolean isInvalidWholeNumber = IsInvalidLengthThickness(strValue, string.Empty, curCell, true);
                                    if (!isInvalidWholeNumber)
                                    {
                                        uint thicknessValue;
                                        Boolean success = UInt32.TryParse(strValue, out thicknessValue);
                                        if (success)
                                        {
                                            Boolean needChangeValue = curCell.Value == null;
                                            if (curCell.Value != null)
                                            {
                                                uint curThicknessValue = (uint)curCell.Value;
                                                needChangeValue |= !curThicknessValue.Equals(thicknessValue);
                                            }
                                            if (needChangeValue)
                                            {
                                                m_Needles[iRowIndex].Thickness = thicknessValue;
                                                m_NeedlesWithFlag[realIndex].Thickness = thicknessValue;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }
                                #endregion

                                if (isChanged)
                                {
                                    dataGridViewDataWasChanged = true;
                                    if (m_NeedlesWithFlag[realIndex].Flag == PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.U)
                                        m_NeedlesWithFlag[realIndex].Flag = PVcCommonLibrary.Designtime.Enumerations.EditFlagEnum.M;
                                }
                            }
                        }
                    }
                    iRowIndex++;
                }

                if (dataGridViewDataWasChanged)
                {
                    UpdateCurCellAndButtonVisible(startCell.RowIndex);
                }
            }
        }

        /// <summary>
        /// Check if valueStr is same to one of value in tag list.
        /// </summary>
        /// <param name="valueStr">Value.</param>
        /// <returns>Right.</returns>
        private bool IsCurValueInTagList(string valueStr)
        {
            foreach (string value in this.m_NeedlesOrignal.TagList)
            {
                if (value.Equals(valueStr))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Get start cell in current selected.
        /// </summary>
        /// <param name="dgView">DataGrid view selected.</param>
        /// <returns>DataGridViewCell.</returns>
        private DataGridViewCell GetStartCell(DataGridView dgView)
        {
            if (dgView.SelectedCells.Count == 0)
            {
                return null;
            }

            int rowIndex = dgView.Rows.Count - 1;
            int colIndex = dgView.Columns.Count - 1;

            foreach (DataGridViewCell dgvCell in dgView.SelectedCells)
            {
                if (dgvCell.RowIndex < rowIndex)
                {
                    rowIndex = dgvCell.RowIndex;
                }
                if (dgvCell.ColumnIndex < colIndex)
                {
                    colIndex = dgvCell.ColumnIndex;
                }
            }
            return dgView[colIndex, rowIndex];
        }

        /// <summary>
        /// Get Clip board value.
        /// </summary>
        /// <param name="clipboardValue">String value.</param>
        /// <returns>Clip board value.</returns>
        private Dictionary<int, Dictionary<int, string>> ClipBoardValues(string clipboardValue)
        {
            Dictionary<int, Dictionary<int, string>> copyValues = new Dictionary<int, Dictionary<int, string>>();

            string[] lines = System.Text.RegularExpressions.Regex.Split(clipboardValue, "\r\n");

            for (int i = 0; i <= lines.Length - 1; i++)
            {
                copyValues[i] = new Dictionary<int, string>();
                string[] lineContent = lines[i].Split('\t');
                if (lineContent.Length == 0)
                    copyValues[i][0] = string.Empty;
                else
                {
                    for (int j = 0; j <= lineContent.Length - 1; j++)
                    {
                        copyValues[i][j] = lineContent[j];
                    }
                }
            }
            return copyValues;
        }
        #endregion

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NeedlesEditorDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.dataGridViewNeedles = new System.Windows.Forms.DataGridView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.copyPasteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNeedles)).BeginInit();
            this.copyPasteContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // nameLabel
            // 
            this.nameLabel.AccessibleDescription = null;
            this.nameLabel.AccessibleName = null;
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Font = null;
            this.nameLabel.Name = "nameLabel";
            // 
            // typeLabel
            // 
            this.typeLabel.AccessibleDescription = null;
            this.typeLabel.AccessibleName = null;
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Font = null;
            this.typeLabel.Name = "typeLabel";
            // 
            // addButton
            // 
            this.addButton.AccessibleDescription = null;
            this.addButton.AccessibleName = null;
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.BackgroundImage = null;
            this.addButton.Font = null;
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.AccessibleDescription = null;
            this.deleteButton.AccessibleName = null;
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.BackgroundImage = null;
            this.deleteButton.Font = null;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // dataGridViewNeedles
            // 
            this.dataGridViewNeedles.AccessibleDescription = null;
            this.dataGridViewNeedles.AccessibleName = null;
            resources.ApplyResources(this.dataGridViewNeedles, "dataGridViewNeedles");
            this.dataGridViewNeedles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewNeedles.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewNeedles.BackgroundImage = null;
            this.dataGridViewNeedles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewNeedles.Font = null;
            this.dataGridViewNeedles.Name = "dataGridViewNeedles";
            this.dataGridViewNeedles.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewNeedles.RowTemplate.Height = 24;
            this.dataGridViewNeedles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNeedles_CellValueChanged);
            this.dataGridViewNeedles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewNeedles_MouseDown);
            this.dataGridViewNeedles.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewNeedles_RowPostPaint);
            this.dataGridViewNeedles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewNeedles_CellFormatting);
            this.dataGridViewNeedles.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewNeedles_CellValidating);
            this.dataGridViewNeedles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNeedles_CellClick);
            this.dataGridViewNeedles.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewNeedles_CurrentCellDirtyStateChanged);
            this.dataGridViewNeedles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewNeedles_KeyDown);
            this.dataGridViewNeedles.SelectionChanged += new System.EventHandler(this.dataGridViewNeedles_SelectionChanged);
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.Font = null;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // copyPasteContextMenuStrip
            // 
            this.copyPasteContextMenuStrip.AccessibleDescription = null;
            this.copyPasteContextMenuStrip.AccessibleName = null;
            resources.ApplyResources(this.copyPasteContextMenuStrip, "copyPasteContextMenuStrip");
            this.copyPasteContextMenuStrip.BackgroundImage = null;
            this.copyPasteContextMenuStrip.Font = null;
            this.copyPasteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.copyPasteContextMenuStrip.Name = "copyPasteContextMenuStrip";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.AccessibleDescription = null;
            this.copyToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.BackgroundImage = null;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.AccessibleDescription = null;
            this.pasteToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.BackgroundImage = null;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // NeedlesEditorDialog
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.dataGridViewNeedles);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NeedlesEditorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NeedlesEditorDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NeedlesEditorDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNeedles)).EndInit();
            this.copyPasteContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
