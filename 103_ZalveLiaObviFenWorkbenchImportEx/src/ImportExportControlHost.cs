using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI;

namespace ZalveLia.ObviFen.Workbench.ImportExport
{
    /// <summary>
    /// The Windows Forms control that the import/export tool window shows: it hosts the WPF
    /// ImportExportUC, which ImportExportToolWindow reads back from elementHost1.Child.
    /// </summary>
    public class ImportExportControlHost : UserControl
    {
        internal ElementHost elementHost1;

        public ImportExportControlHost()
        {
            elementHost1 = new ElementHost();
            elementHost1.Dock = DockStyle.Fill;
            elementHost1.Child = new ImportExportUC();
            Controls.Add(elementHost1);
        }
    }
}
