using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
  /// <summary>
  /// Interaction logic for WpfEmbeddedPanel.xaml
  /// </summary>
  public partial class WpfEmbeddedPanel : UserControl, IEmbeddedPanel
  {
    /// <summary>
    /// Save the path here before closing the window because we can't access the control after we close it.
    /// </summary>
    public string ConnectionPath { get; private set; }

    /// <summary>
    /// The control that hosts this panel
    /// </summary>
    public Control PanelControl
    {
      get { return this; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public WpfEmbeddedPanel()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Raised when the user chooses to continue with the selected path
    /// </summary>
    public event EventHandler Continue;

    /// <summary>
    /// Raised when the user cancels the selection
    /// </summary>
    public event EventHandler Cancel;

    private void ButtonContinue_Click(object sender, RoutedEventArgs e)
    {
      // The path is read before Continue is raised, because the handler may close the host and the
      // browser control is not reachable after that.
      this.ConnectionPath = this.RSWhoWrapper.SelectedNodePath;

      if (Continue != null) Continue(sender, e);
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      if (Cancel != null) Cancel(sender, e);
    }
  }
}
