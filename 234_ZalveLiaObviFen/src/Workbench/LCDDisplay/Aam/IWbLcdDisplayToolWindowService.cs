using System;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Aam
{
    /// <summary>
    /// Selects which tool window ShowToolWindow, SetToolWindowColumnVisibility and SetF1Keyword act
    /// on.
    /// </summary>
    public enum ToolWindowKind
    {
        /// <summary>
        /// Members have no explicit values, so this one is 0 and the next is 1. Reordering them
        /// changes the value any stored or cast kind maps to.
        /// </summary>
        CommunicationAccessWindow,
        LCDDisplayWindow
    }

    /// <summary>
    /// Offline is 0, so it is the value of any field or default(OnlineStatus) that was never
    /// assigned.
    /// </summary>
    public enum OnlineStatus
    {
        Offline,
        Run
    }

    /// <summary>
    /// Exposes services provided by ZalveLia Workbench for managing ToolWindows for communication access + LCD display.
    /// </summary>
    public interface IWbLCDDisplayToolWindowService
    {
        /// <summary>
        /// Displays the specified tool window and put focus on it.
        /// </summary>
        /// <param name="windowKind">the window kind to show</param>
        void ShowToolWindow(ToolWindowKind windowKind);

        /// <summary>
        /// Set the column visibility in the observation window.
        /// </summary>
        /// <param name="windowKind">the window kind to set the column visibility on</param>
        /// <param name="isVisible">the visibility flag</param>
        /// <param name="columnName">the column name</param>
        void SetToolWindowColumnVisibility(ToolWindowKind windowKind, bool isVisible, string columnName);

        /// <summary>
        /// Set the value for F1 keyboard shortcut.
        /// </summary>
        /// <param name="windowKind">the window kind to show</param>
        /// <param name="f1KeyworkValue">the default value</param>
        void SetF1Keyword(ToolWindowKind windowKind, string f1KeyworkValue);

        /// <summary>
        /// Set focus on LCD Display Panel if it has been showned.
        /// </summary>
        void ShowLCDDisplayToolWindow();

        /// <summary>
        /// Set the value for F1 keyboard shortcut.
        /// </summary>
        /// <param name="f1KeyworkValue">the default value</param>
        [Obsolete]
        void SetF1Keyword(string f1KeyworkValue);
    }
}
