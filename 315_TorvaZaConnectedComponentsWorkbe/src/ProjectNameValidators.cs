/*
 * Validation rule for the new project name. It rejects a blank name, a name with any of the
 * characters \ / : * ? " < > |, a name equal to ProjectName, and a name whose folder already
 * exists under the solution's default directory. The checks run in that order and the first
 * failure wins.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    #region - using directives

    using System;
    using System.IO;
    using System.Windows;
    using System.Globalization;
    using System.Windows.Controls;

    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.ControllerChange;

    using SELDALOR.Micro800.Globalization;

    #endregion - using directives

    /// <summary>
    /// To Validate the target Project name in the controller change dialog box
    /// </summary>
    public class ProjectNameValidators : ValidationRule
    {
        private readonly char[] SpecialChars = @"\/:*?""<>|".ToCharArray();
        /// <summary>
        /// The name the candidate must differ from; it is compared with exact, case-sensitive
        /// equality, so "Proj" and "proj" count as different.
        /// </summary>
        public String ProjectName { get; set; }
        /// <summary>
        /// override to validate and provide error messages on invalid input.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="System.Globalization.CultureInfo"></param>
        /// <returns>ValidationResult.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string targetProjectName = value as string;

            if (String.IsNullOrEmpty(targetProjectName.Trim()))
            {
                return new ValidationResult(false, PresentationAndUIRes.ControllerChangeProjectNameEmptyValidationError);
            }
            else if (targetProjectName.IndexOfAny(SpecialChars) != -1)
            {
                // The message lists the forbidden characters, joined back into one string from the
                // array.
                return new ValidationResult(false, String.Format(PresentationAndUIRes.ControllerChangeProjectNameSpecialCharactersValidationError, new String(SpecialChars)));
            }
            if ((ProjectName == targetProjectName))
            {
                return new ValidationResult(false, PresentationAndUIRes.ControllerChangeSameProjectNameValidationError);
            }
            else
            {
                string defaultLocation = SolutionItemsUtil.GetDefaultDirectory();
                // The path is joined with a backslash, so a default directory C:\Projects and the
                // name Demo checks C:\Projects\Demo.
                if (Directory.Exists(defaultLocation + "\\" + targetProjectName))
                {
                    return new ValidationResult(false, String.Format(PresentationAndUIRes.ControllerChangeProjectPresentValidationError, targetProjectName));
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
