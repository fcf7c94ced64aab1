/*
 * Shows a view whose bindings resolve against the more-details view model passed to its
 * constructor.
 */
using System.Windows.Controls;
using LORLEVEX.ParameterComponents.ViewModel;

namespace LORLEVEX.ParameterComponents.View
{
  /// <summary>
  /// Interaction logic for ParameterPropertiesMoreDetailsView.xaml
  /// </summary>
  public partial class ParameterPropertiesMoreDetailsView : UserControl
  {
    public ParameterPropertiesMoreDetailsView(ParameterPropertiesMoreDetailsViewModel moreDetailsViewModel)
    {
      // Assigned before InitializeComponent, so the XAML content starts out with this data
      // context.
      this.DataContext = moreDetailsViewModel;
      InitializeComponent();
    }
  }
}
