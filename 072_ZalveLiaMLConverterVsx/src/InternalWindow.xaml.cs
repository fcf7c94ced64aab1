/*
 * Code-behind for the converter control. Once the control has loaded, a handler moves keyboard
 * focus to the source browse button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Interaction logic for WindowRuntimeControl.xaml
    /// </summary>
    public partial class ConverterControl : WindowBase
    {
        #region Construction / Destruction
        public ConverterControl()
        {
            // Must run first, because it creates sourceBrowseButton, which the Loaded handler
            // uses.
            this.InitializeComponent();
            this.Loaded += ConverterControl_Loaded;
        }
        #endregion

        #region Public methods
        #endregion

        #region Event handler
        #endregion

        #region Private methods

        void ConverterControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.sourceBrowseButton.Focus();
        }
        #endregion
    }
}
