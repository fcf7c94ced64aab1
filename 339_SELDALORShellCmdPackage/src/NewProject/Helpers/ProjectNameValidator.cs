/*
 * WPF validation rule for a new project's name. It rejects blank names, names containing any
 * character in SpecialChars, names whose folder already exists under ProjectLocation, and
 * combinations that cannot be resolved to a legal full path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows.Controls;
using SELDALOR.Core.Globalization;
using Path = System.IO.Path;

namespace SELDALOR.Shell.CmdPackage.NewProject.Helpers
{
    public class ProjectNameValidator : ValidationRule
    {
        public string ProjectLocation { get; set; } 
        /// <summary>
        /// Holds the path separators, wildcard and quoting characters Windows forbids in file
        /// names, plus '#'; a name such as "My#Plant" fails the character check below.
        /// </summary>
        private readonly char[] SpecialChars = ("\\/:*?\"<>|#").ToCharArray();

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string projectName = value as string; 

            // Empty project name
            if (string.IsNullOrEmpty(projectName.Trim()))
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowEmptyProjectNameError);
            }

            // Invalid characters
            if (projectName.IndexOfAny(SpecialChars) != -1)
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowProjectNameInvalidCharError);
            }
            
            // Checks if Folder already exists
            if (Directory.Exists(Path.Combine(ProjectLocation, projectName)))
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowSameProjectNameError);
            }

            try
            {
                // Only the exceptions matter here, each mapped to a message; the full path itself
                // is discarded.
                var fullProjectPath = Path.GetFullPath(Path.Combine(ProjectLocation, projectName));
            }
            catch (SecurityException)
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowAccessProjectNameError);
            }
            catch (PathTooLongException)
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowTooLongProjectNameError);
            }
            catch (Exception)
            {
                return new ValidationResult(false, ShellRes.UnknownError);
            }

            return new ValidationResult(true, null);
        }
    }
}
