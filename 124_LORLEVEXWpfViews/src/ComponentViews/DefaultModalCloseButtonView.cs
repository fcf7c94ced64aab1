/*
 * Shows a close button with the Close_16x resource image that runs the caller's RelayCommand when
 * clicked.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultModalCloseButtonView : UserControl
    {
        public DefaultModalCloseButtonView(RelayCommand closeCommand)
        {
            InitializeComponent();

            Close.Source = Properties.Resources.Close_16x.GetImageSource();
            Btn_Close.Command = closeCommand;
        }
    }
}
