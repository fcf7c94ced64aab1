namespace GenericProfile
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// One extra language slot of the module-profile dialogs: an expander whose header holds the
    /// language choice and a close button. Choosing a language raises SelectionChanged (the
    /// dialog reads SelectedItem); the close button raises Close, and the dialog hides the slot.
    /// </summary>
    public class CustomerExpander : Expander
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(CustomerExpander));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(string), typeof(CustomerExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CustomerExpander));

        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent(
            "Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CustomerExpander));

        private readonly ComboBox languageBox = new ComboBox { MinWidth = 150 };

        public CustomerExpander()
        {
            this.languageBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            this.languageBox.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.TwoWay });
            this.languageBox.SelectionChanged += (sender, e) =>
            {
                e.Handled = true;
                this.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent, this));
            };

            var closeButton = new Button { Content = "X", Margin = new Thickness(4, 0, 0, 0) };
            closeButton.Click += (sender, e) => this.RaiseEvent(new RoutedEventArgs(CloseEvent, this));

            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(this.languageBox);
            header.Children.Add(closeButton);
            this.Header = header;
        }

        /// <summary>The languages offered in the header.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>The chosen language caption; null while none is chosen.</summary>
        public string SelectedItem
        {
            get { return (string)this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public event RoutedEventHandler SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        public event RoutedEventHandler Close
        {
            add { this.AddHandler(CloseEvent, value); }
            remove { this.RemoveHandler(CloseEvent, value); }
        }
    }
}
