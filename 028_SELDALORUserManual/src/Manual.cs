/*
 * A record of one culture's entry for a manual, set once by the constructor and read through
 * properties with private setters.
 */
using System.Collections.Generic;

namespace SELDALOR.UserManual
{
    class Manual
    {
        #region Constructor

        public Manual(string cultureName, string[] menuTexts, string title, string fileName)
        {
            CultureName = cultureName;
            Title = title;
            FileName = fileName;

            // Copies the array into a new list, so later changes to the caller's array do not
            // reach this manual.
            MenuTexts = new List<string>();
            MenuTexts.AddRange(menuTexts);
        }

        #endregion

        #region Public Properties

        public string CultureName { get; private set; }

        public List<string> MenuTexts { get; private set; }

        public string Title { get; private set; }

        public string FileName { get; private set; }

        #endregion
    }
}
