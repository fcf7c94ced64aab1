using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.DotNet.Util;


namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Interaction logic for MlConverterWindow.xaml
    /// </summary>
    public partial class MlConverterWindow
    {
        #region Public Methods

        ///<summary>
        /// MlConverterWindow constructor
        ///</summary>
        public MlConverterWindow()
        {
            // Hooked before InitializeComponent so the handler runs when initialization completes.
            Initialized += MainWindowInitialized;
            InitializeComponent();

            // Provide the owner window which will be used to call MlConverterWindow.ShowDialog()
            this.Owner = WpfWindowUtils.ResolveOwnerWpf() as Window;
        }

        #endregion
        // Constructor

        #region Event Handlers

        /// <summary>
        ///  Event handler for the <see cref="FrameworkElement.Initialized"/> event.
        /// </summary>
        /// <param name="sender">Control that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void MainWindowInitialized(object sender, EventArgs e)
        {
            // Make sure the documentation browse controls are disabled at the program start-up:
            DocCheckBoxChecked(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Event handler for the Checked event of <see cref="MlConverterWindow.DocCheckBox"/>.
        /// Because <see cref="FrameworkElement.IsInitialized"/> property is false at the start of this function
        /// check it before taking any action.
        /// </summary>
        /// <param name="sender">Control (Resource documentation) that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void DocCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while the XAML is still being loaded and the named controls may not
            // exist yet, hence the IsInitialized guard.
            if (IsInitialized)
            {
                DocTextBox.IsEnabled = false;
                DocBrowseButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Event handler for the Unchecked event of <see cref="MlConverterWindow.DocCheckBox"/>.
        /// Because <see cref="FrameworkElement.IsInitialized"/> property is false at the start of this function,
        /// check it before taking any action.
        /// </summary>
        /// <param name="sender">Control (Resource documentation) that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void DocCheckBoxUnchecked(object sender, RoutedEventArgs e)
        {
            if (IsInitialized)
            {
                DocTextBox.IsEnabled = true;
                DocBrowseButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Event handler for the Cancel button. Closes the dialog without taking any action.
        /// </summary>
        /// <param name="sender">Button that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void OnClickCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Event handler for the Ok button. Closes the dialog after a successful validation.
        /// </summary>
        /// <param name="sender">Button that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            var converterInfo = DataContext as ConverterInfo;
            if (converterInfo != null && converterInfo.IsValid)
            {
                string warning;

                // Warnings do not block the conversion; the user may confirm and continue, or stay
                // in the dialog.
                if (converterInfo.HasWarnings(out warning))
                {
                    if (MessageBox.Show(UIResources.DocumentationFilesMissing + "\n\n" + warning + "\n\n\n" + 
                                        UIResources.Continue, string.Format(UIResources.ToolWindowTitle, AssemblyInformation.FileVersion),
                                        MessageBoxButton.YesNo, MessageBoxImage.Question)
                                        != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    // Record that the user accepted the warnings before the dialog returns true.
                    converterInfo.AcknowledgeWarnings();
                }

                DialogResult = true;
                Close();
            }
            else
            {
                // Called before the message box because it may also mark a text box invalid, so
                // the user sees the error state.
                Control control = VerifyControlError();
                MessageBox.Show(UIResources.DataIsMissing, string.Format(UIResources.ToolWindowTitle, AssemblyInformation.FileVersion),
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                if (control != null)
                {
                    control.Focus();
                }
            }
        }

        /// <summary>
        /// Verifies if all the fields in MlConverterWindow have errors and returns the first control that has error.
        /// </summary>
        /// <returns>The control which has error in the MlConverterWindow if any exist.</returns> 
        private Control VerifyControlError()
        {
            Control control = null;
            // Only the first failing field is reported, source file first, then documentation.
            if (Validation.GetHasError(SlcTextBox))
            {
                control = SlcTextBox;
            }
            else if (string.IsNullOrEmpty(SlcTextBox.CurrentText))
            {
                SlcTextBox.MarkInvalid(UIResources.DataIsMissing, null);
                control = SlcTextBox;
            }

            //  Only verify the Documentation file if its textbox is enabled
            else if (DocTextBox.IsEnabled)
            {
                if (Validation.GetHasError(DocTextBox))
                {
                    control = DocTextBox;
                }
                else if (string.IsNullOrEmpty(DocTextBox.CurrentText))
                {
                    DocTextBox.MarkInvalid(UIResources.DataIsMissing, null);
                    control = DocTextBox;
                }
            }
            return control;
        }

        /// <summary>
        /// Event handler for <see cref="MlConverterWindow.SlcBrowseButton"/>
        /// to select the Source file.
        /// </summary>
        /// <param name="sender">Control (Source Document) that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void SlcBrowseButtonClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
                {
                    Filter = UIResources.RSLogix500_SLC_Filter,
                    FileName = SlcTextBox.CurrentText,
                    CheckFileExists = true
                };
            bool? result = dialog.ShowDialog();

            if ((result == true))
            {
                SlcTextBox.Text = dialog.FileName;

                string slcCatalogId;
                using (var reader = new StreamReader(dialog.FileName))
                {
                    // The leading 14 characters of the source file hold the controller catalog id;
                    // the extra buffer slot stays '\0' so a short file is trimmed cleanly.
                    int controllerIdBytes = 14;
                    var buffer = new char[controllerIdBytes + 1];
                    reader.Read(buffer, 0, controllerIdBytes);
                    slcCatalogId = new string(buffer).TrimEnd('\0');
                }
                
                var converterInfo = DataContext as ConverterInfo;
                if (converterInfo != null)
                {
                    // Preselect the target controller that matches the source file's catalog id.
                    converterInfo.CatalogItem = converterInfo.DefaultCatalogItem(slcCatalogId);
                }
            }
        }

        /// <summary>
        /// Event handler for <see cref="MlConverterWindow.DocBrowseButton"/>
        /// to select the source documentation file.
        /// </summary>
        /// <param name="sender">Control (Resource documentation) that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void DocBrowseButtonClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
                {
                    Filter = UIResources.RSLogix500_SLC_Documentation_Filter,
                    FileName = DocTextBox.CurrentText,
                    CheckFileExists = true
                };
            bool? result = dialog.ShowDialog();
            if ((result == true))
            {
                DocTextBox.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// CanExecute handler of the help command binding; the F1 key is always available.
        /// </summary>
        private void CommandHelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Executed handler of the help command binding; launches the F1 help.
        /// </summary>
        private void CommandHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Help.LaunchF1Help();
            e.Handled = true;
        }

        /// <summary>
        /// Event handler for the Help button.
        /// </summary>
        /// <param name="sender">Button that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void OnClickHelp(object sender, RoutedEventArgs e)
        {
            Help.LaunchHelpButton();
            e.Handled = true;
        }

        private bool _firstTime = true;
        /// <summary>
        /// Event handler for the window's SizeChanged event.
        /// </summary>
        /// <param name="sender">Window that raised this event.</param>
        /// <param name="e">Arguments associated with this event.</param>
        private void WindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The first size change records the laid-out size as the minimum; with large fonts the
            // window first sizes to its content.
            if (_firstTime)
            {
                if (this.FontSize >= 14)
                {
                    SizeToContent = SizeToContent.WidthAndHeight;
                    this.MinWidth = this.ActualWidth;
                }

                this.MinHeight = this.ActualHeight;
                _firstTime = false;
            }
            else
            {
                if (SizeToContent == SizeToContent.WidthAndHeight)
                {
                    // After the first layout only the height keeps following the content, so the
                    // user can resize the width.
                    SizeToContent = SizeToContent.Height;
                }
            }
        }

        #endregion
        // Event handler

        #region PrivateFields
        double _oldHeightDelta;
        bool _windowHeightWasExpanded;
        #endregion // PrivateFields

        #region Private Properties

        double HeightDelta
        {
            get
            {
                // Before the grid is laid out its height is 0; subscribe once to correct the
                // window height when the real size is known. Removing first prevents a double
                // subscription.
                if (FeatureGrid.ActualHeight <= 0) // This should happen only the first time
                {
                    FeatureGrid.SizeChanged -= FeatureGridSizeChanged;
                    FeatureGrid.SizeChanged += FeatureGridSizeChanged;
                }
                // Save the old value whatever it may be
                _oldHeightDelta = FeatureGrid.ActualHeight > 0 ? FeatureGrid.ActualHeight : FeatureGrid.MinHeight;
                return _oldHeightDelta;
            }
        }

        private void FeatureGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // One-shot: the handler unsubscribes itself, so only the first real grid size triggers
            // a correction.
            FeatureGrid.SizeChanged -= FeatureGridSizeChanged;
            if (FeatureExpander.IsExpanded)
            {
                // Undo the estimated delta and apply the real one while keeping the expanded flag
                // unchanged.
                var tmp = _windowHeightWasExpanded;
                DecreaseWindowHeightCollapse(_oldHeightDelta);
                IncreaseWindowHeightExpand(HeightDelta);
                _windowHeightWasExpanded = tmp;
            }
        }

        private void FeatureExpanderExpanded(object sender, RoutedEventArgs e)
        {
            IncreaseWindowHeightExpand(HeightDelta);
            FeatureExpanderHeader.Text = UIResources.ControllerChangeHideDetailLabel;
        }
        private void FeatureExpanderCollapsed(object sender, RoutedEventArgs e)
        {
            DecreaseWindowHeightCollapse(HeightDelta);
            FeatureExpanderHeader.Text = UIResources.ControllerChangeShowDetailLabel;
        }
        private void IncreaseWindowHeightExpand(double heightDelta)
        {
            _windowHeightWasExpanded = false;
            // The window grows only if it is already near its minimum; a taller window is left as
            // is and not shrunk later.
            if (Height <= MinHeight + heightDelta)
            {
                _windowHeightWasExpanded = true;
            }
            MinHeight += heightDelta;
        }
        private void DecreaseWindowHeightCollapse(double heightDelta)
        {
            MinHeight -= heightDelta;
            if (_windowHeightWasExpanded)
            {
                // Give back the height only when expanding was what grew the window.
                Height -= heightDelta;
            }
            _windowHeightWasExpanded = false;
        }
        #endregion
    }
}
