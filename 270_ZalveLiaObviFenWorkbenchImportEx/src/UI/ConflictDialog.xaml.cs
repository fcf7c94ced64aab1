/*
 * Dialog that binds to itself: the constructor sets DataContext to this, so the XAML reads
 * DuplicateElements and DuplicateAction straight from the window. The DuplicateAction setter
 * raises PropertyChanged so bound controls refresh. Callers fill the observable list and read
 * DuplicateAction after the OK or Cancel handler has set DialogResult and closed the window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Wpf;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI
{
  /// <summary>
  /// Displays the user's choice possibilities when a duplicate element is encountered during Import.
  /// </summary>
  public partial class ConflictDialog : INotifyPropertyChanged
  {
    private readonly ObservableCollection<string> _duplicateElements = new ObservableCollection<string>();
    private AcfImportDuplicateAction _duplicateAction;

    public ConflictDialog()
    {
      InitializeComponent();
      DataContext = this;
      // Starts on CopyOf, so if the user confirms without changing anything, a copy is the chosen
      // action.
      DuplicateAction = AcfImportDuplicateAction.CopyOf;
    }

    public AcfImportDuplicateAction DuplicateAction
    {
      get
      {
        return _duplicateAction;
      }
      set
      {
        _duplicateAction = value;
        // The handler is copied to a local so a subscriber removed between the null check and the
        // call cannot cause a null reference.
        var handler = PropertyChanged;
        if (handler != null)
          handler(this, new PropertyChangedEventArgs("DuplicateAction"));
      }
    }


    public ObservableCollection<string> DuplicateElements
    {
      get
      {
        return _duplicateElements;
      }
    }

    //   Event handlers, interfaces

    // tag for the WPF binding mechanism..
    public event PropertyChangedEventHandler PropertyChanged;

    private void buttonOk_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
      Close();
    }

    private void buttonCancel_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }
  }
}
