using System.Windows.Forms;
using JALROTIX.PVcSettingsPackage.Languages.VM;

namespace JALROTIX.PVcSettingsPackage.Languages.DataGridView
{
    /// <summary>
    /// Header of a language column (Text1 or Text2): a click lists the terminal languages, and the
    /// one picked becomes the column's language in the view model.
    /// </summary>
    public class DataGridViewLanguageColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        public LanguagesVM VM { get; set; }

        public override object Clone()
        {
            var cell = (DataGridViewLanguageColumnHeaderCell)base.Clone();
            cell.VM = VM;
            return cell;
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (VM == null || DataGridView == null || OwningColumn == null)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            foreach (VMLanguage language in VM.TerminalLanguageList)
            {
                VMLanguage picked = language;
                menu.Items.Add(language.DisplayName, null, (sender, args) =>
                {
                    if (OwningColumn.Name == "Text1")
                    {
                        VM.Text1Lang = picked.LangId;
                    }
                    else
                    {
                        VM.Text2Lang = picked.LangId;
                    }
                    OwningColumn.HeaderText = picked.DisplayName;
                });
            }
            var bounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            menu.Show(DataGridView, bounds.Left, bounds.Bottom);
        }
    }
}
