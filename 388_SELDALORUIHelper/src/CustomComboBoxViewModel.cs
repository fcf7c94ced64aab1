namespace SELDALOR.UIHelper
{
    /// <summary>
    /// One choice of a configuration page's combo box: the text shown and the value written to the
    /// configuration data when it is chosen. The pages bind their combo boxes without a display
    /// path, so the item shows as its DisplayName.
    /// </summary>
    public class CustomComboBoxViewModel
    {
        public CustomComboBoxViewModel(string displayName, object value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }

        public object Value { get; private set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
