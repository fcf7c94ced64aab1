/*
 * Shows a demo notice bound to a DemoModel. The model becomes the data context before the XAML
 * loads, and the two buttons forward to the model's ActivateLicensing or Close hooks. On load, the
 * banner and side images are resolved from the model's paths. Each path is tried first as given,
 * then appended to the application base directory. An image whose file exists in neither place
 * keeps whatever the XAML set.
 */
namespace ZalveLia.Acf.Licensing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;


    public partial class DemoDialog : Window
    {
        public DemoDialog(DemoModel baseModele)
          : base()
        {
            // Model and DataContext are assigned before InitializeComponent, so bindings created
            // while the XAML loads find the model at once.
            Model = baseModele;
            DataContext = Model;
            InitializeComponent();
        }

        public DemoModel Model
        {
            get;
            private set;
        }

        private void ActivateButtonClick(object sender, RoutedEventArgs e)
        {
            Model.ActivateLicensing();
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, which requires it to have been shown with
            // ShowDialog, since WPF throws otherwise.
            this.DialogResult = false;
            Model.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears any application-wide cursor override, such as a wait cursor set by the
            // caller, so the dialog shows the normal cursor.
            Mouse.OverrideCursor = null;

            //
            // Main image.
            //
            Uri imageUri = null;

            if (File.Exists(Model.MainImagePath))
            {
                imageUri = new Uri(Model.MainImagePath, UriKind.RelativeOrAbsolute);
            }
            else if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Model.MainImagePath))
            {
                imageUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + Model.MainImagePath, UriKind.RelativeOrAbsolute);
            }

            if (imageUri != null)
            {
                BitmapFrame mainBitmapFrame = BitmapFrame.Create(imageUri);
                MainImage.Source = mainBitmapFrame;
            }

            //
            // Cam image.
            //
            imageUri = null;

            if (File.Exists(Model.CamImagePath))
            {
                imageUri = new Uri(Model.CamImagePath, UriKind.RelativeOrAbsolute);
            }
            else if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Model.CamImagePath))
            {
                imageUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + Model.CamImagePath, UriKind.RelativeOrAbsolute);
            }

            if (imageUri != null)
            {
                BitmapFrame camBitmapFrame = BitmapFrame.Create(imageUri);
                CamImage.Source = camBitmapFrame;
            }
        }
    }
}
