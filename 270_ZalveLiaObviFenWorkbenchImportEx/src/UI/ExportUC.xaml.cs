using System.Security;
using System.Windows.Controls;
using System.Windows;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI
{
  /// <summary>
  /// A user control that handles IEF export operations. Provide input validation and
  /// error management.
  /// </summary>
  public partial class ExportUC : UserControl
  {
    public ExportUC()
    {
      InitializeComponent();
    }

    private ExportedData Data
    {
      get
      {
        // Expects the ExportedData that ImportExportUC binds from Export. Another type throws
        // InvalidCastException, and a null context makes every handler below throw.
        return (ExportedData)DataContext;
      }
    }

    // An interesting tid-bit is that the password boxes do not respond to the WPF data
    // binding mechanism so we need to add code-behind event handlers that set the
    // bindable properties - Password and Password2 - in the ExportedData class.
    private void boxPassword_PasswordChanged(object sender, RoutedEventArgs e)
    {
      // This runs on each keystroke, so the model always holds the box's current text.
      Data.Password = boxPassword.Password;
    }

    private void boxPassword2_PasswordChanged(object sender, RoutedEventArgs e)
    {
      Data.Password2 = boxPassword2.Password;
    }

    private void buttonExport_Click(object sender, RoutedEventArgs e)
    {
      // Export and Close are left to the model; this control keeps no state.
      Data.Export();
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e)
    {
      Data.Close();
    }
  }
}
