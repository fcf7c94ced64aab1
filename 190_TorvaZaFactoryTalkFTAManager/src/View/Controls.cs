using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// The grid of the pages: whole-row selection, no rows added or deleted by the user, rows that
    /// can be shown dimmed and cells that can be locked.
    /// </summary>
    public class CustomDataGrid : DataGridView
    {
        public enum RowState
        {
            Normal,
            Deemphasized,
        }

        public CustomDataGrid()
        {
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.RowHeadersVisible = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.BackgroundColor = Color.White;
            this.CheckboxMultiSelectEnable = true;
        }

        /// <summary>
        /// When set, ticking a check box in one of several selected rows ticks it in all of them.
        /// </summary>
        public bool CheckboxMultiSelectEnable { get; set; }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (!this.CheckboxMultiSelectEnable || e.RowIndex < 0 || this.SelectedRows.Count < 2 || !(this[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell))
            {
                return;
            }
            this.CommitEdit(DataGridViewDataErrorContexts.Commit);
            object value = this[e.ColumnIndex, e.RowIndex].Value;
            foreach (DataGridViewRow row in this.SelectedRows)
            {
                if (!row.Cells[e.ColumnIndex].ReadOnly)
                {
                    row.Cells[e.ColumnIndex].Value = value;
                }
            }
        }

        /// <summary>
        /// A locked cell is read-only and greyed.
        /// </summary>
        public static void SetCellState(DataGridViewCell cell, bool locked)
        {
            cell.ReadOnly = locked;
            cell.Style.ForeColor = locked ? SystemColors.GrayText : Color.Empty;
            if (locked && cell is DataGridViewCheckBoxCell)
            {
                cell.Value = false;
            }
        }

        public static void SetRowState(DataGridViewRow row, RowState state)
        {
            row.DefaultCellStyle.ForeColor = state == RowState.Deemphasized ? SystemColors.GrayText : Color.Empty;
        }
    }

    /// <summary>
    /// A wrapping text box that grows in height to show all of its text.
    /// </summary>
    public class GrowableTextBox : TextBox
    {
        public GrowableTextBox()
        {
            this.Multiline = true;
            this.WordWrap = true;
            this.BorderStyle = BorderStyle.None;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Grow();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Grow();
        }

        private void Grow()
        {
            Size needed = TextRenderer.MeasureText(this.Text + " ", this.Font, new Size(Math.Max(this.ClientSize.Width, 1), int.MaxValue), TextFormatFlags.WordBreak);
            int height = needed.Height + this.Height - this.ClientSize.Height + 2;
            if (height != this.Height)
            {
                this.Height = height;
            }
        }
    }

    /// <summary>
    /// Keeps characters that no path or file name may hold out of a text box.
    /// </summary>
    internal static class KeyFilter
    {
        public static void FilePath(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && Array.IndexOf(Path.GetInvalidPathChars(), e.KeyChar) >= 0;
        }

        public static void FileName(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && Array.IndexOf(Path.GetInvalidFileNameChars(), e.KeyChar) >= 0;
        }
    }

    /// <summary>
    /// A grid value that shows a number or a text and sorts numbers by value, texts after them.
    /// </summary>
    public class IntString : IComparable
    {
        private readonly int? number;
        private readonly string text;

        public IntString(int number)
        {
            this.number = number;
        }

        public IntString(string text)
        {
            this.text = text;
        }

        public int CompareTo(object obj)
        {
            IntString other = obj as IntString;
            if (other == null)
            {
                return 1;
            }
            if (this.number.HasValue && other.number.HasValue)
            {
                return this.number.Value.CompareTo(other.number.Value);
            }
            if (this.number.HasValue != other.number.HasValue)
            {
                return this.number.HasValue ? -1 : 1;
            }
            return string.Compare(this.text, other.text, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return this.number.HasValue ? this.number.Value.ToString() : this.text;
        }
    }

    /// <summary>
    /// A check box cell that is always ticked and cannot be changed.
    /// </summary>
    public class DataGridViewAlwaysCheckedCell : DataGridViewCheckBoxCell
    {
        public DataGridViewAlwaysCheckedCell()
        {
            this.Value = true;
            this.ReadOnly = true;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return base.SetValue(rowIndex, true);
        }
    }

    /// <summary>
    /// A text cell whose value can also be chosen by browsing: a double click hands the text to the
    /// browse handler and takes what it returns.
    /// </summary>
    public class DataGridTextBrowseCell : DataGridViewTextBoxCell
    {
        public BrowseTextHandler BrowseHandler { get; set; }

        public override object Clone()
        {
            var clone = (DataGridTextBrowseCell)base.Clone();
            clone.BrowseHandler = this.BrowseHandler;
            return clone;
        }

        protected override void OnDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnDoubleClick(e);
            if (this.BrowseHandler != null && !this.ReadOnly)
            {
                this.Value = this.BrowseHandler(this.Value as string);
            }
        }
    }
}
