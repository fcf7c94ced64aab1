/*
 * Dialog code-behind that lets the user pick a target controller and shows its image, firmware
 * major revision and a feature comparison, then hands the choice to the view model to carry out
 * the controller change. The constructor creates a ControllerDetailsComparator and a
 * ControllerMorphingViewModel, and the view model becomes the DataContext. Changing the list
 * selection updates the name text box, the image and the comparison grid. A flag records whether
 * the user has typed their own controller name, so later selections stop overwriting it. The
 * comparator is disposed when the window closes, and the OK handler closes the window before
 * asking the view model for the change.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    #region Using
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Controls.Primitives;
    using System.Diagnostics.CodeAnalysis;

    using Micro800DeviceDetailsMetadata;    
    using Micro800DeviceDetailsDataModel;
    using InfoModelBase;
    using SELDALOR.Micro800.Globalization;
    #endregion

    /// <summary>
    /// Interaction logic for ControllerMorphingWindow.xaml
    /// </summary> 
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Disposed when the window is closed")]
    public partial class ControllerMorphingWindow : Microsoft.VisualStudio.PlatformUI.DialogWindow
    {
        #region Fields

        ///CC view model
        ControllerMorphingViewModel ccViewModel;

        /// <summary>
        /// Produces the feature comparison for the selected controller and the warnings passed on
        /// to the change; it is disposed in the Closed handler.
        /// </summary>
        ControllerDetailsComparator detailComparator = null;

        /// <summary>
        /// Set to true on key up once the typed name differs from the view model's name. Nothing
        /// here resets it, so after that, selection changes leave the typed name alone.
        /// </summary>
        bool IsTargetControllerNameChanged;
        #endregion

        #region Constructor

        public ControllerMorphingWindow()
        {
            InitializeComponent();
            detailComparator = new ControllerDetailsComparator();
            ccViewModel = new ControllerMorphingViewModel();
            // Bind the View Model to the View for databinding
            this.DataContext = ccViewModel;

            // Runs after InitializeComponent so that the Width and Height from the markup are used
            // for centring.
            AdjustStartupPosition();

            // The handler is attached before SelectedIndex is set below, so selecting index 0
            // already fills in the default name, image, firmware revision and comparison grid.
            targetControllerslist.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(targetControllerslist_SelectionChanged);
            targetcontrollerNameTextBox.PreviewKeyUp += new KeyEventHandler(targetcontrollerNameTextBox_PreviewKeyUp);
            // On load, focus moves to the next focusable element so the dialog starts with
            // keyboard focus inside it.
            this.Loaded += delegate { this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); };
            // With no targets nothing is selected, so none of the selection-driven fields are
            // filled and OK stays disabled.
            if (ccViewModel.TargetControllers.Capacity > 0)
            {
                targetControllerslist.SelectedIndex = 0;
            }
            else
            {
                // Disable the OK button if there are no target controllers
                btnOK.IsEnabled = false;
            }
            this.Closed += new EventHandler(ControllerMorphingWindow_Closed);
        }

        /// <summary>
        /// Execute the dispose on window closed event
        /// </summary>
        /// <param name="sender">instance of the sender</param>
        /// <param name="e">event argumgs</param>        
        private void ControllerMorphingWindow_Closed(object sender, EventArgs e)
        {
            // The comparator is released here, instead of the window implementing IDisposable.
            detailComparator.Dispose();
        }

        /// <summary>
        /// Used to track changes done to target controller name in order to set it to null when changes are done directly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void targetcontrollerNameTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Compares against the view model's name, which SetDefaultTargetControllerName keeps
            // in step with the text box, so only a typed change raises the flag.
            if (ccViewModel.TargetControllerName != targetcontrollerNameTextBox.Text)
            {
                IsTargetControllerNameChanged = true;
            }
        }
        
        private void BindData()
        {
            // The comparison grid gets its own DataContext, separate from the window's view model;
            // an item that is not a CIPProductID leaves the grid unchanged.
            if (targetControllerslist.SelectedItem != null && targetControllerslist.SelectedItem is CIPProductID)
            {
                this.featureGrid.DataContext = detailComparator.GetFeatureComparison(targetControllerslist.SelectedItem as CIPProductID);            
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the OK button click and starts the controller change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The view model's permission check decides between showing the default-folder
                // message and starting the change.
                if (ccViewModel.HasWritePermission())
                {
                    // The message is two resource lines followed by the default new project folder
                    // in single quotes.
                    string errorMessage = PresentationAndUIRes.DefaultNewFolderReadModeMessage + Environment.NewLine +
                        PresentationAndUIRes.DefaultNewFolderWriteAccessMessage + Environment.NewLine + "'" + ccViewModel.GetDefaultNewProjectFolder() + "'";
                    ShowErrorMessage(errorMessage);
                }
                else
                {
                    // The wait cursor is set and the dialog closed, then the change runs with the
                    // selected controller and the comparator's reduced-compatibility warnings.
                    this.Cursor = Cursors.Wait;
                    this.Close();
                    ccViewModel.ChangeController(this.targetControllerslist.SelectedItem as CIPProductID, detailComparator.GetLessCompatibilityFeatureWarnings());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The cursor is reset whether the change ran, the message was shown or an
                // exception was caught.
                this.Cursor = Cursors.Arrow;                
            }
        }
        
        private void ShowErrorMessage(string ErrorMessage)
        {
            MessageBox.Show(this, ErrorMessage, PresentationAndUIRes.ControllerChangeTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void targetControllerslist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (targetControllerslist.SelectedItem != null && targetControllerslist.SelectedItem is CIPProductID)
            {
                CIPProductID selectedController = targetControllerslist.SelectedItem as CIPProductID;

                // Update the UI immediately
                ControllerImage image = ControllerImage.Get(selectedController.DisplayName);
                // A controller with no image from ControllerImage.Get updates nothing, not the
                // name, the firmware text or the grid.
                if (image != null)
                {
                    // set default target controller namem if target controller name is not set by demand by the user
                    if (!IsTargetControllerNameChanged)
                    {
                        SetDefaultTargetControllerName(selectedController);
                    }
                    // Display thumbnail image of new controller
                    this.ccViewModel.TargetControllerImage = image.Image;

                    // Display firmware version of new controller
                    this.targetFWVersion.Text = selectedController.Revision.MajorRev.ToString();
                    // Displays Feature comparison data    
                    BindData();                
                }
            }
        }
        
        private void SetDefaultTargetControllerName(CIPProductID selectedController)
        {            
            // The name is the view model's controller type for the display name. It is written to
            // both the text box and the view model so that the key-up comparison sees no user
            // change.
            targetcontrollerNameTextBox.Text = ccViewModel.GetControllertype(selectedController.DisplayName);
            this.ccViewModel.TargetControllerName = targetcontrollerNameTextBox.Text;            
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded layout: the expander widens to 750, the button panel moves to grid row 8
            // and the window height becomes 600. Expander_Collapsed restores 275, row 7 and 385.
            this.featureExpander.Width = 750;
            Grid.SetRow(this.buttonPanel, 8);
            this.Height = 600;
            this.featureExpander.Header = PresentationAndUIRes.ControllerChangeHideDetailLabel;            
        }

        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            this.featureExpander.Width = 275;
            Grid.SetRow(this.buttonPanel, 7);
            this.Height = 385;
            this.featureExpander.Header = PresentationAndUIRes.ControllerChangeShowDetailLabel;            
        }

        /// <summary>
        /// AdjustStartupPosition
        /// To Set The UI Window startup position is center of the screen
        /// </summary>
        /// 
        private void AdjustStartupPosition()
        {
            double width = SystemParameters.PrimaryScreenWidth;
            double height = SystemParameters.PrimaryScreenHeight;

            double myWidth = Width;
            double myHeight = Height;

            // Centres the window on the primary screen and raises it by 100; for example, a
            // 1920x1080 screen and a 500x385 window give Left 710 and Top 247.5.
            this.Left = (width / 2) - (myWidth / 2);
            this.Top = (height / 2) - (myHeight / 2) - 100;
        }

        private void OnHelpClicked(object sender, RoutedEventArgs e)
        {
            ccViewModel.ShowHelp();
        }

        private void OnShowDetailsClicked(object sender, RoutedEventArgs e)
        {
            // Toggling IsExpanded raises the expander's Expanded or Collapsed event, whose
            // handlers resize the window.
            featureExpander.IsExpanded = !featureExpander.IsExpanded;
        }
        
        private void targetprojectNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender != null && sender is TextBox)
            {
                // Clears any validation error on the text binding as soon as the text changes, so
                // a stale error does not linger while the user types.
                Validation.ClearInvalid((sender as TextBox).GetBindingExpression(TextBox.TextProperty));
            }
        }
        #endregion       
    }
}
