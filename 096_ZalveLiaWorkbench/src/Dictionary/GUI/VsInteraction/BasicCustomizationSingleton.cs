namespace ZalveLia.Workbench.Dictionary.GUI.VsInteraction
{
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The colours of a grid view (headers, alternate rows, disabled rows) that its options page edits. Each
    /// view has one instance (a singleton of a derived class); a change is told through PropertyChanged so the
    /// open views paint again.
    /// </summary>
    public class BasicCustomizationSingleton : INotifyPropertyChanged
    {
        // No file gives the default colours: plain grey headers (the views write white text on them), light
        // alternate rows, a light grey for rows that can't be edited, and one-row bands.
        private Color _topLeft = Color.Gray;
        private Color _rowHeaderColor = Color.Gray;
        private Color _columnHeaderColor = Color.Gray;
        private Color _alternateColor1 = Color.WhiteSmoke;
        private Color _alternateColor2 = Color.Gainsboro;
        private Color _rowDisabled = Color.LightGray;
        private int _alternateRowValue = 1;

        protected BasicCustomizationSingleton()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Color TopLeft { get { return _topLeft; } set { Set(ref _topLeft, value, "TopLeft"); } }
        public Color RowHeaderColor { get { return _rowHeaderColor; } set { Set(ref _rowHeaderColor, value, "RowHeaderColor"); } }
        public Color ColumnHeaderColor { get { return _columnHeaderColor; } set { Set(ref _columnHeaderColor, value, "ColumnHeaderColor"); } }
        public Color AlternateColor1 { get { return _alternateColor1; } set { Set(ref _alternateColor1, value, "AlternateColor1"); } }
        public Color AlternateColor2 { get { return _alternateColor2; } set { Set(ref _alternateColor2, value, "AlternateColor2"); } }
        public Color RowDisabled { get { return _rowDisabled; } set { Set(ref _rowDisabled, value, "RowDisabled"); } }

        /// <summary>Rows in one band of alternate colour; 0 or less shows no bands.</summary>
        public int AlternateRowValue { get { return _alternateRowValue; } set { Set(ref _alternateRowValue, value, "AlternateRowValue"); } }

        private void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value)) return;
            field = value;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
