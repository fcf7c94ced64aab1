using System.Windows;
using System.Windows.Controls;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.UI;

namespace LORLEVEX.ParameterComponents.View
{
  /// <summary>
  /// Interaction logic for ParameterPropertiesValueControl.xaml
  /// </summary>
  public partial class ParameterPropertiesValueControl : UserControl
  {
    static ParameterPropertiesValueControl()
    {
      // Runs once per AppDomain, before the first instance, so the license is in place before any
      // control that needs it is built.
      XceedDeploymentLicense.SetLicense();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterPropertiesValueControl"/> class.
    /// </summary>
    public ParameterPropertiesValueControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Handles the GotFocus event of the FilteredInputTextBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void FilteredInputTextBox_GotFocus(object sender, RoutedEventArgs e)
    {
      // The cast yields null when the DataContext is some other type; the editing flag is then
      // simply not set.
      ParameterPropertiesDialogViewModel model = this.DataContext as ParameterPropertiesDialogViewModel;

      // OriginalSource is the inner element that took focus, which may not be a TextBox, so the
      // result is checked before use.
      TextBox textBox = e.OriginalSource as TextBox;

      if (model != null)
      {
        model.ValueIsEditing = true;
      }

      if (textBox.IsNotNull())
      {
        // Selecting the whole text on focus lets a typed entry replace the old value instead of
        // being inserted into it.
        textBox.SelectAll();
      }
    }

    /// <summary>
    /// Handles the LostFocus event of the FilteredInputTextBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void FilteredInputTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      // Mirrors the GotFocus handler so ValueIsEditing goes back to false whenever focus leaves
      // the box.
      ParameterPropertiesDialogViewModel model = this.DataContext as ParameterPropertiesDialogViewModel;

      if (model != null)
      {
        model.ValueIsEditing = false;
      }
    }
  }
}
