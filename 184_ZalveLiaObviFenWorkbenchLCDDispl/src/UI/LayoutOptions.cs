/*
 * Keeps one shared list of column options and lets callers announce changes to it through two
 * separate events, one for user edits and one for settings updates; the private constructor leaves
 * the static instance as the only object.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.UI
{
    public class LayoutOptions
    {
        public static readonly LayoutOptions Instance = new LayoutOptions();
        public event EventHandler UpdatedFromUser;

        public event EventHandler UpdatedFromSettings;
        readonly List<ColumnOptions> _columns = new List<ColumnOptions>();

        /// <summary>
        /// Returns the live list, so edits made through it raise no event until a caller invokes
        /// one of the methods below.
        /// </summary>
        public List<ColumnOptions> Columns { get { return _columns; } }

        LayoutOptions()
        {

        }

        public void CallUpdatedFromUser()
        {
            if (UpdatedFromUser != null)
            {
                UpdatedFromUser(this, new EventArgs());
            }
        }
        public void CallUpdatedFromSettings()
        {
            if (UpdatedFromSettings != null)
            {
                UpdatedFromSettings(this, new EventArgs());
            }
        }
    }
}
