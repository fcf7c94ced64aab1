/*
 * Edits the list of states of one panel device in a modal grid dialog. The constructor copies each
 * incoming State twice: one copy goes into a BindingList bound to the grid, the other into a
 * parallel list that also keeps edit flags and entries marked deleted. Grid edits, add, insert,
 * delete, cut and paste all change both lists, and GetPositionInListWithFlag turns a visible row
 * index into an index in the flagged list by skipping entries flagged D. The device type decides
 * which columns appear, the row limit, and whether a fixed last "error" row exists. Unless the
 * dialog is cancelled, closing it writes the flagged list and the 1-based current row index back
 * to the States object that was passed in.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.FileImport;
using System.ComponentModel;
using System.Drawing;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using System.Data;
using JALROTIX.CommonLibrary.Designtime.DataGridView;

#endregion

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Shown modally by its caller. The States object given to the constructor is read throughout
    /// the dialog's life, is subscribed to for font list changes, and is updated in place only when
    /// the dialog closes without Cancel.
    /// </summary>
    public class StatesEditorDialog : Form
    {

        // minimum and maximum values
        private const long MINIMUM_VALUE = int.MinValue, MAXIMUM_VALUE = uint.MaxValue;
        /// <summary>
        /// Caption text longer than this is cut to its first 255 characters. The cut happens both
        /// when the text is typed into the Text column and when it is pasted.
        /// </summary>
        private const int MAXI_TEXT_LENGTH = 255;

        // minimum and maximum fon size
        private const int MINIMUM_FONT = 8, MAXIMUM_FONT = 440;

        // project def for state
        private const int MIN_STATES = 1;
        /// <summary>
        /// Row limits per device type. GetCurMaxRows copies one of them into m_curMaxRows, and add,
        /// insert and button enabling enforce it. The limits are compared with the grid row count,
        /// so the error row counts towards them where one exists.
        /// </summary>
        private const int MAX_MULTISTATESPUSHBUTTON = 17;
        private const int MAX_SCREENSELECTOR = 99;
        private const int MAX_LIST = 255;
        private const int MAX_MULTISTATESINDICATOR = 256;
        /// <summary>
        /// Shared by the momentary, maintained and latched push buttons in GetCurMaxRows.
        /// </summary>
        private const int MAX_NOADDDELETEPUSHBUTTON = 3;
        /// <summary>
        /// Enable security always shows exactly its Enabled and Disabled rows, so a limit of 2
        /// blocks any add or insert there.
        /// </summary>
        private const int MAX_ENABLESECURITY = 2;
        /// <summary>
        /// True for every device type except list selector, list indicator, screen selector and
        /// enable security. When true, the last state is a fixed row whose first cell is read-only
        /// and which delete, cut and paste leave alone. It is set only in the constructor.
        /// </summary>
        private readonly bool m_hasErrorRow = false;
        /// <summary>
        /// Copied from CanAddRemoveItems. It shows or hides the add, insert and delete buttons and
        /// decides whether the Delete key and Ctrl+X may remove rows.
        /// </summary>
        private readonly bool m_hasAddDelete = false;
        /// <summary>
        /// Cleared for list selector, list indicator and screen selector, which then get no Scroll
        /// column and no Scroll-driven Alignment locking.
        /// </summary>
        private readonly bool m_hasScroll = true;
        /// <summary>
        /// Row limit chosen by GetCurMaxRows. For a device type with no case there it stays 0, and
        /// because every row count is at least 0, every add or insert is then refused.
        /// </summary>
        private int m_curMaxRows;
        /// <summary>
        /// Cleared only by the cancel button. FormClosed writes back only while this is still true
        /// and the dialog result is not Cancel.
        /// </summary>
        bool saveFormClosed = true;
        /// <summary>
        /// Result of the last CopyToClipboard; PasteClipboardValue does nothing while it is false.
        /// It starts true, so pasting works before anything has been copied in this dialog.
        /// </summary>
        private bool copySucceed = true;

        /// <summary>
        /// Row i of the grid is entry i here, because the grid binds straight to this list and has
        /// no new-row placeholder. Each entry is a separate State object filled by
        /// CopyToDestination.
        /// </summary>
        private BindingList<State> m_States { get; set; } //State list being shown/edited on this dialog
        /// <summary>
        /// Returned to the caller on OK. It holds every visible state in grid order, plus entries
        /// flagged D, which have an Id, left at their old places. New entries are flagged N, and an
        /// entry flagged U becomes M once it is edited.
        /// </summary>
        private List<State> m_StatesWithFlag { get; set; }
        /// <summary>
        /// Its Items are replaced on OK. The constructor also renames its first two items for
        /// enable security and subscribes to its FontListChanged event.
        /// </summary>
        public States m_DeviceStates { get; set; } //Object passed in from calling class
        /// <summary>
        /// 1-based index of the current row, read from CurrentItemIndex and written back on OK;
        /// grid row n corresponds to index n + 1.
        /// </summary>
        private uint m_CurStateIndexLocalValue { get; set; }


        /// <summary>
        /// Works on copies only, so the caller's item list changes only when OK closes the dialog.
        /// FillInStatesForEnableDisable runs before the copying, so the Enabled and Disabled names
        /// reach both copies. The grid itself is built later, in the Load handler, which relies on
        /// the flags and row limit set here.
        /// </summary>
        public StatesEditorDialog(States value)
        {
            InitializeComponent();
            // A screen selector shows the Screens caption in place of the one loaded from the form
            // resources.
            if (value.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector))
            {
                Text = PVcPanelDeviceLibStrRes.Screens;
            }
            saveFormClosed = true;
            m_DeviceStates = value;
            m_States = new BindingList<State>();
            m_StatesWithFlag = new List<State>();
            // Kept locally, so clicking around the grid changes the caller's current index only if
            // the dialog ends with OK.
            m_CurStateIndexLocalValue = m_DeviceStates.CurrentItemIndex;
            FillInStatesForEnableDisable();
            // implement value passed into constructor AND make a copy of the list to work with
            foreach (State item in m_DeviceStates.Items)
            {
                // deep copy State object for all view
                State tmp = new State();
                // Not a new item, so Id and Flag are copied as well. The font name is checked
                // against FontList on the way, and a null Value becomes 0.
                CopyToDestination(item, ref tmp, false, false);
                m_States.Add(tmp);

                // deep copy State object for all view
                State tmpFlag = new State();
                // A second, independent copy. Edits reach the grid copy first and are mirrored
                // here, and only this list keeps entries that were deleted but have an Id.
                CopyToDestination(item, ref tmpFlag, false, false);
                m_StatesWithFlag.Add(tmpFlag);
            }

            //false for Enable/Disable 
            if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListSelector))
            {
                if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListIndicator))
                {
                    if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector))
                    {
                        if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.EnableSecurity))
                        {
                            // Only the device types that pass all four checks end with a fixed
                            // error row.
                            m_hasErrorRow = true;
                        }

                    }
                }
            }

            // Read once; later changes to CanAddRemoveItems while the dialog is open have no
            // effect on it.
            m_hasAddDelete = m_DeviceStates.CanAddRemoveItems;
            // Must run before the Load handler enables the buttons, which compares the state count
            // with m_curMaxRows.
            GetCurMaxRows();
            if (m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListSelector)
                || m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListIndicator)
                || m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector)
                )
            {
                // These three types also get no image columns in LoadGridValuesFromListOfStates.
                m_hasScroll = false;
            }

            // Runs only on the grid copies, after they exist. The flagged copies keep their old
            // Value until an edit of that row copies the grid values over.
            UpdateTheOverdueScreenValue();
            //add handler for font list
            if (m_DeviceStates != null)
            {
                // Removed again in Dispose and in the finalizer, so the States object stops
                // calling UpdateFontList on this form.
                m_DeviceStates.FontListChanged += UpdateFontList;
            }
        }

        /// <summary> The set text of the form dialog. </summary>
        public sealed override string Text
        {
            // Sealing the override means the assignment in the constructor cannot reach an
            // override in a derived class.
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary> The deconstructor of the form dialog. </summary>
        ~StatesEditorDialog()
        {
            //remove the handler for Font List
            if (m_DeviceStates != null)
            {
                // Same unsubscription as Dispose, for an instance that reaches finalization.
                m_DeviceStates.FontListChanged -= UpdateFontList;
            }
        }

        /// <summary> Update the value for screen in case of Screen Selector. </summary>
        private void UpdateTheOverdueScreenValue()
        {
            // Resets to 0 any state whose Value matches no ScreenNum in ScreenList; a null Value
            // is first treated as 0. Example: with screens 1, 2 and 5, a state with Value 3
            // becomes 0 and one with Value 5 is kept. With an empty ScreenList, every state
            // becomes 0.
            if (m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector))
            {
                DataTable tempListScreen = m_DeviceStates.ScreenList;
                foreach (State state in m_States)
                {
                    bool isExist = false;
                    foreach (DataRow row in tempListScreen.Rows)
                    {
                        // ScreenNum is parsed on every pass through the inner loop, so a ScreenNum
                        // that is not an integer throws here.
                        long screenNumber = long.Parse(row["ScreenNum"].ToString());
                        if (!state.Value.HasValue)
                        {
                            state.Value = 0;
                        }
                        if (state.Value.Value == screenNumber)
                        {
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        // The matching ScreenNum was not found, so the state falls back to 0.
                        state.Value = 0;
                    }
                }
            }
        }

        /// <summary>
        /// For an enable security device with exactly two items, names them Enabled and Disabled
        /// from the string resources. It changes the caller's items directly, not copies. Any other
        /// item count leaves all names unchanged.
        /// </summary>
        private void FillInStatesForEnableDisable()
        {
            if (m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.EnableSecurity)
                && m_DeviceStates.Items.Count == 2)
            {
                State firstState = m_DeviceStates.Items[0];
                State secondState = m_DeviceStates.Items[1];

                firstState.StateName = PVcPanelDeviceLibStrRes.Enabled;
                secondState.StateName = PVcPanelDeviceLibStrRes.Disabled;
            }
        }

        #region Event Handler

        /// <summary>
        /// Builds and binds the grid only now, after the constructor has set the row limit and the
        /// error-row and scroll flags that the column setup reads.
        /// </summary>
        private void StatesEditorDialog_Load(object sender, EventArgs e)
        {
            // With no new-row placeholder, the grid has exactly one row per state. Many checks
            // rely on this: Rows.Count - 1 is treated as the error row and Rows.Count as the
            // number of states.
            dataGridViewStates.AllowUserToAddRows = false;
            dataGridViewStates.AllowUserToDeleteRows = false;
            dataGridViewStates.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            // Replaces the CellSelect mode set in InitializeComponent. The MouseDown handler later
            // switches between row-header and column-header selection.
            dataGridViewStates.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            SetEnableValueOfButtons();
            string deviceName = m_DeviceStates.DeviceName;
            DeviceManager.EnumPanelDeviceType deviceType = m_DeviceStates.DeviceType;
            nameLabel.Text = deviceName;
            typeLabel.Text = DeviceManager.FindPanelDeviceInfoByDeviceEnum(deviceType).DisplayName;

            // The three buttons are hidden rather than disabled when the device does not allow
            // adding and removing items.
            addButton.Visible = m_hasAddDelete;
            insertButton.Visible = m_hasAddDelete;
            deleteButton.Visible = m_hasAddDelete;

            // The caller's index is set aside while the grid is built and bound, and restored
            // afterwards, so it alone decides the current row below.
            uint bufferCurStateIndex = m_CurStateIndexLocalValue;
            LoadGridValuesFromListOfStates();
            m_CurStateIndexLocalValue = bufferCurStateIndex;
            // The index is 1-based, so CurrentItemIndex must lie between 1 and the row count. A
            // value of 3 selects row index 2; 0 would point at row -1.
            dataGridViewStates.CurrentCell = dataGridViewStates.Rows[(int)m_CurStateIndexLocalValue - 1].Cells[0];
            // Setting CurrentCell also selects that cell. Clearing the selection means the dialog
            // opens with nothing selected and the delete button disabled.
            UnselectAllCells();
            //Set readonly error row
            if (m_hasErrorRow)
            {
                // The first cell of the error row is locked. CellPainting additionally hides its
                // text when its value is 0.
                dataGridViewStates.Rows[dataGridViewStates.Rows.Count - 1].Cells[0].ReadOnly = true;
            }
            // set readonly true and cell backgroud gray for Enable/Disable state names
            if (m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.EnableSecurity))
            {
                // Enable security names are fixed, so every StateName cell is locked and greyed.
                foreach (DataGridViewRow row in dataGridViewStates.Rows)
                {
                    row.Cells["StateName"].ReadOnly = true;
                    row.Cells["StateName"].Style.BackColor = Color.LightGray;
                }

            }
        }

        /// <summary>
        /// Only sets the result; the write-back itself happens in FormClosed.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Clearing the flag stops FormClosed from writing back, in addition to the Cancel
            // result that FormClosed also checks.
            saveFormClosed = false;
            DialogResult = DialogResult.Cancel;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Rows.Count includes the error row. Example: a multistate push button with a limit of
            // 17 and an error row can hold at most 16 ordinary states.
            if (dataGridViewStates.Rows.Count >= m_curMaxRows)
            {
                int maxValueAllowed = m_curMaxRows;
                string message = string.Format(PVcPanelDeviceLibStrRes.CannotAddMoreRowsMessage, maxValueAllowed);
                MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Index of the last ordinary state, which the new state copies. It is -1 when there is
            // none; the helpers then use a default State, or with an error row a copy of row 0.
            int position = m_hasErrorRow ? (m_States.Count - 2) : (m_States.Count - 1);
            if (!m_hasErrorRow)
            {
                AddOneNewRowForDatasourceNoErrorRow(position);
            }
            else
            {
                AddOneNewRowForDatasourceHasErrorRow(position);
            }

            // Recomputed after the insertion, so it now points at the new state; adding 1 gives
            // the 1-based current index. Example: with no error row and 3 states, the new state
            // lands at index 3 and the current index becomes 4.
            position = m_hasErrorRow ? (m_States.Count - 2) : (m_States.Count - 1);
            UpdateCurStateIndexAndCurCell((uint)(position + 1));
            // Re-run so that add and insert disable themselves once the limit is reached.
            SetEnableValueOfButtons();
        }

        private void insertButton_Click(object sender, EventArgs e)
        {
            // Same path as the Insert key in the KeyDown handler.
            InsertRow();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Whole rows are selected only through row headers. With no whole row selected, the
            // current row is the one deleted.
            int selectedRowCount = dataGridViewStates.SelectedRows.Count;
            if (selectedRowCount == 0)
            {
                // At least two rows must exist, so that one remains after the delete.
                if ((dataGridViewStates.Rows.Count >= (1 + 1)))
                {
                    if (MessageBox.Show(PVcPanelDeviceLibStrRes.DeleteCurrentStateMessage,
                                        PVcPanelDeviceLibStrRes.Delete,
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        int currentIndex = dataGridViewStates.CurrentCell.RowIndex;
                        bool isErrorRow = false;
                        // The last row is treated as the error row only when the device has one
                        // and adding and deleting are enabled.
                        if (m_hasAddDelete && m_hasErrorRow)
                        {
                            if (currentIndex == (dataGridViewStates.Rows.Count - 1))
                            {
                                isErrorRow = true;
                            }
                        }
                        if (!isErrorRow)
                        {
                            // Removed from the grid list first. The flagged list still holds that
                            // entry at the same visible position, so GetPositionInListWithFlag
                            // with the same index finds it.
                            m_States.Remove(m_States[currentIndex]);
                            int posInFlagList = GetPositionInListWithFlag(currentIndex);
                            State state = m_StatesWithFlag[posInFlagList];
                            // An entry without an Id is dropped from the flagged list. One with an
                            // Id stays there flagged D, so the caller receives the deletion on OK
                            // and later index lookups skip it.
                            if (!state.Id.HasValue)
                            {
                                m_StatesWithFlag.Remove(state);
                            }
                            else
                            {
                                state.Flag = EditFlagEnum.D;
                            }
                            SetEnableValueOfButtons();
                            if (dataGridViewStates.Rows.Count >= 1)
                            {
                                // After any delete, the first row becomes current.
                                UpdateCurStateIndexAndCurCell(1);
                            }
                        }
                        else
                        {
                            MessageBox.Show(PVcPanelDeviceLibStrRes.OneRowCouldNotBeDeletedMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else if (dataGridViewStates.Rows.Count >= (selectedRowCount + 1))
            {
                // Selected rows may be deleted only if at least one row would remain. Example:
                // with 4 rows, up to 3 can be removed.
                if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage,
                                    PVcPanelDeviceLibStrRes.Delete,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question) == DialogResult.OK)
                {
                    DeleteSelectedRows();
                }
            }
            else
            {
                MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks only the Value, Text and FontSize columns. Each column is recognised by comparing
        /// its DataPropertyName with State property names. Setting e.Cancel keeps the user in the
        /// cell.
        /// </summary>
        private void dataGridViewStates_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            String colDataPropertyName = dataGridViewStates.Columns[e.ColumnIndex].DataPropertyName;
            String colHeaderText = dataGridViewStates.Columns[e.ColumnIndex].HeaderText;
            DataGridViewCell curCell = dataGridViewStates.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Used only as the target of GetPropertyName; its values are never read.
            State sTemp = new State();

            // process for the columns that derrived from State meta object
            if (!(colDataPropertyName.Equals(GetPropertyName(() => sTemp.Value)))
                && !(colDataPropertyName.Equals(GetPropertyName(() => sTemp.Text)))
                && !(colDataPropertyName.Equals(GetPropertyName(() => sTemp.FontSize))))
            {
                return;
            }

            String currentValue = e.FormattedValue.ToString();
            // The error row's Value cell is exempt from the range check.
            bool isErrorRow = m_hasErrorRow && e.RowIndex == (dataGridViewStates.Rows.Count - 1) && colDataPropertyName.Equals(GetPropertyName(() => sTemp.Value));

            //process Value 
            if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector)
                && colDataPropertyName.Equals(GetPropertyName(() => sTemp.Value)) && (!isErrorRow))
            {
                // A screen selector's Value is picked from the screen combo box, so only other
                // device types range-check typed values here.
                e.Cancel = IsInvalidValueEx(curCell, currentValue, false);
                return;
            }

            //process Text
            if (colDataPropertyName.Equals(GetPropertyName(() => sTemp.Text)))
            {
                // Text that is too long is truncated in the editor and the commit is cancelled
                // once. The shortened text then passes when the user leaves the cell again.
                e.Cancel = IsInvalidCaptionText(curCell, ref currentValue, false);
                //nothing to handle after that
                return;
            }

            //process FontSize
            if (colDataPropertyName.Equals(GetPropertyName(() => sTemp.FontSize)))
            {
                e.Cancel = IsInvalidFontSize(curCell, currentValue, false);

            }
        }

        /// <summary> Check if the the value of cell FontSize of repository row is valid </summary>
        /// <param name="curCell"> The dataGridViewStates's cell </param>
        /// <param name="currentValue"> The current value of cell </param>
        /// <param name="isPaste"> The paste action or others</param>
        /// <returns> Return true/false : the true if the validation process the value is false, other return the false </returns>
        private bool IsInvalidFontSize(DataGridViewCell curCell, string currentValue, bool isPaste)
        {
            bool isInvalid = false;

            String colHeaderText = dataGridViewStates.Columns[curCell.ColumnIndex].HeaderText;
            // The message is built up front. It names the column, the rejected text and the
            // allowed range of 8 to 440.
            String messageFormat = string.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumberWithPropNameMessage, colHeaderText, currentValue, MINIMUM_FONT, MAXIMUM_FONT);

            // Empty input is rejected. With isPaste false, a warning is shown and the editor text
            // is put back to the committed cell value, unless that value is itself empty.
            if (string.IsNullOrEmpty(currentValue))
            {

                if (!isPaste)
                {
                    MessageBox.Show(
                                     messageFormat, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (curCell.Value != null)
                    {
                        String cachedValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(cachedValue) && dataGridViewStates.EditingControl != null)
                        {
                            dataGridViewStates.EditingControl.Text = cachedValue;
                        }
                    }
                }

                isInvalid = true;
            }
            else
            {
                int value;
                // Text that is not an int, or lies outside 8 to 440, is rejected. Example: 7 and
                // 441 fail, 8 and 440 pass, and 12.5 fails to parse.
                bool isNumber = int.TryParse(currentValue, out value);
                if (!isNumber || value < MINIMUM_FONT || value > MAXIMUM_FONT)
                {
                    // Paste passes isPaste true, so a rejected value there is skipped without any
                    // message.
                    if (!isPaste)
                    {
                        MessageBox.Show(
                                         messageFormat, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (curCell.Value != null)
                        {
                            String cachedValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(cachedValue) && dataGridViewStates.EditingControl != null)
                            {
                                dataGridViewStates.EditingControl.Text = cachedValue;
                            }
                        }
                    }
                    isInvalid = true;
                }
            }

            return isInvalid;
        }

        /// <summary> Check if the the value of cell CaptionText of repository row is valid </summary>
        /// <param name="curCell"> The dataGridViewStates's cell </param>
        /// <param name="currentValue"> The current value of cell </param>
        /// <param name="isPaste"> The paste action or others</param>
        /// <returns> Return true/false : the true if the validation process the value is false, other return the false </returns>
        /// <remarks>
        /// If the length of value is big then 255 then it will be trim only 255 characters.
        /// </remarks>
        private bool IsInvalidCaptionText(DataGridViewCell curCell, ref string currentValue, bool isPaste)
        {
            bool isInvalid = false;

            String colHeaderText = dataGridViewStates.Columns[curCell.ColumnIndex].HeaderText;

            //process for Caption Text
            if (currentValue.Length > MAXI_TEXT_LENGTH)
            {
                if (!isPaste)
                {
                    String messageFormat = String.Format(PVcPanelDeviceLibStrRes.TextTruncateDueMaxLength, colHeaderText, MAXI_TEXT_LENGTH);
                    MessageBox.Show(messageFormat, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Truncation also happens in paste mode, through the ref parameter, so the caller
                // gets the first 255 characters. A 300-character text becomes 255 characters and
                // the method still returns true.
                currentValue = currentValue.Substring(0, MAXI_TEXT_LENGTH);
                // Writes the shortened text back into the open editor, if there is one.
                if (dataGridViewStates.EditingControl != null)
                {
                    dataGridViewStates.EditingControl.Text = currentValue;
                }

                // True means only that the text was too long; paste ignores the result and uses
                // the truncated text.
                isInvalid = true;
            }

            return isInvalid;
        }

        /// <summary> Check if the the value of cell Value of repository row is valid </summary>
        /// <param name="curCell"> The dataGridViewStates's cell </param>
        /// <param name="currentValue"> The current value of cell </param>
        /// <param name="isPaste"> The paste action or others</param>
        /// <returns> Return true/false : the true if the validation process the value is false, other return the false </returns>
        private bool IsInvalidValueEx(DataGridViewCell curCell, String currentValue, bool isPaste)
        {
            bool isInvalid = false;


            String colHeaderText = dataGridViewStates.Columns[curCell.ColumnIndex].HeaderText;
            // Same message and restore logic as IsInvalidFontSize, but using the wider range of
            // -2147483648 to 4294967295, which covers any int or uint value.
            String messageFormat = String.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumberWithPropNameMessage, colHeaderText, currentValue, MINIMUM_VALUE, MAXIMUM_VALUE);

            if (String.IsNullOrEmpty(currentValue))
            {

                if (!isPaste)
                {
                    MessageBox.Show(messageFormat, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (curCell.Value != null)
                    {
                        String cachedValue = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(cachedValue) && dataGridViewStates.EditingControl != null)
                        {
                            dataGridViewStates.EditingControl.Text = cachedValue;
                        }
                    }
                }

                isInvalid = true;
            }
            else
            {
                long value;
                // Parsed as long so that values above int.MaxValue up to uint.MaxValue fit.
                // Example: 4294967295 passes, 4294967296 and -2147483649 fail, and 1.5 fails to
                // parse.
                bool isNumber = Int64.TryParse(currentValue, out value);
                if (!isNumber || value < MINIMUM_VALUE || value > MAXIMUM_VALUE)
                {
                    if (!isPaste)
                    {
                        MessageBox.Show(messageFormat, PVcPanelDeviceLibStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (curCell.Value != null)
                        {
                            String cachedValue = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(cachedValue) && dataGridViewStates.EditingControl != null)
                            {
                                dataGridViewStates.EditingControl.Text = cachedValue;
                            }
                        }
                    }
                    isInvalid = true;
                }
            }

            return isInvalid;
        }

        /// <summary>
        /// Draws the 1-based row number in each row header, zero-padded to the digit count of the
        /// total number of rows. It also widens the headers when a number needs more room.
        /// </summary>
        private void dataGridViewStates_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

            string rowNumber = (e.RowIndex + 1).ToString();
            string sample = dataGridViewStates.Rows.Count.ToString().Trim();
            // Example: with 12 rows, row index 2 is drawn as 03; with 9 rows, it is drawn as 3.
            while (rowNumber.Length < sample.Length)
            {
                rowNumber = "0" + rowNumber;
            }

            SizeF size = e.Graphics.MeasureString(rowNumber, Font);
            // The header width only ever grows. It becomes the measured text width plus 20 pixels,
            // which leaves room for the 15-pixel left offset used when drawing.
            if (dataGridViewStates.RowHeadersWidth < (int)(size.Width + 20))
            {
                dataGridViewStates.RowHeadersWidth = (int)(size.Width + 20);
            }

            Brush b = SystemBrushes.ControlText;
            // The number is centred vertically within the row bounds.
            e.Graphics.DrawString(rowNumber,
                Font,
                b,
                e.RowBounds.Location.X + 15,
                 e.RowBounds.Location.Y + ((e.RowBounds.Height - size.Height) / 2));

        }

        /// <summary>
        /// In the error row's first cell, a value of 0 is hidden by painting the text in the
        /// background colour, and the cell is locked. Any other value is painted normally.
        /// </summary>
        private void dataGridViewStates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (this.m_hasErrorRow)
                if ((e.ColumnIndex == 0) && e.RowIndex == dataGridViewStates.Rows.Count - 1)
                {
                    var defaultErrorRowState = 0;
                    // A null value, or one that is not an int, leaves the cell's style as it is.
                    if (e.Value != null && int.TryParse(e.Value.ToString(), out defaultErrorRowState) && defaultErrorRowState == 0)
                    {
                        e.CellStyle.BackColor = Color.LightGray;
                        e.CellStyle.ForeColor = e.CellStyle.BackColor;
                        e.CellStyle.SelectionForeColor = e.CellStyle.SelectionBackColor;
                        dataGridViewStates.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    }
                }
        }

        /// <summary>
        /// Keeps the flagged copy in step with each committed grid edit. The edited row's values
        /// are copied into its flagged entry, and an entry flagged U becomes M. The row is taken
        /// from the current cell.
        /// </summary>
        private void dataGridViewStates_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            dataGridViewStates.Rows[e.RowIndex].ErrorText = string.Empty;
            int currentRowIndex = dataGridViewStates.CurrentCell.RowIndex;
            // Maps the visible row to its place in the flagged list, skipping entries flagged D.
            int posInFlagList = GetPositionInListWithFlag(currentRowIndex);
            State save = m_StatesWithFlag[posInFlagList];

            // Picking the ImportFont entry in the font combo runs the font import. If the import
            // returns nothing, the previous font name, still held by the flagged entry, is put
            // back.
            if (m_States[currentRowIndex].FontName.Equals(PVcPanelDeviceLibStrRes.ImportFont))
            {
                string fontName = FileImport.TryImportFont();
                m_States[currentRowIndex].FontName = string.IsNullOrEmpty(fontName) ? save.FontName : fontName;
                // ResetItem makes the grid redisplay the row after the font name was changed
                // directly on the state.
                m_States.ResetItem(currentRowIndex);
            }

            // isForEndEdit true leaves the flagged entry's Id and Flag untouched. The font name
            // still goes through the FontList check, so a name missing from FontList is replaced
            // by its first entry.
            CopyToDestination(m_States[currentRowIndex], ref save, false, true);

            // Entries flagged N or D keep their flag.
            if (save.Flag == EditFlagEnum.U)
            {
                save.Flag = EditFlagEnum.M;
            }
        }

        /// <summary>
        /// Attaches the copy and paste menu once any cell is selected; it then stays attached for
        /// the rest of the dialog's life.
        /// </summary>
        private void dataGridViewStates_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewStates.SelectedCells.Count > 0)
            {
                dataGridViewStates.ContextMenuStrip = copyPasteContextMenuStrip;
            }

            int currentCol = e.ColumnIndex;
            int currentRow = e.RowIndex;
            if (currentRow >= 0)
            {
                // Header clicks have row -1 and leave the index alone. A click on a cell in row 2
                // sets the index to 3.
                m_CurStateIndexLocalValue = (uint)(e.RowIndex + 1);
            }

        }

        private void StatesEditorDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel, by the button or otherwise, writes nothing back; OK gives the caller the flag
            // list, including deleted entries.
            if (saveFormClosed && DialogResult != DialogResult.Cancel)
            {
                // Stored 1-based, the same convention used when it was read in the constructor.
                m_DeviceStates.CurrentItemIndex = m_CurStateIndexLocalValue;
                // Assigns the dialog's own list object, so the caller ends up holding the very
                // State instances edited here.
                m_DeviceStates.Items = m_StatesWithFlag;
            }
        }

        /// <summary>
        /// Check boxes and combo boxes normally commit only when the cell is left. Committing at
        /// once lets CellValueChanged, including the ImportFont handling, run as soon as a value is
        /// toggled or picked.
        /// </summary>
        private void dataGridViewStates_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

            DataGridViewCell currentCell = dataGridViewStates.CurrentCell;
            string colName = dataGridViewStates.Columns[currentCell.ColumnIndex].Name;
            // Matches the column named Scroll, or a column whose name equals the FontName string
            // resource.
            if (colName == "Scroll" || colName == PVcPanelDeviceLibStrRes.FontName)
            {
                if (dataGridViewStates.IsCurrentCellDirty)
                {
                    dataGridViewStates.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }

        }

        /// <summary>
        /// Locks and greys the Alignment cell of every row whose Scroll box is checked, and unlocks
        /// it otherwise. This is re-applied each time an Alignment cell is formatted.
        /// </summary>
        private void dataGridViewStates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int currentRow = e.RowIndex;
            int currentCol = e.ColumnIndex;
            if (currentRow >= 0 && currentCol >= 0)
            {
                string colName = dataGridViewStates.Columns[currentCol].Name;
                if (colName == "Alignment")
                {
                    DataGridViewComboBoxCell alignmentCell = (DataGridViewComboBoxCell)dataGridViewStates.Rows[currentRow].Cells[currentCol];

                    // Device types with m_hasScroll false have no Scroll column, and their
                    // Alignment cells stay editable.
                    bool isScrollExists = false;
                    string scrollColName = "Scroll";
                    foreach (DataGridViewColumn item in dataGridViewStates.Columns)
                    {
                        if (item.Name == scrollColName)
                        {
                            isScrollExists = true;
                            break;
                        }
                    }
                    if (isScrollExists)
                    {
                        DataGridViewCheckBoxCell scrollCell = (DataGridViewCheckBoxCell)dataGridViewStates.Rows[currentRow].Cells["Scroll"];
                        bool scrollChecked = (bool)scrollCell.Value;
                        if (scrollChecked)
                        {
                            alignmentCell.ReadOnly = true;
                            alignmentCell.Style.BackColor = Color.LightGray;
                        }
                        else
                        {
                            alignmentCell.ReadOnly = false;
                            alignmentCell.Style.BackColor = Color.Empty;
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Switches the selection mode by where the press lands. A row header gives whole-row
        /// selection, which delete, cut and insert read through SelectedRows; a column header gives
        /// column selection. A press on a cell or the top-left corner keeps the current mode.
        /// </summary>
        private void dataGridViewStates_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit;
            hit = dataGridViewStates.HitTest(e.X, e.Y);
            if (hit.ColumnIndex == -1 && hit.RowIndex >= 0)
            {
                if (dataGridViewStates.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                {
                    dataGridViewStates.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                }
            }
            else if (hit.RowIndex == -1 && hit.ColumnIndex >= 0)
            {
                if (dataGridViewStates.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                {
                    dataGridViewStates.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                }
            }
        }

        private void dataGridViewStates_SelectionChanged(object sender, EventArgs e)
        {
            // Same rule as SetEnableValueOfButtons: more than one state and at least one whole row
            // selected.
            deleteButton.Enabled = m_States.Count > 1 && dataGridViewStates.SelectedRows.Count >= 1;
        }
        #endregion Event Handler

        /// <summary> Event handler for the FontListChanged event: refreshes the items of the font name column. </summary>
        /// <remarks>
        /// <para> 1.1. Find all column in the dataGridView and extract the column which has the name as "Font Name". </para>
        /// <para> 1.2. If font name column have not founded then ignore other part and return imediately. </para>
        /// <para> 1.3. If font name column has founded then resort the list of font and add the missing font names to font name column in sequence. </para>
        /// </remarks>
        public void UpdateFontList(object sender, EventArgs e)
        {
            // Matches the Name given to the font column in LoadGridValuesFromListOfStates. Before
            // the grid is built, no such column exists and the method returns at once.
            var fontNameColumns = dataGridViewStates.Columns.Cast<DataGridViewColumn>()
                                                             .Where(item => item.Name == "Font Name");
            DataGridViewComboBoxColumn fontNameCol = null;
            foreach (DataGridViewColumn item in fontNameColumns)
            {
                fontNameCol = item as DataGridViewComboBoxColumn;
                if (fontNameCol != null) break;
            }

            if (fontNameCol == null) return;
            var fontList = m_DeviceStates.FontList;
            // Sorts the list object that FontList returns before it is walked.
            fontList.Sort();

            int index = 0;
            // index is each font's 1-based position in the sorted list, counted for present fonts
            // as well, and a missing font is inserted at that item position. Example: sorted A, B,
            // C against items A, C, ImportFont gives B at position 2, so the items become A, C, B,
            // ImportFont.
            foreach (string fon in fontList)
            {
                index++;
                if (fontNameCol.Items.Contains(fon)) continue;
                fontNameCol.Items.Insert(index, fon);
            }
        }

        #region methods
        ///<summary>
        /// Creates the grid columns and binds the list of states to the grid
        ///</summary>
        private void LoadGridValuesFromListOfStates()
        {
            dataGridViewStates.SuspendLayout();
            // Only the columns added below are shown. Each DataPropertyName must name a State
            // property, because validation and paste find columns by comparing DataPropertyName
            // with those names.
            dataGridViewStates.AutoGenerateColumns = false;
            // Bound to the working copies; the flagged list is never shown in the grid.
            dataGridViewStates.DataSource = m_States;

            // The first column added, index 0, holds each row's key: StateName, a screen, or
            // Value. The error-row locking, painting and paste checks all address it as column 0.
            bool isEnable = m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.EnableSecurity);
            bool isScreenSelector = m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector);
            int index = 0;
            // State and value columns
            if (isEnable)
            {
                //State column name
                DataGridViewTextBoxColumn stateColumn = new DataGridViewTextBoxColumn();
                stateColumn.Name = "StateName";
                stateColumn.HeaderText = PVcPanelDeviceLibStrRes.State;
                stateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                index = dataGridViewStates.Columns.Add(stateColumn);
                dataGridViewStates.Columns[index].DataPropertyName = "StateName";
                dataGridViewStates.Columns[index].Frozen = true;
                dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else if (isScreenSelector)
            {
                // A screen selector picks Value from ScreenList: ScreenName is shown, ScreenNum is
                // stored, and the column's value type is long.
                DataGridViewComboBoxColumn screenSelectorColumn = new DataGridViewComboBoxColumn();
                screenSelectorColumn.Name = "Screen";
                screenSelectorColumn.HeaderText = PVcPanelDeviceLibStrRes.Screen;
                screenSelectorColumn.ReadOnly = false;
                var screenList = m_DeviceStates.ScreenList;
                screenSelectorColumn.DataSource = screenList;
                screenSelectorColumn.DisplayMember = "ScreenName";
                screenSelectorColumn.ValueMember = "ScreenNum";

                // The cell template gets the same source and members as the column and shows only
                // the drop-down button.
                var displayStyleCellTemplate = new DataGridViewComboBoxCell();

                displayStyleCellTemplate.DataSource = screenList;
                displayStyleCellTemplate.DisplayMember = "ScreenName";
                displayStyleCellTemplate.ValueMember = "ScreenNum";
                displayStyleCellTemplate.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                screenSelectorColumn.CellTemplate = displayStyleCellTemplate;

                index = dataGridViewStates.Columns.Add(screenSelectorColumn);
                dataGridViewStates.Columns[index].DataPropertyName = "Value";
                dataGridViewStates.Columns[index].Frozen = true;
                dataGridViewStates.Columns[index].ValueType = typeof(long);
                dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else
            {
                // Value column name
                DataGridViewTextBoxColumn valueColumn = new DataGridViewTextBoxColumn();
                valueColumn.Name = "Value";
                valueColumn.HeaderText = PVcPanelDeviceLibStrRes.Value;
                index = dataGridViewStates.Columns.Add(valueColumn);
                dataGridViewStates.Columns[index].DataPropertyName = "Value";
                dataGridViewStates.Columns[index].Frozen = true;
                dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }


            // BackgroundColor column
            ColorPickerColumn colorColumn = new ColorPickerColumn();
            colorColumn.Name = "Color";
            colorColumn.HeaderText = PVcPanelDeviceLibStrRes.BackgroundColor;
            index = dataGridViewStates.Columns.Add(colorColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "Color";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Pattern fill style
            DataGridViewComboBoxColumn patternStyleColumn = new DataGridViewComboBoxColumn();
            patternStyleColumn.Name = "Fill Style";
            patternStyleColumn.HeaderText = PVcPanelDeviceLibStrRes.BackgroundFillStyle;
            patternStyleColumn.Items.AddRange(EnumPatternStyle.NONE,
                                              EnumPatternStyle.BACKCOLOR,
                                              EnumPatternStyle.HLINES,
                                              EnumPatternStyle.VLINES,
                                              EnumPatternStyle.FDIAGONAL,
                                              EnumPatternStyle.BDIAGONAL,
                                              EnumPatternStyle.CROSSHATCH,
                                              EnumPatternStyle.DCROSSHATCH);

            index = dataGridViewStates.Columns.Add(patternStyleColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FillStyle";
            dataGridViewStates.Columns[index].ValueType = typeof(EnumPatternStyle);
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Fill background Column
            ColorPickerColumn fillColorColumn = new ColorPickerColumn();
            fillColorColumn.Name = "Fill Color";
            fillColorColumn.HeaderText = PVcPanelDeviceLibStrRes.BackgroundFillColor;
            index = dataGridViewStates.Columns.Add(fillColorColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FillColor";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Text column
            TextColumn textColumn = new TextColumn();
            textColumn.Name = "Text";
            textColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionText;
            textColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            index = dataGridViewStates.Columns.Add(textColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "Text";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // The text column is given the same GlobalDataService that the States object holds.
            textColumn.GlobalDataService = m_DeviceStates.GlobalDataService;

            // Text color column
            ColorPickerColumn textColorColumn = new ColorPickerColumn();
            textColorColumn.Name = "Text Color";
            textColorColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionTextColor;
            index = dataGridViewStates.Columns.Add(textColorColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "TextColor";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // FontName column
            DataGridViewComboBoxColumn fontNameColumn = new DataGridViewComboBoxColumn();
            fontNameColumn.Name = "Font Name";
            fontNameColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionFontName;
            //Get the default font list
            var defaultList = m_DeviceStates.FontList;
            // Fonts appear in FontList order, and the ImportFont entry is added after them.
            // UpdateFontList later inserts fonts that appear in FontList afterwards.
            foreach (var fontName in defaultList)
            {
                fontNameColumn.Items.Add(fontName);
            }
            fontNameColumn.Items.Add(PVcPanelDeviceLibStrRes.ImportFont);
            index = dataGridViewStates.Columns.Add(fontNameColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FontName";
            dataGridViewStates.Columns[index].ValueType = typeof(string);
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Font Size column
            DataGridViewTextBoxColumn fontSizeColumn = new DataGridViewTextBoxColumn();
            fontSizeColumn.Name = "Font Size";
            fontSizeColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionFontSize;
            index = dataGridViewStates.Columns.Add(fontSizeColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FontSize";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Text Bold checkbox
            DataGridViewCheckBoxColumn fontBoldColumn = new DataGridViewCheckBoxColumn();
            fontBoldColumn.Name = "Font Bold";
            fontBoldColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionFontBold;
            index = dataGridViewStates.Columns.Add(fontBoldColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FontBold";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Text Italic checkbox
            DataGridViewCheckBoxColumn fontItalicColumn = new DataGridViewCheckBoxColumn();
            fontItalicColumn.Name = "Font Italic";
            fontItalicColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionFontItalic;
            index = dataGridViewStates.Columns.Add(fontItalicColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FontItalic";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Text Underline checkbox
            DataGridViewCheckBoxColumn fontUnderlineColumn = new DataGridViewCheckBoxColumn();
            fontUnderlineColumn.Name = "Font underline";
            fontUnderlineColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionFontUnderline;
            index = dataGridViewStates.Columns.Add(fontUnderlineColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "FontUnderline";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Align CaptionText
            DataGridViewComboBoxColumn alignmentColumn = new DataGridViewComboBoxColumn();
            alignmentColumn.Name = "Alignment";
            alignmentColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionAlignment;
            alignmentColumn.Items.AddRange(EnumAlignment.HLEFT_VBOTTOM,
                                           EnumAlignment.HCENTER_VBOTTOM,
                                           EnumAlignment.HRIGHT_VBOTTOM,
                                           EnumAlignment.HLEFT_VCENTER,
                                           EnumAlignment.HCENTER_VCENTER,
                                           EnumAlignment.HRIGHT_VCENTER,
                                           EnumAlignment.HLEFT_VTOP,
                                           EnumAlignment.HCENTER_VTOP,
                                           EnumAlignment.HRIGHT_VTOP);
            index = dataGridViewStates.Columns.Add(alignmentColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "Alignment";
            dataGridViewStates.Columns[index].ValueType = typeof(EnumAlignment);
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // WordWrap Text checkbox
            DataGridViewCheckBoxColumn wordWrapColumn = new DataGridViewCheckBoxColumn();
            wordWrapColumn.Name = "Word Wrap";
            wordWrapColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionWordWrap;
            index = dataGridViewStates.Columns.Add(wordWrapColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "WordWrap";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Scroll checkbox
            if (m_hasScroll)
            {
                // Added only when m_hasScroll is true. CellFormatting and
                // CurrentCellDirtyStateChanged look this column up by the name Scroll.
                DataGridViewCheckBoxColumn scrollColumn = new DataGridViewCheckBoxColumn();
                scrollColumn.Name = "Scroll";
                scrollColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionScroll;
                index = dataGridViewStates.Columns.Add(scrollColumn);
                dataGridViewStates.Columns[index].DataPropertyName = "Scroll";
                dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Blink checkbox
            DataGridViewCheckBoxColumn blinkColumn = new DataGridViewCheckBoxColumn();
            blinkColumn.Name = "Blink";
            blinkColumn.HeaderText = PVcPanelDeviceLibStrRes.CaptionBlink;
            index = dataGridViewStates.Columns.Add(blinkColumn);
            dataGridViewStates.Columns[index].DataPropertyName = "Blink";
            dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Image columns are added for every device type except list selector, list indicator
            // and screen selector.
            if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListSelector))
            {
                if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListIndicator))
                {
                    if (!m_DeviceStates.DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector))
                    {
                        // Image column
                        ImageNameColumn imageNameColumn = new ImageNameColumn();
                        imageNameColumn.Name = "Image Name";
                        imageNameColumn.HeaderText = PVcPanelDeviceLibStrRes.ImageName;
                        index = dataGridViewStates.Columns.Add(imageNameColumn);
                        dataGridViewStates.Columns[index].DataPropertyName = "ImageName";
                        dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                        imageNameColumn.GlobalDataService = m_DeviceStates.GlobalDataService;
                        // The image name cell cannot be typed into, but paste still sets ImageName
                        // by writing to the states directly.
                        imageNameColumn.ReadOnly = true;

                        // Image Align column
                        DataGridViewComboBoxColumn imageAlignColumn = new DataGridViewComboBoxColumn();
                        imageAlignColumn.Name = "Image Alignment";
                        imageAlignColumn.HeaderText = PVcPanelDeviceLibStrRes.ImageAlignment;
                        imageAlignColumn.Items.AddRange(EnumAlignment.HLEFT_VBOTTOM,
                                                        EnumAlignment.HCENTER_VBOTTOM,
                                                        EnumAlignment.HRIGHT_VBOTTOM,
                                                        EnumAlignment.HLEFT_VCENTER,
                                                        EnumAlignment.HCENTER_VCENTER,
                                                        EnumAlignment.HRIGHT_VCENTER,
                                                        EnumAlignment.HLEFT_VTOP,
                                                        EnumAlignment.HCENTER_VTOP,
                                                        EnumAlignment.HRIGHT_VTOP);
                        index = dataGridViewStates.Columns.Add(imageAlignColumn);
                        dataGridViewStates.Columns[index].DataPropertyName = "ImageAlignment";
                        dataGridViewStates.Columns[index].ValueType = typeof(EnumAlignment);
                        dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

                        // Image stretchmode column
                        DataGridViewComboBoxColumn stretchmodeColumn = new DataGridViewComboBoxColumn();
                        stretchmodeColumn.Name = "Image Stretch Mode";
                        stretchmodeColumn.HeaderText = PVcPanelDeviceLibStrRes.ImageStretchMode;
                        stretchmodeColumn.Items.AddRange(EnumStretchMode.STRETCH_NONE,
                                                         EnumStretchMode.STRETCH_STRETCH,
                                                         EnumStretchMode.STRETCH_FIT,
                                                         EnumStretchMode.STRETCH_FITIFLARGER);
                        index = dataGridViewStates.Columns.Add(stretchmodeColumn);
                        dataGridViewStates.Columns[index].DataPropertyName = "ImageStretchMode";
                        dataGridViewStates.Columns[index].ValueType = typeof(EnumStretchMode);
                        dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

                        // Image background color column
                        ColorPickerColumn imageBackgroundColorColumn = new ColorPickerColumn();
                        imageBackgroundColorColumn.Name = "Image Background Color";
                        imageBackgroundColorColumn.HeaderText = PVcPanelDeviceLibStrRes.ImageBackgroundColor;
                        index = dataGridViewStates.Columns.Add(imageBackgroundColorColumn);
                        dataGridViewStates.Columns[index].DataPropertyName = "ImageBackgroundColor";
                        dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;

                        // Image foreground color column
                        ColorPickerColumn imageForegroundColorColumn = new ColorPickerColumn();
                        imageForegroundColorColumn.Name = "Image Foreground Color";
                        imageForegroundColorColumn.HeaderText = PVcPanelDeviceLibStrRes.ImageForegroundColor;
                        index = dataGridViewStates.Columns.Add(imageForegroundColorColumn);
                        dataGridViewStates.Columns[index].DataPropertyName = "ImageForegroundColor";
                        dataGridViewStates.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
            }

            dataGridViewStates.ResumeLayout();
        }

        private void GetCurMaxRows()
        {
            // Picks the row limit by device type. A type with no case leaves m_curMaxRows at 0.
            switch (m_DeviceStates.DeviceType)
            {
                case DeviceManager.EnumPanelDeviceType.ScreenSelector:
                    m_curMaxRows = MAX_SCREENSELECTOR;
                    break;
                case DeviceManager.EnumPanelDeviceType.ListSelector:
                case DeviceManager.EnumPanelDeviceType.ListIndicator:
                    m_curMaxRows = MAX_LIST;
                    break;
                case DeviceManager.EnumPanelDeviceType.MultistateIndicator:
                    m_curMaxRows = MAX_MULTISTATESINDICATOR;
                    break;
                case DeviceManager.EnumPanelDeviceType.MultistatePushButton:
                    m_curMaxRows = MAX_MULTISTATESPUSHBUTTON;
                    break;
                case DeviceManager.EnumPanelDeviceType.MomentaryPushButton:
                case DeviceManager.EnumPanelDeviceType.MaintainedPushButton:
                case DeviceManager.EnumPanelDeviceType.LatchedPushButton:
                    m_curMaxRows = MAX_NOADDDELETEPUSHBUTTON;
                    break;
                case DeviceManager.EnumPanelDeviceType.EnableSecurity:
                    m_curMaxRows = MAX_ENABLESECURITY;
                    break;
            }
        }

        /// <summary>
        /// Add and insert stay enabled while the state count is below the limit. Delete needs more
        /// than one state and at least one whole row selected.
        /// </summary>
        private void SetEnableValueOfButtons()
        {

            bool flag = true;
            // m_States.Count equals the grid row count here, because the grid has no new-row
            // placeholder.
            flag = m_States.Count < m_curMaxRows;

            addButton.Enabled = insertButton.Enabled = flag;
            deleteButton.Enabled = m_States.Count > 1 && dataGridViewStates.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Takes a 1-based index, stores it as the index returned on OK, and makes the first cell
        /// of row index - 1 current. It must lie between 1 and the row count.
        /// </summary>
        private void UpdateCurStateIndexAndCurCell(uint bufferCurStateIndex)
        {
            m_CurStateIndexLocalValue = bufferCurStateIndex;
            dataGridViewStates.CurrentCell = dataGridViewStates.Rows[(int)m_CurStateIndexLocalValue - 1].Cells[0];
        }

        /// <summary>
        /// Appends a copy of the last state to both lists, or a default State when position is
        /// negative, that is, when the list is empty. The flagged copy gets no Id and is flagged N.
        /// </summary>
        private void AddOneNewRowForDatasourceNoErrorRow(int position)
        {
            State stateForAllView = new State();
            if (position >= 0)
            {
                // isNewAdded true leaves Id null, so a later delete removes this entry outright
                // instead of flagging it D.
                CopyToDestination(m_States[m_States.Count - 1], ref stateForAllView, true, false);
            }
            m_States.Add(stateForAllView);


            State state = new State();
            if (position >= 0)
            {
                // m_States now ends with the state just added, so the flagged entry copies the new
                // state.
                CopyToDestination(m_States[m_States.Count - 1], ref state, true, false);
            }
            state.Flag = EditFlagEnum.N;
            m_StatesWithFlag.Add(state);
        }

        /// <summary>
        /// Inserts a new state just before the error row in both lists. It copies the last ordinary
        /// state, or row 0 when there is none. Example: states A, B and error row E become A, B,
        /// B', E.
        /// </summary>
        private void AddOneNewRowForDatasourceHasErrorRow(int position)
        {
            State stateForAllView = new State();
            if (position < 0)
            {
                // Only the error row exists, so the copy is taken from it.
                CopyToDestination(m_States[0], ref stateForAllView, true, false);
            }
            else
            {
                CopyToDestination(m_States[m_States.Count - 2], ref stateForAllView, true, false);
            }
            // Count - 1 is the error row's index, so the new state goes in front of it.
            m_States.Insert(m_States.Count - 1, stateForAllView);

            State state = new State();
            if (position < 0)
            {
                CopyToDestination(m_States[0], ref state, true, false);
            }
            else
            {
                // After the insertion, Count - 2 is the new state itself, so the flagged entry
                // copies it.
                CopyToDestination(m_States[m_States.Count - 2], ref state, true, false);
            }
            state.Flag = EditFlagEnum.N;
            // Inserted before the flagged list's last entry, which belongs to the error row
            // because that row can never be deleted.
            m_StatesWithFlag.Insert(m_StatesWithFlag.Count - 1, state);
        }

        /// <summary>Copies the properties of one state item to another.</summary>
        /// <param name="original">The item to be copied.</param>
        /// <param name="destination">The item that the original will be copied to.</param>
        /// <param name="isNewAdded">True when the destination is a newly added item.</param>
        /// <param name="isForEndEdit">True when only the edited values are copied; id and flag stay untouched.</param>
        private void CopyToDestination(State original, ref State destination, bool isNewAdded, bool isForEndEdit)
        {
            destination.Alignment = original.Alignment;
            destination.Blink = original.Blink;
            destination.Color = original.Color;
            destination.FillColor = original.FillColor;
            destination.FillStyle = original.FillStyle;
            destination.FontBold = original.FontBold;
            destination.FontItalic = original.FontItalic;
            //validate font name
            bool isInvalid = true;
            // The font name is kept only if it appears in FontList; otherwise the first FontList
            // entry replaces it.
            var fonts = m_DeviceStates.FontList;
            foreach (var fontName in fonts)
            {
                if (fontName == original.FontName)
                {
                    isInvalid = false;
                    break;
                }
            }
            destination.FontName = isInvalid ? fonts[0] : original.FontName;

            destination.FontSize = original.FontSize;
            destination.FontUnderline = original.FontUnderline;
            destination.ImageAlignment = original.ImageAlignment;
            destination.ImageBackgroundColor = original.ImageBackgroundColor;
            destination.ImageForegroundColor = original.ImageForegroundColor;
            destination.ImageName = original.ImageName;
            destination.ImageStretchMode = original.ImageStretchMode;
            destination.Scroll = original.Scroll;
            destination.StateName = original.StateName;
            destination.Text = original.Text;
            destination.TextColor = original.TextColor;
            // A null Value becomes 0 in the copy.
            destination.Value = original.Value.HasValue ? original.Value : 0;
            destination.WordWrap = original.WordWrap;

            // Three copy modes. For an end edit, Id and Flag are left as they are. For a new item,
            // Id is set to null and Flag keeps the destination's own value, which callers then set
            // to N. Otherwise both are copied.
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
        /// Inserts at currentIndex a copy of the row above it, or of row 0 when inserting at the
        /// top, into the grid list. A copy of that new state, flagged N, goes into the flagged
        /// list.
        /// </summary>
        private void InsertOneNewRowForDatasource(int currentIndex)
        {
            // Example: inserting at 3 copies row 2; inserting at 0 copies row 0, which is then
            // pushed down to index 1.
            int posCurStateIsCopied = currentIndex == 0 ? currentIndex : currentIndex - 1;
            State stateForAllView = new State();
            CopyToDestination(m_States[posCurStateIsCopied], ref stateForAllView, true, false);
            m_States.Insert(currentIndex, stateForAllView);

            State state = new State();
            // m_States[currentIndex] is now the new state, so the flagged entry copies it.
            CopyToDestination(m_States[currentIndex], ref state, true, false);
            state.Flag = EditFlagEnum.N;
            // Looked up after the grid insert but before the flagged insert. It therefore finds
            // the flagged entry of the row being pushed down, and the new entry lands directly in
            // front of it.
            int posInFlagList = GetPositionInListWithFlag(currentIndex);
            m_StatesWithFlag.Insert(posInFlagList, state);
        }

        /// <summary>
        /// Turns a grid row index into an index in m_StatesWithFlag by counting only entries not
        /// flagged D. Example: with flags U, D, M, N, row 1 maps to 2 and row 2 maps to 3.
        /// </summary>
        private int GetPositionInListWithFlag(int indexInListNoFlag)
        {
            int indexInListHasFlag = 0;
            for (int i = 0; i < m_StatesWithFlag.Count; ++i)
            {
                State state = m_StatesWithFlag[i];
                if (state.Flag != EditFlagEnum.D)
                {
                    if (indexInListNoFlag == indexInListHasFlag)
                    {
                        return i;
                    }
                    ++indexInListHasFlag;
                }
            }

            // Reached for a row past the last visible one. It returns the number of visible
            // entries, which is 3 in the example above.
            return indexInListHasFlag;
        }

        /// <summary>
        /// Clears the selection row by row and cell by cell, so that neither a whole row nor a
        /// single cell remains selected.
        /// </summary>
        private void UnselectAllCells()
        {
            foreach (DataGridViewRow item in dataGridViewStates.Rows)
            {
                item.Selected = false;
                foreach (var cell in item.Cells)
                {
                    ((DataGridViewCell)cell).Selected = false;
                }
            }
        }

        /// <summary>
        /// Besides the designer components, it also removes the FontListChanged handler, so the
        /// States object no longer calls UpdateFontList on this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            //remove the handler for Font List
            if (disposing && m_DeviceStates != null)
            {
                m_DeviceStates.FontListChanged -= UpdateFontList;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls from the form resources and wires every handler used above. The
        /// cancel button both sets DialogResult.Cancel and is the form's CancelButton, so Escape
        /// also runs its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatesEditorDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.dataGridViewStates = new System.Windows.Forms.DataGridView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.insertButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.copyPasteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStates)).BeginInit();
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
            // dataGridViewStates
            // 
            this.dataGridViewStates.AccessibleDescription = null;
            this.dataGridViewStates.AccessibleName = null;
            resources.ApplyResources(this.dataGridViewStates, "dataGridViewStates");
            this.dataGridViewStates.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewStates.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewStates.BackgroundImage = null;
            this.dataGridViewStates.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridViewStates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewStates.Font = null;
            this.dataGridViewStates.Name = "dataGridViewStates";
            this.dataGridViewStates.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewStates.RowTemplate.Height = 24;
            this.dataGridViewStates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewStates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewStates_CellValueChanged);
            this.dataGridViewStates.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewStates_MouseDown);
            this.dataGridViewStates.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewStates_RowPostPaint);
            this.dataGridViewStates.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewStates_CellFormatting);
            this.dataGridViewStates.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewStates_CellValidating);
            this.dataGridViewStates.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewStates_CellPainting);
            this.dataGridViewStates.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewStates_CellClick);
            this.dataGridViewStates.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewStates_CurrentCellDirtyStateChanged);
            this.dataGridViewStates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewStates_KeyDown);
            this.dataGridViewStates.SelectionChanged += new System.EventHandler(this.dataGridViewStates_SelectionChanged);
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
            // insertButton
            // 
            this.insertButton.AccessibleDescription = null;
            this.insertButton.AccessibleName = null;
            resources.ApplyResources(this.insertButton, "insertButton");
            this.insertButton.BackgroundImage = null;
            this.insertButton.Font = null;
            this.insertButton.Name = "insertButton";
            this.insertButton.UseVisualStyleBackColor = true;
            this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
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
            this.copyPasteContextMenuStrip.Name = "contextMenuStrip1";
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
            // StatesEditorDialog
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.insertButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.dataGridViewStates);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatesEditorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StatesEditorDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StatesEditorDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStates)).EndInit();
            this.copyPasteContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds the context menu and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.DataGridView dataGridViewStates;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button insertButton;
        private System.Windows.Forms.Button deleteButton;
        /// <summary>
        /// Attached to the grid by CellClick once a cell has been selected.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip copyPasteContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same copy path as Ctrl+C.
            CopyToClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same paste path as Ctrl+V.
            PasteClipboardValue();
        }

        /// <summary>
        /// Keyboard shortcuts: Ctrl+C copies, Ctrl+V pastes, Ctrl+X copies and then deletes the
        /// selected rows, Delete deletes them, and Insert inserts a row. Any exception from these
        /// is shown as a failed copy or paste.
        /// </summary>
        private void dataGridViewStates_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((e.Control) && (e.KeyCode == Keys.C))
                {
                    CopyToClipboard();
                    e.Handled = true;
                }
                else if ((e.Control) && (e.KeyCode == Keys.V))
                {
                    // Unlike copy, paste does not mark the key as handled.
                    PasteClipboardValue();
                }
                else if ((e.Control) && (e.KeyCode == Keys.X))
                {
                    // Cut and Delete act only on whole selected rows; with only cells selected,
                    // these keys do nothing here.
                    var selectedRowCount = dataGridViewStates.SelectedRows.Count;
                    if (selectedRowCount > 0)
                    {
                        if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage, PVcPanelDeviceLibStrRes.Confirm,
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            // Rows may be removed only when the device allows adding and removing
                            // items, and only if at least one row would remain.
                            if (m_hasAddDelete)
                            {
                                if (dataGridViewStates.Rows.Count >= (selectedRowCount + 1))
                                {
                                    // Copied before the delete, while the rows still exist.
                                    CopyToClipboard();
                                    DeleteSelectedRows();
                                    e.Handled = true;
                                }
                                else
                                {
                                    MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show(PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage,
                                    PVcPanelDeviceLibStrRes.Informational, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                    }
                } // deterect for delete key and copy to clipboard
                else if (e.KeyCode == Keys.Delete)
                {
                    var selectedRowCount = dataGridViewStates.SelectedRows.Count;
                    if (selectedRowCount > 0)
                    {
                        if (MessageBox.Show(PVcPanelDeviceLibStrRes.GeneralDeleteStateMessage, PVcPanelDeviceLibStrRes.Confirm,
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            if (m_hasAddDelete)
                            {
                                if (dataGridViewStates.Rows.Count >= (selectedRowCount + 1))
                                {
                                    DeleteSelectedRows();
                                    e.Handled = true;
                                }
                                else
                                {
                                    MessageBox.Show(PVcPanelDeviceLibStrRes.MinimumOneStateMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show(PVcPanelDeviceLibStrRes.CannotDeleteRowsMessage, PVcPanelDeviceLibStrRes.Informational, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                    }
                } // detect for insert key
                else if (e.KeyCode == Keys.Insert)
                {
                    // Goes through the same row-limit check as the Insert button.
                    InsertRow();
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended to the copy and paste failure text.
                string message = PVcPanelDeviceLibStrRes.FailedCopyPaste + ex.Message;
                string caption = PVcPanelDeviceLibStrRes.CopyPaste;
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// GetClipboardContent returns null when nothing is selected. copySucceed records this, so
        /// a later paste is skipped until a copy succeeds.
        /// </summary>
        private void CopyToClipboard()
        {
            //Get Select Data
            DataObject doT = dataGridViewStates.GetClipboardContent();
            //Copy To Clipboard
            if (doT != null)
            {
                Clipboard.SetDataObject(doT);
                copySucceed = true;
            }
            else
            {
                copySucceed = false;
            }
        }

        /// <summary>
        /// Pastes tab- and line-separated clipboard text into the selected cells, starting at the
        /// top-left corner of the selection. Each value is parsed for its column and written
        /// straight into both the grid copy and the flagged copy; unchanged or unparseable values
        /// are skipped.
        /// </summary>
        private void PasteClipboardValue()
        {
            // Skipped entirely after a copy that found nothing to copy; the clipboard text itself
            // may still come from another program.
            if (copySucceed)
            {

                if (dataGridViewStates.SelectedCells.Count == 0)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.SelectCellBeforePasteMessage,
                        PVcPanelDeviceLibStrRes.Paste, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The start cell is at the smallest row and smallest column among the selected
                // cells, and need not itself be selected.
                DataGridViewCell start = GetStartCell(dataGridViewStates);
                var values = ClipBoardValues(Clipboard.GetText());
                var isChanged = false;
                var hasChanges = false;
                // Clipboard line i goes to grid row start + i, and field j to column start + j.
                int iRowIndex = start.RowIndex;
                string cellText = string.Empty;
                foreach (var row in values.Keys)
                {
                    isChanged = false;
                    // Flagged position of the target row, found by skipping entries flagged D.
                    var pos = GetPositionInListWithFlag(iRowIndex);
                    int iColIndex = start.ColumnIndex;
                    foreach (var col in values[row].Keys)
                    {
                        cellText = values[row][col];
                        // Fields that fall past the last column or row are dropped.
                        if ((iColIndex <= dataGridViewStates.Columns.Count - 1) && (iRowIndex <= dataGridViewStates.Rows.Count - 1))
                        {
                            var cell = dataGridViewStates[iColIndex, iRowIndex];
                            // The error row's key cell never receives pasted values.
                            bool isErrorRow = m_hasErrorRow && iColIndex == 0 && iRowIndex == (dataGridViewStates.Rows.Count - 1);
                            var propertyName = dataGridViewStates.Columns[iColIndex].DataPropertyName;
                            // Only selected cells receive values, so the selection clips the
                            // pasted block. Example: with a 2 by 2 selection and a 3 by 3 block on
                            // the clipboard, only the four selected cells change.
                            if (cell.Selected && !isErrorRow)
                            {

                                String curCelTextValue = values[row][col];

                                //Alignment
                                if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Alignment)))
                                {
                                    // Alignment is also skipped when the cell is read-only, which
                                    // is the case while the row's Scroll box is checked.
                                    AlignmentEnumConverter conv = new AlignmentEnumConverter();
                                    try
                                    {
                                        var transValue = (EnumAlignment)conv.ConvertFrom(curCelTextValue);
                                        // Despite its name, this is true when the value should be
                                        // written: the cell is empty or differs, and is not
                                        // read-only.
                                        var isEqualValue = cell.Value == null;
                                        if (cell.Value != null)
                                        {
                                            var curCellValue = (EnumAlignment)cell.Value;
                                            isEqualValue = isEqualValue || !curCellValue.Equals(transValue);
                                        }
                                        isEqualValue = isEqualValue && !cell.ReadOnly;
                                        if (isEqualValue)
                                        {
                                            m_States[iRowIndex].Alignment = transValue;
                                            m_StatesWithFlag[pos].Alignment = transValue;
                                            isChanged = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // values that cannot be converted are ignored
                                    }
                                }
                                //Blink
                                if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Blink)))
                                {
                                    // Booleans accept 1, 0, and true or false in any letter case;
                                    // other text is ignored. Example: TRUE sets true, 0 sets
                                    // false, and yes changes nothing.
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].Blink = boolValue;
                                            m_StatesWithFlag[pos].Blink = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //Color
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Color)))
                                {
                                    uint color;
                                    // A colour is written only if the text parses as an unsigned
                                    // 32-bit number.
                                    if (UInt32.TryParse(curCelTextValue, out color))
                                    {
                                        if ((cell.Value == null) || (!((uint)cell.Value).Equals(color)))
                                        {
                                            m_States[iRowIndex].Color = color;
                                            m_StatesWithFlag[pos].Color = color;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //FillColor
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FillColor)))
                                {
                                    uint fillColor;
                                    if (UInt32.TryParse(curCelTextValue, out fillColor))
                                    {
                                        if ((cell.Value == null) || (!((uint)cell.Value).Equals(fillColor)))
                                        {
                                            m_States[iRowIndex].FillColor = fillColor;
                                            m_StatesWithFlag[pos].FillColor = fillColor;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //FillStyle
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FillStyle)))
                                {
                                    PatternStyleEnumConverter conv = new PatternStyleEnumConverter();
                                    try
                                    {
                                        var transValue = (EnumPatternStyle)conv.ConvertFrom(curCelTextValue);
                                        if ((cell.Value == null) || (!((EnumPatternStyle)cell.Value).Equals(transValue)))
                                        {
                                            m_States[iRowIndex].FillStyle = transValue;
                                            m_StatesWithFlag[pos].FillStyle = transValue;
                                            isChanged = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // values that cannot be converted are ignored
                                    }
                                }
                                //FontBold
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FontBold)))
                                {
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].FontBold = boolValue;
                                            m_StatesWithFlag[pos].FontBold = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //FontItalic
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FontItalic)))
                                {
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].FontItalic = boolValue;
                                            m_StatesWithFlag[pos].FontItalic = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //FontName
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FontName)))
                                {
                                    //Check if in the list of default font or not
                                    bool isValid = false;
                                    // Only a font name already present in FontList is accepted.
                                    var defaultList = m_DeviceStates.FontList;
                                    foreach (var item in defaultList)
                                    {
                                        if (curCelTextValue.Equals(item))
                                        {
                                            isValid = true;
                                            break;
                                        }
                                    }
                                    if (isValid)
                                    {
                                        var nameValue = curCelTextValue;
                                        if ((cell.Value == null) || (!((string)cell.Value).Equals(nameValue)))
                                        {
                                            m_States[iRowIndex].FontName = nameValue;
                                            m_StatesWithFlag[pos].FontName = nameValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //FontSize
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FontSize)))
                                {
                                    // Range-checked silently first against 8 to 440, then parsed
                                    // as uint for the property.
                                    if (!IsInvalidFontSize(cell, curCelTextValue, true))
                                    {
                                        uint fontSize;
                                        if (UInt32.TryParse(curCelTextValue, out fontSize))
                                        {
                                            if ((cell.Value == null) || (!((uint)cell.Value).Equals(fontSize)))
                                            {
                                                m_States[iRowIndex].FontSize = fontSize;
                                                m_StatesWithFlag[pos].FontSize = fontSize;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }
                                //FontUnderline
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].FontUnderline)))
                                {
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].FontUnderline = boolValue;
                                            m_StatesWithFlag[pos].FontUnderline = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //ImageAlignment
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].ImageAlignment)))
                                {
                                    AlignmentEnumConverter conv = new AlignmentEnumConverter();
                                    try
                                    {
                                        var transValue = (EnumAlignment)conv.ConvertFrom(curCelTextValue);
                                        if ((cell.Value == null) || (!((EnumAlignment)cell.Value).Equals(transValue)))
                                        {
                                            m_States[iRowIndex].ImageAlignment = transValue;
                                            m_StatesWithFlag[pos].ImageAlignment = transValue;
                                            isChanged = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // values that cannot be converted are ignored
                                    }
                                }
                                //ImageBackgroundColor
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].ImageBackgroundColor)))
                                {
                                    uint imageBackgroundColor;
                                    if (UInt32.TryParse(curCelTextValue, out imageBackgroundColor))
                                    {
                                        if ((cell.Value == null) || (!((uint)cell.Value).Equals(imageBackgroundColor)))
                                        {
                                            m_States[iRowIndex].ImageBackgroundColor = imageBackgroundColor;
                                            m_StatesWithFlag[pos].ImageBackgroundColor = imageBackgroundColor;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //ImageForegroundColor
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].ImageForegroundColor)))
                                {
                                    uint imageForegroundColor;
                                    if (UInt32.TryParse(curCelTextValue, out imageForegroundColor))
                                    {
                                        if ((cell.Value == null) || (!((uint)cell.Value).Equals(imageForegroundColor)))
                                        {
                                            m_States[iRowIndex].ImageForegroundColor = imageForegroundColor;
                                            m_StatesWithFlag[pos].ImageForegroundColor = imageForegroundColor;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //ImageName
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].ImageName)))
                                {
                                    var imageNameValue = curCelTextValue;
                                    if ((cell.Value == null) || (!((string)cell.Value).Equals(imageNameValue)))
                                    {
                                        m_States[iRowIndex].ImageName = imageNameValue;
                                        m_StatesWithFlag[pos].ImageName = imageNameValue;
                                        isChanged = true;
                                    }
                                }
                                //ImageStretchMode
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].ImageStretchMode)))
                                {
                                    StretchModeEnumConverter conv = new StretchModeEnumConverter();
                                    try
                                    {
                                        var transValue = (EnumStretchMode)conv.ConvertFrom(curCelTextValue);
                                        if ((cell.Value == null) || (!((EnumStretchMode)cell.Value).Equals(transValue)))
                                        {
                                            m_States[iRowIndex].ImageStretchMode = transValue;
                                            m_StatesWithFlag[pos].ImageStretchMode = transValue;
                                            isChanged = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // values that cannot be converted are ignored
                                    }
                                }
                                //Scroll
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Scroll)))
                                {
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].Scroll = boolValue;
                                            m_StatesWithFlag[pos].Scroll = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //Text
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Text)))
                                {
                                    var textValue = curCelTextValue;
                                    // Text that is too long is cut to 255 characters through the
                                    // ref argument; the return value is not used.
                                    IsInvalidCaptionText(cell, ref textValue, true);
                                    if ((cell.Value == null) || (!((string)cell.Value).Equals(textValue)))
                                    {
                                        m_States[iRowIndex].Text = textValue;
                                        m_StatesWithFlag[pos].Text = textValue;
                                        isChanged = true;
                                    }
                                }
                                //TextColor
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].TextColor)))
                                {
                                    uint textColor;
                                    if (UInt32.TryParse(curCelTextValue, out textColor))
                                    {
                                        if ((cell.Value == null) || (!((uint)cell.Value).Equals(textColor)))
                                        {
                                            m_States[iRowIndex].TextColor = textColor;
                                            m_StatesWithFlag[pos].TextColor = textColor;
                                            isChanged = true;
                                        }
                                    }
                                }
                                //Value
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].Value)) || propertyName.Equals("Screen"))
                                {
                                    var value = curCelTextValue;
                                    bool isValidValue = true;
                                    // In the screen column, the pasted text is a screen name and
                                    // is swapped for its ScreenNum. A name not found in ScreenList
                                    // is skipped.
                                    if (dataGridViewStates.Columns[iColIndex].Name.Equals("Screen"))
                                    {
                                        DataTable screenList = m_DeviceStates.ScreenList;
                                        isValidValue = false;
                                        foreach (DataRow screenRow in screenList.Rows)
                                        {
                                            var screenName = screenRow["ScreenName"].ToString();
                                            var screenNumber = screenRow["ScreenNum"].ToString();
                                            if (value == screenName)
                                            {
                                                value = screenNumber;
                                                isValidValue = true;
                                                break;
                                            }
                                        }
                                    }

                                    // The same range check as typing, without a message, followed
                                    // by parsing as long.
                                    if (isValidValue && !IsInvalidValueEx(cell, value, true))
                                    {
                                        long number;
                                        if (Int64.TryParse(value, out number))
                                        {
                                            if ((cell.Value == null) || (!((long)cell.Value).Equals(number)))
                                            {
                                                m_States[iRowIndex].Value = number;
                                                m_StatesWithFlag[pos].Value = number;
                                                isChanged = true;
                                            }
                                        }
                                    }

                                }
                                //WordWrap
                                else if (propertyName.Equals(GetPropertyName(() => m_States[iRowIndex].WordWrap)))
                                {
                                    String strValue = curCelTextValue.ToLower();
                                    if ((curCelTextValue.Equals("1"))
                                        || (curCelTextValue.Equals("0"))
                                        || (strValue.Equals("true"))
                                        || (strValue.Equals("false")))
                                    {
                                        var boolValue = curCelTextValue.Equals("1") || strValue.Equals("true");
                                        if ((cell.Value == null) || (!((bool)cell.Value).Equals(boolValue)))
                                        {
                                            m_States[iRowIndex].WordWrap = boolValue;
                                            m_StatesWithFlag[pos].WordWrap = boolValue;
                                            isChanged = true;
                                        }
                                    }
                                }
                            }

                        }
                        ++iColIndex;
                    }
                    // A row with at least one change moves its flagged entry from U to M; other
                    // flags stay as they are.
                    if (isChanged)
                    {
                        hasChanges = true;
                        if (m_StatesWithFlag[pos].Flag == EditFlagEnum.U)
                        {
                            m_StatesWithFlag[pos].Flag = EditFlagEnum.M;
                        }
                    }
                    ++iRowIndex;
                }
                // After any change, the selection is cleared and the first pasted row becomes
                // current, which also sets the index returned on OK.
                if (hasChanges)
                {
                    UnselectAllCells();
                    uint row = (uint)(start.RowIndex + 1);
                    UpdateCurStateIndexAndCurCell(row);
                }
            }
        }

        /// <summary>
        /// Returns the member name from a lambda; for example, () =&gt; s.Value gives Value. The
        /// lambda body must be a plain member access, or the cast throws.
        /// </summary>
        private static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T>> expr)
        {
            System.Linq.Expressions.MemberExpression body = (System.Linq.Expressions.MemberExpression)expr.Body;
            return body.Member.Name;
        }

        private DataGridViewCell GetStartCell(DataGridView dgView)
        {
            // PasteClipboardValue checks for an empty selection before calling, so the null return
            // does not reach it.
            if (dgView.SelectedCells.Count == 0) return null;

            // Example: selected cells at row 3, column 1 and row 1, column 4 give the cell at row
            // 1, column 1.
            int rowIndex = dgView.Rows.Count - 1;
            int colIndex = dgView.Columns.Count - 1;

            foreach (DataGridViewCell dgvCell in dgView.SelectedCells)
            {
                if (dgvCell.RowIndex < rowIndex) rowIndex = dgvCell.RowIndex;
                if (dgvCell.ColumnIndex < colIndex) colIndex = dgvCell.ColumnIndex;
            }

            return dgView[colIndex, rowIndex];
        }

        private Dictionary<int, Dictionary<int, string>> ClipBoardValues(string clipboardValue)
        {
            var copyValues = new Dictionary<int, Dictionary<int, string>>();
            String[] lines = System.Text.RegularExpressions.Regex.Split(clipboardValue, "\r\n");

            for (int i = 0; i <= lines.Length - 1; i++)
            {
                copyValues[i] = new Dictionary<int, string>();
                String[] lineContent = lines[i].Split('\t');

                if (lineContent.Length == 0) copyValues[i][0] = string.Empty;
                else
                {

                    for (int j = 0; j <= lineContent.Length - 1; j++)
                        copyValues[i][j] = lineContent[j];
                }
            }
            return copyValues;
        }

        /// <summary>
        /// Removes the selected rows from both lists; entries with an Id are flagged D instead of
        /// being dropped from the flagged list. The error row is kept and reported once at the end.
        /// </summary>
        private void DeleteSelectedRows()
        {
            DataGridViewSelectedRowCollection selectedRows = dataGridViewStates.SelectedRows;
            bool isErrorRow = false;
            var rowIndexes = new List<int>();
            foreach (DataGridViewRow row in selectedRows)
            {
                rowIndexes.Add(row.Index);
            }
            // Deleting from the highest index down keeps the lower indexes valid while rows
            // disappear.
            rowIndexes.Sort();

            for (int i = rowIndexes.Count - 1; i >= 0; --i)
            {
                int rowIndex = rowIndexes[i];

                bool isNotErr = false;
                if (m_hasAddDelete && m_hasErrorRow)
                {
                    // Compared with the current row count. Since the error row has the highest
                    // index, it is tested before any row is removed.
                    if (rowIndex == (dataGridViewStates.Rows.Count - 1))
                    {
                        isErrorRow = true;
                        isNotErr = true;
                    }
                }
                if (!isNotErr)
                {
                    m_States.Remove(m_States[rowIndex]);
                    // Looked up after the grid removal; the flagged list still holds the entry at
                    // this visible position.
                    int pos = GetPositionInListWithFlag(rowIndex);
                    State state = m_StatesWithFlag[pos];
                    if (!state.Id.HasValue)
                    {
                        m_StatesWithFlag.Remove(state);
                    }
                    else
                    {
                        state.Flag = EditFlagEnum.D;
                    }
                }

            }
            SetEnableValueOfButtons();
            if (dataGridViewStates.Rows.Count >= 1)
            {
                // After the delete, the first row becomes current.
                UpdateCurStateIndexAndCurCell(1);
            }
            if (isErrorRow)
            {
                MessageBox.Show(PVcPanelDeviceLibStrRes.OneRowCouldNotBeDeletedMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Chooses where the new row goes: the last row by default, then the current row, then the
        /// lowest selected row, with each later choice overriding the earlier. The new state takes
        /// that position and the old row moves down.
        /// </summary>
        private void InsertRow()
        {
            // Same limit check as the add button.
            if (dataGridViewStates.Rows.Count >= m_curMaxRows)
            {
                int maxValueAllowed = m_curMaxRows;
                string message = string.Format(PVcPanelDeviceLibStrRes.CannotAddMoreRowsMessage, maxValueAllowed);
                MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Because the default is the last row, with an error row the new state lands just in
            // front of it.
            int insertPosition = dataGridViewStates.Rows.Count - 1;
            if (dataGridViewStates.CurrentRow != null)
            {
                insertPosition = dataGridViewStates.CurrentRow.Index;
            }
            if (dataGridViewStates.SelectedRows.Count > 0)
            {
                var rowSelectedIndexes = new List<int>();
                foreach (DataGridViewRow row in dataGridViewStates.SelectedRows)
                {
                    rowSelectedIndexes.Add(row.Index);
                }
                rowSelectedIndexes.Sort();
                insertPosition = rowSelectedIndexes[0];
            }

            InsertOneNewRowForDatasource(insertPosition);
            // The new row becomes current; for example, inserting at index 2 sets the index to 3.
            UpdateCurStateIndexAndCurCell((uint)(insertPosition + 1));
            SetEnableValueOfButtons();
        }
        #endregion
    }
}
