/*
 * Window that hosts the import UI over its own ImportedData, which it creates with a null argument
 * and exposes through Data.
 */
using System.Windows;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI
{
  public partial class ImportDialog : Window
  {
    public ImportDialog()
    {
      InitializeComponent();
      DataContext = new ImportedData(null);
    }

    public ImportedData Data
    {
      get
      {
        return (ImportedData)DataContext;
      }
    }
  }
}
