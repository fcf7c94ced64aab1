/*
 * Dialog window that edits a Color through the ColorModel set as DataContext of colorControl's
 * layout root: setting Color pushes it into the model, and OK copies the model's current color
 * back before closing with DialogResult true.
 */
using ZalveLia.Workbench.Wpf.Controls;
using System.Windows;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Dialogs
{
    /// <summary>
    /// Interaction logic for ColorDialog.xaml
    /// </summary>
    public partial class ColorDialog : Window
    {
        private Color _color;
        public ColorDialog()
        {
            InitializeComponent();
        }

        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                // The cast requires that DataContext to be a ColorModel.
                var colorModel = (ColorModel)colorControl.LayoutRoot.DataContext;
                colorModel.CurrentColor = value;
            }
        }

        #region Events handlers

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            var colorModel = (ColorModel)colorControl.LayoutRoot.DataContext;
            // Color takes the edits only on OK; Cancel keeps the last value assigned.
            Color = colorModel.CurrentColor;
            DialogResult = true;
            Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        #endregion
    }
}
