/*
 * WPF validation rule for the folder a new project will be created in. It rejects blank text and
 * invalid path characters, checks that the location combined with ProjectName forms a legal full
 * path, that the folder exists, and that a file can be written there, returning the first failure
 * as a localized message.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows.Controls;
using SELDALOR.Core.Globalization;
using Path = System.IO.Path;

namespace SELDALOR.Shell.CmdPackage.NewProject.Helpers
{   public class ProjectLocationValidator : ValidationRule
    {
        public string ProjectName { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string projectLocation = value as string;

            if (string.IsNullOrEmpty(projectLocation.Trim()))
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowEmptyProjectLocationError);
            }
            
            // Check if Path contains invalid characters
            if (projectLocation.IndexOfAny(Path.GetInvalidPathChars()) == -1)
            {
                try
                {
                    // The result is not used; the call only brings path problems to the surface as
                    // exceptions, each mapped to its own message below. A null ProjectName makes
                    // Path.Combine throw ArgumentNullException, which is an ArgumentException and
                    // lands in the first catch.
                    var fullProjectPath = Path.GetFullPath(Path.Combine(projectLocation, ProjectName));
                }
                catch (ArgumentException)
                {
                    return new ValidationResult(false, ShellRes.NewProjectWindowProjectLocationEmptyError);
                }
                catch (PathTooLongException)
                {
                    return new ValidationResult(false, ShellRes.NewProjectWindowTooLongProjectNameError);
                }
                catch (NotSupportedException)
                {
                    // Thrown, for example, when a colon appears somewhere other than right after a
                    // drive letter.
                    return new ValidationResult(false, ShellRes.NewProjectWindowProjectLocationColonError);
                }
                catch (Exception)
                {
                    return new ValidationResult(false, ShellRes.UnknownError);
                }
            }
            else
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowProjectLocationInvalidCharError);
            }
            
            // Checks if location is missing
            if (!Directory.Exists(projectLocation))
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowMissinProjectLocationError);
            }
            
            // Checks if user has access to Project folder 
            try
            {
                // Writing a randomly named file is the access probe. A buffer size of 1 keeps it
                // minimal, and DeleteOnClose removes the file when the using block disposes it.
                using (var temp = File.Create(Path.Combine(projectLocation, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                { }
            }
            catch 
            {
                return new ValidationResult(false, ShellRes.NewProjectWindowAccessProjectNameError);
            }
            
            return new ValidationResult(true, null);
        }
    }
}
