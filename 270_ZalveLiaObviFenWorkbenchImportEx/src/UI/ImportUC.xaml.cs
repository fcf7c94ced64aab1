/*
 * Import panel that works on the ImportedData in its DataContext. Browsing sets SourcePath, and
 * the select buttons forward to the data. Importing runs Data.Import and then closes a hosting
 * ImportDialog with a true result. Errors from browsing and importing are caught and passed to the
 * shell's UI service when one is registered.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Wpf;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;
using Application = System.Windows.Application;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI
{
  using ImportExport = ZalveLia.ObviFen.Globalization.ImportExport;

  /// <summary>
  /// Interaction logic for ImportUC.xaml
  /// </summary>
  public partial class ImportUC : UserControl
  {
    public ImportUC()
    {
      InitializeComponent();
    }

    public ImportedData Data
    {
      get
      {
        return (ImportedData)DataContext;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void buttonBrowse_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        var dlg = new System.Windows.Forms.OpenFileDialog();
        dlg.CheckPathExists = true;
        dlg.CheckFileExists = true;
        dlg.ReadOnlyChecked = true;
        dlg.Filter = ImportExport.ImportFileFilter;
        dlg.Title = ImportExport.SelectExchangeFile;

        var result = dlg.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          var fileName = dlg.FileName;
          Data.SourcePath = fileName;
        }
        else
        {
          // A cancelled file dialog clears SourcePath instead of keeping the previously chosen
          // file.
          Data.SourcePath = string.Empty;
        }
      }
      catch (Exception ex)
      {
        // If the shell has no IAcfUIShell service, the error goes unreported.
        var shell = AcfShell.Shell.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
        if (shell != null)
          shell.ReportError("ImportUC ReadZip", ex);
      }
    }

    private void buttonUnselectAll_Click(object sender, RoutedEventArgs e)
    {
      Data.UnselectAll();
    }

    private void buttonSelectAll_Click(object sender, RoutedEventArgs e)
    {
      Data.SelectAll(false);
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e)
    {
      // Inside an ImportDialog the window is closed directly; in any other host, closing is left
      // to Data.Close.
      var w = WpfLinq.TryFindParent<ImportDialog>(this);
      if (w != null)
        w.Close();
      else
        Data.Close();
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void buttonImport_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // DisableProcessing suspends dispatcher message processing, so no input or layout work
        // runs until the import returns and the scope is disposed.
        using (Dispatcher.DisableProcessing())
        {
          Data.Import();
        }
        var w = WpfLinq.TryFindParent<ImportDialog>(this);
        if (w != null)
        {
          // A true DialogResult tells the code that called ShowDialog the import completed; it is
          // not set when Import throws.
          w.DialogResult = true;
          w.Close();
        }
      }
      catch (Exception ex)
      {
        var shell = AcfShell.Shell.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
        if (shell != null)
          shell.ReportError("ImportUC Import Zip", ex);
      }
    }
  }
}
