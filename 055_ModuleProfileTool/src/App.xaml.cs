using ModuleProfileTool.Globalization;
using System;
using System.IO;
using System.Windows;

namespace ModuleProfileTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// This is the main app drive function.
        /// It will first initialize the main window, then it will check the command line is have argument or not.
        /// If not, set the main windows displays.
        /// If has 1 argument, 
        /// if the first is "\i" then invoke generic module installation 
        /// if the first is "\u" then invoke generic module uninstallation
        /// After finish the install/uninstall, it would close the app.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Application_Startup(object sender, StartupEventArgs e)
        {
            // The main window is created before the arguments are checked, so it also exists in a
            // silent run, where it is never shown.
            MainWindow mainWindow = new MainWindow();

            // Any argument at all means a silent run, which ends the process with exit code 1
            // whatever the outcome.
            if (e.Args.Length != 0)
            {
                // Arguments are compared exactly and case-sensitively. Any other first argument
                // does nothing and still reaches the exit below.
                if (e.Args[0] == "\\i")
                {
                    InstallGenericModule();
                }
                else if (e.Args[0] == "\\u")
                {
                    DeleteGenericModuleFolder();
                }

                //call environment exit to finish the process.
                Environment.Exit(1);
            }
            else
            {
                mainWindow.Show();
            }            
        }//End of Function Application_Startup

        /// <summary>
        /// Call registry to get the setup path, if empty, exit the function without installation
        /// Then call a generic install class to install the generic module
        /// </summary>
        private void InstallGenericModule()
        {
            // An empty or whitespace path from the registry means nothing is installed and no
            // message is shown.
            string moduleProfileToolPath = RegistryOperator.GetGenericModuleToolPath();
            if(string.IsNullOrWhiteSpace(moduleProfileToolPath))
            {
                return;
            }

            InstallZipFilePath(moduleProfileToolPath);
        }//End of InstallGenericMOdule


        /// <summary>
        /// Search the files with rampp extension
        /// Then create a main window view model to import the module profile.
        /// </summary>
        /// <param name="moduleProfileToolPath"></param>
        /// <returns></returns>
        private bool InstallZipFilePath(string moduleProfileToolPath)
        {
            if(!Directory.Exists(moduleProfileToolPath))
            {
                return false;
            }

            // Searches every subfolder, so packages nested at any depth are installed.
            string[] moduleZipFilePath = Directory.GetFiles(moduleProfileToolPath, "*.rampp", SearchOption.AllDirectories);            

            // One view model imports every package found. The bool result is not used by the
            // caller.
            MainWindowViewModel mainWindowsViewModel = new MainWindowViewModel();
            foreach(string zipPath in moduleZipFilePath)
            {
                mainWindowsViewModel.ImportModuleProfile(zipPath);
            }

            return true;
        }//End of InstallZipFilePath

        private void DeleteGenericModuleFolder()
        {
            string genericModulePath = RegistryOperator.GetGenericModuleInstalledPath();
            if(string.IsNullOrWhiteSpace(genericModulePath))
            {
                return;
            }

            if(!Directory.Exists(genericModulePath))
            {
                return;
            }

            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(genericModulePath);
                // A recursive delete removes the folder together with all its content.
                dirInfo.Delete(true);
            }
            catch(System.Exception)
            {
                // The error box appears even in a silent run, so the process waits for the user
                // before it exits.
                System.Windows.MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.MainAppUninstallModuleFailedMessage,
                    "Module Profile Tool",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }
               
    }//End of class App
}
