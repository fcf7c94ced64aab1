/*
 * Hosts the import and export tabs over one ImportExportData. That data is created lazily on the
 * first read of Data once ServiceProvider is set, and it is disposed with the control. Tab
 * switches report the matching F1 help topic through HelpContextChanged and copy the selected tab
 * into Data.IsImport.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI
{
  /// <summary>
  /// General co-existence layer, serves as an entry point to the import/export
  /// UI. Essentially, instantiates a data container that glues together the import and export parts.
  /// </summary>
  public partial class ImportExportUC : IDisposable
  {
    private ImportExportData _data;

    public ImportExportUC()
    {
      InitializeComponent();
    }

    public IServiceProvider ServiceProvider { get; set; }

    public ImportExportData Data
    {
      get
      {
        // Nothing is created until ServiceProvider is assigned; before that, with no DataContext,
        // the getter returns null.
        if (ServiceProvider != null && DataContext == null)
        {
          _data = new ImportExportData(ServiceProvider);
          // Goes through the setter so DataContext holds the new instance; only an instance made
          // here is kept in _data.
          Data = _data;
        }

        return (ImportExportData)DataContext;
      }
      set
      {
        DataContext = value;
      }
    }

    public bool IsImport
    {
      get
      {
        return tabImport.IsSelected;
      }
      set
      {
        tabImport.IsSelected = value;
        // Both tabs are set so that assigning false moves to export instead of leaving neither tab
        // selected.
        tabExport.IsSelected = !value;
      }
    }

    //   Help context F1 is different for both.

    public event Action<string> HelpContextChanged;

    public void SetHelpContext()
    {
      var contextTopic = tabControl1.SelectedItem == tabImport ? Const.Help_ImportExchangeFile : Const.Help_ExportExchangeFile;
      if (HelpContextChanged != null)
        HelpContextChanged(contextTopic);
    }

    private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      SetHelpContext();

      // Reading Data here may create the container; the flag is copied only once it exists and has
      // an Import part.
      if (Data == null || Data.Import == null)
        return;

      Data.IsImport = tabControl1.SelectedItem == tabImport;
    }

    //   IDisposable

    public void Dispose()
    {
      // Only a container this control created is disposed; one assigned through the setter is left
      // to its owner.
      if (_data != null)
        _data.Dispose();
    }
  }
}
