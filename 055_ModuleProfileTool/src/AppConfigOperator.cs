/*
 * Reads and writes one appSettings entry, "currentWorkingMode", in the configuration file of an
 * executable path that is fixed once at construction. Both the read and the write catch every
 * exception. Callers therefore get an empty string or false instead of an exception. A missing
 * entry reads as empty, and saving adds the entry when it is absent.
 */
using System;
using System.Configuration; 
using System.IO; 
 
namespace ModuleProfileTool
{
    /// <summary>
    /// Manipulate the appliction user config
    /// </summary>
    public class AppConfigOperator
    {
        /// <summary>
        /// Built from the process's current working directory, not from the running assembly's
        /// location, so which configuration file is opened depends on where the process was
        /// started.
        /// </summary>
        private readonly string currentExePath; //exe path

        public AppConfigOperator()
        {
            currentExePath = GetCurrentApplicationPath();
        }

        public string GetCurrentWorkingMode()
        {
            if (string.IsNullOrWhiteSpace(currentExePath))
            {
                return string.Empty;
            }
            
            try
            {
                KeyValueConfigurationElement workingModeSetting = ConfigurationManager.OpenExeConfiguration(currentExePath).AppSettings.Settings["currentWorkingMode"];
                return workingModeSetting != null ? workingModeSetting.Value : string.Empty;
            }

            catch (Exception)
            {
                return string.Empty;
            }
        }

        public bool SaveCurrentWorkingMode(string newValue)
        {
            // Blank values are refused so an empty mode is never persisted; a missing entry
            // already reads back as empty through GetCurrentWorkingMode.
            if (string.IsNullOrWhiteSpace(currentExePath) || string.IsNullOrWhiteSpace(newValue))
            {
                return false;
            }
            
            try
            {
                var targetConfig = ConfigurationManager.OpenExeConfiguration(currentExePath);
                KeyValueConfigurationElement workingModeSetting = targetConfig.AppSettings.Settings["currentWorkingMode"];
                if (workingModeSetting != null)
                {
                    workingModeSetting.Value = newValue;
                }
                else
                {
                    targetConfig.AppSettings.Settings.Add("currentWorkingMode", newValue);
                }
                // Save writes the whole configuration back; an I/O or permission failure lands in
                // the catch and is reported as false.
                targetConfig.Save();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string GetCurrentApplicationPath()
        {
            try
            {
                string configPath = Path.Combine(Directory.GetCurrentDirectory(), "ModuleProfileTool.exe");
                return configPath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
