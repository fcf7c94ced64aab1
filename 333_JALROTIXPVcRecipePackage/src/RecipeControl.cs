/*
 * Hosts a recipe editor: a recipe name, file name and status tag bound to a RecipeEditorVM, above
 * a grid whose rows are ingredients and whose columns are five fixed ingredient properties
 * followed by one editable-header column per data set. InitializeEditor creates the view model,
 * binds the grid and text boxes to it, then enables controls according to whether a recipe exists.
 * Button handlers and clipboard commands change data through the view model and then call
 * UIDataSet or UIIngredient to enable or disable the add and delete buttons against the current
 * counts. Each Can* method gates its Cut, Copy, Paste, Delete or SelectAll command, which acts on
 * the focused text box or editable combo box and otherwise on the selected grid rows, using tab-
 * and newline-separated clipboard text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Security.Permissions;
using JALROTIX.PVcRecipePackage.EditableHeader;
using JALROTIX.PVcRecipePackage.VM;

namespace JALROTIX.PVcRecipePackage
{
    public partial class RecipeControl : UserControl
    {
        /// <summary>
        /// Null until InitializeEditor runs, and disposed and cleared by Dispose; nearly every
        /// method below dereferences it without a null check, so they would throw if called before
        /// InitializeEditor.
        /// </summary>
        public RecipeEditorVM ViewModel;

        #region Init

        /// <summary>
        /// Only builds the child controls; no view model exists yet, so InitializeEditor has to be
        /// called before the control is used.
        /// </summary>
        public RecipeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// cleanup dirty data in datagridview
        /// </summary>
        public void CleanupDirtyGridData()
        {
            // Acts only while the current cell holds an uncommitted edit; otherwise nothing
            // changes.
            if (this._ingredientGridView.IsCurrentCellDirty)
            {

                // CancelEdit first throws away the pending value, so the following EndEdit leaves
                // edit mode without pushing that value to the bound ingredient.
                this._ingredientGridView.CancelEdit();
                this._ingredientGridView.EndEdit();
            }
        }

        /// <summary>
        /// Needed to support Mnemonics on tab pages
        /// </summary>
        /// <param name="charCode"></param>
        /// <returns></returns>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogChar(char charCode)
        {
            // The space character is never treated as a mnemonic, so it reaches the base handler
            // instead of activating a control whose text has an accelerator on that key.
            if (charCode != ' ' && this.ProcessMnemonic(charCode))
            {
                return true;
            }

            return base.ProcessDialogChar(charCode);
        }

        /// <summary>
        /// Reports that an input method editor may be enabled here, whatever the base class would
        /// return.
        /// </summary>
        protected override bool CanEnableIme
        {
            get
            {
                return true;
            }
        }

        public void InitializeEditor()
        {
            // Each call replaces ViewModel with a new instance; the bindings set up below clear
            // their old entries first so they attach to the new one.
            this.ViewModel = new RecipeEditorVM();
            this.ViewModel.InitRuntimeService();
            this.ViewModel.InitRecipeInfo();
            // The grid must be set up after the view model exists because its DataSource is the
            // view model's IngredientSource.
            SetupIngreGrid();
            SetupRecipePropBinding();

            if (this.ViewModel.HasRecipe)
            {
                UIWithRecipe();
                // Runs after SetupIngreGrid because that method clears every column; data set
                // columns added earlier would be lost.
                AddDsColumns();
            }
            else
            {
                UIWithoutRecipe();
            }
            // Button states are refreshed in both branches, since the counts come from the view
            // model whether or not a recipe exists.
            UIDataSet();
            UIIngredient();
        }

        private void AddDsColumns()
        {
            // Only entries marked InUse get a column, so unused data set slots stay out of the
            // grid.
            DataSetDispInfo[] dispInfos = this.ViewModel.DataSetDispInfo;
            foreach (DataSetDispInfo info in dispInfos)
            {
                if (info.InUse)
                {
                    InsertDsColumn(info);
                }
            }
        }

        /// <summary>
        /// Shows the ingredient panel and locks Create so a second recipe cannot be created while
        /// one exists.
        /// </summary>
        private void UIWithRecipe()
        {
            this._btnCreateRec.Enabled = false;
            this._btnDeleteRec.Enabled = true;
            this._panelIngre.Enabled = true;
            this._panelIngre.Visible = true;
            this._panelRecipe.Enabled = true;
        }
        /// <summary>
        /// Blanks the two text boxes directly so no stale name remains in view once the recipe is
        /// gone.
        /// </summary>
        private void UIWithoutRecipe()
        {
            this._btnCreateRec.Enabled = true;
            this._btnDeleteRec.Enabled = false;
            this._panelIngre.Enabled = false;
            this._panelIngre.Visible = false;
            this._panelRecipe.Enabled = false;
            this._txtbxRecFileName.Text = string.Empty;
            this._txtbxRecName.Text = string.Empty;
        }
        /// <summary>
        /// Adding is disabled only when the count equals RecipeEditorVM.kDSLimit exactly, and
        /// deleting is disabled at exactly one data set, so the last data set cannot be removed
        /// from the grid.
        /// </summary>
        private void UIDataSet()
        {
            int count = this.ViewModel.DataSetCount();
            if (count == RecipeEditorVM.kDSLimit)
            {
                this._btnAddDS.Enabled = false;
            }
            else
            {
                this._btnAddDS.Enabled = true;
            }
            if (count == 1)
            {
                this._btnDelDS.Enabled = false;
            }
            else
            {
                this._btnDelDS.Enabled = true;
            }
        }

        /// <summary>
        /// Enable/Disable button based on number of ingredient
        /// </summary>
        private void UIIngredient()
        {
            // Uses the same kDSLimit constant as UIDataSet as the ingredient ceiling; at exactly
            // one ingredient the delete button is disabled, matching DeleteSelectedIngres, which
            // always keeps row 0 when every row is selected.
            int exist = this.ViewModel.IngredientCount();
            if (exist == RecipeEditorVM.kDSLimit)
            {
                this._btnAddIngre.Enabled = false;
            }
            else
            {
                this._btnAddIngre.Enabled = true;
            }
            if (exist == 1)
            {
                this._btnDelIngre.Enabled = false;
            }
            else
            {
                this._btnDelIngre.Enabled = true;
            }
        }
        #endregion Init

        #region Button Handlers

        private void _btnCreateRec_Click(object sender, EventArgs e)
        {
            // The panels are enabled before the view model creates the recipe; the data set
            // columns are then read from the view model after CreateRecipe.
            UIWithRecipe();
            this.ViewModel.CreateRecipe();
            AddDsColumns();
            UIDataSet();
            UIIngredient();
        }
        private void _btnDeleteRec_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the user answers Yes.
            if (MessageBox.Show(PVcRecipePkgStrRes.RecipeDeleteConfirm,
                PVcRecipePkgStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                UIWithoutRecipe();
                // Walks the columns from the end so that RemoveAt does not shift columns still to
                // be visited; only names starting with DATASET are removed, which leaves the five
                // fixed ingredient columns in place for the next recipe.
                int count = this._ingredientGridView.Columns.Count;
                for (int i = count; i > 0; i--)
                {
                    string colName = this._ingredientGridView.Columns[i-1].Name;
                    if (colName.StartsWith("DATASET"))
                    {
                        this._ingredientGridView.Columns.RemoveAt(i-1);
                    }
                }
                // The view model is told last, after the UI has already been switched to the
                // no-recipe state.
                this.ViewModel.DeleteRecipe();
            }
        }
        private void _btnAddIngre_Click(object sender, EventArgs e)
        {
            this.ViewModel.AddIngredient();
            // Button states are refreshed because the new row may bring the count up to the limit.
            UIIngredient();
        }
        private void _btnDelIngre_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(PVcRecipePkgStrRes.IngredDeleteConfirm,
                PVcRecipePkgStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DeleteSelectedIngres();
            }
        }
        /// <summary>
        /// Delete all selected ingredients
        /// </summary>
        public void DeleteSelectedIngres()
        {
            // Ingredients are gathered first and deleted in one view model call, so removing rows
            // does not disturb SelectedRows while it is being read.
            List<VMIngredient> toDel = new List<VMIngredient>();
            DataGridViewSelectedRowCollection rowColl = this._ingredientGridView.SelectedRows;
            bool delAll = false;
            int totalRows = this._ingredientGridView.RowCount;
            // delAll is true when every row is selected; in that case row 0 is skipped below so at
            // least one ingredient remains. Example: 3 rows, all selected, gives delAll true, and
            // only the ingredients in rows 1 and 2 go to DeleteIngredients.
            if (totalRows == rowColl.Count)
            {
                delAll = true;
            }

            for (int i = 0; i < rowColl.Count; i++)
            {
                DataGridViewRow row = rowColl[i];
                // The cast assumes every row is bound to a VMIngredient from IngredientSource.
                VMIngredient ingredient = (VMIngredient)row.DataBoundItem;
                int rowIndex = row.Index;
                if (rowIndex == 0)
                {
                    if (!delAll)
                    {
                        toDel.Add(ingredient);
                    }
                }
                else
                {
                    toDel.Add(ingredient);
                }
            }
            this.ViewModel.DeleteIngredients(toDel);
            UIIngredient();
        }
        private void _btnAddDS_Click(object sender, EventArgs e)
        {
            // The view model decides the new data set's name and display name; the grid column is
            // then built from that info.
            DataSetDispInfo info = this.ViewModel.AddDataset();
            InsertDsColumn(info);
            UIDataSet();
        }

        /// <summary>
        /// Add a data set column in datagridview
        /// </summary>
        /// <param name="dispInfo"></param>
        private void InsertDsColumn(DataSetDispInfo dispInfo)
        {
            // Programmatic sort mode is required because the grid switches to ColumnHeaderSelect,
            // which the DataGridView refuses while any column sorts automatically.
            DataGridViewEditableTextBoxColumn editableTextBoxColumn = new DataGridViewEditableTextBoxColumn();
            editableTextBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            // Name and DataPropertyName both use the data set's internal name, so the column binds
            // to the ingredient property of that name, and the same name is later passed to
            // DelDataset and SetDatasetName; only HeaderText shows the display name.
            editableTextBoxColumn.Name = dispInfo.Name;
            editableTextBoxColumn.HeaderText = dispInfo.DisplayName;
            editableTextBoxColumn.DataPropertyName = dispInfo.Name;
            this._ingredientGridView.Columns.Add(editableTextBoxColumn);
        }
        private void _btnDelDS_Click(object sender, EventArgs e)
        {
            // Selected columns with index below 5 are the fixed Name, TagName, DataType, MinValue
            // and MaxValue columns from SetupIngreGrid, so they are left out of the count of data
            // sets to delete.
            DataGridViewSelectedColumnCollection colColl = this._ingredientGridView.SelectedColumns;
            int toDelCount = colColl.Count;
            foreach (DataGridViewColumn col in colColl)
            {
                if (col.Index < 5)
                {
                    toDelCount--;
                }
            }
            bool delAll = false;
            // delAll is set when every data set column is selected; the column at index 5 is then
            // kept so one data set always remains. Example: 3 data sets, all selected, gives
            // toDelCount 3, so only the columns at 6 and 7 are deleted.
            if (toDelCount == this.ViewModel.DataSetCount())
            {
                delAll = true;
            }
            // Confirmation is asked only when a data set is selected and more than one exists;
            // choosing No abandons the whole delete.
            if (toDelCount > 0 && this.ViewModel.DataSetCount() > 1)
            {
                if (MessageBox.Show(PVcRecipePkgStrRes.DatasetDeleteConfirm,
                PVcRecipePkgStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            // Each removal goes through DelDataset in the view model and then removes the grid
            // column, so both stay in step by column name.
            foreach (DataGridViewColumn col in colColl)
            {
                if (col.Index >= 5)
                {
                    if (col.Index == 5)
                    {
                        if (!delAll)
                        {
                            this.ViewModel.DelDataset(col.Name);
                            this._ingredientGridView.Columns.Remove(col);
                        }
                    }
                    else
                    {
                        this.ViewModel.DelDataset(col.Name);
                        this._ingredientGridView.Columns.Remove(col);
                    }
                }
            }
            // Button states are recomputed after deletion so Add becomes available again below the
            // limit.
            UIDataSet();
        }
        #endregion Button Handlers

        /// <summary>
        /// Setup the ingredient part
        /// 1. Ingredient name
        /// 2. Tag name
        /// 3. DataType
        /// 4. Min
        /// 5. Max
        /// </summary>
        private void SetupIngreGrid()
        {
            try
            {
                // Set to RowHeaderSelect before columns are cleared and added, because the
                // DataGridView throws when a column with automatic sorting is added while in
                // ColumnHeaderSelect mode.
                this._ingredientGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                this._ingredientGridView.Columns.Clear();
                this._ingredientGridView.Rows.Clear();
                this._ingredientGridView.AllowUserToAddRows = false;
                this._ingredientGridView.AllowUserToDeleteRows = false;
                this._ingredientGridView.AllowUserToResizeRows = false;

                // With automatic column generation off, only the columns added below appear, each
                // bound through DataPropertyName to a property of the ingredient items.
                this._ingredientGridView.AutoGenerateColumns = false;
                this._ingredientGridView.DataSource = this.ViewModel.IngredientSource;
                DataGridViewTextBoxColumn ingredientCol = new DataGridViewTextBoxColumn();
                ingredientCol.MaxInputLength = 31;//Ingredient name should only 31 chars and unicode accept
                ingredientCol.Name = "Name";
                ingredientCol.HeaderText = PVcRecipePkgStrRes.Ingredient;
                int index = this._ingredientGridView.Columns.Add(ingredientCol);
                this._ingredientGridView.Columns[index].DataPropertyName = "Name";
                this._ingredientGridView.Columns[index].SortMode = DataGridViewColumnSortMode.Programmatic;
                // Freezing a column also freezes every column to its left, so the ingredient names
                // stay visible while the data set columns scroll horizontally.
                this._ingredientGridView.Columns[index].Frozen = true;

                DropTextBoxColumn tagNameCol = new DropTextBoxColumn();
                tagNameCol.Name = "TagName";
                tagNameCol.DataPropertyName = "TagName";
                tagNameCol.HeaderText = PVcRecipePkgStrRes.TagName;
                tagNameCol.DropDownStyle = ComboBoxStyle.DropDown;
                // The tag column offers the view model's status tag list as choices, with DropDown
                // style so typed text is also possible.
                tagNameCol.Items = this.ViewModel.AvailableStatusTags;
                this._ingredientGridView.Columns.Add(tagNameCol);



                DataGridViewComboBoxColumn dataTypeCol = new DataGridViewComboBoxColumn();
                // The combo box drop-down button is drawn only in the current cell, so other rows
                // show the data type as plain text.
                dataTypeCol.DisplayStyleForCurrentCellOnly = true;
                dataTypeCol.DataSource = this.ViewModel.DataTypes;
                dataTypeCol.DataPropertyName = "DataType";
                dataTypeCol.Name = "DataType";
                dataTypeCol.HeaderText = PVcRecipePkgStrRes.DataType;
                index = this._ingredientGridView.Columns.Add(dataTypeCol);
                // Freezing DataType also freezes Name and TagName to its left, keeping the three
                // descriptive columns fixed.
                this._ingredientGridView.Columns[index].Frozen = true;
                this._ingredientGridView.Columns[index].SortMode = DataGridViewColumnSortMode.Programmatic;

                // Columns.Add with a name and header text creates a text box column whose sort
                // mode is then set to Programmatic, as ColumnHeaderSelect requires.
                index = this._ingredientGridView.Columns.Add("MinValue", PVcRecipePkgStrRes.MinValue);
                this._ingredientGridView.Columns[index].DataPropertyName = "MinValue";
                this._ingredientGridView.Columns[index].SortMode = DataGridViewColumnSortMode.Programmatic;

                index = this._ingredientGridView.Columns.Add("MaxValue", PVcRecipePkgStrRes.MaxValue);
                this._ingredientGridView.Columns[index].DataPropertyName = "MaxValue";
                this._ingredientGridView.Columns[index].SortMode = DataGridViewColumnSortMode.Programmatic;

                // Switched only after every column has Programmatic sorting; from then on
                // MouseDown toggles between row and column header selection.
                this._ingredientGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            }
            catch (Exception)
            {
            }
        }

        private void SetupRecipePropBinding()
        {
            //Setup Recipe Name
            this._txtbxRecName.DataBindings.Clear();
            // Formatting is enabled and the source updates on every property change, so each
            // keystroke is pushed into RecipeName and any rejection shows at once through
            // BindingComplete.
            Binding recNamebinding = new Binding("Text", this.ViewModel, "RecipeName", true, DataSourceUpdateMode.OnPropertyChanged);
            this._txtbxRecName.DataBindings.Add(recNamebinding);
            // The handler only sets or clears the error icon; the text box content is left as
            // typed until focus leaves it.
            recNamebinding.BindingComplete += new BindingCompleteEventHandler(ReciName_binding_BindingComplete);

            //Setup Recipe File Name
            this._txtbxRecFileName.DataBindings.Clear();
            Binding recFileNamebinding = new Binding("Text", this.ViewModel, "RecipeFileName", true, DataSourceUpdateMode.OnPropertyChanged);
            this._txtbxRecFileName.DataBindings.Add(recFileNamebinding);
            recFileNamebinding.BindingComplete += new BindingCompleteEventHandler(FileName_binding_BindingComplete);

            //Setup Recipe Tag
            this._cbBoxStatusTag.Items.Clear();
            // A null tag list leaves the combo box with no items, though its Text is still bound
            // below.
            if (this.ViewModel.AvailableStatusTags != null)
            {
                this._cbBoxStatusTag.Items.AddRange(this.ViewModel.AvailableStatusTags.ToArray());
            }

            this._cbBoxStatusTag.DataBindings.Clear();
            Binding recStatusTagbinding = new Binding("Text", this.ViewModel, "RecipeStatusTag", true, DataSourceUpdateMode.OnPropertyChanged);
            this._cbBoxStatusTag.DataBindings.Add(recStatusTagbinding);
        }
        private void ReciName_binding_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                // ErrorText from the failed update is shown beside the recipe name box; a later
                // successful update clears it through the other branch.
                this._errorProviderReciName.SetError(this._txtbxRecName, e.ErrorText);
            }
            else
            {
                this._errorProviderReciName.SetError(this._txtbxRecName, "");
            }
        }
         private void _txtbxRecName_Leave(object sender, EventArgs e)
        {
            // On leaving the box its text is reset to the view model value, so input the view
            // model did not accept or changed is replaced by what it actually holds.
            this._txtbxRecName.Text = this.ViewModel.RecipeName;
        }

        private void FileName_binding_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                // Works like the recipe name error handler, but for the file name box and its own
                // ErrorProvider.
                this._errorProviderFileName.SetError(this._txtbxRecFileName, e.ErrorText);
            }
            else
            {
                this._errorProviderFileName.SetError(this._txtbxRecFileName, "");
            }
        }
        private void _txtbxRecFileName_Leave(object sender, EventArgs e)
        {
            // As with the recipe name, leaving the box shows the view model's file name rather
            // than what was typed.
            this._txtbxRecFileName.Text = this.ViewModel.RecipeFileName;
        }
        private void _ingredientGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;

            // Row index -1 means a header cell changed, which here comes from editing a data set
            // column's header text; changes to body cells are not handled here.
            if (row == -1)
            {
                //Changed header text
                int col = e.ColumnIndex;
                string colName = this._ingredientGridView.Columns[col].Name;
                string newDisplayName = this._ingredientGridView.Columns[col].HeaderText;
                string msg;
                // The view model validates the new display name and reports the reason in msg on
                // failure.
                bool success = this.ViewModel.SetDatasetName(colName, newDisplayName, out msg);
                if (!success)
                {
                    //Keep the last value if fail
                    var element = (from dsDispInfo in this.ViewModel.DataSetDispInfo
                                   where dsDispInfo.Name == colName
                                   select dsDispInfo).First();
                    // First throws if no DataSetDispInfo matches the column name; otherwise its
                    // DisplayName is the value in effect before this edit.
                    string lastName = element.DisplayName;
                    // The handler is detached while the header is restored, so a CellValueChanged
                    // raised by that change is not handled here and the old name is not sent back
                    // to the view model.
                    this._ingredientGridView.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this._ingredientGridView_CellValueChanged);
                    MessageBox.Show(msg, PVcRecipePkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._ingredientGridView.Columns[col].HeaderText = lastName;
                    this._ingredientGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._ingredientGridView_CellValueChanged);
                }
            }
        }

        /// <summary>
        /// Allow user to select Row or Column when right click header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ingredientGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest reports -1 for the header parts, so a row header has column -1 and a column
            // header has row -1; the top-left corner, with both -1, leaves the mode unchanged.
            DataGridView.HitTestInfo hi = this._ingredientGridView.HitTest(e.X, e.Y);
            if (hi.ColumnIndex == -1 && hi.RowIndex >= 0)//Row header
            {
                if (this._ingredientGridView.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                {
                    this._ingredientGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                }
            }
            else if (hi.RowIndex == -1 && hi.ColumnIndex >= 0)//Column header
            {
                if (this._ingredientGridView.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                {
                    // Switching to column selection works only because every column was given
                    // Programmatic sort mode when it was created.
                    this._ingredientGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                }
            }
        }
        private void _ingredientGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = this._ingredientGridView.CurrentCell;
            // Only the tag and data type cells are committed at once, so a choice there reaches
            // the bound ingredient without leaving the cell; for DataType this lets CellFormatting
            // update the Min and Max cells straight away.
            if (this._ingredientGridView.Columns[cell.ColumnIndex].Name == "TagName" ||
                this._ingredientGridView.Columns[cell.ColumnIndex].Name == "DataType")
            {
                if (this._ingredientGridView.IsCurrentCellDirty)
                {
                    this._ingredientGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void _ingredientGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row >= 0 && col >= 0)
            {
                string curColumn = this._ingredientGridView.Columns[col].Name;
                // Only Min and Max are formatted; they depend on the row's DataType value, read as
                // a string.
                if (curColumn == "MinValue" || curColumn == "MaxValue")
                {
                    DataGridViewCell cell = this._ingredientGridView.Rows[row].Cells[col];
                    string datatype = (string)this._ingredientGridView.Rows[row].Cells["DataType"].Value;
                    // For String ingredients a range makes no sense here: the cell is locked,
                    // greyed and shown blank, and FormattingApplied stops further formatting of
                    // that display value.
                    if (datatype == "String")
                    {
                        cell.ReadOnly = true;
                        cell.Style.BackColor = Color.LightGray;
                        e.Value = string.Empty;
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        // Other types undo the lock, since a row's data type can change between
                        // formatting passes.
                        cell.ReadOnly = false;
                        cell.Style.BackColor = Color.Empty;
                    }
                }

            }

        }

        /// <summary>
        /// Called when OnIdle, refresh the string read from resource file
        /// </summary>
        /// <param name="refresh"></param>
        public void InvalidateText(bool refresh)
        {
            // Does nothing when refresh is false.
            if (refresh)
            {
                RefreshText();
            }
        }
        /// <summary>
        /// Refresh the text displayed on UI
        /// </summary>
        private void RefreshText()
        {
            // The view model reloads its text first, so the data set display names read below are
            // current.
            this.ViewModel.RefreshText();
            // Header changes below would otherwise go through CellValueChanged to SetDatasetName;
            // the handler is detached for the loop and reattached afterwards.
            this._ingredientGridView.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this._ingredientGridView_CellValueChanged);
            //Update display names for data sets
            foreach (DataGridViewColumn col in this._ingredientGridView.Columns)
            {
                // Only editable-header columns are data set columns; the fixed ones are skipped by
                // the type test.
                DataGridViewEditableTextBoxColumn editCol = col as DataGridViewEditableTextBoxColumn;
                if (editCol != null)
                {
                    foreach (DataSetDispInfo dispInfo in this.ViewModel.DataSetDispInfo)
                    {
                        if (dispInfo.Name == editCol.Name)
                        {
                            editCol.HeaderText = dispInfo.DisplayName;
                            break;
                        }
                    }
                }
            }
            this._ingredientGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._ingredientGridView_CellValueChanged);
        }
        /// <summary>
        /// Refresh the tagname of combobox column and recipe properties
        /// </summary>
        public void RefreshTagName()
        {
            // The view model refreshes its tag data first, then the combo box items are rebuilt
            // from its list.
            this.ViewModel.RefreshTagName();
            this._cbBoxStatusTag.Items.Clear();
            // As in SetupRecipePropBinding, a null status tag list leaves the combo empty.
            if (this.ViewModel.AvailableStatusTags != null)
            {
                this._cbBoxStatusTag.Items.AddRange(this.ViewModel.AvailableStatusTags.ToArray());
            }
        }

        /// <summary>
        /// Enable or disable the window regarding specific scenario
        /// </summary>
        /// <param name="bEnable"></param>
        private delegate void EnableWindowDelegate(bool bEnable);
        /// <summary>
        /// Called from another thread, the change is queued to the UI thread with BeginInvoke and
        /// this returns before it is applied; on the UI thread it applies at once.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow), bEnable);
            }
            else
            {
                this.Enabled = bEnable;
            }
        }

        /// <summary>
        /// Catch the data error for cell and process last edit data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ingredientGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The handler prevents the grid's own error dialog, shows a single message instead,
            // then cancels the edit so the cell returns to its previous value.
            MessageBox.Show(PVcRecipePkgStrRes.InvalidData, PVcRecipePkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this._ingredientGridView.CancelEdit();
        }
        #region Cut, copy, paste, delete, select all

        public bool CanCut()
        {
            bool bRet = false;
            if (this.ViewModel.HasRecipe)
            {
                // The focused child decides what is cut: a text box, a combo box that accepts
                // typed text, or otherwise the grid's selected rows.
                TextBox txt = this.ActiveControl as TextBox;
                ComboBox cb = this.ActiveControl as ComboBox;
                if (txt != null)
                {
                    bRet = txt.SelectionLength > 0;
                }
                else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    bRet = cb.SelectionLength > 0;
                }
                else
                {
                    // Grid rows can be cut only when more than one ingredient exists and a row is
                    // selected, since deletion always leaves at least one ingredient.
                    int rows = this.ViewModel.IngredientCount();
                    if (rows > 1)
                    {
                        int selCount = this._ingredientGridView.SelectedRows.Count;
                        if (selCount > 0)
                        {
                            bRet = true;
                        }
                    }
                }
            }

            return bRet;
        }
        public bool CanCopy()
        {
            bool bRet = false;
            if (this.ViewModel.HasRecipe)
            {
                TextBox txt = this.ActiveControl as TextBox;
                ComboBox cb = this.ActiveControl as ComboBox;
                if (txt != null)
                {
                    bRet = txt.SelectionLength > 0;
                }
                else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    bRet = cb.SelectionLength > 0;
                }
                else
                {
                    // Copying grid rows needs only a selection, because nothing is removed.
                    bRet = this._ingredientGridView.SelectedRows.Count > 0;
                }
            }

            return bRet;
        }

        public bool CanPaste()
        {
            bool bRet = false;
            bool clipboardValid = false;
            if (this.ViewModel.HasRecipe)
            {
                // The clipboard counts only if it holds non-empty text; other formats never enable
                // Paste.
                IDataObject data = Clipboard.GetDataObject();
                if ((data != null) && (data.GetDataPresent(DataFormats.Text)))
                {
                    string res = (string)data.GetData(DataFormats.Text);
                    if (res.Length > 0)
                    {
                        clipboardValid = true;
                    }
                }

                TextBox txt = this.ActiveControl as TextBox;
                ComboBox cb = this.ActiveControl as ComboBox;
                if (txt != null)
                {
                    //txt's paste can paste other text too
                    bRet = clipboardValid;
                }
                else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    bRet = clipboardValid;
                }
                else
                {
                    // Pasting ingredients also requires room below kDSLimit and an enabled
                    // ingredient panel.
                    if (this.ViewModel.IngredientCount() < RecipeEditorVM.kDSLimit && this._panelIngre.Enabled)
                    {
                        bRet = clipboardValid;
                    }
                }
            }
            return bRet;
        }

        public bool CanDelete()
        {
            // Deletion has the same preconditions as cut, since both remove the selection.
            return CanCut();
        }

        public bool CanSelectAll()
        {
            bool bRet = false;
            if (this.ViewModel.HasRecipe)
            {
                // Any existing recipe allows Select All, whatever control has focus.
                bRet = true;
            }

            return bRet;
        }

        public void Cut()
        {
            // Each command re-checks its Can method, so it can be called without the caller
            // testing first.
            if (!CanCut())
            {
                return;
            }

            TextBox txt = this.ActiveControl as TextBox;
            ComboBox cb = this.ActiveControl as ComboBox;

            if (txt != null)
            {
                txt.Cut();
            }
            else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (cb.SelectedText != string.Empty)
                {
                    string res = cb.SelectedText;
                    int selStart = cb.SelectionStart;
                    // Replacing the selected text with itself minus itself empties it, which
                    // removes the selection from the combo text; the caret is then put back where
                    // the selection began before the removed text goes to the clipboard.
                    cb.SelectedText = cb.SelectedText.Replace(res, string.Empty);
                    cb.SelectionStart = selStart;
                    Clipboard.SetText(res);
                }
            }
            else
            {
                // Grid rows are cut without the confirmation that the delete button and Delete ask
                // for.
                CutIngredients();
            }
        }

        public void Copy()
        {
            if (!CanCopy())
            {
                return;
            }
            TextBox txt = this.ActiveControl as TextBox;
            ComboBox cb = this.ActiveControl as ComboBox;

            if (txt != null)
            {
                txt.Copy();
            }
            else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (cb.SelectedText != string.Empty)
                {
                    // Only the selected part of the combo text is copied, and only when something
                    // is selected.
                    Clipboard.SetText(cb.SelectedText);
                }
            }
            else
            {
                CopyIngredients();
            }
        }

        public void Paste()
        {
            if (!CanPaste())
            {
                return;
            }
            TextBox txt = this.ActiveControl as TextBox;
            ComboBox cb = this.ActiveControl as ComboBox;

            if (txt != null)
            {
                txt.Paste();
            }
            else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
            {
                string res = Clipboard.GetText();
                int selStart = cb.SelectionStart;

                if (cb.SelectedText != string.Empty)
                {
                    // A selection is replaced by the clipboard text; the caret position is not
                    // adjusted in this branch.
                    cb.SelectedText = cb.SelectedText.Replace(cb.SelectedText, res);
                }
                else
                {
                    // With no selection the text is inserted at the caret, which then moves past
                    // it. Example: Text "AB", caret 1, clipboard "x" gives "AxB" with caret 2.
                    cb.Text = cb.Text.Insert(cb.SelectionStart, res);
                    cb.SelectionStart = selStart + res.Length;
                }
            }
            else
            {
                PasteIngredients();
            }
        }

        public void Delete()
        {
            if (!CanDelete())
            {
                return;
            }
            TextBox txt = this.ActiveControl as TextBox;
            ComboBox cb = this.ActiveControl as ComboBox;
            if (txt != null)
            {
                int selStart = txt.SelectionStart;
                // The selection is cut out of Text and the caret is placed where it began.
                // Example: "abcd" with start 1 and length 2 becomes "ad" with caret 1.
                txt.Text = txt.Text.Remove(txt.SelectionStart, txt.SelectionLength);
                txt.Select(selStart, 0);
            }
            else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (cb.SelectedText != string.Empty)
                {
                    string res = cb.SelectedText;
                    int selStart = cb.SelectionStart;
                    cb.SelectedText = cb.SelectedText.Replace(res, string.Empty);
                    cb.SelectionStart = selStart;
                }
            }
            else
            {
                // Grid deletion asks for confirmation, like the delete ingredient button.
                if (MessageBox.Show(PVcRecipePkgStrRes.IngredDeleteConfirm,
               PVcRecipePkgStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteSelectedIngres();
                }
            }
        }

        public void SelectAll()
        {
            if (!CanSelectAll())
            {
                return;
            }

            TextBox txt = this.ActiveControl as TextBox;
            ComboBox cb = this.ActiveControl as ComboBox;
            if (txt != null)
            {
                txt.SelectAll();
            }
            else if (cb != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
            {
                cb.SelectAll();
            }
            else
            {
                // With the grid focused every cell is selected, in whatever selection mode is
                // current.
                this._ingredientGridView.SelectAll();
            }
        }

        private void CopyIngredients()
        {
            // Copy only writes the clipboard; the grid and view model are unchanged.
            SetDataObject();
        }

        private void CutIngredients()
        {
            // The selected rows are written to the clipboard before DeleteSelectedIngres removes
            // them, so the clipboard keeps rows that are then deleted.
            SetDataObject();

            DeleteSelectedIngres();
        }

        private void PasteIngredients()
        {
            IDataObject data = Clipboard.GetDataObject();
            if ((data != null) && (data.GetDataPresent(DataFormats.Text)))
            {
                // Same clipboard test as CanPaste; each parsed record is one list of field strings
                // handed to AddIngredients.
                string res = (string)data.GetData(DataFormats.Text);
                if (res.Length > 0)
                {
                    List<List<string>> toPaste = GetRecordsFromClipboard(res);
                    this.ViewModel.AddIngredients(toPaste);
                    // Button states are refreshed because the pasted rows may bring the count up
                    // to the limit.
                    UIIngredient();
                }
            }
        }

        /// <summary>
        /// Extract the data from gridview and format it into datagridview data format
        /// </summary>
        private void SetDataObject()
        {
            DataObject dataObj = new DataObject();

            var selRowColl = this._ingredientGridView.SelectedRows;
            VMIngredient[] selIngres = new VMIngredient[selRowColl.Count];
            StringBuilder sb = new StringBuilder();
            for (int count = selRowColl.Count, i = 0; i < count; i++)
            {
                // Rows are read from the end of SelectedRows to the start; each line is the view
                // model's text for that ingredient's Id, and a row with no bound ingredient still
                // gives an empty line.
                selIngres[i] = selRowColl[count - 1 - i].DataBoundItem as VMIngredient;
                if (selIngres[i] != null)
                {
                    string ingreInfo = this.ViewModel.GetIngreInfo(selIngres[i].Id);
                    sb.Append(ingreInfo);
                }
                sb.Append('\n');
            }
            dataObj.SetText(sb.ToString());
            // Passing true asks that the data stay on the clipboard after the application exits.
            Clipboard.SetDataObject(dataObj, true);
        }

        /// <summary>
        /// Get all records(ingredient list) from buffer, if it is appropriate DataGridView data format
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private List<List<string>> GetRecordsFromClipboard(string buffer)
        {
            // Parses tab-separated fields and newline-separated records; a double quote starts a
            // quoted field in which tabs and newlines are literal and two double quotes give one.
            // Example: "A\tB\r\nC\tD" yields records [A, B] and [C, D], since carriage returns are
            // skipped.
            List<List<string>> allIngres = new List<List<string>>();
            List<string> ingreInfos = new List<string>();
            StringBuilder sb = new StringBuilder();
            int length = buffer.Length;
            if (length == 0)
            {
                return allIngres;
            }
            int i = 0;
            bool inQuotes = false;
            for (; i < length; i++)
            {
                char curChar = buffer[i];
                if (inQuotes)
                {
                    if (curChar == '"')
                    {

                        // A quote among the last two characters of the buffer ends the loop; the
                        // text collected so far goes to the tail step. Example: buffer A, tab,
                        // "B""C", newline ends on the quote before the newline, giving record [A,
                        // B"C].
                        if (i + 1 >= length - 1)
                        {
                            break;
                        }
                        char nextChar = buffer[i + 1];

                        if (nextChar == '"')
                        {
                            sb.Append('"');
                            i++;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        sb.Append(curChar);
                    }
                }
                else if (curChar == '"')
                {
                    inQuotes = true;
                }
                else if (curChar == '\t')
                {
                    // A tab closes the current field, which may be empty, and starts a new one.
                    ingreInfos.Add(sb.ToString());
                    sb = new StringBuilder();
                }
                else if (curChar == '\r')
                {
                    //do nothing
                    continue;
                }
                else if (curChar == '\n')
                {
                    ingreInfos.Add(sb.ToString());
                    // Records whose fields are all empty, such as blank lines, are dropped.
                    if (!IsEmptyFields(ingreInfos))
                    {
                        allIngres.Add(ingreInfos);
                    }
                    sb = new StringBuilder();
                    ingreInfos = new List<string>();
                }
                else
                {
                    sb.Append(curChar);
                }
            }

            // Text after the last newline becomes a final record; it is added without the
            // empty-field check but only when the last field holds text.
            if (sb.Length > 0)
            {
                ingreInfos.Add(sb.ToString());
                allIngres.Add(ingreInfos);
            }
            return allIngres;
        }

        /// <summary>
        /// Check whether there is any information in one line
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private bool IsEmptyFields(List<string> fields)
        {
            // An empty list, or one whose every string is empty, counts as empty; the loop stops
            // at the first non-empty field.
            bool bRet = true;
            if (fields.Count != 0)
            {
                foreach (string elem in fields)
                {
                    if (elem.Length > 0)
                    {
                        bRet = false;
                        break;
                    }
                }
            }

            return bRet;
        }
        #endregion
    }
}
