/*
 * Code-behind for the new-project dialog. It binds to a CreateProjectViewModel, keeps the two
 * validation rules informed of each other's field, and lets the user browse for a folder. On
 * Create it forces validation before asking the view model to build the solution. The view model
 * closes the window through its CloseWindow event once the solution exists.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Markup;
using Microsoft.VisualStudio.PlatformUI;
using SELDALOR.Shell.CmdPackage.NewProject.Helpers;
using SELDALOR.Shell.CmdPackage.NewProject.ViewModel;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.Shell.CmdPackage.NewProject.View
{
    public partial class CreateProjectWindow : DialogWindow, IComponentConnector
    {
        private CreateProjectViewModel _createProjectViewModel;
        
        public CreateProjectWindow(CreateProjectViewModel createProjectViewModel)
        {
            InitializeComponent();
            createProjectViewModel.CloseWindow += sender => Close();
            _createProjectViewModel = createProjectViewModel;
            DataContext = _createProjectViewModel;

            // Needed to give focus to Project Name textbox when the window is activated.
            FocusManager.SetFocusedElement(this, projectNameTextBox); 

            // Each rule checks its box against the other box's value, so both are handed the
            // view model's current name and location.
            var nameRule = (ProjectNameValidator)BindingOperations.GetBinding(projectNameTextBox, System.Windows.Controls.TextBox.TextProperty).ValidationRules[0];
            // Index 0 assumes each text box binding declares its validator as the first rule; any
            // other order would make these casts throw.
            var locationRule = (ProjectLocationValidator)BindingOperations.GetBinding(projectLocationTextBox, System.Windows.Controls.TextBox.TextProperty).ValidationRules[0];
            nameRule.ProjectLocation = createProjectViewModel.ProjectLocation;
            locationRule.ProjectName = createProjectViewModel.ProjectName;
            // Both rules are refreshed on every property change, whatever its name, so a location
            // picked through Browse reaches the name rule before the next validation.
            createProjectViewModel.PropertyChanged += (sender, e) =>
            {
                nameRule.ProjectLocation = createProjectViewModel.ProjectLocation;
                locationRule.ProjectName = createProjectViewModel.ProjectName;
            };
        }
        private void BrowseButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Opens the folder dialog in the current location, or in DefaultProjectLocation when
            // the field is empty.
            var folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = !string.IsNullOrEmpty(_createProjectViewModel.ProjectLocation) ? _createProjectViewModel.ProjectLocation : _createProjectViewModel.DefaultProjectLocation,
                ShowNewFolderButton = true
            };

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _createProjectViewModel.ProjectLocation = folderBrowserDialog.SelectedPath;
            }
        }
     
        private void CreateButton_Click(object sender, RoutedEventArgs e)
        {
            // Pushing the text through the bindings runs both rules even when the user never
            // edited a box, for example when Create is pressed straight away with the suggested
            // name.
            ForceValidation();
            if (!System.Windows.Controls.Validation.GetHasError(projectNameTextBox) && !System.Windows.Controls.Validation.GetHasError(projectLocationTextBox))
            {
                DialogResult = true;
                _createProjectViewModel.CreateEmptySolution();
            }
        }
        private void ForceValidation()
        {
            projectNameTextBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
            projectLocationTextBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
        }

        private void CreateProjectWindow_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                Utility.DisplayF1HelpTopic("NewProject");
            }
        }
    }
}
