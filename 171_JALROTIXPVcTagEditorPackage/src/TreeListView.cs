/*
 * Provides a TreeView subclass that exposes Columns and AllowsColumnReorder as dependency
 * properties and is drawn with a default style keyed to its own type. It also provides a
 * ToggleButton subtype and a converter that turns an element's depth among TreeViewItem ancestors
 * into an indentation width.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace JALROTIX.PVcTagEditorPackage
{
    public class TreeListView : TreeView
    {
        public static readonly DependencyProperty AllowsColumnReorderProperty;

        public static readonly DependencyProperty ColumnsProperty;

        static TreeListView()
        {
            AllowsColumnReorderProperty = DependencyProperty.Register(
                "AllowsColumnReorder",
                typeof(bool),
                typeof(TreeListView),
                new UIPropertyMetadata(null));

            ColumnsProperty = DependencyProperty.Register(
                "Columns",
                typeof(GridViewColumnCollection),
                typeof(TreeListView),
                new UIPropertyMetadata(null));

            // Overriding the default style key makes WPF look up a style keyed by TreeListView
            // rather than reusing the TreeView style.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TreeListView),
                new FrameworkPropertyMetadata(
                    typeof(TreeListView)));
        }

        public TreeListView()
            : base()
        {
            // Each instance gets its own collection, so columns added to one control do not show
            // up in another.
            this.Columns = new GridViewColumnCollection();
        }

        public GridViewColumnCollection Columns
        {
            get
            {
                return (GridViewColumnCollection)this.GetValue(ColumnsProperty);
            }

            set
            {
                this.SetValue(ColumnsProperty, value);
            }
        }

        public bool AllowsColumnReorder
        {
            get
            {
                return (bool)this.GetValue(AllowsColumnReorderProperty);
            }

            set
            {
                this.SetValue(AllowsColumnReorderProperty, value);
            }
        }
    }

    /// <summary>
    /// Declares no members, so it behaves exactly like ToggleButton.
    /// </summary>
    public class TreeListViewExpander : ToggleButton
    {
    }

    public class TreeListViewConverter : IValueConverter
    {
        // Indentation for each subItem level
        public const double Indentation = 10;

        /// <summary>
        /// Counts TreeViewItem elements from the given element up through the visual tree, starting
        /// at -1 so that an element inside a top-level item gets depth 0. For example, an element
        /// inside a second-level item passes two TreeViewItems and gets 10 * 1 = 10. A null value
        /// returns null; any target other than double, or a value that is not a DependencyObject,
        /// throws NotSupportedException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (targetType == typeof(double) &&
                typeof(DependencyObject).IsAssignableFrom(value.GetType()))
            {
                DependencyObject parent = value as DependencyObject;

                int depth = -1;
                while (parent != null)
                {
                    if (typeof(TreeViewItem).IsAssignableFrom(parent.GetType()))
                    {
                        ++depth;
                    }

                    parent = VisualTreeHelper.GetParent(parent);
                }

                return Indentation * depth;
            }

            throw new NotSupportedException(
                string.Format(
                "Cannot convert from <{0}> to <{1}> using <TreeListViewConverter>.",
                value.GetType(),
                targetType));
        }

        /// <summary>
        /// Only one-way bindings are supported, since converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("This method is not supported.");
        }
    }
}
