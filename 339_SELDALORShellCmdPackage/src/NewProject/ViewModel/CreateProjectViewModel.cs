/*
 * State behind the new-project dialog. It suggests a name and location on construction and
 * notifies bindings of changes. It also creates an empty solution at ProjectLocation\ProjectName,
 * raising CloseWindow when that succeeds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Logger;

namespace SELDALOR.Shell.CmdPackage.NewProject.ViewModel
{
    public class CreateProjectViewModel : INotifyPropertyChanged
    {
        // get the logger
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public delegate void CloseWindowEventHandler(object sender);
        public event CloseWindowEventHandler CloseWindow;

        private string projectName = string.Empty;
        private string projectLocation = string.Empty;

        public CreateProjectViewModel()
        {
            InitializeProperties();
        }

        public bool IsAddDeviceChecked
        {
            get; 
            set;
        }

        public bool IsSolutionCreated
        {
            get;
            private set;
        }

        public string ProjectName 
        {
            get { return projectName; }
            set
            {
                // Changes that differ only in case are dropped: going from "Line1" to "LINE1"
                // keeps "Line1" and raises no event.
                if (!value.Equals(projectName, StringComparison.OrdinalIgnoreCase))
                {
                    projectName = value;
                    OnPropertyChanged("ProjectName");
                }
            }
        }

        public string ProjectLocation
        {
            get { return projectLocation; }
            set
            {
                projectLocation = value;
                OnPropertyChanged("ProjectLocation");
            }
        }

        public string DefaultProjectLocation
        {
            get { return SolutionItemsUtil.ReadRegistryForDefaultProjectLocation(); }
        }

        public void CreateEmptySolution()
        {
            try
            {
                IsSolutionCreated = false;

                if (SolutionItemsUtil.IsSolutionOpen())
                {
                    // Users already have choice to save the solution or not.
                    SolutionItemsUtil.CloseSolutionPromptSaveIfDirty();
                }

                // Checked again after the save prompt: if a solution is still open, nothing is
                // created and IsSolutionCreated stays false.
                if (!SolutionItemsUtil.IsSolutionOpen())
                {
                    // With location C:\Work and name Line1, the solution goes into C:\Work\Line1
                    // and is named Line1.
                    SolutionItemsUtil.CreateSolution(Path.Combine(ProjectLocation, ProjectName), ProjectName, 0);

                    IsSolutionCreated = true;
                    OnCreatedSolution();
                }

            }
            catch (Exception err)
            {
                // An exception during creation leaves IsSolutionCreated false and skips
                // CloseWindow; it is only logged here.
                logger_.ErrorFormat("SELDALOR.AddDevice.CreateEmptySolution: Error creating empty solution", err);
            }
        }

        private void InitializeProperties()
        {
            IsAddDeviceChecked = true;
            IsSolutionCreated = false;
            // Location is set first because the suggested name is derived from it.
            ProjectLocation = DefaultProjectLocation;
            ProjectName = SolutionItemsUtil.GetLatestProjectFolder(ProjectLocation);
        }
        private void OnCreatedSolution()
        {
            if (CloseWindow != null)
                CloseWindow(this);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
