using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Object used for the logic of selecting install languages and giving the UI their display text
    /// </summary>
    public class InstallLanguage : NotifyPropertyChanged
    {
        /// <summary>
        /// Whether the language is selected or not
        /// </summary>
        private bool m_languageSelected;
        public bool LanguageSelected
        {
            get
            {
                return m_languageSelected;
            }
            set
            {
                // The change event is raised on every set, even when the value is the same, so
                // bound views refresh each time.
                m_languageSelected = value;

                RaisePropertyChanged(nameof(LanguageSelected));
            }
        }


        /// <summary>
        /// The displayed string
        /// </summary>
        public string LanguageText { get; }


        /// <summary>
        /// The language enumeration
        /// </summary>
        public StdDriveLanguage Language { get; }


        /// <summary>
        /// Initializes a new instance of the <see cref="InstallLanguage"/> class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
        public InstallLanguage(StdDriveLanguage language, bool isSelected)
        {
            Language = language;
            // The display text is worked out once here and does not follow later changes of UI
            // culture.
            LanguageText = StdDriveHelper.ToLocalString(language);
            // The backing field is set directly so that no change event fires before any view is
            // bound.
            m_languageSelected = isSelected;
        }


        /// <summary>
        /// Gets the languages that should be created.
        /// </summary>
        /// <param name="languages">The languages.</param>
        /// <returns>The enums of selected display names</returns>
        public static List<StdDriveLanguage> GetLanguages(List<InstallLanguage> languages)
        {
            var output = new List<StdDriveLanguage>();
            foreach (var lang in languages)
            {
                if (lang.LanguageSelected)
                {
                    output.Add(lang.Language);
                }
            }

            return output;
        }
    }
}
