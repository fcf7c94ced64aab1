namespace SELDALOR.CrossReferenceBrowserPackage.View
{
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;
  using SELDALOR.CrossReferenceBrowserPackage.ViewModel;

  /// <summary>
  /// Interaction logic for DatagridColumnHeaderPopup.xaml
  /// </summary>
  public partial class DatagridColumnHeaderPopup : UserControl, IComponentConnector
  {
    private ColumnViewModel _columnViewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="DatagridColumnHeaderPopup"/> class.
    /// </summary>
    /// <param name="columnViewModel">The column view model.</param>
    /// <param name="ineffectiveFilter">The ineffective filter.</param>
    public DatagridColumnHeaderPopup(ColumnViewModel columnViewModel, List<string> ineffectiveFilter)
    {
      // The ineffective filters are applied to the view model before InitializeComponent, so
      // bindings see the marked state on their first evaluation.
      _columnViewModel = columnViewModel;
      this.DataContext = columnViewModel;
      // A null list leaves the column's current ineffective-filter state unchanged.
      if (ineffectiveFilter != null)
      {
        _columnViewModel.SetIneffectiveFilter(ineffectiveFilter);
      }
      
      InitializeComponent();
    }
  }
}
