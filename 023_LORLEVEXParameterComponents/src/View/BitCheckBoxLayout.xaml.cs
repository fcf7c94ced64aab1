/*
 * Shows a set of bits as check boxes through the BitItems collection. BitItem holds one bit's
 * description, index, enabled, value and mask state. BitItemSortConverter reorders a bit list by
 * position within each group of eight and pads missing slots with null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Data;

using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// Interaction logic for BitCheckBoxLayout.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "no memory leak.")]
    public partial class BitCheckBoxLayout : UserControl
    {
        public BitCheckBoxLayout()
        {
            // Set before InitializeComponent so the XAML bindings resolve against this control's
            // own properties, such as BitItems.
            this.DataContext = this;

            InitializeComponent();
        }

        public static readonly DependencyProperty BitItemsProperty = DependencyProperty.Register("BitItems", typeof(ObservableCollection<BitItem>),
                                                                        typeof(BitCheckBoxLayout),
                                                                        new FrameworkPropertyMetadata(null, OnBitItemsChanged));
        public ObservableCollection<BitItem> BitItems
        {
            set
            {
                this.SetValue(BitItemsProperty, value);
            }
            get
            {
                return (ObservableCollection<BitItem>)this.GetValue(BitItemsProperty);
            }
        }

        private static void OnBitItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }

    /// <summary>
    /// Only Value raises a change notification. Changes to the other settable properties after
    /// construction are not pushed to bindings, and IsMasked can only be set in a constructor.
    /// </summary>
    public class BitItem : LORLEVEX.Utilities.WPF.NotifyPropertyChanged
    {
        private bool m_value;

        public string Description { get; set; }
        public int Index { get; set; }
        public bool IsEnabled { get; set; }
        public bool Value {
            get { return m_value; }
            set { m_value = value; RaisePropertyChanged("Value"); }
        }
        public bool IsMasked { get; }

        /// <summary>
        /// This overload leaves IsMasked false.
        /// </summary>
        public BitItem(string description, int index, bool isEnabled, bool value)
        {
            Description = description;
            Index = index;
            IsEnabled = isEnabled;
            Value = value;
            IsMasked = false;
        }
        public BitItem(string description, int index, bool isEnabled, bool value, bool isMasked)
        {
            Description = description;
            Index = index;
            IsEnabled = isEnabled;
            Value = value;
            IsMasked = isMasked;
        }
    }

    public class BitItemSortConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or one that is not an IList<BitItem> converts to null.
            var list = value as global::System.Collections.Generic.IList<BitItem>;
            if (list.IsNull())
            {
                return null;
            }
            else
            {
                // Each offset 0 to 7 adds one entry per group of eight, and missing positions are
                // filled with null. For example, 10 items give 0,8,1,9,2,null,3,null and so on, 16
                // entries in all. An empty list gives an empty collection.
                var result = new ObservableCollection<BitItem>();
                for (int offset = 0; offset < 8; offset++)
                {
                    for (int i = 0; i < list.Count; i += 8)
                    {
                        if (i + offset >= list.Count)
                        {
                            result.Add(null);
                        }
                        else
                        {
                            result.Add(list[i + offset]);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The conversion works one way only.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new global::System.NotSupportedException();
        }
    }
}
