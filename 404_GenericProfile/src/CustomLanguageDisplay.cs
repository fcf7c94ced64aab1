namespace CustomControls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Read-only view of one language of a module profile: the language caption as the header,
    /// then the module description and the help file name given for that language.
    /// </summary>
    public class CustomLanguageDisplay : Expander
    {
        public CustomLanguageDisplay(string language, string description, string helpFile)
        {
            this.Header = language;
            this.IsExpanded = true;

            var panel = new StackPanel();
            panel.Children.Add(new TextBox { Text = description, IsReadOnly = true, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new TextBox { Text = helpFile, IsReadOnly = true });
            this.Content = panel;
        }
    }
}
