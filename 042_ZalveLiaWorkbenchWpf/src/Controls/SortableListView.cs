namespace ZalveLia.Workbench.Wpf.Controls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Documents;
  using System.Windows.Input;

  using Core;

  using ZalveLia.Workbench.Wpf.Adorners;

  /// <summary>
  /// ListView which handle sort on columns
  /// </summary>
  public class SortableListView : ListView
  {
    #region Fields

    /// <summary>
    /// The initial column which sort the listview
    /// </summary>
    public static readonly DependencyProperty InitialSortProperty;

    /// <summary>
    /// The custom sort
    /// </summary>
    public static DependencyProperty CustomSortProperty;

    /// <summary>
    /// Boolean which allow sorting on 2 columns
    /// </summary>
    private bool _multiSortEnable;

    /// <summary>
    /// The sort adorner : triangle on columns header arrow
    /// </summary>
    private readonly IDictionary<GridViewColumnHeader, SortAdorner> _columnHeaderAdorner =
      new Dictionary<GridViewColumnHeader, SortAdorner>();

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="SortableListView"/> class.
    /// </summary>
    public SortableListView()
    {
      // Column headers are buttons, so their Click events bubble up to here. Any other button
      // inside the list is filtered out in the handler.
      AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClickedHandler));
    }

    /// <summary>
    /// Initializes static members of the <see cref="SortableListView"/> class.
    /// </summary>
    [SuppressMessage(
      "Microsoft.StyleCop.CSharp.DocumentationRules",
      "SA1648:InheritDocMustBeUsedWithInheritingClass",
      Justification = "Inheritdoc is OK")]
    static SortableListView()
    {
      InitialSortProperty = DependencyProperty.Register("InitialSortColumn", typeof(string), typeof(SortableListView), new PropertyMetadata(string.Empty));

      CustomSortProperty = DependencyProperty.RegisterAttached(
        "CustomSorter", typeof(ICustomSorter), typeof(SortableListView));

      // Override the default style key
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SortableListView), new FrameworkPropertyMetadata(typeof(SortableListView)));
    }
    #endregion

    #region DependencyProperties

    /// <summary>
    /// Gets or sets the initial sort column.
    /// </summary>
    public string InitialSort
    {
      get
      {
        return (string)GetValue(InitialSortProperty);
      }
      set
      {
        SetValue(InitialSortProperty, value);
      }
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the custom sort
    /// </summary>
    public ICustomSorter CustomSort
    {
      get
      {
        return (ICustomSorter)GetValue(CustomSortProperty);
      }

      set
      {
        SetValue(CustomSortProperty, value);
      }
    }

    #endregion

    #region protected methods

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Controls.ItemsControl.ItemsSourceChanged" /> event.
    /// </summary>
    /// <param name="oldValue">Old value.</param>
    /// <param name="newValue">New value.</param>
    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
      // Call base behavior
      base.OnItemsSourceChanged(oldValue, newValue);

      if (_columnHeaderAdorner == null)
      {
        return;
      }

      // Sort the column
      foreach (var header in _columnHeaderAdorner.Keys)
      {
        // A new ItemsSource gets a fresh default view, so the sorts currently shown by adorners
        // are reapplied to it. InternalSort uses whatever Shift state the last click left.
        InternalSort(GetHeaderTag(header), _columnHeaderAdorner[header].Direction);
      }
    }

    /// <summary>
    /// Grids view column header clicked handler.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Arguments [in].</param>
    private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
    {
      // Retrieve the clicked header
      var headerClicked = e.OriginalSource as GridViewColumnHeader;

      // Shift is sampled on every click and kept in a field, because SortColumn and InternalSort
      // both read it. That includes re-sorting after ItemsSource changes.
      _multiSortEnable = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

      // The padding header fills the space right of the last column and has no column to sort.
      if (headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding)
      {
        return;
      }

      // Sort column
      SortColumn(headerClicked);
    }

    /// <summary>
    /// Sorts the column.
    /// </summary>
    /// <param name="headerToSort">column to sort.</param>
    private void SortColumn(GridViewColumnHeader headerToSort)
    {
      if (headerToSort == null)
      {
        return;
      }

      // Remove all sort if multi sort is not enabled
      if (!_multiSortEnable)
      {
        // In single-sort mode every arrow is removed from the screen first. The dictionary itself
        // is cleared only after the new sort is applied.
        foreach (var header in _columnHeaderAdorner.Keys)
        {
          if (AdornerLayer.GetAdornerLayer(header) != null)
          {
            AdornerLayer.GetAdornerLayer(header).Remove(_columnHeaderAdorner[header]);
          }
        }
      }

      var newDir = ListSortDirection.Ascending;
      SortAdorner oldAdorner;

      if (_columnHeaderAdorner.TryGetValue(headerToSort, out oldAdorner))
      {
        // In multi-sort mode only this header's old arrow is removed, since the other headers keep
        // their sort.
        if (_multiSortEnable && AdornerLayer.GetAdornerLayer(headerToSort) != null)
        {
          AdornerLayer.GetAdornerLayer(headerToSort).Remove(oldAdorner);
        }

        // Clicking an already sorted header toggles its direction. A header not yet in the
        // dictionary always starts Ascending.
        switch (oldAdorner.Direction)
        {
          case ListSortDirection.Ascending:
            newDir = ListSortDirection.Descending;
            break;

          case ListSortDirection.Descending:
            newDir = ListSortDirection.Ascending;
            break;
        }
      }

      InternalSort(GetHeaderTag(headerToSort), newDir);
      var newAdorner = new SortAdorner(headerToSort, newDir);

      // Add adorner on column header
      if (AdornerLayer.GetAdornerLayer(headerToSort) != null)
      {
        AdornerLayer.GetAdornerLayer(headerToSort).Add(newAdorner);
      }

      if (!_multiSortEnable)
      {
        // Clearing here leaves only the clicked header tracked, matching the single sort
        // description set by InternalSort.
        _columnHeaderAdorner.Clear();
      }

      _columnHeaderAdorner[headerToSort] = newAdorner;
    }

    #endregion

    /// <summary>
    /// Sorts the current grid view.
    /// </summary>
    /// <param name="headerToSortTag">column that is being sorted.</param>
    /// <param name="direction">direction of the sorting.</param>
    public virtual void InternalSort(string headerToSortTag, ListSortDirection direction)
    {
      // Check header tag
      if (string.IsNullOrEmpty(headerToSortTag))
      {
        return;
      }

      // Get sort default view
      var defaultView = CollectionViewSource.GetDefaultView(ItemsSource);

      // There is no view
      if (defaultView == null)
      {
        return;
      }

      // Add sort description
      using (defaultView.DeferRefresh())
      {
        if (CustomSort == null)
        {
          if (_multiSortEnable)
          {
            // SortDescription is a struct, so FirstOrDefault returns a default value with a null
            // PropertyName when this column is not sorted yet.
            var sortDescription = defaultView.SortDescriptions.FirstOrDefault(item => item.PropertyName.Equals(headerToSortTag));

            if (sortDescription.PropertyName != null)
            {
              // Removing and re-adding moves this column to the end, making it the lowest-priority
              // key. For example, sorted by Name then Date, a Shift-click on Name yields Date then
              // Name.
              defaultView.SortDescriptions.Remove(sortDescription);
            }
          }
          else
          {
            defaultView.SortDescriptions.Clear();
          }

          var newSortDescription = new SortDescription(headerToSortTag, direction);
          defaultView.SortDescriptions.Add(newSortDescription);
        }
        else
        {
          // Use custom sort
          CustomSort.SortBy = headerToSortTag;
          CustomSort.SortDirection = direction;

          // A custom sorter requires the default view to be a ListCollectionView; any other view
          // type makes this cast throw. The sorter replaces any sort descriptions while it is set.
          var listCollectionView = (ListCollectionView)defaultView;
          listCollectionView.CustomSort = CustomSort;
        }
      }

    }

    /// <summary>
    /// Gets the header tag.
    /// </summary>
    /// <param name="headerToSort">The header to sort.</param>
    /// <returns>Returns the header tag.</returns>
    private static string GetHeaderTag(GridViewColumnHeader headerToSort)
    {
      string tagPropertyName = string.Empty;

      // The sort key is the display binding's path when the column has one. Otherwise it is the
      // header's Tag, or failing that its Content, if either is a string.
      if (headerToSort.Column.DisplayMemberBinding != null)
      {
        // Use column display binding path to sort elements
        var binding = headerToSort.Column.DisplayMemberBinding as Binding;

        if (binding != null && binding.Path != null)
        {
          tagPropertyName = binding.Path.Path;
        }
      }
      else
      {
        // Use the Tag value defined on column Header or Header value
        tagPropertyName = headerToSort.Tag as string ?? headerToSort.Content as string;
      }

      // An empty result makes InternalSort do nothing. The arrow is still drawn in that case.
      return tagPropertyName;
    }

  }
}
