/*
 * WPF validation rule for the target controller name. It rejects a blank name, a name with any
 * space, a name with any of the characters \ / : * ? " < > |, and a name matching an existing
 * project node in the solution, ignoring case and asterisks. The checks run in that order and the
 * first failure's message is returned.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    #region - using directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;

    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    using SELDALOR.Micro800.Globalization;

    #endregion - using directives

    /// <summary>
    /// To Validate the target controller name in the controller change dialog box
    /// </summary>
    public class ControllerNameValidators : ValidationRule
    {
        /// <summary>
        /// These are the characters Windows does not allow in file names.
        /// </summary>
        private readonly char[] SpecialChars = @"\/:*?""<>|".ToCharArray();
        /// <summary>
        /// override to validate and provide error messages on invalid input.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="System.Globalization.CultureInfo"></param>
        /// <returns>ValidationResult.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string targetControllerName = value as string;

            // Trim only affects the emptiness test: "  " fails here, while " a" passes on to the
            // space check and fails there.
            if (String.IsNullOrEmpty(targetControllerName.Trim()))
            {
                return new ValidationResult(false, PresentationAndUIRes.ControllerChangeTargetControllerEmptyValidationError);
            }

            else if (targetControllerName.Contains(" "))
            {
                return new ValidationResult(false, PresentationAndUIRes.ControllerChangeTargetControllerSpacesValidationError);
            }
            else if (targetControllerName.IndexOfAny(SpecialChars) != -1)
            {
                return new ValidationResult(false, PresentationAndUIRes.ControllerChangeControllerNameSpecialCharactersValidationError1);
            }
            else
            {
                // The list is fetched each time this branch runs, so names added to the solution
                // are seen at once.
                List<string> projNameList = SolutionItemsUtil.GetProjectNodeNameList();
                if (projNameList != null && projNameList.Count > 0)
                {
                    projNameList = FormatProjectNodeNameList(projNameList);
                    // Only the candidate is lowercased here; a node named "Ctrl1*" becomes "ctrl1"
                    // and so rejects "CTRL1".
                    if (projNameList.Contains(targetControllerName.ToLowerInvariant()))
                    {
                        return new ValidationResult(false, PresentationAndUIRes.ControllerChangeTargetControllerSameNameError);
                    }
                }
            }

            return ValidationResult.ValidResult;
        }

        private List<String> FormatProjectNodeNameList(List<string> ProjectNodeNameList)
        {
            for (int i = 0; i < ProjectNodeNameList.Count; ++i)
            {
                // Rewrites the list in place and returns the same instance, removing every
                // asterisk and lowercasing with the invariant culture.
                ProjectNodeNameList[i] = ProjectNodeNameList[i].Replace("*", "").ToLowerInvariant();
            }
            return ProjectNodeNameList;
        }
    }
}
