/*
 * Builds a task dialog whose choices are clickable rows, one per EATaskDialogItem, each shown as
 * an arrow image next to a headline and an optional description. The constructor creates every row
 * in code and places it in the XAML's _buttonStack. It also loads the system icon for the chosen
 * severity. Clicking a row stores that row's zero-based position in Result and closes the window.
 * Callers show the dialog modally and then branch on Result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace TorvaZa.EasyActivate
{
    public partial class EATaskDialog : Window
    {
        /// <summary>
        /// Holds -1 until a row is clicked, so -1 means the dialog was closed without picking
        /// anything.
        /// </summary>
        public int Result
        {
            get { return this.result; }
        }

        public enum eIcon
        {
            Error,
            Warning,
            Information
        }

        /// <summary>
        /// Passes an empty subcaption, which makes the main constructor collapse the subcaption
        /// line.
        /// </summary>
        public EATaskDialog(Window owner, string caption, IEnumerable<EATaskDialogItem> items, eIcon icon) : this(owner, caption, string.Empty, items, icon)
        { }

        private int result = -1;
        public EATaskDialog(Window owner, string caption, string subcaption, IEnumerable<EATaskDialogItem> items, eIcon icon)
        {
            this.InitializeComponent();

            this.Owner = owner;

            this._caption.Text = caption;
            if (string.IsNullOrEmpty(subcaption))
            {
                this._subcaption.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._subcaption.Text = subcaption;
            }

            // Decodes the arrow image once, and the same BitmapImage is used as the source of
            // every row's image.
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri("pack://application:,,,/Resources/greenarrow.png", UriKind.Absolute);
            bitmap.EndInit();

            // Counts rows in enumeration order; each row's TabIndex takes this value and later
            // becomes Result.
            int index = 0;
            foreach(EATaskDialogItem item in items)
            {
                Image image = new Image();
                image.Height = 14;
                image.Width = 14;
                image.VerticalAlignment = VerticalAlignment.Top;
                image.Margin = new Thickness(0, 6, 5, 0);
                image.Stretch = System.Windows.Media.Stretch.Fill;
                image.Source = bitmap;
                // Places the arrow in the grid's column 0, and the text stack below goes in column
                // 1.
                Grid.SetColumn(image, 0);
                Grid.SetRow(image, 0);

                TextBlock textBlock = new TextBlock();
                textBlock.Text = item.Text;
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.Style = (Style)this.FindResource("BigTextBlockStyle");

                TextBlock textBlock2 = null;
                // Adds the second, smaller line only when a description is given, so null and
                // empty both give a single-line row.
                if (!string.IsNullOrEmpty(item.Description))
                {
                    textBlock2 = new TextBlock();
                    textBlock2.Text = item.Description;
                    textBlock2.TextWrapping = TextWrapping.Wrap;
                    textBlock2.Margin = new Thickness(0, 2, 0, 0);
                }

                StackPanel stack = new StackPanel();
                stack.Orientation = System.Windows.Controls.Orientation.Vertical;
                stack.Children.Add(textBlock);
                if (null != textBlock2)
                {
                    stack.Children.Add(textBlock2);
                }
                Grid.SetColumn(stack, 1);
                Grid.SetRow(stack, 0);

                // The arrow column sizes to its content, and the star column takes the remaining
                // width so the text wraps within the dialog.
                ColumnDefinition col1 = new ColumnDefinition();
                col1.Width = GridLength.Auto;
                ColumnDefinition col2 = new ColumnDefinition();
                col2.Width = new GridLength(1, GridUnitType.Star);

                Grid grid = new Grid();
                grid.ColumnDefinitions.Add(col1);
                grid.ColumnDefinitions.Add(col2);
                grid.Children.Add(image);
                grid.Children.Add(stack);

                Button buttonItem = new Button();
                buttonItem.Margin = new Thickness(0, 6, 0, 6);
                buttonItem.Content = grid;
                // Clearing the background, border and focus visual makes the button look like a
                // plain row of text rather than a raised button.
                buttonItem.Background = null;
                buttonItem.BorderBrush = null;
                buttonItem.FocusVisualStyle = null;
                // TabIndex doubles as the choice identifier: with items Retry and Explore,
                // clicking Explore sets Result to 1.
                buttonItem.TabIndex = index;
                buttonItem.Click += this.onButtonClick;
                buttonItem.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                this._buttonStack.Children.Add(buttonItem);

                index++; // trust that items enumerates in orde.
            }

            {
                System.Drawing.Icon System_Drawing_Icon = null;
                // Any value other than Error or Warning, including Information, gets the
                // information icon.
                switch (icon)
                {
                    case eIcon.Error:
                        System_Drawing_Icon = System.Drawing.SystemIcons.Error;
                        break;
                    case eIcon.Warning:
                        System_Drawing_Icon = System.Drawing.SystemIcons.Warning;
                        break;
                    default:
                        System_Drawing_Icon = System.Drawing.SystemIcons.Information;
                        break;
                }

                // Converts the GDI icon handle into a WPF BitmapSource at its native size, so the
                // Image element can display it.
                this._icon.Source = Imaging.CreateBitmapSourceFromHIcon(
                System_Drawing_Icon.Handle,
                      Int32Rect.Empty,
                      BitmapSizeOptions.FromEmptyOptions());
            }
        }

        /// <summary>
        /// Reads the clicked row's TabIndex as the result; a sender that is not a Button is ignored
        /// and left unhandled.
        /// </summary>
        private void onButtonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (null == button)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
            this.result = button.TabIndex;
            this.Close();
        }
    }
}
