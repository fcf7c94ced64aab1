/*
 * Hosts the license registration window for a StandardLicenseModel. Construction binds the model
 * and asks it to fill the license fields, and the Validate button closes the window only when the
 * model accepts the entry. Every close path saves the first user code through Window_Closing.
 * Loading resolves the banner and side images by trying each path as given and then under the base
 * directory, with the banner optionally rotated. F1 opens the model's help keyword, and the web
 * button opens its site.
 */
namespace ZalveLia.Acf.Licensing
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.VSHelp;



    /// <summary>
    /// Standard License Dialog. (You may use your own image.)
    /// </summary>                                                                                                          
    public partial class StandardLicenseDialog : Window
    {
        public StandardLicenseDialog(StandardLicenseModel baseModele)
            : base()
        {
            InitializeComponent();
            Model = baseModele;
            DataContext = Model;
            // Runs after DataContext is set, so the change notification from UserCode1 reaches the
            // bound controls.
            Model.InitLicenseField();
        }

        public StandardLicenseModel Model
        {
            get;
            private set;
        }

        private void ValidateButtonClick(object sender, RoutedEventArgs e)
        {
            if (Model.Validate())
            {
                // Close dialog only if license ok.
                Close();                      
            }
            // When Validate returns false the window stays open for another attempt; the layout
            // pass runs in both cases.
            this.UpdateLayout();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, which still raises
            // Window_Closing and so still saves the user code.
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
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
                // BitmapFrame.Create takes no rotation, so a non-zero rotation needs a BitmapImage
                // whose Rotation is set between BeginInit and EndInit. The base model returns
                // Rotate0 and takes the BitmapFrame path.
                if (Model.ImageRotation != System.Windows.Media.Imaging.Rotation.Rotate0)
                {
                    // Workaround: enable image rotation.
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = imageUri;
                    bitmapImage.Rotation = Model.ImageRotation;
                    bitmapImage.EndInit();
                    MainImage.Source = bitmapImage;
                }
                else
                {
                    BitmapFrame mainBitmapFrame = BitmapFrame.Create(imageUri);
                    MainImage.Source = mainBitmapFrame;
                }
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

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void WebButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://" + Model.WebSite);
            }
            catch 
            {
                // Nothing to do, for example when there is no browser.
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether after an accepted Validate or after Cancel.
            Model.SaveUserCode1();
        }

        private void CommandBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string helpLink = Model.HelpLink;

            // An empty help keyword, as the base model returns, or a missing shell Help service
            // leaves F1 doing nothing.
            if (!String.IsNullOrEmpty(helpLink))
            {
                Help help = Package.GetGlobalService(typeof(Help)) as Help;
                if (help != null)
                {
                    help.DisplayTopicFromF1Keyword(helpLink);
                }
            }
        }

        private void RegKey1TextChanged(object sender, TextChangedEventArgs e)
        {
            // Validate becomes available once the first key has at least 8 characters. A
            // 7-character key keeps it disabled, and deleting text below 8 disables it again.
            if (RegKey1TB.Text.Length >= 8)
            {
                ValidateButton.IsEnabled = true;
            }
            else
            {
                ValidateButton.IsEnabled = false;
            }
        }
    }
}
