/*
 * Code-behind for the navigation panel: when the hidden text block becomes visible, it is sized to
 * the blocking overlay's last nonzero height, and when it is hidden, its height drops to 0. Focus
 * goes to the grid on load.
 */
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  ///   Interaction logic for NavigationPanelControl.xaml
  /// </summary>
  public partial class NavigationPanelControl
  {
    private double m_inputHeight;

    public NavigationPanelControl()
    {
      InitializeComponent();
    }

    public void HiddenBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if ((bool) e.NewValue)
      {
        var blocker = (ContentControl) FindName("PartialBlockingOverlay");
        var hiddenBox = (TextBlock) FindName("HiddenBox");

        if (hiddenBox != null && blocker != null)
        {
          // ActualHeight is 0 before layout or while collapsed, so the last nonzero height is
          // kept; e.g. overlay heights 120 then 0 still size the box to 120.
          if (blocker.ActualHeight != 0)
          {
            m_inputHeight = blocker.ActualHeight;
          }
          hiddenBox.Height = m_inputHeight;
        }
      }
      else
      {
        var hiddenBox = (TextBlock) FindName("HiddenBox");
        if (hiddenBox.IsNotNull())
        {
          hiddenBox.Height = 0;
        }
      }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      DaGrid.Focus();
    }
  }
}
