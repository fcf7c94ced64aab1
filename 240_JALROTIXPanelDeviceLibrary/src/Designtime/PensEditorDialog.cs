/*
 * A modal WinForms dialog edits the pens of a TrendPens object in a grid and writes the edits back
 * only when it closes without being cancelled. The constructor copies each incoming pen twice: one
 * copy goes into a BindingList that the grid binds to, and the other goes into a parallel list
 * that also carries an edit flag per pen. Cell edits, add, delete, cut and paste each change the
 * bound pen first and then find its twin in the flagged list through GetPositionInListWithFlag,
 * which skips entries flagged D. Line width and line style are checked against each other both
 * while the user types and while tab-separated clipboard text is pasted. On close, the flagged
 * list replaces the TrendPens items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using JALROTIX.CommonLibrary.Designtime.DataGridView;
using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService;
using JALROTIX.PVcGlobalDataService.Interfaces;
using Clipboard = System.Windows.Forms.Clipboard;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class PensEditorDialog : Form
    {
        #region Constant Variables
		/// <summary>
		/// These are the inclusive width bounds for a non-dashed line. A LINE_DASH pen must have
		/// exactly the minimum width of 1, and the checks use this same constant for that rule.
		/// </summary>
		private const int MINIMUM_LINE_WIDTH = 1;
        private const int MAXIMUM_LINE_WIDTH = 100;
        /// <summary>
        /// These are the row caps: series 0 allows at most 6 pens and any other series allows 20.
        /// InitializeMaxRow picks between them once, in the constructor.
        /// </summary>
        private const int MaxRowsPVc = 6;
        private const int MaxRowsPV800 = 20;
        private const int MIN_ROWS = 1;
		/// <summary>
		/// This series value selects the smaller row cap and leaves out the visibility column.
		/// </summary>
		private const int PVcSeriesValue = 0;
        #endregion

        #region Variables declarations
        /// <summary>
        /// This starts at the smaller cap and is raised only by InitializeMaxRow. The add button,
        /// the add-button state and its warning text all read it.
        /// </summary>
        int MAX_ROWS = MaxRowsPVc;
        /// <summary>
        /// InitializeCurrentAppSeries fills this. It stays 0 when the global service cannot be
        /// obtained, which gives the 6-row cap and no visibility column.
        /// </summary>
        int currentAppSeries;
        /// <summary>
        /// This starts true and is checked together with DialogResult in FormClosed, so both must
        /// allow the save.
        /// </summary>
        private bool saveFormClosed = true;
        /// <summary>
        /// This holds the result of the last CopyToClipboard call. While it is false,
        /// PasteClipboardValue returns at once. It starts true so that a paste works before any
        /// copy has been made in this dialog.
        /// </summary>
        private bool copySucceed = true;
        #endregion

        #region Properties Declarations

        /// <summary>
        /// This is the grid's data source, with one pen copy per visible row in row order. Deleting
        /// a row removes its pen here outright.
        /// </summary>
        private BindingList<TrendPen> m_Pens { get; set; }
        /// <summary>
        /// This parallel list is handed to TrendPens.Items on close. It holds a separate copy of
        /// each grid pen in the same order. Removed pens that have an Id stay in place here with
        /// flag D, and GetPositionInListWithFlag maps a grid row to its entry by skipping them.
        /// </summary>
        private List<TrendPen> m_PensWithFlag { get; set; }

		/// <summary>
		/// This is the object being edited. Its DeviceName, DeviceType and TagList feed the dialog,
		/// and its Items receive the flagged list on close.
		/// </summary>
		public TrendPens m_TrendPens { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Grid edits change only the copies made here. The caller's pens are left alone, and only
        /// the list reference is replaced in FormClosed.
        /// </summary>
        public PensEditorDialog(TrendPens trendPens)
		{
			InitializeComponent();
			this.m_TrendPens = trendPens;

            m_Pens = new BindingList<TrendPen>();
            m_PensWithFlag = new List<TrendPen>();

            // Order matters here: InitializeMaxRow reads currentAppSeries, which this call fills.
            InitializeCurrentAppSeries();
            InitializeMaxRow(currentAppSeries);

            foreach (TrendPen state in this.m_TrendPens.Items)
            {
                var toAddPen = new TrendPen();
                // The copy is neither new nor an end-edit copy, so Id and Flag are copied along
                // with the display fields.
                CopyToDestination(state, ref toAddPen, false, false);
                m_Pens.Add(toAddPen);
                // This is a second, separate object, so later flag changes and D entries in the
                // flagged list never appear in the grid's rows.
                var toAddPenWithFlag = new TrendPen();
                CopyToDestination(state, ref toAddPenWithFlag, false, false);
                m_PensWithFlag.Add(toAddPenWithFlag);
            }

        }
        #endregion

        #region Event Handling Methods
        /// <summary>
        /// The columns are built here, after the constructor has filled m_Pens. Then the header
        /// labels are set and the first row is made current.
        /// </summary>
        private void PensEditorDialog_Load(object sender, EventArgs e)
        {
            // Rows are added and removed only through the Add and Delete buttons and the Delete
            // and Ctrl+X keys, which keep the flagged list in step. Rows added or deleted by the
            // grid itself would have no flagged twin.
            this.dataGridViewPens.AllowUserToAddRows = false;
            this.dataGridViewPens.AllowUserToDeleteRows = false;

            // Copy places only cell values on the clipboard, so text pasted back starts with data
            // and not with a header line.
            this.dataGridViewPens.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
		    string devName = this.m_TrendPens.DeviceName;
            DeviceManager.EnumPanelDeviceType devType = m_TrendPens.DeviceType; 

            this.nameLabel.Text = devName;
            // The type label shows the display name looked up from the device type enum.
            this.typeLabel.Text = DeviceManager.FindPanelDeviceInfoByDeviceEnum(devType).DisplayName;
				
            this.LoadGridValuesFromListOfStates();
            // This selects the first cell of row 0 and needs at least one pen. The delete paths
            // keep that true by refusing to remove the last row.
            this.UpdateCurCellAndButtonVisible(0);
        }

        /// <summary>
        /// OK only sets the result. The save happens in FormClosed once the form has closed.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // This path, like any other cancel, stops FormClosed from saving.
            this.saveFormClosed = false;
            this.DialogResult = DialogResult.Cancel;
        }

		/// <summary>
		/// This adds a copy of the last pen as a new last row. Rows.Count is compared with
		/// MAX_ROWS, so with 6 rows in series 0 the warning appears and nothing is added.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
            if (this.dataGridViewPens.Rows.Count >= MAX_ROWS)
            {
                string message = string.Format(PVcPanelDeviceLibStrRes.CannotAddMoreRowsMessage, MAX_ROWS);
                MessageBox.Show
                    (
                    message,
                    PVcPanelDeviceLibStrRes.Warning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
                return;
            }
            // Passing Count - 1 copies the last pen and inserts the copy after it. The new pen is
            // then at the new Count - 1, which the next call makes current.
            this.AddOneNewRowForDatasource(m_Pens.Count - 1);
            this.UpdateCurCellAndButtonVisible(m_Pens.Count - 1);
		}

		/// <summary>
		/// With no whole rows selected, this deletes the current row; otherwise it deletes every
		/// selected row. Either way at least one row must remain. For example, with 3 rows and all
		/// 3 selected, the test Count &gt;= selected + 1 fails and the minimum warning is shown.
		/// </summary>
		private void deleteButton_Click(object sender, EventArgs e)
		{
            int numberOfSelectedRows = this.dataGridViewPens.SelectedRows.Count;
            if (numberOfSelectedRows == 0)
            {
                // The current row can be removed only while another row remains.
                if (this.dataGridViewPens.Rows.Count >= 2)
                {
                    if (MessageBox.Show(
                        PVcPanelDeviceLibStrRes.DeleteCurrentStateMessage,
                        PVcPanelDeviceLibStrRes.Delete,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        var index = this.dataGridViewPens.CurrentRow.Index;
                        // The pen leaves the bound list first. The same index then still finds its
                        // twin, because GetPositionInListWithFlag counts only entries not flagged
                        // D and the twin is not flagged yet.
                        this.m_Pens.Remove(this.m_Pens[index]);
                        int curPosInListWithFlag = GetPositionInListWithFlag(index);
                        TrendPen toDelete = this.m_PensWithFlag[curPosInListWithFlag];
                        // A pen without an Id is dropped from the flagged list outright. A pen
                        // with an Id stays there with flag D, which hides it from every later
                        // position lookup.
                        if (toDelete.Id == null)
                        {
                            this.m_PensWithFlag.Remove(toDelete);
                        }
                        else
                        {
                            toDelete.Flag = EditFlagEnum.D;
                        }
                        // Row 0 exists here because at least one row was kept.
                        this.UpdateCurCellAndButtonVisible(0);
                    }
                }
                else
                {
                    MessageBox.Show(
                        PVcPanelDeviceLibStrRes.MinimumOneStateMessage,
                        PVcPanelDeviceLibStrRes.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            else
            {
                // A multi-row delete goes ahead only if one row would still be left afterwards.
                if (this.dataGridViewPens.Rows.Count >= numberOfSelectedRows + 1)
                {
                    if (MessageBox.Show(
                        PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage,
                        PVcPanelDeviceLibStrRes.Delete,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        this.DeleteSelectedRows();
                    }

                }
                else
                {
                    MessageBox.Show(
                        PVcPanelDeviceLibStrRes.MinimumOneStateMessage,
                        PVcPanelDeviceLibStrRes.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
		}

        /// <summary>
        /// Only the line width and line style columns are checked, and setting e.Cancel keeps the
        /// user in the cell. Each column's DataPropertyName is compared with property names taken
        /// from lambdas rather than with literal strings.
        /// </summary>
        private void dataGridViewPens_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //take bool to represent if you cancel the read-write to this Cell
            string headerText = this.dataGridViewPens.Columns[e.ColumnIndex].DataPropertyName;
            DataGridViewCell curCell = this.dataGridViewPens.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // This instance exists only to build the lambdas for GetPropertyName, which reads
            // member names and never evaluates them.
            TrendPen pTemp = new TrendPen();
            if (!headerText.Equals(GetPropertyName(() => pTemp.LineWeight)) &
                !headerText.Equals(GetPropertyName(() => pTemp.LineStyle))
                )
                return;
            if (headerText.Equals(GetPropertyName(() => pTemp.LineWeight)))
            {
                // FormattedValue is the edited text that has not yet been committed to the pen,
                // while the other column's committed value is read inside the check.
                e.Cancel = IsInvalidLineWeight(curCell, e.FormattedValue.ToString(), false);
            }
            else if (headerText.Equals(GetPropertyName(() => pTemp.LineStyle)))
            {
                var lineStyleEnumConverter = new PVcCommonLibrary.Designtime.TypeConverters.LineStyleEnumConverter();
                // The shared converter turns the combo text back into the enum before the width
                // rule is applied.
                var valueEnum = (EnumLineStyle)lineStyleEnumConverter.ConvertFrom(e.FormattedValue);

                e.Cancel = IsInvalidLineStyle(curCell, valueEnum, false);

            }
        }
        #region Check Valid input

        /// <summary>
        /// This returns true when the row's committed width is not exactly 1 and the chosen style
        /// is LINE_DASH, or when the width cell does not parse as an int. With isPaste false it
        /// also warns and adjusts the editing control. With isPaste true it only reports, so a
        /// paste never shows message boxes.
        /// </summary>
        private bool IsInvalidLineStyle(DataGridViewCell curCell, EnumLineStyle valueEnum, bool isPaste)
        {
            bool isInvalid = false;
            // This reads the committed width of the same row through the column Name LineWidth,
            // which is set in LoadGridValuesFromListOfStates.
            var curLineWidthValues = this.dataGridViewPens.Rows[curCell.RowIndex].Cells["LineWidth"].Value;
            int intValue;
            bool checker = int.TryParse(curLineWidthValues.ToString(), out intValue);

            // For example, width 3 with LINE_DASH is invalid, while width 1 with LINE_DASH, or any
            // width with LINE_SOLID, passes this branch.
            if (checker)
            {
                //if dash + not width = 1
                if ((!intValue.Equals(1)) && valueEnum.Equals(EnumLineStyle.LINE_DASH))
                {
                    if (!isPaste)
                    {
                        MessageBox.Show
                        (
                        PVcPanelDeviceLibStrRes.DashedLineWidthMustBe1Message,
                        PVcPanelDeviceLibStrRes.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );

                        var oldValue = curCell.Value.ToString();
                        var editCom = this.dataGridViewPens.EditingControl as System.Windows.Forms.ComboBox;
                        // The editing combo box is switched to LINE_SOLID, the style that any
                        // valid width allows.
                        editCom.SelectedItem = EnumLineStyle.LINE_SOLID;
                    }
                    isInvalid = true;
                }
            }
            else
            {
                // Width text that is not a whole number also blocks a style change. The editor
                // text is put back to the cell's committed value when that value is non-empty.
                if (!isPaste)
                {
                    MessageBox.Show
                    (
                        PVcPanelDeviceLibStrRes.DashedLineWidthMustBe1Message,
                        PVcPanelDeviceLibStrRes.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );

                    if (curCell.Value != null)
                    {
                        var oldValue = curCell.Value.ToString();
                        if (!String.IsNullOrEmpty(oldValue))
                        {
                            this.dataGridViewPens.EditingControl.Text = oldValue;
                        }
                    }
                }

                isInvalid = true;
            }

            return isInvalid;
        }

        /// <summary>
        /// This returns true for empty text, non-integer text, a width other than 1 on a LINE_DASH
        /// row, or a width outside 1 to 100 on any other row. For example, "0" or "101" fails on a
        /// solid row and "100" passes, while "2" fails on a dashed row. Outside a paste, each
        /// failure warns and restores the committed text when there is one.
        /// </summary>
        private bool IsInvalidLineWeight(DataGridViewCell curCell, string valueStr, bool isPaste)
        {

            bool isInvalid = false;
            // The row's committed style decides which width rule applies to the new text.
            var curLineStyleValues = this.dataGridViewPens.Rows[curCell.RowIndex].Cells["LineStyle"].Value;
            var lineWeightHeaderText = this.dataGridViewPens.Columns["LineWidth"].HeaderText;
            // The message is built once with the typed text and the 1 to 100 bounds so that the
            // empty, non-integer and out-of-range branches can share it.
            var errorMessage = String.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumberWithPropNameMessage,
                    lineWeightHeaderText, valueStr, MINIMUM_LINE_WIDTH, MAXIMUM_LINE_WIDTH);

            if (String.IsNullOrEmpty(valueStr))
            {
                if (!isPaste)
                {
                    MessageBox.Show
                        (
                        errorMessage,
                        PVcPanelDeviceLibStrRes.Warning, 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );

                    if (curCell.Value != null)
                    {
                        var oldValue = curCell.Value.ToString();
                        if (!String.IsNullOrEmpty(oldValue))
                        {
                            this.dataGridViewPens.EditingControl.Text = oldValue;
                        }
                    }
                }
                isInvalid = true;
            }
            else
            {
                int curValue;
                // int.TryParse accepts a leading sign, so "-5" parses and is then rejected by the
                // width rules below.
                bool integerParseSucceed = int.TryParse(valueStr, out curValue);
                if (!integerParseSucceed)
                {
                    if (!isPaste)
                    {
                        MessageBox.Show
                        (
                        errorMessage,
                        PVcPanelDeviceLibStrRes.Warning, 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );

                        if (curCell.Value != null)
                        {
                            var oldValue = curCell.Value.ToString();
                            if (!String.IsNullOrEmpty(oldValue))
                            {
                                this.dataGridViewPens.EditingControl.Text = oldValue;
                            }
                        }
                    }
                    isInvalid = true;
                }
                //integer parsed correctly
                else
                {
                    //curLineStyle is DashLine
                    if (curLineStyleValues.Equals(EnumLineStyle.LINE_DASH))
                    {
                        // A dashed line accepts only width 1, so the 1 to 100 range is not checked
                        // on this path.
                        if (!curValue.Equals(MINIMUM_LINE_WIDTH))
                        {
                            //need to pop up message here!
                            if (!isPaste)
                            {
                                MessageBox.Show
                                   (
                                   PVcPanelDeviceLibStrRes.DashedLineWidthMustBe1Message,
                                   PVcPanelDeviceLibStrRes.Warning, 
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning
                                   );

                                if (curCell.Value != null)
                                {
                                    var oldValue = curCell.Value.ToString();
                                    if (!String.IsNullOrEmpty(oldValue))
                                    {
                                        this.dataGridViewPens.EditingControl.Text = oldValue;
                                    }
                                }
                            }
                            isInvalid = true;
                        }
                    }
                    else
                    {
                        // Both bounds are inclusive: 1 and 100 pass, and 0 and 101 fail.
                        if ((curValue < MINIMUM_LINE_WIDTH) || (curValue > MAXIMUM_LINE_WIDTH))
                        {
                            //need to pop up message here!
                            if (!isPaste)
                            {

                                MessageBox.Show
                                   (
                                   errorMessage,
                                   PVcPanelDeviceLibStrRes.Warning, 
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning
                                   );

                                if (curCell.Value != null)
                                {
                                    var oldValue = curCell.Value.ToString();
                                    if (!String.IsNullOrEmpty(oldValue))
                                    {
                                        this.dataGridViewPens.EditingControl.Text = oldValue;
                                    }
                                }
                            }
                            isInvalid = true;
                        }
                    }
                }
            }
            return isInvalid;
        }

        #endregion
		private void dataGridViewPens_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
            // Draw the row header column's row number, centered on the row

            string rowIdx = (e.RowIndex + 1).ToString();

            // Row numbers are 1-based and padded with leading zeros to the digit count of the row
            // total. For example, with 12 rows, row index 2 shows "03".
            string allRowNum = this.dataGridViewPens.Rows.Count.ToString().Trim();
            while (rowIdx.Length < allRowNum.Length)
            {
                rowIdx = "0" + rowIdx;
            }

            SizeF sizeOfStr = e.Graphics.MeasureString(rowIdx, this.Font);
            
            // The header column is widened when the text plus 20 pixels would not fit. It is never
            // narrowed again here.
            if (this.dataGridViewPens.RowHeadersWidth < (int)(sizeOfStr.Width + 20))
            {
                this.dataGridViewPens.RowHeadersWidth = (int)(sizeOfStr.Width + 20);
            }


            Brush b = SystemBrushes.ControlText;
            // The number is drawn 15 pixels in from the row's left edge in the form's font and the
            // system text colour.
            e.Graphics.DrawString(rowIdx, this.Font, b,
                e.RowBounds.Location.X + 15,
                e.RowBounds.Location.Y + ((e.RowBounds.Height - sizeOfStr.Height) / 2f));
		}

		/// <summary>
		/// After a committed cell edit, the bound pen already holds the new value. Its display
		/// fields are copied onto the flagged twin with isForEndEdit true, so the twin keeps its
		/// own Id and Flag. A twin flagged U then becomes M, and any other flag is kept.
		/// </summary>
		private void dataGridViewPens_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Any row error text is cleared once a value commits.
			this.dataGridViewPens.Rows[e.RowIndex].ErrorText = String.Empty;
            var curRow = this.dataGridViewPens.CurrentCell.RowIndex;
            int curPosInListWithFlag = GetPositionInListWithFlag(curRow);
			TrendPen dirtyPen = this.m_PensWithFlag[curPosInListWithFlag];
            CopyToDestination(this.m_Pens[curRow], ref dirtyPen, false, true);
			if (dirtyPen.Flag == EditFlagEnum.U)
			{
				dirtyPen.Flag = EditFlagEnum.M;
			}
		}

		/// <summary>
		/// The copy/paste context menu is attached on a click that leaves at least one cell
		/// selected, and it stays attached afterwards.
		/// </summary>
		private void dataGridViewPens_CellClick(object sender, DataGridViewCellEventArgs e)
		{
            if (this.dataGridViewPens.SelectedCells.Count > 0)
            {
                dataGridViewPens.ContextMenuStrip = copyPasteContextMenuStrip;
            }
		}

		/// <summary>
		/// Items are replaced with the flagged list unless the dialog was cancelled, by the
		/// Cancel button or otherwise; Items then includes Delete-flagged pens for the saver.
		/// </summary>
		private void PensEditorDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			//do nothing when cancel
			if (this.saveFormClosed && this.DialogResult != DialogResult.Cancel)
			{
				//do save in final processing
                this.m_TrendPens.Items = this.m_PensWithFlag;
			}
		}

        /// <summary>
        /// The selection mode is switched according to where the mouse press lands. A row header
        /// switches to whole-row selection, which the delete and cut paths rely on. A column header
        /// switches to whole-column selection, which WinForms allows only because every column is
        /// created NotSortable. HitTest reports -1 for the header row or column, and presses on
        /// ordinary cells leave the mode unchanged.
        /// </summary>
        private void dataGridViewPens_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = dataGridViewPens.HitTest(e.X, e.Y);
            if (hit.ColumnIndex == -1)// if click on row header
            {
                if (hit.RowIndex >= 0)//if click on a row
                {
                    if (dataGridViewPens.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                    {
                        dataGridViewPens.SelectionMode
                            = DataGridViewSelectionMode.RowHeaderSelect;
                    }
                }
            }
            else if (hit.RowIndex == -1)//if click on column header
            {
                if (hit.ColumnIndex >= 0)//if click on a column
                {
                    if (dataGridViewPens.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                    {
                        dataGridViewPens.SelectionMode
                            = DataGridViewSelectionMode.ColumnHeaderSelect;
                    }
                }
            }
        }
        #region MyWAY
        /// <summary>
        /// Delete is enabled only while more than one pen exists and at least one whole row is
        /// selected.
        /// </summary>
        private void dataGridViewPens_SelectionChanged(object sender, EventArgs e)
        {
            this.deleteButton.Enabled = (m_Pens.Count > 1)
                                        && (this.dataGridViewPens.SelectedRows.Count >= 1);

        }
        #endregion
        #endregion

        //copy a pen to destination
        #region Copy to Destination
		private void AddOneNewRowForDatasource(int copyFromIndex)
		{
            // The display values of the pen at copyFromIndex go into a new pen with a null Id,
            // which is inserted right after that row.
            TrendPen newOneWithoutId = new TrendPen();
            CopyToDestination(m_Pens[copyFromIndex], ref newOneWithoutId, true, false);
            m_Pens.Insert(copyFromIndex + 1, newOneWithoutId);


            TrendPen newOneWithFlag = new TrendPen();
            // The flagged twin is copied from the same source pen, receives flag N, and is
            // inserted right after the source row's flagged entry.
            CopyToDestination(m_Pens[copyFromIndex], ref newOneWithFlag, true, false);
            newOneWithFlag.Flag = EditFlagEnum.N;
            // For example, with flagged entries [P0, P1(D), P2] and grid rows [P0, P2],
            // copyFromIndex 1 maps to position 2, so the twin is inserted at 3, giving [P0, P1(D),
            // P2, new].
            m_PensWithFlag.Insert(GetPositionInListWithFlag(copyFromIndex) + 1, newOneWithFlag);
		}

        //copy an original object to a destination for data grid view
        private void CopyToDestination(TrendPen original, ref TrendPen destination, bool isNewAdded, bool isForEndEdit)
        {
			// The display fields are always copied. With isForEndEdit true the destination keeps
			// its Id and Flag. Otherwise a new pen gets a null Id and keeps its own Flag, and any
			// other copy takes both Id and Flag from the source.
			destination.LineColor = original.LineColor;
			destination.LineStyle = original.LineStyle;
			destination.LineWeight = original.LineWeight;
			destination.ReadTag = original.ReadTag;
			destination.Visibility = original.Visibility;

            if (!isForEndEdit)
            {
                if (isNewAdded)
                {
                    // The null Id means that a later delete removes this pen from the flagged list
                    // instead of flagging it D.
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
        /// This maps a grid row index to a flagged-list position by counting only entries not
        /// flagged D. For example, with flagged entries [P0, P1(D), P2, P3], row 1 skips P1 and
        /// returns position 2, and row 2 returns position 3.
        /// </summary>
        private int GetPositionInListWithFlag(int indexInListNoFlag)
        {
            int curIndexInListNoFlag = 0;
            for (int pos = 0; pos < m_PensWithFlag.Count ; pos++ )
            {
                TrendPen curItemInListWithFlag = m_PensWithFlag[pos];
                if (!curItemInListWithFlag.Flag.Equals(EditFlagEnum.D))
                {
                    if (indexInListNoFlag == curIndexInListNoFlag)
                    {
                        return pos;
                    }
                    curIndexInListNoFlag++;
                }
            }

            return curIndexInListNoFlag;
        }
        #endregion
        #region gridView
        /// <summary>
        /// This binds m_Pens and builds the columns by hand. Column Names (ReadTag, Color,
        /// LineStyle, LineWidth, Visibility) are what the validation code looks up.
        /// DataPropertyName is what the grid binds and what the paste code compares with TrendPen
        /// property names, and for the width column the two differ: LineWidth and LineWeight.
        /// </summary>
        private void LoadGridValuesFromListOfStates()
        {
            //AutoGenerateColumns should set to false so that there will be no column created
            this.dataGridViewPens.SuspendLayout();
            this.dataGridViewPens.AutoGenerateColumns = false;
			this.dataGridViewPens.DataSource = this.m_Pens;
			int curIndex = 0;

			// 1st column -- read tag selection, only Enumerated Tag is allowed
			var tagSelectionColumn = new DataGridViewComboBoxColumn {Name = "ReadTag", HeaderText = PVcPanelDeviceLibStrRes.ReadTag};
			// The combo items are the tag list as given. A paste accepts a ReadTag only if it
			// equals an entry of this same list.
			List<string> taglist = this.m_TrendPens.TagList;
			foreach (string tag in taglist)
			{
				tagSelectionColumn.Items.Add(tag);
			}
			curIndex = this.dataGridViewPens.Columns.Add(tagSelectionColumn);
			this.dataGridViewPens.Columns[curIndex].DataPropertyName = "ReadTag";
			this.dataGridViewPens.Columns[curIndex].ValueType = typeof(string);
			// Freezing keeps the tag column in view when the grid scrolls sideways.
			this.dataGridViewPens.Columns[curIndex].Frozen = true;
			this.dataGridViewPens.Columns[curIndex].SortMode = DataGridViewColumnSortMode.NotSortable;

			// 2nd column -- line color
			var lineColor = new ColorPickerColumn();
			lineColor.Name = "Color";
			lineColor.HeaderText = PVcPanelDeviceLibStrRes.AppearanceLineColor;
			curIndex = this.dataGridViewPens.Columns.Add(lineColor);
			this.dataGridViewPens.Columns[curIndex].DataPropertyName = "LineColor";
			this.dataGridViewPens.Columns[curIndex].SortMode = DataGridViewColumnSortMode.NotSortable;

			// 3rd column -- line Style
			var lineStyle = new DataGridViewComboBoxColumn();
			lineStyle.Name = "LineStyle";
			lineStyle.HeaderText = PVcPanelDeviceLibStrRes.AppearanceLineStyle;
            // The items are enum values rather than strings, matching the column's ValueType.
            // Committed cells therefore hold EnumLineStyle values, which the width check compares
            // against LINE_DASH.
            lineStyle.Items.AddRange(EnumLineStyle.LINE_DASH, EnumLineStyle.LINE_SOLID);
			curIndex = this.dataGridViewPens.Columns.Add(lineStyle);
			this.dataGridViewPens.Columns[curIndex].DataPropertyName = "LineStyle";
			this.dataGridViewPens.Columns[curIndex].ValueType = typeof(EnumLineStyle);
			this.dataGridViewPens.Columns[curIndex].SortMode = DataGridViewColumnSortMode.NotSortable;

			// 4th column -- line weight
			var lineWeight = new DataGridViewTextBoxColumn();
			lineWeight.Name = "LineWidth";
			lineWeight.HeaderText = PVcPanelDeviceLibStrRes.AppearanceLineWidth;
			curIndex = this.dataGridViewPens.Columns.Add(lineWeight);
			this.dataGridViewPens.Columns[curIndex].DataPropertyName = "LineWeight";
			this.dataGridViewPens.Columns[curIndex].SortMode = DataGridViewColumnSortMode.NotSortable;

            // The visibility column is added only for a series other than 0. On series 0 a paste
            // therefore never reaches a Visibility column, and each pen's Visibility stays as
            // copied.
            if (this.currentAppSeries != PVcSeriesValue)
            {
                // 5th column -- pen visibility
                var visibility = new DataGridViewComboBoxColumn { Name = "Visibility", HeaderText = PVcPanelDeviceLibStrRes.AppearanceVisibility };
                visibility.Items.AddRange(EnumVisibility.Visible, EnumVisibility.Invisibe);
                curIndex = this.dataGridViewPens.Columns.Add(visibility);
                this.dataGridViewPens.Columns[curIndex].DataPropertyName = "Visibility";
                this.dataGridViewPens.Columns[curIndex].ValueType = typeof(EnumVisibility);
                this.dataGridViewPens.Columns[curIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            this.dataGridViewPens.ResumeLayout();
        }

        /// <summary>
        /// This clears every row and cell selection, makes the first cell of the given row current,
        /// and sets Add and Delete from the pen count. Add turns off at 6 pens on series 0 or at 20
        /// otherwise, and Delete needs more than one pen plus a selected whole row. CurRowIndex
        /// must name an existing row.
        /// </summary>
        private void UpdateCurCellAndButtonVisible(int CurRowIndex)
        {
            foreach (DataGridViewRow row in dataGridViewPens.Rows)
            {
                row.Selected = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Selected = false;
                }
            }
            this.dataGridViewPens.CurrentCell = this.dataGridViewPens.Rows[CurRowIndex].Cells[0];

			if(this.m_Pens.Count >= MAX_ROWS)
			{
				this.addButton.Enabled = false;
			}
			else
			{
				this.addButton.Enabled = true;
			}

			if (this.m_Pens.Count <= 1)
			{
				this.deleteButton.Enabled = false;
			}
			else
			{
				if (this.dataGridViewPens.SelectedRows.Count > 0)
				{
					this.deleteButton.Enabled = true;
				}
				else
				{
					this.deleteButton.Enabled = false;
				}
			}
        }

        //getPropertyName
        private static string GetPropertyName<T>(Expression<Func<T>> expr)
        {
            var body = ((MemberExpression)expr.Body);
            return body.Member.Name;
        }

        /// <summary>
        /// The bound list and the flagged list are updated row by row, using the same steps as the
        /// single-row delete in deleteButton_Click.
        /// </summary>
        private void DeleteSelectedRows()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewPens.SelectedRows;
            // The indices are copied out first so that the loop below no longer reads the grid's
            // selection, which changes as rows disappear.
            var rowToDelete = new List<int>();
            foreach (DataGridViewRow row in selectedRows)
            {
                // this row is selected, need delete
                rowToDelete.Add(row.Index);
            }
            rowToDelete.Sort();// sorted so that rows are deleted from the highest index down
            for (int rowIndex = rowToDelete.Count - 1; rowIndex >= 0; rowIndex--)
            {
                // For example, with rows 1 and 3 selected, row 3 goes first, so index 1 still
                // names the same pen when its turn comes.
                int index = rowToDelete[rowIndex];
                this.m_Pens.Remove(this.m_Pens[index]);
                int curPosInListWithFlag = GetPositionInListWithFlag(index);
                TrendPen toDelete = this.m_PensWithFlag[curPosInListWithFlag];
                if (toDelete.Id == null)
                {
                    this.m_PensWithFlag.Remove(toDelete);
                }
                else
                {
                    toDelete.Flag = EditFlagEnum.D;
                }
            }

            // Row 0 remains, because every caller first checks that at least one row survives.
            this.UpdateCurCellAndButtonVisible(0);
        }
        #endregion

        #region Copy + Paste

        /// <summary>
        /// The application series comes from the Visual Studio global service. If the service
        /// cannot be obtained, the value stays 0.
        /// </summary>
        private void InitializeCurrentAppSeries()
		{
			currentAppSeries = 0;
			var curService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
			if (curService != null)
			{
				curService.GetCurrentApplicationSeries(ref currentAppSeries);
			}
		}

		/// <summary>
		/// Only a non-zero series raises the cap to 20; series 0 keeps the initial 6.
		/// </summary>
		private void InitializeMaxRow(int appSeries)
        {
            if (appSeries != PVcSeriesValue)
            {
                MAX_ROWS = MaxRowsPV800;
            }
        }


        /// <summary>
        /// Menu Copy and Ctrl+C both go through CopyToClipboard, so both update copySucceed.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
            
        }



        /// <summary>
        /// Menu Paste runs the same routine as Ctrl+V.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteClipboardValue();
        }

        /// <summary>
        /// This handles Ctrl+C, Ctrl+V, Ctrl+X and Delete. Any exception they raise is shown as a
        /// copy/paste failure and does not leave the handler. Ctrl+X and Delete act only on whole
        /// selected rows, ask for confirmation first, and keep at least one row.
        /// </summary>
        private void dataGridViewPens_KeyDown(object sender, KeyEventArgs e)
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
                    int numberOfSelectedRows = this.dataGridViewPens.SelectedRows.Count;
                    if (numberOfSelectedRows > 0)
                    {

                        if (MessageBox.Show(
                            PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage,
                            PVcPanelDeviceLibStrRes.Confirm,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            if (this.dataGridViewPens.Rows.Count >= numberOfSelectedRows + 1)
                            {
                                // The copy runs before the delete, while the rows still exist to
                                // be copied, so cut rows end up on the clipboard.
                                this.CopyToClipboard();
                                this.DeleteSelectedRows();
                                e.Handled = true;
                            }
                            else
                            {
                                MessageBox.Show(
                                    PVcPanelDeviceLibStrRes.MinimumOneStateMessage,
                                    PVcPanelDeviceLibStrRes.Warning,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                            }

                        }
                        else
                        {
                            // This message is shown when the confirmation dialog is answered with
                            // Cancel.
                            MessageBox.Show(
                                    PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage,
                                    PVcPanelDeviceLibStrRes.Informational,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                        }
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    int numberOfSelectedRows = this.dataGridViewPens.SelectedRows.Count;
                    if (numberOfSelectedRows > 0)
                    {
                        if (MessageBox.Show(
                            PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage,
                            PVcPanelDeviceLibStrRes.Confirm,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            if (this.dataGridViewPens.Rows.Count >= numberOfSelectedRows + 1)
                            {
                                this.DeleteSelectedRows();
                                e.Handled = true;
                            }
                            else
                            {
                                MessageBox.Show(
                                    PVcPanelDeviceLibStrRes.MinimumOneStateMessage,
                                    PVcPanelDeviceLibStrRes.Warning,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                            }

                        }
                        else
                        {
                            // This is the same message as for Ctrl+X, shown when the delete
                            // confirmation is answered with Cancel.
                            MessageBox.Show(
                                    PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage,
                                    PVcPanelDeviceLibStrRes.Informational,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show
                (
                    PVcPanelDeviceLibStrRes.FailedCopyPaste + ex.Message,
                    PVcPanelDeviceLibStrRes.CopyPaste,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
        }

        //copy values to clipboard
        private void CopyToClipboard()
        {
            //Copy to clipboard
            DataObject dataObj = this.dataGridViewPens.GetClipboardContent();

            // GetClipboardContent gives null when there is nothing to copy. The flag then blocks
            // pastes until a later copy succeeds.
            if (dataObj != null)
            {
                Clipboard.SetDataObject(dataObj);
                this.copySucceed = true;

            }
            else
            {
                this.copySucceed = false;
            }
        }

        //paste the current clipboard value
        private void PasteClipboardValue()
        {
            // A paste is refused after a failed copy in this dialog, whatever text the clipboard
            // holds.
            if (!this.copySucceed)
            {
                return;
            }
            if (this.dataGridViewPens.SelectedCells.Count == 0)
			{
				MessageBox.Show
				(
					PVcPanelDeviceLibStrRes.SelectCellBeforePasteMessage,
					PVcPanelDeviceLibStrRes.Paste,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				return;
			}

            //seperate copyied strings
            DataGridViewCell startCell = this.GetStartCell(this.dataGridViewPens);
            // Clipboard text becomes rows of columns keyed by position: line r, value c goes to
            // grid row start + r and column start + c. For example, with the start cell at row 1,
            // column 2, two tab-separated values on one line land in columns 2 and 3 of row 1.
            Dictionary<int, Dictionary<int, string>> clipboardValue =
                   this.ClipBoardValues(Clipboard.GetText());
            bool pasteSuceed = false;

            int iRowIndex = startCell.RowIndex;
            string strCellValue = string.Empty;

            // Each clipboard line maps to one grid row. Its flagged-list position is looked up
            // once, before any cell of that row changes.
            foreach (int rowNumber in clipboardValue.Keys)
            {
                bool curRowValueChanged = false;
                EnumLineStyle? pendingLineStyle = null;
                int curPosInListWithFlag = GetPositionInListWithFlag(iRowIndex);
                int curColumnIndex = startCell.ColumnIndex;

                foreach (int columnNumber in clipboardValue[rowNumber].Keys)
                {
                    strCellValue = clipboardValue[rowNumber][columnNumber];

                    // Values that fall past the last column or row are skipped. So are cells that
                    // are not selected, which clips the paste to the selection.
                    if ((curColumnIndex <= dataGridViewPens.Columns.Count - 1) && 
                        (iRowIndex <= dataGridViewPens.Rows.Count - 1))
                    {
                        DataGridViewCell curCell = this.dataGridViewPens[curColumnIndex, iRowIndex];
                        var curProperty = this.dataGridViewPens.Columns[curColumnIndex].DataPropertyName;
                        if (curCell.Selected)
                        {
                            string curValueStr = clipboardValue[rowNumber][columnNumber];

                            //do check for each property


                            if (curProperty.Equals(GetPropertyName(() => this.m_Pens[iRowIndex].LineColor)))
                            {
                                uint intValue;
                                // Colour text must parse as an unsigned 32-bit number, and any
                                // other text leaves the cell unchanged.
                                bool checker = UInt32.TryParse(curValueStr, out intValue);
                                if (checker)
                                {
                                    bool valueChanged = 
                                        (curCell.Value == null) || 
                                        (!((uint)curCell.Value).Equals(intValue));
                                    if (valueChanged)
                                    {
                                        // Both the bound pen and its flagged twin are set here,
                                        // and the twin's flag is updated once per cell below.
                                        this.m_Pens[iRowIndex].LineColor = intValue;
                                        this.m_PensWithFlag[curPosInListWithFlag].LineColor = intValue;
                                        curRowValueChanged = true;
                                    }
                                }
                            }
                            else if (curProperty.Equals(GetPropertyName(() => this.m_Pens[iRowIndex].LineStyle)))
                            {
                                var typeConverter = new PVcCommonLibrary.Designtime.TypeConverters.LineStyleEnumConverter();
                                // Any exception from the converter or the cast skips this value,
                                // and the paste goes on with the next column.
                                try
                                {
                                    var valueEnum = (EnumLineStyle)typeConverter.ConvertFrom(curValueStr);
                                    // The check uses the row's committed width. A dashed style
                                    // that clashes with that width is held in pendingLineStyle so
                                    // that a width of 1 pasted later on the same line can still
                                    // apply it.
                                    if (!IsInvalidLineStyle(curCell, valueEnum, true))
                                    {
                                        bool valueChanged = 
                                            (curCell.Value == null) || 
                                            (!((EnumLineStyle)curCell.Value).Equals(valueEnum));
                                        if (valueChanged)
                                        {
                                            this.m_Pens[iRowIndex].LineStyle = valueEnum;
                                            this.m_PensWithFlag[curPosInListWithFlag].LineStyle = valueEnum;
                                            curRowValueChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        pendingLineStyle = valueEnum;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (curProperty.Equals(GetPropertyName(() => this.m_Pens[iRowIndex].LineWeight)))
                            {
                                // The pasted width must pass the same rules as typed text, but
                                // without messages. For example, pasting a dashed style and then
                                // width 1 onto a solid row of width 3 first fails the style
                                // against width 3 and holds it; width 1 then passes, and both
                                // values are applied.
                                if (!IsInvalidLineWeight(curCell, curValueStr, true))
                                {
                                    uint intValue;
                                    bool checker = UInt32.TryParse(curValueStr, out intValue);
                                    if (checker)
                                    {
                                        bool valueChanged = 
                                            (curCell.Value == null) || 
                                            (!((uint)curCell.Value).Equals(intValue));
                                        if (valueChanged)
                                        {
                                            this.m_Pens[iRowIndex].LineWeight = intValue;
                                            this.m_PensWithFlag[curPosInListWithFlag].LineWeight = intValue;
                                            curRowValueChanged = true;
                                        }
                                        if (pendingLineStyle.HasValue && intValue == MINIMUM_LINE_WIDTH)
                                        {
                                            this.m_Pens[iRowIndex].LineStyle = pendingLineStyle.Value;
                                            this.m_PensWithFlag[curPosInListWithFlag].LineStyle = pendingLineStyle.Value;
                                            curRowValueChanged = true;
                                        }
                                    }
                                }
                            }
                            else if (curProperty.Equals(GetPropertyName(() => this.m_Pens[iRowIndex].ReadTag)))
                            {
                                string valueStr = curValueStr;
                                // A tag is taken only when it equals an entry of TagList exactly.
                                if (this.IsCurValueInTagList(curValueStr))
                                {
                                    bool valueChanged =
                                            (curCell.Value == null) ||
                                            (!((string)curCell.Value).Equals(valueStr));
                                    if (valueChanged)
                                    {
                                        this.m_Pens[iRowIndex].ReadTag = valueStr;
                                        this.m_PensWithFlag[curPosInListWithFlag].ReadTag = valueStr;
                                        curRowValueChanged = true;
                                    }
                                }
                            }
                            else if (curProperty.Equals(GetPropertyName(() => this.m_Pens[iRowIndex].Visibility)))
                            {
                                var typeConverter = new PVcCommonLibrary.Designtime.TypeConverters.TEnumConverter<EnumVisibility>();
                                var converterObject = typeConverter.ConvertFrom(curValueStr);
                                // A null result from the converter skips this cell.
                                if (converterObject != null)
                                {
                                    var valueEnum = (EnumVisibility) converterObject;
                                    bool valueChanged =
                                            (curCell.Value == null) ||
                                            (!((EnumVisibility)curCell.Value).Equals(valueEnum));
                                    if (valueChanged)
                                    {
                                        this.m_Pens[iRowIndex].Visibility = valueEnum;
                                        this.m_PensWithFlag[curPosInListWithFlag].Visibility = valueEnum;
                                        curRowValueChanged = true;
                                    }
                                }
                            }
                            // Once any cell of the row has changed, a twin flagged U becomes M,
                            // and any other flag is kept.
                            if (curRowValueChanged)
                            {
                                pasteSuceed = true;
                                var curRowState = this.m_PensWithFlag[curPosInListWithFlag];
                                if (curRowState.Flag == EditFlagEnum.U)
                                {
                                    curRowState.Flag = EditFlagEnum.M;
                                }
                                //if this row is already marked as new
                                //do nothing
                            }
                        }
                    }

                    // The column counter advances even for skipped values, keeping clipboard
                    // columns aligned with grid columns.
                    curColumnIndex++;
                }

                // The row counter also advances for rows whose values all fell outside the grid or
                // the selection.
                iRowIndex++;
            }

            // The start row is reselected only when something changed, and this also clears the
            // pasted selection.
            if (pasteSuceed)
            {
                this.UpdateCurCellAndButtonVisible(startCell.RowIndex);
            }
        }

        //check if current value is in the enumerate read tag list
        private bool IsCurValueInTagList(string valueStr)
        {

            // string.Equals compares ordinally and case-sensitively, and an empty tag list rejects
            // every value.
            List<string> tagList = this.m_TrendPens.TagList;
            foreach (string tag in tagList)
            {
                if (tag.Equals(valueStr))
                {
                    return true;
                }
            }

            return false;//did not find valueStr in tagList
        }

        /// <summary>
        /// Get the cell to start pasting on
        /// </summary>
        /// <param name="dgView">Current DataGridView</param>
        /// <returns>Current Active cell</returns>
        private DataGridViewCell GetStartCell(DataGridView dgView)
        {
            // This returns the top-left corner of the selection, made of the smallest selected row
            // and the smallest selected column, which need not be a selected cell itself. For
            // example, cells at (row 2, column 1) and (row 0, column 3) give row 0, column 1.
            if (dgView.SelectedCells.Count == 0)
            {
                return null;
            }
            else
            {
                // The search starts from the last row and column so that each selected cell can
                // only lower them.
                int rowIndex = dgView.Rows.Count - 1;
                int colIndex = dgView.Columns.Count - 1;

                foreach (DataGridViewCell dgvSelectedCell in dgView.SelectedCells)
                {
                    if (dgvSelectedCell.RowIndex < rowIndex)
                        rowIndex = dgvSelectedCell.RowIndex;
                    if (dgvSelectedCell.ColumnIndex < colIndex)
                        colIndex = dgvSelectedCell.ColumnIndex;
                }
                return dgView[colIndex, rowIndex];
            }
        }

        //convert the clipboard value into a dictionary 
        private Dictionary<int, Dictionary<int, string>> ClipBoardValues(string clipboardValue)
        {
            // The text is split into lines on CRLF and each line on tabs, with 0-based keys for
            // lines and columns. Text ending in CRLF gives a last line holding one empty value.
            // For example, "a\tb\r\nc" gives {0: {0: a, 1: b}, 1: {0: c}}.
            Dictionary<int, Dictionary<int, string>> copyValues =
                    new Dictionary<int, Dictionary<int, string>>();

            string[] lines = System.Text.RegularExpressions.Regex.Split(clipboardValue, "\r\n");
            for (int i = 0; i <= lines.Length - 1; i++)
            {
                copyValues[i] = new Dictionary<int, string>();
                string[] lineContent = lines[i].Split('\t');

                if (lineContent.Length == 0)
                {
                    copyValues[i][0] = string.Empty;
                }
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
        /// This container owns the context menu, and Dispose releases it together with the form.
        /// </summary>
        private IContainer components = null;
        private DataGridView dataGridViewPens;
        private Label label1;
        private Label nameLabel;
        private Label label3;
        private Label typeLabel;
        private Button okButton;
        private Button cancelButton;
        private Button addButton;
        private Button deleteButton;
        private ContextMenuStrip copyPasteContextMenuStrip;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This creates the controls, applies layout and text from the form's resources, and wires
        /// every grid, button and form handler used above. The Cancel button carries
        /// DialogResult.Cancel and is the form's CancelButton, so pressing Escape or the button
        /// both end with that result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PensEditorDialog));
            this.dataGridViewPens = new DataGridView();
            this.label1 = new Label();
            this.nameLabel = new Label();
            this.label3 = new Label();
            this.typeLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.addButton = new Button();
            this.deleteButton = new Button();
            this.copyPasteContextMenuStrip = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            ((ISupportInitialize)(this.dataGridViewPens)).BeginInit();
            this.copyPasteContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewPens
            // 
            this.dataGridViewPens.AccessibleDescription = null;
            this.dataGridViewPens.AccessibleName = null;
            resources.ApplyResources(this.dataGridViewPens, "dataGridViewPens");
            this.dataGridViewPens.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewPens.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewPens.BackgroundImage = null;
            this.dataGridViewPens.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewPens.Font = null;
            this.dataGridViewPens.Name = "dataGridViewPens";
            this.dataGridViewPens.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewPens.RowTemplate.Height = 24;
            this.dataGridViewPens.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewPens_CellValueChanged);
            this.dataGridViewPens.MouseDown += new MouseEventHandler(this.dataGridViewPens_MouseDown);
            this.dataGridViewPens.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridViewPens_RowPostPaint);
            this.dataGridViewPens.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewPens_CellValidating);
            this.dataGridViewPens.CellClick += new DataGridViewCellEventHandler(this.dataGridViewPens_CellClick);
            this.dataGridViewPens.KeyDown += new KeyEventHandler(this.dataGridViewPens_KeyDown);
            this.dataGridViewPens.SelectionChanged += new EventHandler(this.dataGridViewPens_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // nameLabel
            // 
            this.nameLabel.AccessibleDescription = null;
            this.nameLabel.AccessibleName = null;
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Font = null;
            this.nameLabel.Name = "nameLabel";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // typeLabel
            // 
            this.typeLabel.AccessibleDescription = null;
            this.typeLabel.AccessibleName = null;
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Font = null;
            this.typeLabel.Name = "typeLabel";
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
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Font = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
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
            this.addButton.Click += new EventHandler(this.addButton_Click);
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
            this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
            // 
            // copyPasteContextMenuStrip
            // 
            this.copyPasteContextMenuStrip.AccessibleDescription = null;
            this.copyPasteContextMenuStrip.AccessibleName = null;
            resources.ApplyResources(this.copyPasteContextMenuStrip, "copyPasteContextMenuStrip");
            this.copyPasteContextMenuStrip.BackgroundImage = null;
            this.copyPasteContextMenuStrip.Font = null;
            this.copyPasteContextMenuStrip.Items.AddRange(new ToolStripItem[] {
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
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.AccessibleDescription = null;
            this.pasteToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.BackgroundImage = null;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // PensEditorDialog
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewPens);
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PensEditorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.PensEditorDialog_Load);
            this.FormClosed += new FormClosedEventHandler(this.PensEditorDialog_FormClosed);
            ((ISupportInitialize)(this.dataGridViewPens)).EndInit();
            this.copyPasteContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
	}
}
