namespace TorvaZa.UI.WindowsControl.DIBClient
{
    /// <summary>
    /// How the browser shows the items of a drill-in: as a tree of names, or as a list of rows
    /// whose columns are the filter types' string-map values.
    /// </summary>
    public interface IDIBDataViewType
    {
        bool ShowsGrid { get; }
    }

    public class DIBDataViewTypeTreeView : IDIBDataViewType
    {
        public bool ShowsGrid
        {
            get { return false; }
        }
    }

    public class DIBDataViewTypeDataGrid : IDIBDataViewType
    {
        public bool ShowsGrid
        {
            get { return true; }
        }
    }

    /// <summary>
    /// The grid of search results.
    /// </summary>
    public class DIBDataViewTypeSearchGrid : IDIBDataViewType
    {
        public bool ShowsGrid
        {
            get { return true; }
        }
    }

    /// <summary>
    /// A column the search box searches (when checked) and the browser's lists show: the name is
    /// the items' string-map key.
    /// </summary>
    public class FilterType
    {
        public FilterType(string name, bool isChecked)
            : this(name, isChecked, true)
        {
        }

        public FilterType(string name, bool isChecked, bool canUserChange)
        {
            Name = name;
            IsChecked = isChecked;
            CanUserChange = canUserChange;
        }

        public string Name { get; private set; }

        public bool IsChecked { get; set; }

        public bool CanUserChange { get; private set; }
    }
}
