/*
 * A DataGridView text column whose header cell type is fixed to
 * DataGridViewLanguageColumnHeaderCell. It passes that header's LanguagesVM through its VM
 * property and refuses automatic sorting, leaving sorting programmatic by default.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.PVcSettingsPackage.Languages.VM;
using JALROTIX.CommonLibrary.Designtime.DataGridView;

namespace JALROTIX.PVcSettingsPackage.Languages.DataGridView
{
    public class DataGridViewLanguageTextBoxColumn : TextColumn
    {
        /// <summary>
        /// 添加构造
        /// </summary>
        public DataGridViewLanguageTextBoxColumn()
        {
            // Add Language ColumnHeadTextBox Control
            base.DefaultHeaderCellType = typeof(DataGridViewLanguageColumnHeaderCell);
            // Goes through the hiding SortMode setter below, which rejects Automatic.
            this.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>
        /// Get default header cell type
        /// </summary>
        [
            EditorBrowsable(EditorBrowsableState.Never),
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new Type DefaultHeaderCellType
        {
            get
            {
                // Hides the base property and always reports the language header type, whatever is
                // assigned to the base.
                return (typeof(DataGridViewLanguageColumnHeaderCell));
            }
        }

        /// <summary>
        /// Get or Set sort mode
        /// </summary>
        [
            EditorBrowsable(EditorBrowsableState.Advanced),
            Browsable(false),
            DefaultValue(DataGridViewColumnSortMode.Programmatic)]
        public new DataGridViewColumnSortMode SortMode
        {
            get
            {
                return (base.SortMode);
            }
            set
            {
                // Automatic is refused with an exception; every other mode is passed to the base
                // column.
                if (value == DataGridViewColumnSortMode.Automatic)
                {
                    throw new System.InvalidOperationException("A SortMode value of Automatic is incompatible with the DataGridViewLanguageColumnHeaderCell type. Use the AutomaticSortingEnabled property instead.");
                }
                else
                {
                    base.SortMode = value;
                }
            }
        }

        /// <summary>
        /// Get or Set header textbox ViewModel
        /// </summary>
        [
            DefaultValue((string)null),
        ]
        public LanguagesVM VM
        {
            get
            {
                // The cast relies on HeaderCell being the language header created from
                // DefaultHeaderCellType; if another header cell is assigned, both accessors throw
                // InvalidCastException.
                return (((DataGridViewLanguageColumnHeaderCell)this.HeaderCell).VM);
            }
            set
            {
                ((DataGridViewLanguageColumnHeaderCell)this.HeaderCell).VM = value;
            }
        }
    }
}
